/*
 * Drives a shadow stalker through timed states. Start finds the player, and each Update dispatches
 * on CurrState and then on StalkMode, with every mode comparing the current time against deadlines
 * kept in Values[0] and Values[1]. Checker builders fill TurnOns with center or pillar objects and
 * show one at a time, and a jump followed by a landing switches to the shadow closest to the
 * player. A pillar trigger calling MakeJumpScareM leads through PreScaring to a full-screen image
 * sequence drawn in OnGUI. Finished sequences go through StalkResetM, which returns to the back
 * shadow idling, and each builder deactivates all arrays before showing its first object.
 */
using System.Collections.Generic;
using UnityEngine;

public class MrShadowManagerScr : MonoBehaviour
{
    public MrStitchesFightManagerScr Manager;
    public enum Staters
    {
        ShowingMrBack,
        Stalking,
        Ending
    }
    public Staters CurrState;
    public enum MrShadows
    {
        MrBack,
        MrsCenter,
        MrsPillar
    }
    public MrShadows CurrMrShadow;
    public enum StalkingModes
    {
        BackIdling,
        RandomCentersChecker,
        RowCentersChecker,
        RandomPillarsChecker,
        RowPillarsChecker,
        SingleChecking,
        Scaring,
        PreScaring
    }
    public StalkingModes StalkMode;
    public GameObject MrBack;
    MrShadowBackPatrolScr BackPatrollerScr;

    public GameObject[] MrsCenters;
    public GameObject[] MrsLeftPillars;
    public GameObject[] MrsRightPillars;
    /// <summary>
    /// Tuning slots read by index: 0 is the running deadline, 1 the next scare-frame time, 2–3 the
    /// idle range, 4 the single-check time, 5–6 and 9–10 the random center and pillar counts, 7–8
    /// and 11–12 the center and pillar step intervals, 13–14 the row filter radii, 15–17 the scare
    /// length, frame interval and pre-scare delay, and 18 the pillar skip half-width. The list must
    /// hold at least 19 entries.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    GameObject PlayerS;
    Explore_Movement Explorer;
    /// <summary>
    /// Time snapshot taken at the start of each stalking tick and in StalkResetM; MakeJumpScareM
    /// builds its deadline from the last snapshot rather than reading the clock.
    /// </summary>
    float Tir;
    /// <summary>
    /// Sequence shown by the checker modes, with one element active at a time, indexed by Counter.
    /// </summary>
    GameObject[] TurnOns;
    public List<JumpScareBuilder> JumpScares = new List<JumpScareBuilder>();
    Texture2D[] SelectedScare;
    /// <summary>
    /// Shared index: position in TurnOns during the checker modes and current image in
    /// SelectedScare during Scaring; MakeCheckerM and PreScaringM reset it to 0.
    /// </summary>
    int Counter;
    /// <summary>
    /// Set when the player leaves the ground while exploring, and cleared on the landing that
    /// triggers a single stalk.
    /// </summary>
    bool Jumped;
    bool DidCenterChecks;
    bool DidPillarChecks;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


