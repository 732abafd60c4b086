/*
 * Mirrors the x offset of the optional capsule and box colliders so it matches the sprite's
 * horizontal flip. Unflipped uses the normal offset, and flipped negates x while y and z stay the
 * same.
 */
using UnityEngine;

public class ColliderFlipCorrecter : MonoBehaviour
{
   
    public float NormalOffsetX;
    public float NormalOffsetY;
    public float NormalOffsetZ;
   private float UseValue;
    tk2dSprite Spritter;
    public CapsuleCollider CapsColl;
    public BoxCollider BoxColl;
    void Start()
    {
        Spritter = GetComponent<tk2dSprite>();

    }

    void Update()
    {

        if (CapsColl != null)
        {
            // A centre is assigned only when it differs from the target. For example, an offset x
            // of 0.3 becomes -0.3 while FlipX is set.
            if (!Spritter.FlipX && CapsColl.center != new Vector3(NormalOffsetX, NormalOffsetY, NormalOffsetZ))
            {
                CapsColl.center = new Vector3(NormalOffsetX, NormalOffsetY, NormalOffsetZ);
            }
            if (Spritter.FlipX && CapsColl.center != new Vector3(-NormalOffsetX, NormalOffsetY, NormalOffsetZ))
            {
                CapsColl.center = new Vector3(-NormalOffsetX, NormalOffsetY, NormalOffsetZ);
            }
        }
        // Each collider is handled on its own, so either may be left unassigned.
        if (BoxColl != null)
        {
            if (!Spritter.FlipX && BoxColl.center != new Vector3(NormalOffsetX, NormalOffsetY, NormalOffsetZ))
            {
                BoxColl.center = new Vector3(NormalOffsetX, NormalOffsetY, NormalOffsetZ);
            }
            if (Spritter.FlipX && BoxColl.center != new Vector3(-NormalOffsetX, NormalOffsetY, NormalOffsetZ))
            {
                BoxColl.center = new Vector3(-NormalOffsetX, NormalOffsetY, NormalOffsetZ);
            }
        }
    
    
    
    
    }
}
