/*
 * Passes ActivatingObjts to the tracking helper's enabler when a target comes within a radius of
 * this object, measured in the x-y plane. Each frame it first resolves the target: the player, an
 * object found by name, or one set in the inspector. It then runs a three-state cycle. Inactive
 * waits for the target to come close, Active waits out a timer, and InactiveInRange waits for the
 * target to leave before detection can happen again. Values is read by index: 0 end time, 1 start
 * time, 2 current time, 3 radius, 4 duration.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjtAblerOnProximityScr : MonoBehaviour
{
    public GameObject DetectableObjt;
    public string SpecificName;
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public GameObject[] ActivatingObjts;

    public enum DetectionStates
    {
        Inactive,
        Active,
        InactiveInRange,
    };
    public enum DetectTypes
    {
        PlayerDetect,
        SpecificOtherDetect,
        SettedDetect,
    };
    public   enum DetectionForms
    {
        SingleDetect,
        LoopDetect,
    };
    public DetectTypes DetectType;
    public DetectionForms DetectForm;
    public DetectionStates DetectionState;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start()
    {
        // The objects go to the helper's disabler before any detection, and the cycle always
        // starts Inactive whatever state the inspector shows.
        Trackingtong.ObjectCheckDisabler(ActivatingObjts);
        DetectionState = DetectionStates.Inactive;
    }

    void Update()
    {
        DetectObjtFillerM();
        switch (DetectionState)
        {
            case DetectionStates.Inactive:
                DetectionM();
                break;
            case DetectionStates.Active:
                ActiveM();
                break;
            case DetectionStates.InactiveInRange:
                InactiveInRangeM();
                break;
        }
    }

    private void InactiveInRangeM()
    {
        Vector2 CurrPos = new Vector2(transform.position.x, transform.position.y);
        Vector2 TargetPos = new Vector2(DetectableObjt.transform.position.x, DetectableObjt.transform.position.y);
        // Leaving the radius re-arms detection, so a loop trigger needs the target to exit and
        // come back.
        if (Vector2.Distance(CurrPos, TargetPos) > Values[3].ParamValue)
        {
            DetectionState = DetectionStates.Inactive;
        }
    }

    private void ActiveM()
    {
        // The current time is refreshed from Time.time, so the timer runs on scaled game time.
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            DetectionState = DetectionStates.InactiveInRange;
        }
    }


    /// <summary>
    /// DetectableObjt can still be null if its lookup failed; in that case nothing happens this
    /// frame.
    /// </summary>
    private void DetectionM()
    {
        if (DetectableObjt != null)
        {
            Vector2 CurrPos = new Vector2(transform.position.x, transform.position.y);
            Vector2 TargetPos = new Vector2(DetectableObjt.transform.position.x, DetectableObjt.transform.position.y);
            if (Vector2.Distance(CurrPos, TargetPos) <= Values[3].ParamValue)
            {
                Trackingtong.ObjectCheckEnabler(ActivatingObjts);
                switch (DetectForm)
                {
                    // SingleDetect disables this component after the first hit, so Update and the
                    // state cycle stop unless the component is enabled again.
                    case DetectionForms.SingleDetect:
                        DetectionState = DetectionStates.Active;
                        this.enabled = false;
                        break;
                    case DetectionForms.LoopDetect:
                        // Example: detection at time 10 with Values[4] = 2 sets the start to 10
                        // and the end to 12; Active then lasts until Time.time passes 12.
                        Values[2].ParamValue = Time.time;
                        Values[1].ParamValue = Values[2].ParamValue;
                        Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
                        DetectionState = DetectionStates.Active;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Lookups repeat every frame while DetectableObjt is null, so a missing target keeps being
    /// retried; SettedDetect depends only on the inspector value.
    /// </summary>
    private void DetectObjtFillerM()
    {
        switch (DetectType)
        {
            case DetectTypes.PlayerDetect:
                if (DetectableObjt == null)
                {
                    Trackingtong.PlayerFindingMethod2(ref DetectableObjt);
                }
                break;
            case DetectTypes.SpecificOtherDetect:
                if (DetectableObjt == null)
                {
                    DetectableObjt = GameObject.Find(SpecificName);
                }
                break;
            case DetectTypes.SettedDetect:
                break;
        }
    }
}
