/*
 * Runs the level-up sequence as a state machine that Update steps once per frame. It holds the
 * player in place, takes over the camera, brings in a banner and three stat icons (Hp, Attack,
 * Stamina), lets the player move between them and confirm one, then applies that stat, heals the
 * player, raises the level and returns the camera. Timed steps share Values[0] as a deadline and
 * Values[1] as a start time, with durations read from other Values entries. The icons report
 * progress through their CurrPosState, and the manager polls that before it moves on. Once every
 * tracked child has deactivated itself, the manager hands its own transform to ObjectPool.Recycle.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelUpFabManagerScr : MonoBehaviour
{
    /// <summary>
    /// Amounts added to MaxHealth, PlayerPower and MaxStamina when the matching icon is committed;
    /// they also set the after value shown in each text anchor during selection.
    /// </summary>
    public int HpIncrease;
    public int AttackIncrease;
    public float StaminaIncrease;

    /// <summary>
    /// Banner sprite. Once its mover reports AtStart, the icons are released; it is sent off screen
    /// as the last step before fading out.
    /// </summary>
    public GameObject LevelUpObjt;
    private LevelUpSelectObjtScr LevelUpScr;
    /// <summary>
    /// Letters sprite with its own mover, sent off screen as soon as a choice is committed.
    /// </summary>
    public GameObject LevelUpLetters;
    private LevelUpSelectObjtScr2 LevelUpLetterScr;

    public GameObject HpObjt;
    private LevelUpSelectObjtScr HpScr;

    public GameObject AttackObjt;
    private LevelUpSelectObjtScr AttackScr;

    public GameObject StaminaObjt;
    private LevelUpSelectObjtScr StaminaScr;

    //  text selectors
    public LevelUpTextAnchorScr LeftText;
    /// <summary>
    /// LeftText shows Hp, MidText shows Attack and RightText shows Stamina; each gets LeftVal as
    /// the current value and RightVal as the value after the increase.
    /// </summary>
    public LevelUpTextAnchorScr MidText;
    public LevelUpTextAnchorScr RightText;

    /// <summary>
    /// Confetti object, turned on at enable; FadingOutM waits for it to be inactive before
    /// recycling.
    /// </summary>
    public GameObject Particler;
    /// <summary>
    /// Particle objects moved in front of the chosen icon and played once that icon reaches its
    /// chosen spot.
    /// </summary>
    public GameObject AttackParts;
    public GameObject HpParts;
    public GameObject StaminaParts;

    private LevelUpConfettiManagerScr ParticlerScr;
    private Character_Follow CameraMan;

    /// <summary>
    /// Slots read by index: 0 is the current deadline and 1 a start time. Entries 2 to 6 are the
    /// delays for the icon spacing, show start, show end, leave and confetti head start. Entries 7
    /// and 8 hold the saved camera height and distance, and 9 and 10 the height and distance used
    /// during the level-up, so at least eleven entries are needed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Clips by index: 0 on moving between icons, 1 on a confirm press and its release, 2 on
    /// backing out, 3 when the stat is applied, and 4 and 5 together on enable.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// CurrState picks which step Update runs this frame.
    /// </summary>
    public Staters CurrState;
    public LevelUpSelections CurrSelection;
    /// <summary>
    /// PrevSelection is only ever set to Hp, Attack or Stamina; the switcher and the commit logic
    /// read it instead of CurrSelection.
    /// </summary>
    private LevelUpSelections PrevSelection;
    private GameObject PlayerS;
    /// <summary>
    /// Player position captured on enable; the early states pin the player to it.
    /// </summary>
    private Vector3 LevelUpPos;
    /// <summary>
    /// SettedLeave makes the camera hand-back in FadingOutM run once per run.
    /// </summary>
    private bool SettedLeave;
    /// <summary>
    /// LimitedStick blocks repeat moves until the stick is back inside -0.5 to 0.5 and no arrow key
    /// is held; AcceptLimiter requires a release between confirm or cancel presses.
    /// </summary>
    private bool LimitedStick;
    private bool AcceptLimiter;

    /// <summary>
    /// Runs on every activation, including reuse from the pool; component lookups are cached only
    /// on the first enable, which is detected by LevelUpScr still being null.
    /// </summary>
    private void OnEnable()
    {
        if (LevelUpScr == null)
        {
            CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            HpScr = HpObjt.GetComponent<LevelUpSelectObjtScr>();
            AttackScr = AttackObjt.GetComponent<LevelUpSelectObjtScr>();
            StaminaScr = StaminaObjt.GetComponent<LevelUpSelectObjtScr>();

            ParticlerScr = Particler.GetComponent<LevelUpConfettiManagerScr>();
            LevelUpLetterScr = LevelUpLetters.GetComponent<LevelUpSelectObjtScr2>();
            LevelUpScr = LevelUpObjt.GetComponent<LevelUpSelectObjtScr>();
        }

        // Captured here, before any PlayerPosKeepingM call, so the player is held where the
        // level-up began.
        LevelUpPos = PlayerS.transform.position;
        Trackingtong.PlayOneShotOnSecondary(Sounds[4].Clip);
        Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);
        SettedLeave = false;
        Particler.SetActive(true);
        // None means no icon is highlighted yet; AwaitingIconsM later opens the menu on Attack.
        CurrSelection = LevelUpSelections.None;
        // The confetti plays alone for at least Values[6] seconds before the banner appears.
        Values[0].ParamValue = Time.time + Values[6].ParamValue;
        CurrState = Staters.ConfetiHeadStarting;
    }

    /// <summary>
    /// Only the states up to Confirming keep pinning the player; from AwaitingSelection on, the
    /// player's position is left alone.
    /// </summary>
    void Update()
    {
        switch (CurrState)
        {
            case Staters.ConfetiHeadStarting: PlayerPosKeepingM(); ConfettiStartingM(); break;
            case Staters.AwaitingLevelUp: PlayerPosKeepingM(); AwaitingLevelUpM(); break;
            case Staters.ActivatingIcons: PlayerPosKeepingM(); ActivatingIconsM(); break;
            case Staters.AwaitingIcons: PlayerPosKeepingM(); AwaitingIconsM(); break;
            case Staters.Selecting: PlayerPosKeepingM(); SelectingM(); break;
            case Staters.Confirming: PlayerPosKeepingM(); ConfirmingM(); break;
            case Staters.AwaitingSelection: AwaitingSelectionM(); break;
            case Staters.SelectionShowingStart: SelectionShowStartM(); break;
            case Staters.SelectionShowingEnd: SelectionShowEndM(); break;
            case Staters.AwaitingLeave: AwaitingLeaveM(); break;
            case Staters.FadingOut: FadingOutM(); break;
        }
    } //Update

    #region Keepers

    /// <summary>
    /// Writes the position back only when it differs, keeping the player still while the menu is
    /// open.
    /// </summary>
    private void PlayerPosKeepingM()
    {
        if (PlayerS != null && PlayerS.transform.position != LevelUpPos)
        {PlayerS.transform.position = LevelUpPos;}
    } //PlayerPosKeepingM

    /// <summary>
    /// Waits for both its own deadline and CameraMan.MaxTime. It then saves the camera's height and
    /// distance into Values[7] and Values[8] so FadingOutM can restore them, aims the camera at the
    /// player using Values[9] and Values[10], and shows the banner in its Selected look.
    /// </summary>
    private void ConfettiStartingM()
    {
        if (Time.time > Values[0].ParamValue && Time.time > CameraMan.MaxTime)
        {
            CameraMan.IgnoreClampers = true;
            Values[7].ParamValue = CameraMan.HeighForOther;
            Values[8].ParamValue = CameraMan.OtherDistance;
            CameraMan.MakeHeighHolder2(Values[9].ParamValue);
            CameraMan.OtherDistance = Values[10].ParamValue;
            CameraMan.OtherToFollow = PlayerS;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            LevelUpScr.CurrSpriteState = LevelUpSelectObjtScr.SpriteStaters.Selected;
            LevelUpObjt.SetActive(true);
            CurrState = Staters.AwaitingLevelUp;
        }
    } //ConfettiStartingM

    /// <summary>
    /// The icons, the banner and the confetti each deactivate themselves when done, so once all
    /// five are inactive the manager recycles itself. Until then it restores the saved camera
    /// values once.
    /// </summary>
    private void FadingOutM()
    {
        if (HpObjt.activeInHierarchy == false && AttackObjt.activeInHierarchy == false &&
            StaminaObjt.activeInHierarchy == false && LevelUpObjt.activeInHierarchy == false && Particler.activeInHierarchy == false)
        {
            ObjectPool.Recycle(this.transform);
        }
        else
        {
            // Skipped if the camera already follows the player; SettedLeave keeps this from
            // repeating on later frames.
            if (!SettedLeave && CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingPlayer)
            {
                CameraMan.MakeHeighHolder2(Values[7].ParamValue);
                CameraMan.OtherDistance = Values[8].ParamValue;
                CameraMan.IgnoreClampers = false;
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
                CameraMan.OtherToFollow = null;
                SettedLeave = true;
            }
        }
    } //FadingOutM

    /// <summary>
    /// After the Values[5] wait, sends the banner off screen and sets the player's experience
    /// tracker to OuttroMaking.
    /// </summary>
    private void AwaitingLeaveM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            LevelUpScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromStart;
            PlayerS.GetComponent<PlayerExperienceTracker>().CurrState = PlayerExperienceTracker.Staters.OuttroMaking;
            CurrState = Staters.FadingOut;
        }
    } //AwaitingLeaveM

    /// <summary>
    /// After Values[4] seconds of display, sends only the chosen icon off from its chosen spot; the
    /// other two already left in SelectionMakerM.
    /// </summary>
    private void SelectionShowEndM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            switch (PrevSelection)
            {
                case LevelUpSelections.Attack: AttackScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromChosen; break;
                case LevelUpSelections.Hp: HpScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromChosen; break;
                case LevelUpSelections.Stamina: StaminaScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromChosen; break;
            }

            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
            CurrState = Staters.AwaitingLeave;
        }
    } //SelectionShowEndM

    /// <summary>
    /// Applies the chosen stat after the Values[3] wait. Example: MaxHealth 100 with HpIncrease 10
    /// becomes 110 and LeftText.LeftVal is set to 110, matching the RightVal left over from
    /// selection. Every choice also sets status to Normal, adds one to PlayerLevel and starts the
    /// Values[4] timer.
    /// </summary>
    private void SelectionShowStartM()
    {
        if (Time.time > Values[0].ParamValue)
        {
            switch (PrevSelection)
            {
                case LevelUpSelections.Attack:
                    PlayerS.GetComponent<Explore_Movement>().PlayerPower += AttackIncrease;
                    MidText.LeftVal = PlayerS.GetComponent<Explore_Movement>().PlayerPower;
                    break;

                case LevelUpSelections.Hp:
                    PlayerS.GetComponent<PlayerHeatlhScript>().MaxHealth += HpIncrease;
                    LeftText.LeftVal = PlayerS.GetComponent<PlayerHeatlhScript>().MaxHealth;
                    break;

                case LevelUpSelections.Stamina:
                    PlayerS.GetComponent<Explore_Movement>().MaxStamina += StaminaIncrease;
                    RightText.LeftVal = PlayerS.GetComponent<Explore_Movement>().MaxStamina;
                    break;
            } //PrevSelection

            Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
            // Runs after the increase, so the refill reaches the new maximum.
            PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth = PlayerS.GetComponent<PlayerHeatlhScript>().MaxHealth;
            PlayerS.GetComponent<PlayerExperienceTracker>().PlayerLevel++;
            Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
            // Starts the confetti fade; FadingOutM later waits for Particler to be inactive.
            ParticlerScr.MakeFadeM();
            CurrState = Staters.SelectionShowingEnd;
        }
    } //SelectionShowStartM

    /// <summary>
    /// Polls the committed icon every frame until its mover reports AtChosen, then starts that
    /// icon's particles and the show timer.
    /// </summary>
    private void AwaitingSelectionM()
    {
        switch (PrevSelection)
        {            
            case LevelUpSelections.Attack:
                if (AttackScr.CurrPosState == LevelUpSelectObjtScr.PosStaters.AtChosen)
                {MakeSelectionShowStartM(AttackObjt, AttackParts);}
                break;
            
            case LevelUpSelections.Hp:
                if (HpScr.CurrPosState == LevelUpSelectObjtScr.PosStaters.AtChosen)
                {MakeSelectionShowStartM(HpObjt, HpParts);}
                break;

            case LevelUpSelections.Stamina:
                if (StaminaScr.CurrPosState == LevelUpSelectObjtScr.PosStaters.AtChosen)
                {MakeSelectionShowStartM(StaminaObjt, StaminaParts);}
                break;
        }        
    }

    /// <summary>
    /// The parameter Particler shadows the field of the same name, so only the passed particle
    /// object is moved and played. It is placed 0.3 units along the icon's forward vector, and the
    /// Values[3] deadline is set for SelectionShowStartM.
    /// </summary>
    private void MakeSelectionShowStartM(GameObject TargetObjt, GameObject Particler)
    {
        Particler.transform.position = TargetObjt.transform.position + TargetObjt.transform.forward * 0.3f;
        Particler.particleSystem.Play();
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
        CurrState = Staters.SelectionShowingStart;
    }
    #endregion

    #region Confirmation

    /// <summary>
    /// Second step of choosing: the highlighted icon plays its Chosen animation, a new confirm
    /// press commits, and a cancel press returns to Selecting.
    /// </summary>
    private void ConfirmingM()
    {
        SelectingStatesMakerM2();

        //release just once
        if (Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("joystick button 0"))
        {
            // AcceptLimiter is still set by the Enter press that came from Selecting. That press's
            // release plays Sounds[1] and clears the limiter, so only a later press can commit or
            // cancel.
            if (AcceptLimiter)
            {
                Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
                AcceptLimiter = false;
            }
        }

        if (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0"))
        {
            if (!AcceptLimiter)
            {
                AcceptLimiter = true;
                SelectionMakerM();
                // SelectionMakerM has already set the icons moving, so AwaitingSelection only
                // waits for the chosen one to arrive.
                CurrState = Staters.AwaitingSelection;
            }
        }

        if (Input.GetKeyDown(KeyCode.Backspace) || Input.GetButtonDown("joystick button 1"))
        {
            if (!AcceptLimiter)
            {
                Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
                // Left set so Selecting ignores Enter until a release of confirm or cancel clears
                // it.
                AcceptLimiter = true;
                CurrState = Staters.Selecting;
            }
        }
    } //ConfirmingM

    /// <summary>
    /// Commits PrevSelection: the letters and the two other icons leave from their start spots, the
    /// chosen icon heads to its chosen spot, and its text anchor is marked chosen while the other
    /// two go inactive.
    /// </summary>
    private void SelectionMakerM()
    {
        LevelUpLetterScr.CurrPosState = LevelUpSelectObjtScr2.PosStaters.LeavingFromStart;
        switch (PrevSelection)
        {
            case LevelUpSelections.Attack:
                LeftText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                MidText.MakeChosenM();
                RightText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;

                AttackScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.ToChosen;
                HpScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromStart;
                StaminaScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromStart;
                break;

            case LevelUpSelections.Hp:
                LeftText.MakeChosenM();
                MidText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                RightText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;

                AttackScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromStart;
                HpScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.ToChosen;
                StaminaScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromStart;
                break;

            case LevelUpSelections.Stamina:
                LeftText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                MidText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                RightText.MakeChosenM();

                AttackScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromStart;
                HpScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.LeavingFromStart;
                StaminaScr.CurrPosState = LevelUpSelectObjtScr.PosStaters.ToChosen;
                break;
        }
    } //SelectionMakerM

    #endregion

    #region Selecting

    /// <summary>
    /// First step of choosing, run every frame: it reapplies the level-up camera height, records
    /// the highlight, updates sprite and text states, and refreshes the preview numbers, all before
    /// reading input.
    /// </summary>
    private void SelectingM()
    {
        CameraMan.MakeHeighHolder2(Values[9].ParamValue);
        PreSelectMakerM();
        SelectingStatesMakerM();
        SelectingValsSetterM();

        // Rearms LimitedStick when the stick is back inside the dead zone and no arrow is held, so
        // a held direction moves the highlight only one icon.
        if (Input.GetAxis("X axis") < 0.5f && Input.GetAxis("X axis") > -0.5f &&
            !Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow))
        {LimitedStick = false;}

        // A stick held past -0.5 stays true every frame; LimitedStick lets only the first of those
        // frames switch.
        if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetAxis("X axis") <= -0.5f)
        {
            if (!LimitedStick)
            {
                Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                LimitedStick = true;
                SelectiongSwitcherM(Directions.Left);
            }
        }

        if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetAxis("X axis") >= 0.5f)
        {
            if (!LimitedStick)
            {
                Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
                LimitedStick = true;
                SelectiongSwitcherM(Directions.Right);
            }
        }

        // The first press moves to Confirming and sets AcceptLimiter, so that same press cannot
        // also commit there.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0"))
        {
            if (!AcceptLimiter)
            {
                Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
                AcceptLimiter = true;
                CurrState = Staters.Confirming;
            }
        }

        // Any release of confirm or cancel rearms AcceptLimiter, including the Backspace release
        // after coming back from Confirming.
        if (Input.GetKeyUp(KeyCode.Backspace) || Input.GetButtonUp("joystick button 1") ||
            Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("joystick button 0"))
        {AcceptLimiter = false;}
    } //SelectingM

    /// <summary>
    /// Confirming counterpart of SelectingStatesMakerM: the highlighted icon gets the Chosen sprite
    /// state and the rest get Unselected.
    /// </summary>
    private void SelectingStatesMakerM2()
    {
        switch (CurrSelection)
        {
            case LevelUpSelections.None: ScrSelectFeedingM2(LevelUpScr); break;
            case LevelUpSelections.Attack: ScrSelectFeedingM2(AttackScr); break;
            case LevelUpSelections.Hp: ScrSelectFeedingM2(HpScr); break;
            case LevelUpSelections.Stamina: ScrSelectFeedingM2(StaminaScr); break;
        }
    }

    private void ScrSelectFeedingM2(LevelUpSelectObjtScr Selected)
    {
        ActivateOnlyFeedScrM(Selected, ref LevelUpScr, LevelUpSelectObjtScr.SpriteStaters.Chosen);
        ActivateOnlyFeedScrM(Selected, ref AttackScr, LevelUpSelectObjtScr.SpriteStaters.Chosen);
        ActivateOnlyFeedScrM(Selected, ref HpScr, LevelUpSelectObjtScr.SpriteStaters.Chosen);
        ActivateOnlyFeedScrM(Selected, ref StaminaScr, LevelUpSelectObjtScr.SpriteStaters.Chosen);
    } //ScrSelectFeedingM2

    /// <summary>
    /// Gives the icon under CurrSelection the Selected look and activates only its text anchor;
    /// with None, only the banner is highlighted.
    /// </summary>
    private void SelectingStatesMakerM()
    {
        switch (CurrSelection)
        {
            case LevelUpSelections.None: ScrSelectFeedingM(LevelUpScr); break;

            case LevelUpSelections.Attack:
                LeftText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                MidText.CurrState = LevelUpTextAnchorScr.Staters.Active;
                RightText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                ScrSelectFeedingM(AttackScr);
                break;

            case LevelUpSelections.Hp:
                LeftText.CurrState = LevelUpTextAnchorScr.Staters.Active;
                MidText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                RightText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                ScrSelectFeedingM(HpScr);
                break;

            case LevelUpSelections.Stamina:
                LeftText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                MidText.CurrState = LevelUpTextAnchorScr.Staters.Inactive;
                RightText.CurrState = LevelUpTextAnchorScr.Staters.Active;
                ScrSelectFeedingM(StaminaScr);
                break;
        } //switch ; CurrSelection
    } //SelectingStatesMakerM

    /// <summary>
    /// Recomputes the before and after values every frame from the live player stats. Example:
    /// PlayerPower 5 with AttackIncrease 2 gives MidText 5 and 7.
    /// </summary>
    private void SelectingValsSetterM()
    {
        Explore_Movement PlayerMoves = PlayerS.GetComponent<Explore_Movement>();
        PlayerHeatlhScript PlayerHealth = PlayerS.GetComponent<PlayerHeatlhScript>();

        LeftText.LeftVal = PlayerHealth.MaxHealth;
        LeftText.RightVal = PlayerHealth.MaxHealth + HpIncrease;

        MidText.LeftVal = PlayerMoves.PlayerPower;
        MidText.RightVal = PlayerMoves.PlayerPower + AttackIncrease;

        RightText.LeftVal = PlayerMoves.MaxStamina;
        RightText.RightVal = PlayerMoves.MaxStamina + StaminaIncrease;
    } //SelectingValsSetterM

    private void ScrSelectFeedingM(LevelUpSelectObjtScr Selected)
    {
        ActivateOnlyFeedScrM(Selected, ref LevelUpScr, LevelUpSelectObjtScr.SpriteStaters.Selected);
        ActivateOnlyFeedScrM(Selected, ref AttackScr, LevelUpSelectObjtScr.SpriteStaters.Selected);
        ActivateOnlyFeedScrM(Selected, ref HpScr, LevelUpSelectObjtScr.SpriteStaters.Selected);
        ActivateOnlyFeedScrM(Selected, ref StaminaScr, LevelUpSelectObjtScr.SpriteStaters.Selected);
    } //ScrSelectFeedingM

    /// <summary>
    /// Compares by reference: the script matching Select gets ToState and every other one gets
    /// Unselected, each written only when it changes.
    /// </summary>
    private void ActivateOnlyFeedScrM(LevelUpSelectObjtScr Select, ref LevelUpSelectObjtScr ToMod, 
        LevelUpSelectObjtScr.SpriteStaters ToState)
    {
        if (ToMod == Select)
        {
            if (ToMod.CurrSpriteState != ToState)
            {ToMod.CurrSpriteState = ToState;}
        }
        else
        {
            if (ToMod.CurrSpriteState != LevelUpSelectObjtScr.SpriteStaters.Unselected)
            {ToMod.CurrSpriteState = LevelUpSelectObjtScr.SpriteStaters.Unselected;}
        }
    } //ActivateOnlyFeedScrM

    /// <summary>
    /// Copies CurrSelection into PrevSelection only for the three stats, so a None highlight leaves
    /// the last stat as the base for switching.
    /// </summary>
    private void PreSelectMakerM()
    {
        if (CurrSelection == LevelUpSelections.Attack || CurrSelection == LevelUpSelections.Hp || CurrSelection == LevelUpSelections.Stamina)
        {
            if (PrevSelection != CurrSelection)
            {PrevSelection = CurrSelection;}
        }
    } //PreSelectMakerM

    /// <summary>
    /// Steps the highlight around the ring Hp, Attack, Stamina with wrap-around, starting from
    /// PrevSelection. Example: from Attack, Left gives Hp and Right gives Stamina; from Hp, Left
    /// wraps to Stamina.
    /// </summary>
    private void SelectiongSwitcherM(Directions ToDirection)
    {
        switch (PrevSelection)
        {
            case LevelUpSelections.Attack:
                switch (ToDirection)
                {
                    case Directions.Left: CurrSelection = LevelUpSelections.Hp; break;
                    case Directions.Right: CurrSelection = LevelUpSelections.Stamina; break;
                }
                break;

            case LevelUpSelections.Hp:
                switch (ToDirection)
                {
                    case Directions.Left: CurrSelection = LevelUpSelections.Stamina; break;
                    case Directions.Right: CurrSelection = LevelUpSelections.Attack; break;
                }
                break;

            case LevelUpSelections.Stamina:
                switch (ToDirection)
                {
                    case Directions.Left: CurrSelection = LevelUpSelections.Attack; break;
                    case Directions.Right: CurrSelection = LevelUpSelections.Hp; break;
                }
                break;
        } //switch ; prev selection
    } //SelectiongSwitcherM

    private void TextSelectionManagerM()
    {
    } //TextSelectionManagerM
    #endregion

    #region Actives and awaitings
    /// <summary>
    /// Waits until all three icons have settled at their start spots, then clears AcceptLimiter and
    /// opens selection on Attack.
    /// </summary>
    private void AwaitingIconsM()
    {
        if (HpScr.CurrPosState == LevelUpSelectObjtScr.PosStaters.AtStart &&
            AttackScr.CurrPosState == LevelUpSelectObjtScr.PosStaters.AtStart &&
            StaminaScr.CurrPosState == LevelUpSelectObjtScr.PosStaters.AtStart)
        {
            AcceptLimiter = false;
            CurrSelection = LevelUpSelections.Attack;
            CurrState = Staters.Selecting;
        }
    } //AwaitingIconsM

    /// <summary>
    /// Hp and Stamina appear Values[2] seconds after Attack, timed from AwaitingLevelUpM.
    /// </summary>
    private void ActivatingIconsM()
    {
        if (Time.time >= Values[1].ParamValue)
        {
            HpObjt.SetActive(true);
            StaminaObjt.SetActive(true);
            CurrState = Staters.AwaitingIcons;
        }
    } //ActivatingIconsM

    /// <summary>
    /// Once the banner has settled, shows the letters and the Attack icon, then starts the
    /// Values[2] delay for the other two.
    /// </summary>
    private void AwaitingLevelUpM()
    {
        if (LevelUpScr.CurrPosState == LevelUpSelectObjtScr.PosStaters.AtStart)
        {
            LevelUpLetters.SetActive(true);
            AttackObjt.SetActive(true);
            Values[0].ParamValue = Time.time;
            Values[1].ParamValue = Values[0].ParamValue + Values[2].ParamValue;
            CurrState = Staters.ActivatingIcons;
        }
    } //AwaitingLevelUpM
    #endregion

    public enum Directions { Left, Right }
    public enum LevelUpSelections { Hp, Attack, Stamina, None, Done }
    /// <summary>
    /// Listed out of run order: OnEnable enters ConfetiHeadStarting first.
    /// </summary>
    public enum Staters
    {
        AwaitingLevelUp,
        ActivatingIcons,
        AwaitingIcons,
        Selecting,
        Confirming,
        AwaitingSelection,
        SelectionShowingStart,
        SelectionShowingEnd,
        AwaitingLeave,
        FadingOut,
        ConfetiHeadStarting
    }
} //LevelUpFabManagerScr