    void Start()
    {
        // The patrol mode set here is flipped on every StalkResetM call.
        BackPatrollerScr = MrBack.GetComponent<MrShadowBackPatrolScr>();
        BackPatrollerScr.MovingMode = MrShadowBackPatrolScr.MoveTypes.FreeMoving;
        MrBack.SetActive(true);
        CurrMrShadow = MrShadows.MrBack;
        // PlayerS comes back through the ref parameter and must be set before Explorer is read
        // from it.
        Trackingtong.PlayerFindingMethod2(ref PlayerS);
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        // The first Update in this state calls StalkResetM, which switches CurrState to Stalking.
        CurrState = Staters.ShowingMrBack;
    }

    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // Ending has no work, so once EndTheStalkM runs no deadline is checked again and the
        // shadows stay as they were left.
        switch(CurrState)
        {
            case Staters.ShowingMrBack:
                ShowingBackM();
                break;
            case Staters.Stalking:
                StalkingM();
                break;
            case Staters.Ending:
                break;
        }
    }

    void StalkingM()
    {
        // Every mode handler compares this one snapshot against its deadlines, so a single tick
        // sees one consistent time.
        Tir = Time.time;
        switch (StalkMode)
        {
            case StalkingModes.BackIdling:
                BackIdlingM();
                // A jump followed by a landing can interrupt idling or any checker sequence and
                // switch to the single closest shadow.
                JumpDetectionM();
                break;
            case StalkingModes.SingleChecking:
                SingleStalkM();
                break;
            case StalkingModes.PreScaring:
                PreScaringM();
                break;
            case StalkingModes.Scaring:
                JumpScaringM();
                break;
            case StalkingModes.RandomCentersChecker:
                RandomCentersCheckerM();
                JumpDetectionM();
                break;
            case StalkingModes.RandomPillarsChecker:
                RandomPillarsCheckerM();
                JumpDetectionM();
                break;
            // Row modes reuse the random-mode steppers; both walk TurnOns in order and differ only
            // in how the builders filled TurnOns.
            case StalkingModes.RowCentersChecker:
                RandomCentersCheckerM();
                JumpDetectionM();
                break;
            case StalkingModes.RowPillarsChecker:
                RandomPillarsCheckerM();
                JumpDetectionM();
                break;
        }
    }
    void PreScaringM()
    {
        // Values[0] here is the pre-scare deadline set by MakeJumpScareM; once it passes, it is
        // rewritten as the scare end time and Values[1] as the first frame switch.
        if(Tir > Values[0].ParamValue)
        {
            Counter = 0;
            Values[0].ParamValue = Tir + Values[15].ParamValue;
            Values[1].ParamValue = Tir + Values[16].ParamValue;
            // The result indexes JumpScares directly, and the image set it picks is what OnGUI
            // draws.
            var RandomIndex = Trackingtong.RandomizerMethod(JumpScares.Count, 0, 4000*JumpScares.Count);
            SelectedScare = JumpScares[RandomIndex].ScareImages;
            StalkMode = StalkingModes.Scaring;
        }
    }
    void JumpScaringM()
    {
        // The end test runs before the frame test, so no frame advance happens on the tick the
        // scare ends.
        if(Tir > Values[0].ParamValue)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            StalkResetM();
        }
        else if(Tir >= Values[1].ParamValue)
        {
            // Frames loop: with 3 images Counter goes 0, 1, 2, 0, and so on, stepping each time
            // Tir reaches Values[1], which is then pushed Values[16] later.
            if(Counter < SelectedScare.Length - 1)
            {
                Counter++;
            }
            else
            {
                Counter = 0;
            }
            Values[1].ParamValue = Tir + Values[16].ParamValue;
        }
    }
    void RandomPillarsCheckerM()
    {
        // Each deadline hides the current pillar and shows the next; the last element stays up for
        // one interval, then is hidden and the stalk resets.
        if(Tir > Values[0].ParamValue)
        {
            if(Counter < TurnOns.Length - 1)
            {
                TurnOns[Counter].SetActive(false);
                Counter++;
                // While the player state is Other, a pillar whose x lies within Values[18] of the
                // player's x is left hidden, though Counter still moves past it. Example:
                // Values[18]=2, player x=10 and pillar x=11 give 9 ≤ 10 ≤ 13, so the pillar stays
                // off.
                if(Explorer.Over_State == Explore_Movement.Player_States.Other)
                {
                    var CurrPlacer = PlayerS.transform.position;
                    var SelectedPillarPlace = TurnOns[Counter].transform.position;
                    if(CurrPlacer.x >= SelectedPillarPlace.x - Values[18].ParamValue && CurrPlacer.x <= SelectedPillarPlace.x + Values[18].ParamValue)
                    {

                    }
                    else
                    {
                        TurnOns[Counter].SetActive(true);
                    }
                }
                else
                {
                    TurnOns[Counter].SetActive(true);
                }
                // Pillar steps use the interval range in Values[11]..Values[12].
                Values[0].ParamValue = Tir + Random.Range(Values[11].ParamValue, Values[12].ParamValue);
            }
            else
            {
                TurnOns[Counter].SetActive(false);
                StalkResetM();
            }
        }
    }
    void RandomCentersCheckerM()
    {
        if(Tir > Values[0].ParamValue)
        {
            // Example with three entries: entry 0 is shown by the builder, the next deadlines show
            // 1 and then 2, and the third deadline finds Counter == 2 == Length-1, so it hides
            // that entry and resets; each entry is visible for one interval.
            if(Counter < TurnOns.Length - 1)
            {
                TurnOns[Counter].SetActive(false);
                Counter++;
                TurnOns[Counter].SetActive(true);
                Values[0].ParamValue = Tir + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
            }
            else
            {
                TurnOns[Counter].SetActive(false);
                StalkResetM();
            }
        }
    }
    void SingleStalkM()
    {
        // Values[0] was set by MakeSingleStalkM to Tir + Values[4], so the closest shadow stays
        // until then.
        if(Tir > Values[0].ParamValue)
        {
            StalkResetM();
        }
    }
    void JumpDetectionM()
    {
        // Two-tick edge detection: only a change from Airborne to Grounded while Exploring
        // triggers, so standing still or staying airborne does nothing.
        if(!Jumped)
        {
            if(Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne)
            {
                Jumped = true;
            }
        }
        else
        {
            if(Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
            {
                MakeSingleStalkM();
                Jumped = false;
            }
        }
    }
    /// <summary>
    /// Shows whichever center or pillar is nearest the player in x and y, ignoring z. The search
    /// starts at 1000, so candidates at that distance or farther are never chosen, and on a tie the
    /// earlier array wins: centers, then left pillars, then right pillars.
    /// </summary>
    void MakeSingleStalkM()
    {
        Vector2 PlayerPlace = new Vector2(PlayerS.transform.position.x, PlayerS.transform.position.y);
        Vector2 CurrObj = new Vector2();
        GameObject Closelt = new GameObject();
        float DistJect = new float();
        DistJect = 1000f;
        float CurrentDitance = new float();
        foreach(var Jk in MrsCenters)
        {
            CurrObj = new Vector2(Jk.transform.position.x, Jk.transform.position.y);
            CurrentDitance = Vector2.Distance(CurrObj, PlayerPlace);
            if(CurrentDitance < DistJect)
            {
                Closelt = Jk;
                DistJect = CurrentDitance;
            }
        }
        foreach(var Jk in MrsLeftPillars)
        {
            CurrObj = new Vector2(Jk.transform.position.x, Jk.transform.position.y);
            CurrentDitance = Vector2.Distance(CurrObj, PlayerPlace);
            if(CurrentDitance < DistJect)
            {
                Closelt = Jk;
                DistJect = CurrentDitance;
            }
        }
        foreach(var Jk in MrsRightPillars)
        {
            CurrObj = new Vector2(Jk.transform.position.x, Jk.transform.position.y);
            CurrentDitance = Vector2.Distance(CurrObj, PlayerPlace);
            if(CurrentDitance < DistJect)
            {
                Closelt = Jk;
                DistJect = CurrentDitance;
            }
        }
        // Everything is hidden before the nearest object is shown, so if it was already active it
        // remains active.
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        Values[0].ParamValue = Tir + Values[4].ParamValue;
        Closelt.SetActive(true);
        StalkMode = StalkingModes.SingleChecking;
    }
    void BackIdlingM()
    {
        if(Tir > Values[0].ParamValue)
        {
            MakeCheckerM();
        }
    }

    void MakeCheckerM()
    {
        // Counter is reset here so every builder starts by showing TurnOns[0].
        Counter = 0;
        // The first phase uses only full-row sequences; the second phase adds the player-filtered
        // rows and the random picks.
        if(Manager.CurrFightState == MrStitchesFightManagerScr.Staters.SecondPhase)
        {
            var RandomNumTheSecondOne = Trackingtong.RandomizerMethod(4, 0, 16000);
            // A result that matches no case leaves the mode and Values[0] unchanged, so
            // BackIdlingM calls MakeCheckerM again on the next tick.
            switch (RandomNumTheSecondOne)
            {
                case 0:
                    MakeRowPillarsCheckerM();
                    break;
                case 1:
                    MakeRowsCenterCheckerM();
                    break;
                case 2:
                    MakeRandomPillarChecker();
                    break;
                case 3:
                    MakeRandomCenterChecker();
                    break;
            }
        }
        else
        {
            var RandomNumTheFirstOne = Trackingtong.RandomizerMethod(2, 0, 16000);
            switch (RandomNumTheFirstOne)
            {
                case 0:
                    MakeFullRowPillarsCheckerM();
                    break;
                case 1:
                    MakeFullRowsCenterCheckerM();
                    break;
            }
        }
    }
    void MakeFullRowsCenterCheckerM()
    {
        var SortedCenters = new List<GameObject>();
        var OrgCenters = new List<GameObject>();
        // Chooses the walk direction: case 0 keeps array order and case 1 reverses it, so centers
        // A, B, C become C, B, A.
        var RandomForward = Trackingtong.RandomizerMethod(2, 0, 20000);
        switch (RandomForward)
        {
            case 0:
                for (int i = 0; i < MrsCenters.Length; i++)
                {
                    SortedCenters.Add(MrsCenters[i]);
                }
                break;
            case 1:
                for (int i = MrsCenters.Length - 1; i >= 0; i--)
                {
                    SortedCenters.Add(MrsCenters[i]);
                }
                break;
        }
        // The copy into OrgCenters keeps the same order, and TurnOns is built from it.
        foreach (var Jk in SortedCenters)
        {
            OrgCenters.Add(Jk);
        }
        Values[0].ParamValue = Tir + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
        TurnOns = OrgCenters.ToArray();
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RowCentersChecker;
    }
    void MakeFullRowPillarsCheckerM()
    {
        var UnsortedPillars = new List<GameObject>();
        var SortedPillars = new List<GameObject>();
        // Both side cases build the list the same way: for each index, a separate random draw
        // takes the left or the right pillar, so the row has MrsLeftPillars.Length entries, and
        // MrsRightPillars must be at least that long.
        var RandomSideM = Trackingtong.RandomizerMethod(2, 0, 20000);
        switch (RandomSideM)
        {
            case 0:
                for (int i = 0; i < MrsLeftPillars.Length; i++)
                {
                    if (Trackingtong.RandomizerMethod(2, 0, 20000) == 0)
                    {
                        UnsortedPillars.Add(MrsLeftPillars[i]);
                    }
                    else
                    {
                        UnsortedPillars.Add(MrsRightPillars[i]);
                        
                    }
                }
                break;
            case 1:
                for (int i = 0; i < MrsLeftPillars.Length; i++)
                {
                    if (Trackingtong.RandomizerMethod(2, 0, 20000) == 0)
                    {
                        UnsortedPillars.Add(MrsLeftPillars[i]);
                    }
                    else
                    {
                        UnsortedPillars.Add(MrsRightPillars[i]);
                    }
                }
                break;
        }
        foreach (var Jk in UnsortedPillars)
        {
            SortedPillars.Add(Jk);
        }
        Values[0].ParamValue = Tir + Random.Range(Values[11].ParamValue, Values[12].ParamValue);
        TurnOns = SortedPillars.ToArray();
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RowPillarsChecker;
    }
    void MakeRowPillarsCheckerM()
    {
        var UnsortedPillars = new List<GameObject>();
        var SortedPillars = new List<GameObject>();
        var RandomSideM = Trackingtong.RandomizerMethod(2, 0, 20000);
        switch (RandomSideM)
        {
            case 0:
                for (int i = 0; i < MrsLeftPillars.Length; i++)
                {
                    if (Trackingtong.RandomizerMethod(2, 0, 20000) == 0)
                    {
                        UnsortedPillars.Add(MrsLeftPillars[i]);
                    }
                    else
                    {
                        UnsortedPillars.Add(MrsRightPillars[i]);
                        
                    }
                }
                break;
            case 1:
                for (int i = 0; i < MrsLeftPillars.Length; i++)
                {
                    if (Trackingtong.RandomizerMethod(2, 0, 20000) == 0)
                    {
                        UnsortedPillars.Add(MrsLeftPillars[i]);
                    }
                    else
                    {
                        UnsortedPillars.Add(MrsRightPillars[i]);
                    }
                }
                break;
        }
        // Keeps only the pillars closer than Values[14] to the player, in row order.
        Vector2 PlayerPlace = new Vector2(PlayerS.transform.position.x, PlayerS.transform.position.y);
        Vector2 CurrObj = new Vector2();
        float DistJect = new float();
        DistJect = Values[14].ParamValue;
        float CurrentDitance = new float();
        foreach (var Jk in UnsortedPillars)
        {
            CurrObj = new Vector2(Jk.transform.position.x, Jk.transform.position.y);
            CurrentDitance = Vector2.Distance(CurrObj, PlayerPlace);
            if (CurrentDitance < DistJect)
            {
                SortedPillars.Add(Jk);
            }
        }
        // If no pillar is close enough, the unfiltered full row is used instead; the early return
        // is there because that builder already sets the deadline, TurnOns and mode.
        if (SortedPillars.Count == 0)
        {
            MakeFullRowPillarsCheckerM();
            return;
        }
        Values[0].ParamValue = Tir + Random.Range(Values[11].ParamValue, Values[12].ParamValue);
        TurnOns = SortedPillars.ToArray();
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RowPillarsChecker;
    }

    void MakeRowsCenterCheckerM()
    {
        var SortedCenters = new List<GameObject>();
        var OrgCenters = new List<GameObject>();
        var RandomForward = Trackingtong.RandomizerMethod(2, 0, 20000);
        switch(RandomForward)
        {
            case 0:
                for (int i = 0; i < MrsCenters.Length; i++)
                {
                    SortedCenters.Add(MrsCenters[i]);
                }
                break;
            case 1:
                for (int i = MrsCenters.Length - 1; i >= 0; i--)
                {
                    SortedCenters.Add(MrsCenters[i]);
                }
                break;
        }
        // The same filter for centers uses radius Values[13] and keeps the chosen direction's
        // order.
        Vector2 PlayerPlace = new Vector2(PlayerS.transform.position.x, PlayerS.transform.position.y);
        Vector2 CurrObj = new Vector2();
        float DistJect = new float();
        DistJect = Values[13].ParamValue;
        float CurrentDitance = new float();
        foreach (var Jk in SortedCenters)
        {
            CurrObj = new Vector2(Jk.transform.position.x, Jk.transform.position.y);
            CurrentDitance = Vector2.Distance(CurrObj, PlayerPlace);
            if (CurrentDitance < DistJect)
            {
                OrgCenters.Add(Jk);
            }
        }
        if (OrgCenters.Count == 0)
        {
            MakeFullRowsCenterCheckerM();
            return;
        }
        Values[0].ParamValue = Tir + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
        TurnOns = OrgCenters.ToArray();
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RowCentersChecker;
    }

    void MakeRandomPillarChecker()
    {
        List<GameObject> Pilastres = new List<GameObject>();
        // The sequence length is a random value between Values[9] and Values[10], rounded to the
        // nearest whole number (2.6 gives 3); each slot is a separate draw, so the same pillar can
        // appear more than once.
        TurnOns = new GameObject[Mathf.RoundToInt(Random.Range(Values[9].ParamValue, Values[10].ParamValue))];
        for (int i = 0; i < MrsRightPillars.Length; i++)
        {
            Pilastres.Add(MrsRightPillars[i]);
        }
        for (int i = 0; i < MrsLeftPillars.Length; i++)
        {
            Pilastres.Add(MrsLeftPillars[i]);
        }
        for (int i = 0; i < TurnOns.Length; i++)
        {
            var RandomIndex = Trackingtong.RandomizerMethod(Pilastres.Count, 0, Pilastres.Count*4000);
            TurnOns[i] = Pilastres[RandomIndex];
        }
        Values[0].ParamValue = Tir + Random.Range(Values[11].ParamValue, Values[12].ParamValue);
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RandomPillarsChecker;
    }
    void MakeRandomCenterChecker()
    {
        // The count comes from Values[5]..Values[6], rounded; each slot is an independent draw
        // from MrsCenters, so repeats are possible.
        TurnOns = new GameObject[Mathf.RoundToInt(Random.Range(Values[5].ParamValue, Values[6].ParamValue))];
        for (int i = 0; i < TurnOns.Length; i++)
        {
            var RandomIndex = Trackingtong.RandomizerMethod(MrsCenters.Length, 0, MrsCenters.Length * 4000);
            TurnOns[i] = MrsCenters[RandomIndex];
        }
        Values[0].ParamValue = Tir + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        TurnOns[Counter].SetActive(true);
        StalkMode = StalkingModes.RandomCentersChecker;
    }
    void ShowingBackM()
    {
        if(Manager.CurrFightState == MrStitchesFightManagerScr.Staters.SecondPhase)
        {
            StalkResetM();
        }
        StalkResetM();
    }
    /// <summary>
    /// Returns to idling with the back shadow: the next checker is scheduled Values[2]..Values[3]
    /// seconds from now, and the patrol mode alternates between FreeMoving and KeepingNear on each
    /// call.
    /// </summary>
    public void StalkResetM()
    {
        StalkMode = StalkingModes.BackIdling;
        CurrMrShadow = MrShadows.MrBack;
        // The clock is read here because ShowingBackM reaches this method without StalkingM having
        // set Tir.
        Tir = Time.time;
        Values[0].ParamValue = Tir + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
        switch (BackPatrollerScr.MovingMode)
        {
            case MrShadowBackPatrolScr.MoveTypes.FreeMoving:
                BackPatrollerScr.MovingMode = MrShadowBackPatrolScr.MoveTypes.KeepingNear;
                break;
            case MrShadowBackPatrolScr.MoveTypes.KeepingNear:
                BackPatrollerScr.MovingMode = MrShadowBackPatrolScr.MoveTypes.FreeMoving;
                break;
        }
        // If MrBack is already active, the arrays are left untouched.
        if (!MrBack.activeInHierarchy)
        {
            DisableArrays(MrsCenters);
            DisableArrays(MrsLeftPillars);
            DisableArrays(MrsRightPillars);
            MrBack.SetActive(true);
        }
        CurrState = Staters.Stalking;
    }
    void DisableArrays(GameObject[] ObjtsArr)
    {
        foreach (var ObjJet in ObjtsArr)
        {
            ObjJet.SetActive(false);
        }
    }
    /// <summary>
    /// Moves the player into Interacting and schedules PreScaring to end Values[17] after the last
    /// Tir snapshot; the pillar detector calls this when the player touches an active pillar.
    /// </summary>
    public void MakeJumpScareM()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Values[0].ParamValue = Tir + Values[17].ParamValue;
        StalkMode = StalkingModes.PreScaring;
    }
    /// <summary>
    /// Same nearest-object search as MakeSingleStalkM, but measured from BasePos; it changes
    /// neither StalkMode nor any deadline, so the current mode keeps its timers.
    /// </summary>
    public GameObject ActivateTheCloserOneOnCall(Vector3 BasePos)
    {
        Vector2 PlayerPlace = new Vector2(BasePos.x, BasePos.y);
        Vector2 CurrObj = new Vector2();
        GameObject Closelt = new GameObject();
        float DistJect = new float();
        DistJect = 1000f;
        float CurrentDitance = new float();
        foreach (var Jk in MrsCenters)
        {
            CurrObj = new Vector2(Jk.transform.position.x, Jk.transform.position.y);
            CurrentDitance = Vector2.Distance(CurrObj, PlayerPlace);
            if (CurrentDitance < DistJect)
            {
                Closelt = Jk;
                DistJect = CurrentDitance;
            }
        }
        foreach (var Jk in MrsLeftPillars)
        {
            CurrObj = new Vector2(Jk.transform.position.x, Jk.transform.position.y);
            CurrentDitance = Vector2.Distance(CurrObj, PlayerPlace);
            if (CurrentDitance < DistJect)
            {
                Closelt = Jk;
                DistJect = CurrentDitance;
            }
        }
        foreach (var Jk in MrsRightPillars)
        {
            CurrObj = new Vector2(Jk.transform.position.x, Jk.transform.position.y);
            CurrentDitance = Vector2.Distance(CurrObj, PlayerPlace);
            if (CurrentDitance < DistJect)
            {
                Closelt = Jk;
                DistJect = CurrentDitance;
            }
        }
        MrBack.SetActive(false);
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        Closelt.SetActive(true);
        return Closelt;
    }

    /// <summary>
    /// Final state: the back shadow is shown and kept near, and all other shadows are hidden; with
    /// CurrState at Ending, UberM does no further work.
    /// </summary>
    public void EndTheStalkM()
    {
        StalkMode = StalkingModes.BackIdling;
        CurrMrShadow = MrShadows.MrBack;
        BackPatrollerScr.MovingMode = MrShadowBackPatrolScr.MoveTypes.KeepingNear;
        DisableArrays(MrsCenters);
        DisableArrays(MrsLeftPillars);
        DisableArrays(MrsRightPillars);
        MrBack.SetActive(true);
        CurrState = Staters.Ending;
    }

    void OnGUI()
    {
        // Drawn only during Scaring, with SelectedScare and Counter set by PreScaringM; the image
        // fills the whole screen.
        if(CurrState == Staters.Stalking && StalkMode == StalkingModes.Scaring)
        {
            GUI.depth = 0;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), SelectedScare[Counter] as Texture);
        }
    }
}
