/*
 * Calls MakeJumpScareM at most once per enable when a collider on a Player-tagged object touches
 * this trigger.
 */
using UnityEngine;

public class MrShadowPillarDetectionScr : MonoBehaviour
{
    public MrShadowManagerScr Manager;
    bool FoundOnEnable;
    void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject.tag == "Player" && !FoundOnEnable)
        {
            Manager.MakeJumpScareM();
            FoundOnEnable = true;
        }
    }

    void OnTriggerStay(Collider Detektor)
    {
        // Stay also checks, so a player already inside when this object is enabled still fires.
        if (Detektor.gameObject.tag == "Player" && !FoundOnEnable)
        {
            Manager.MakeJumpScareM();
            FoundOnEnable = true;
        }
    }

    private void OnEnable()
    {
        FoundOnEnable = false;
    }
}
