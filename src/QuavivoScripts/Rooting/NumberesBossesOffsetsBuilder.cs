/*
 * Serializable table entry holding the offset BossOffsetAdderM uses for one boss type.
 */
using UnityEngine;
using System;

[Serializable()]
public class NumberesBossesOffsetsBuilder
{
    public string Enemy;
    public Vector3 Offset;
   public BossHealthPointsScript.TypesOfBosses Type;
	public NumberesBossesOffsetsBuilder()
	{
		
	}
}
