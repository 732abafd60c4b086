/*
 * Serializable per-sprite offset with a copy constructor that can mirror it. When Inverted is set,
 * x is negated and every 'L' in the name is replaced with 'R', so 'WalkL' becomes 'WalkR'.
 */
using UnityEngine;
using System;

[Serializable()]
public class OffsetVectorOnSpriteBuilder 
{
    public string SpriteName;

    public Vector3 OffsetForSprite;
    public OffsetVectorOnSpriteBuilder(OffsetVectorOnSpriteBuilder Base, bool Inverted)
    {
        if (Inverted)
        {
            this.OffsetForSprite = new Vector3(-Base.OffsetForSprite.x, Base.OffsetForSprite.y, Base.OffsetForSprite.z);
            SpriteName = Base.SpriteName.Replace("L", "R");
        }
        else
        {
            this.OffsetForSprite = Base.OffsetForSprite;
            SpriteName = Base.SpriteName;
        }
    }
	
}
