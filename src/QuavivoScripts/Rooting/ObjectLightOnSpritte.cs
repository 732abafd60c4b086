/*
 * Keeps a light tracker aligned with the current animation frame of a tk2d sprite and shuts the
 * lights down when the attached boss dies. Start caches the sprite, the tracker's particle system
 * and the two lamp starters. It also checks whether the tracker has a back positioner, which arms
 * a one-time lamp start. Each frame, the code looks up the current sprite name in OffsetsX, moves
 * the tracker and sets its depth by mode, then checks the boss's health.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectLightOnSpritte : MonoBehaviour 
{
    public GameObject Tracker;
    public ParticleSystem TrackerFire;

    public GameObject FrontLight;
    private LightStarterScript FrontStarter;
    public GameObject BackLight;
    private LightStarterScript BackStarter;

    private tk2dSprite Spritter;
    private LightBackPositionerScript BackerLighter;
    private BossHealthPointsScript BossLife;
    private bool First;
    public float OffsetZ;
    public enum Modes
    {
        NormalTracking,
        FrontOnNormal,
        BackOnNormal,
    };

    public Modes TrackingMode;
   
    /// <summary>
    /// Parallel lists: index i of OffsetsY supplies the y value for the sprite named at index i of
    /// OffsetsX, so both need the same length and order.
    /// </summary>
    public List<FloatsBuilder> OffsetsX = new List<FloatsBuilder>();
    public List<FloatsBuilder> OffsetsY = new List<FloatsBuilder>();

	
	void Start () 
    {
        Spritter = GetComponent<tk2dSprite>();
        // Replaces whatever was assigned to TrackerFire in the inspector with the tracker's own
        // particle system.
        TrackerFire = Tracker.GetComponent<ParticleSystem>();
        FrontStarter = FrontLight.GetComponent<LightStarterScript>();
        BackStarter = BackLight.GetComponent<LightStarterScript>();
        // First is armed only when a back positioner exists; without one, the lamps are never lit
        // from this script.
        if (Tracker.GetComponent<LightBackPositionerScript>())
        {
            First = true;
            BackerLighter = Tracker.GetComponent<LightBackPositionerScript>();
        }
        if (GetComponent<BossHealthPointsScript>())
        {
            BossLife = GetComponent<BossHealthPointsScript>();
        }
	}
	
	
	void Update () 
    {
        TrackingModeMethod();
        KillerMethod();
	}

    private void KillerMethod()
    {
        // BossLife is null on objects without a boss script, so this never fires there. Once it
        // fires, the component disables itself and Update stops running.
        if (BossLife != null && BossLife.CurrentHp <= 0)
        {
            FrontStarter.SlowLampKiller();
            BackStarter.SlowLampKiller();
            TrackerFire.Stop();
            this.enabled = false;
        }
    }

    /// <summary>
    /// Frames whose names appear nowhere in OffsetsX leave the tracker where it was. A match sets
    /// the tracker's local x and y and keeps its local z; the mode then adjusts its world z.
    /// </summary>
    private void TrackingModeMethod()
    {
        for (int i = 0; i < OffsetsX.Count; i++)
        {
            if (Spritter.CurrentSprite.name == OffsetsX[i].ParamName)
            {
                Tracker.transform.localPosition = new Vector3(OffsetsX[i].ParamValue, OffsetsY[i].ParamValue, Tracker.transform.localPosition.z);
                switch (TrackingMode)
                {
                    case (Modes.NormalTracking):
                        break;
                    // FrontOnNormal puts the tracker OffsetZ below this object's z when the sprite
                    // is not flipped, and OffsetZ above it when flipped; BackOnNormal does the
                    // reverse. With z 0 and OffsetZ 0.2, an unflipped FrontOnNormal tracker sits
                    // at -0.2.
                    case (Modes.FrontOnNormal):
                        if (!Spritter.FlipX)
                        {
                            Tracker.transform.position = new Vector3(Tracker.transform.position.x, Tracker.transform.position.y, transform.position.z - OffsetZ);
                        }
                        else
                        {
                            Tracker.transform.position = new Vector3(Tracker.transform.position.x, Tracker.transform.position.y, transform.position.z + OffsetZ);
                        }
                        break;
                    case (Modes.BackOnNormal):
                        if (!Spritter.FlipX)
                        {
                            Tracker.transform.position = new Vector3(Tracker.transform.position.x, Tracker.transform.position.y, transform.position.z + OffsetZ);
                        }
                        else
                        {
                            Tracker.transform.position = new Vector3(Tracker.transform.position.x, Tracker.transform.position.y, transform.position.z - OffsetZ);
                        }
                        break;
                }

                // The lamps start only on the first matched frame, after the tracker has been
                // positioned.
                if (First)
                {
                    
                    BackerLighter.enabled = true;
                    FrontStarter.LampLitter();
                    BackStarter.LampLitter();
                    First = false;
                }
                break;
            }
        }
    }

    
}
