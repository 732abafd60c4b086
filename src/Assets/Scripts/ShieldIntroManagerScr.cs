/*
 * Runs a one-time combat tutorial as a per-frame state machine. Start checks a PlayerPrefs flag
 * and either disables the object or caches the enemy, dialog and camera components, after which
 * Update dispatches on CurrState each frame. Each state method polls one condition and then sets
 * up the next state: the player being found, the enemy entering combat, the dialog component
 * turning off, the limiters manager going idle, a key press, or a tk2d AnimationCompleted
 * callback. Dialogs, ArrowPosOffsets and Values are read by fixed index, Values[0] doubles as
 * storage for the pre-slowdown Time.timeScale, and Limiter is the shared one-shot guard for
 * frame-timed effects. Both closing states write 0 to the enabling pref and deactivate the object,
 * so a later Start skips the tutorial.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShieldIntroManagerScr : MonoBehaviour
{
    /// <summary>
    /// The handlers chain the states as follows, which differs from the declaration order. The
    /// sword chain goes SwordAppearing, SwordDialog, SwordInputting, SwordPrepping, SwordHolding,
    /// SwordAttacking, then StaminaDialog. The jump and duck chains each go appearing, dialog,
    /// hinting, inputting, dodging, with StaminaAfterDialog between them and FinalDialog last.
    /// </summary>
    public enum Staters { FindingPlayer, AwaitingCombat, AwaitingInCombat, IntroductionDialog, SwordAppearing,
    SwordDialog, SwordPrepping, SwordHolding, SwordAttacking, StaminaDialog,
    JumpAppearing, JumpDialog, AminowanaHinting1, JumpDodgingInputting, JumpDodging, DuckAppearing, DuckDialog, AminowanaHinting2, DuckDodgingInputting, DuckDodging,
    FinalDialog, SwordInputting, StaminaAfterDialog}
    /// <summary>
    /// PlayerPrefs key: the tutorial runs only when it holds 1, and both exits set it to 0.
    /// </summary>
    public string EnablingPref;
    /// <summary>
    /// Read by indices 0 through 6, in the order the intro, sword, stamina, jump, after-jump, duck
    /// and final states open them, so at least seven entries are needed.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    /// <summary>
    /// Index 0 holds Time.timeScale saved just before a dodge slowdown and is written back when the
    /// player reacts; index 1 is the scale applied during the dodge prompts.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private tk2dSpriteAnimator PlayerMinator;
    public GameObject TutorialEnemy;
    private EnemyHealthPointsScript EnemScr;
    private tk2dSpriteAnimator EnemMinator;
    public GameObject AnchorObjt;
    private Character_Follow CameraMan;
    public GameObject DialogObjt;
    private DialogScript Dialogger;
    public CombatLimitersManagerScr LimitersManager;
    /// <summary>
    /// Indices used: 0 sword limiter, 1 stamina bar anchor, 2 jump limiter, 3 duck limiter, so four
    /// entries are needed.
    /// </summary>
    public Vector2[] ArrowPosOffsets;
    public Staters CurrState;
    /// <summary>
    /// One-shot guard: it is cleared by the input states and set after the hit or miss effects run,
    /// so those effects fire once per attack even though their handlers run every frame.
    /// </summary>
    private bool Limiter;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 for a missing key, so the tutorial starts only when the pref was set to
        // exactly 1.
        if (PlayerPrefs.GetInt(EnablingPref) != 1)
            UsedBootM();
        else
            UnUsedBootM();
    }
    // Update is called once per frame
    void Update()
    {
        UberM();
    }
    private void UberM()
    {
        // One handler runs per frame; a state change made by a handler is picked up on the next
        // frame's dispatch.
        switch (CurrState)
        {
            case Staters.FindingPlayer:
                FindingPlayerM();
                break;
            case Staters.AwaitingCombat:
                AwaitingCombatM();
                break;
            case Staters.AwaitingInCombat:
                AwaitingInCombatM();
                break;
            case Staters.IntroductionDialog:
                FirstTalkingM();
                break;
            case Staters.SwordAppearing:
                SwordAppearingM();
                break;
            case Staters.SwordDialog:
                SwordTalkingM();
                break;
            case Staters.SwordInputting:
                SwordInputtingM();
                break;
            case Staters.SwordPrepping:
                SwordPreppingM();
                break;
            case Staters.SwordHolding:
                SwordHoldingM();
                break;
            case Staters.SwordAttacking:
                SwordAttackingM();
                break;
            case Staters.StaminaDialog:
                StaminaTalkingM();
                break;
            case Staters.JumpAppearing:
                JumpAppearingM();
                break;
            case Staters.JumpDialog:
                JumpTalkingM();
                break;
            case Staters.AminowanaHinting1:
                JumpHintingM();
                break;
            case Staters.JumpDodgingInputting:
                AwaitingJumpPressM();
                break;
            case Staters.JumpDodging:
                JumpDodgingM();
                break;
            case Staters.StaminaAfterDialog:
                AfterStaminaTalkingM();
                break;
            case Staters.DuckAppearing:
                DuckAppearingM();
                break;
            case Staters.DuckDialog:
                DuckTalkingM();
                break;
            case Staters.AminowanaHinting2:
                DuckHintingM();
                break;
            case Staters.DuckDodgingInputting:
                AwaitingDuckPressM();
                break;
            case Staters.DuckDodging:
                DuckDodgingM();
                break;
            case Staters.FinalDialog:
                FinalTalkingM();
                break;
        }
    }
    private void FinalTalkingM()
    {
        // The dialog component turning disabled is treated as the dialog having ended; until then
        // this state does nothing.
        if (!Dialogger.enabled)
        {
            // Unlike the intro exit, this exit re-enables sword and jump use before handing
            // camera, enemy and player back to normal play.
            Explorer.CanSwordUse = true;
            Explorer.CanJumpUse = true;
            PlayerPrefs.SetInt(EnablingPref, 0);
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
            gameObject.SetActive(false);
        }
    }
    private void DuckDodgingM()
    {
        // The miss effects (attack sound and stamina regen) run once, when the enemy's duck attack
        // reaches its damage frame, because AwaitingDuckPressM left Limiter cleared.
        if (EnemMinator.CurrentFrame >= EnemScr.Attacks[1].AnimDamageFrame && !Limiter)
        {
            Trackingtong.TrySinglePlayOnObjtOrSecond(EnemScr.gameObject, EnemScr.Attacks[1].AttackSound);
            EnemScr.PublicAttackMissPlayerStaminaRegenM(EnemScr.Attacks[1].StaminaRegenOnMiss);
            Limiter = true;
        }
        // Plain assignment replaces the previous callback, so setting it every frame never stacks
        // handlers.
        EnemMinator.AnimationCompleted = DuckDodgingDelgator;
    }
    private void DuckDodgingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // Runs when the enemy's duck attack clip finishes: the player returns to manual control
        // and idle, the enemy goes back to Anims[1], and the final dialog opens.
        Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.ManualControl;
        PlayerMinator.Play(Explorer.Anims[(int)Explore_Movement.Animations.Player_Idle_Right].Text);
        EnemMinator.Play(EnemScr.Anims[1].Text);
        Dialogger.Dialogs = Dialogs[6].Dialogs;
        Dialogger.enabled = true;
        CurrState = Staters.FinalDialog;
    }
    private void AwaitingDuckPressM()
    {
        // Freezes time one frame before the damage frame; for example, with AnimDamageFrame 6 it
        // freezes once CurrentFrame reaches 5. Update keeps running at timeScale 0, so input is
        // still polled while the swing is held.
        if (EnemMinator.CurrentFrame >= EnemScr.Attacks[1].AnimDamageFrame - 1 && Time.timeScale != 0)
            Time.timeScale = 0;
        // Cleared every frame here so the one-shot effects in DuckDodgingM are armed when the
        // state switches.
        Limiter = false;
        bool GoFightM = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                // GetKey is a held check, so a down arrow already held when this state begins is
                // accepted at once.
                if (Input.GetKey(KeyCode.DownArrow))
                    GoFightM = true;
                break;
            case Explore_Movement.InputType.PcController:
                // Either stick pushed more than halfway down counts; for example, -0.7 passes and
                // -0.3 does not.
                if (Input.GetAxis("Combat Y") < -0.5f || Input.GetAxis("Y axis") < -0.5f)
                    GoFightM = true;
                break;
        }
        if (GoFightM)
        {
            Trackingtong.TutArrowStopperAtM();
            Explorer.CanSwordUse = true;
            Explorer.CanJumpUse = true;
            PlayerMinator.Play(Explorer.Anims[(int)Explore_Movement.Animations.Player_FallDown_Ground_Right].Text);
            // Restores the scale saved in Values[0] before the slowdown, which also lifts the
            // freeze set above.
            Time.timeScale = Values[0].ParamValue;
            CurrState = Staters.DuckDodging;
        }
        else
        {
            // Sword and jump stay blocked each frame until the duck input arrives.
            Explorer.CanSwordUse = false;
            Explorer.CanJumpUse = false;
        }
    }
    private void DuckHintingM()
    {
        // Waits for the hint clip started in DuckTalkingM to finish.
        EnemMinator.AnimationCompleted = DuckHintingDelgator;
    }
    private void DuckHintingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Explorer.CanSwordUse = false;
        Explorer.CanJumpUse = false;
        EnemMinator.Play(EnemScr.Attacks[1].AttackAnimLeft);
        // Saves the current scale before slowing down so that AwaitingDuckPressM can restore it.
        Values[0].ParamValue = Time.timeScale;
        Time.timeScale = Values[1].ParamValue;
        CurrState = Staters.DuckDodgingInputting;
    }
    private void DuckTalkingM()
    {
        if (!Dialogger.enabled)
        {
            Explorer.CanSwordUse = false;
            Explorer.CanJumpUse = false;
            EnemMinator.Play(EnemScr.Attacks[1].PreAttackAnimLeft);
            Trackingtong.PlayOneShotOnSecondary(EnemScr.Attacks[1].HintSound,0.9f);
            CurrState = Staters.AminowanaHinting2;
        }
    }
    private void DuckAppearingM()
    {
        // Waits for the limiters manager to report Idle after the ActivateOne call in
        // AfterStaminaTalkingM, then opens the duck dialog with the arrow on the duck limiter's
        // target.
        if (LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle)
        {
            Explorer.CanSwordUse = false;
            Explorer.CanJumpUse = false;
            Dialogger.Dialogs = Dialogs[5].Dialogs;
            Dialogger.enabled = true;
            Trackingtong.TutArrowPointAtM(LimitersManager.DuckAbler.TargetObjt, ArrowPosOffsets[3]);
            CurrState = Staters.DuckDialog;
        }
    }
    private void AfterStaminaTalkingM()
    {
        if (!Dialogger.enabled)
        {
            Explorer.CanSwordUse = false;
            Explorer.CanJumpUse = false;
            LimitersManager.ActivateOne(LimitersManager.DuckAbler);
            CurrState = Staters.DuckAppearing;
        }
    }
    private void JumpDodgingM()
    {
        // From the damage frame onward, the miss is registered once, and the player is held in
        // ManualControl whenever GroundBelow is true.
        if (EnemMinator.CurrentFrame >= EnemScr.Attacks[0].AnimDamageFrame)
        {
            if (!Limiter)
            {
                Trackingtong.TrySinglePlayOnObjtOrSecond(EnemScr.gameObject, EnemScr.Attacks[0].AttackSound);
                EnemScr.PublicAttackMissPlayerStaminaRegenM(EnemScr.Attacks[0].StaminaRegenOnMiss);
                Limiter = true;
            }
            if (Explorer.GroundBelow)
                KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
        }
        EnemMinator.AnimationCompleted = JumpDodgingDelgator;
    }
    /// <summary>
    /// Fires when the enemy's jump attack clip ends; it opens the after-jump dialog, which
    /// AfterStaminaTalkingM waits on.
    /// </summary>
    private void JumpDodgingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        EnemMinator.Play(EnemScr.Anims[1].Text);
        Dialogger.Dialogs = Dialogs[4].Dialogs;
        Dialogger.enabled = true;
        CurrState = Staters.StaminaAfterDialog;
    }
    private void AwaitingJumpPressM()
    {
        // Same freeze as in AwaitingDuckPressM, one frame before the damage frame of Attacks[0].
        if (EnemMinator.CurrentFrame >= EnemScr.Attacks[0].AnimDamageFrame - 1 && Time.timeScale != 0)
            Time.timeScale = 0;
        Limiter = false;
        bool GoFightM = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.Space))
                    GoFightM = true;
                break;
            case Explore_Movement.InputType.PcController:
                // A controller jump is either the button press edge or the stick pushed above 0.5.
                if (Input.GetButtonDown("joystick button 0") || Input.GetAxis("Y axis") > 0.5f)
                    GoFightM = true;
                break;
        }
        if (GoFightM)
        {
            Trackingtong.TutArrowStopperAtM();
            // Launches the jump from here: Grounded and Selecting states, upward velocity from
            // JumpPower, dust and jump sound, and the saved time scale restored.
            KeepPlayerStateM(Explore_Movement.PlayerBattleStates.Grounded);
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            Explorer.MovementVector.y = Explorer.Values[(int)Explore_Movement.Floats.JumpPower].ParamValue;
            Explorer.SpawnDustersM(Explore_Movement.Dusters.Both, false);
            Time.timeScale = Values[0].ParamValue;
            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[(int)Explore_Movement.Sounds.JumpRegular].Clip);
            // Both abilities stay locked through the dodge and the next dialogs, and are next
            // enabled when the duck input is accepted.
            Explorer.CanSwordUse = false;
            Explorer.CanJumpUse = false;
            CurrState = Staters.JumpDodging;
        }
    }
    private void JumpHintingM()
    {
        EnemMinator.AnimationCompleted = JumpHintingDelgator;
    }
    private void JumpHintingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // Only sword use is blocked here; jump use is left as it was for the jump prompt.
        Explorer.CanSwordUse = false;
        EnemMinator.Play(EnemScr.Attacks[0].AttackAnimLeft);
        Values[0].ParamValue = Time.timeScale;
        Time.timeScale = Values[1].ParamValue;
        CurrState = Staters.JumpDodgingInputting;
    }
    private void JumpTalkingM()
    {
        if (!Dialogger.enabled)
        {
            EnemMinator.Play(EnemScr.Attacks[0].PreAttackAnimLeft);
            Trackingtong.PlayOneShotOnSecondary(EnemScr.Attacks[0].HintSound, 0.9f);
            CurrState = Staters.AminowanaHinting1;
        }
    }
    private void JumpAppearingM()
    {
        if (LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle)
        {
            Dialogger.Dialogs = Dialogs[3].Dialogs;
            Dialogger.enabled = true;
            Trackingtong.TutArrowPointAtM(LimitersManager.JumpAbler.TargetObjt, ArrowPosOffsets[2]);
            CurrState = Staters.JumpDialog;
        }
    }
    private void StaminaTalkingM()
    {
        if (!Dialogger.enabled)
        {
            Trackingtong.TutArrowStopperAtM();
            EnemMinator.Play(EnemScr.Anims[1].Text);
            LimitersManager.ActivateOne(LimitersManager.JumpAbler);
            CurrState = Staters.JumpAppearing;
        }
    }
    private void SwordAttackingM()
    {
        // With Limiter cleared in SwordInputtingM, the hit fires once, on the first frame where
        // the player's CurrentFrame is 0 or more: the enemy plays Anims[15] and
        // NewEnemyHittingMethod applies PlayerPower.
        if (PlayerMinator.CurrentFrame >= 0 && !Limiter)
        {
            EnemMinator.Play(EnemScr.Anims[15].Text);
            Explorer.NewEnemyHittingMethod(EnemScr, Explorer.CharacterSounds[5].Clip, Explorer.PlayerPower);
            Limiter = true;
        }
        PlayerMinator.AnimationCompleted = SwordAttackingDelgator;
    }
    private void SwordAttackingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // Clears the callback so later player clips do not re-enter this handler. The arrow target
        // is looked up by name at this moment.
        PlayerMinator.AnimationCompleted = null;
        PlayerMinator.Play(Explorer.Anims[(int)Explore_Movement.Animations.Player_Idle_Right].Text);
        Dialogger.Dialogs = Dialogs[2].Dialogs;
        Dialogger.enabled = true;
        Trackingtong.TutArrowPointAtM(GameObject.Find("Stamina Bar Anchor"), ArrowPosOffsets[1]);
        CurrState = Staters.StaminaDialog;
    }
    private void SwordHoldingM()
    {
        // The attack triggers on release: while A or joystick button 2 is held, the prep loop
        // continues. If the key was already released during the prep clip, the attack fires on the
        // first frame of this state.
        bool GoAttackM = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                if (!Input.GetKey(KeyCode.A))
                    GoAttackM = true;
                break;
            case Explore_Movement.InputType.PcController:
                if (!Input.GetButton("joystick button 2"))
                    GoAttackM = true;
                break;
        }
        if (GoAttackM)
        {
            // Charging spends SwordPowerStaminaDrain stamina at the moment of release, before the
            // swing clip plays.
            Explorer.CurrStamina -= Explorer.Values[(int)Explore_Movement.Floats.SwordPowerStaminaDrain].ParamValue;
            PlayerMinator.Play(Explorer.Anims[(int)Explore_Movement.Animations.Player_Attack_Sword_Right].Text);
            CurrState = Staters.SwordAttacking;
        }
    }
    private void SwordPreppingM()
    {
        // The prep clip started in SwordInputtingM drives this state, and its completion switches
        // to the looping prep clip.
        PlayerMinator.AnimationCompleted = SwordPreppingDelgator;
    }
    private void SwordPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        PlayerMinator.Play(Explorer.Anims[(int)Explore_Movement.Animations.Player_Attack_Sword_Prep_Loop_Right].Text);
        CurrState = Staters.SwordHolding;
    }
    private void SwordInputtingM()
    {
        bool GoPrepM = false;
        switch (Explorer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                // GetKeyDown is true only on the frame the key goes down, so a key held through
                // the dialog does not start the charge.
                if (Input.GetKeyDown(KeyCode.A))
                    GoPrepM = true;
                break;
            case Explore_Movement.InputType.PcController:
                if (Input.GetButtonDown("joystick button 2"))
                    GoPrepM = true;
                break;
        }
        if (GoPrepM)
        {
            Trackingtong.TutArrowStopperAtM();
            Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
            // Arms the one-shot hit in SwordAttackingM.
            Limiter = false;
            PlayerMinator.Play(Explorer.Anims[(int)Explore_Movement.Animations.Player_Attack_Sword_Prep_Right].Text);
            Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[(int)Explore_Movement.Sounds.SwordSlash].Clip);
            CurrState = Staters.SwordPrepping;
        }
    }
    private void SwordTalkingM()
    {
        if (!Dialogger.enabled)
        {
            CurrState = Staters.SwordInputting;
        }
    }
    private void SwordAppearingM()
    {
        // Waits for the limiters manager to be Idle, then places the dialog at the player and
        // points the arrow at the sword limiter's target.
        if (LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle)
        {
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            Trackingtong.TutArrowPointAtM(LimitersManager.SwordAbler.TargetObjt, ArrowPosOffsets[0]);
            CurrState = Staters.SwordDialog;
        }
    }
    private void FirstTalkingM()
    {
        if (!Dialogger.enabled)
        {
            PlayerPrefs.SetInt(EnablingPref, 0);
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
            Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
            Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
            gameObject.SetActive(false);
        }
        else
        {
            // While the dialog is open, player and enemy are both held in manual control every
            // frame.
            KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
            KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
        }
    }
    private void AwaitingInCombatM()
    {
        // Each frame, the camera anchor is recentered between player and enemy, the enemy is held
        // in manual control, and its Anims[1] clip is played, until the player's fight state
        // reaches Selecting.
        KeepAnchorAtMidM();
        KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
        EnemMinator.Play(EnemScr.Anims[1].Text);
        if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
        {
            Explorer.CastHitM(Vector3.right);
            KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
            PlayerMinator.Play(Explorer.Anims[(int)Explore_Movement.Animations.Player_Idle_Right].Text);
            DialogObjt.transform.position = PlayerS.transform.position;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.IntroductionDialog;
        }
    }
    private void AwaitingCombatM()
    {
        // Once the enemy is in combat, its flags are set to PlayerLeft true and PlayerRight false
        // before moving on.
        if (EnemScr.InCombat)
        {
            EnemScr.PlayerLeft = true;
            EnemScr.PlayerRight = false;
            CurrState = Staters.AwaitingInCombat;
        }
    }
    private void FindingPlayerM()
    {
        // Uses Unity's overloaded null test, and takes several frames: one fills PlayerS, the next
        // reads its animator and Explore_Movement, and the state advances on the frame after that.
        // If PlayerS has no Explore_Movement, GetComponent is retried every frame.
        if (!Explorer)
        {
            if (!PlayerS)
            {
                Trackingtong.PlayerFindingMethod2(ref PlayerS);
            }
            else
            {
                PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else
            CurrState = Staters.AwaitingCombat;
    }
    private void KeepAnchorAtMidM()
    {
        // The anchor sits at the midpoint of player and enemy; for example, a player at x 2 and an
        // enemy at x 10 put the anchor at x 6.
        AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, TutorialEnemy.transform.position,0.5f);
        // The camera target is switched only once; after that, only the anchor moves.
        if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
        {
            CameraMan.OtherToFollow = AnchorObjt;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        }
    }
    private void KeepEnemyStateM(EnemyHealthPointsScript.CombatStates ToKeep)
    {
        // Writes only when the value differs; callers invoke it every frame to reassert a state.
        if (EnemScr.CurrCombatState != ToKeep)
            EnemScr.CurrCombatState = ToKeep;
    }
    private void KeepPlayerStateM(Explore_Movement.PlayerBattleStates ToKeep)
    {
        if (Explorer.CurrBattleState != ToKeep)
            Explorer.CurrBattleState = ToKeep;
    }
    private void UnUsedBootM()
    {
        // Enemy, dialog and camera components are cached once here, while the player is found
        // later in FindingPlayerM. The camera object tagged MainCamera must carry
        // Character_Follow.
        EnemScr = TutorialEnemy.GetComponent<EnemyHealthPointsScript>();
        EnemMinator = TutorialEnemy.GetComponent<tk2dSpriteAnimator>();
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
        CurrState = Staters.FindingPlayer;
    }
    private void UsedBootM()
    {
        gameObject.SetActive(false);
    }
}
