/*
 * Runs one combat step for an enemy. It first picks a branch by TypeOfEnemy, then inside that
 * branch picks a per-state handler by CurrCombatState, so each call runs only the handlers for the
 * current kind and state pair. The handlers talk to each other through shared fields:
 * CurrCombatState, the Values parameter slots, the Anims clip names and the callback placed in
 * EnemyAnimator.AnimationCompleted. The meaning of a Values slot depends on the enemy kind; for
 * example, Values[2] is the current time for some kinds and a fade fraction for DavidBlowie. After
 * the dispatch, a change in HP since the last report shows damage or healing numbers, and HP at or
 * below zero triggers the kill calls.
 */
using UnityEngine;

public partial class EnemyHealthPointsScript : MonoBehaviour
{
    /// <summary>
    /// Each call runs four stages in a fixed order: the damage-burst bookkeeping, the kind and
    /// state dispatch, the HP-change reporting, and the death check. A TypeOfEnemy with no case in
    /// the switch, such as Interacting, skips the dispatch and goes straight to HP reporting.
    /// </summary>
    private void InCombatMethod()
    {
            // This runs ahead of the kind switch, so it runs for every enemy kind, including those
            // the switch does not handle.
            DamageBurstTrackerM();
            // Several cases call shared helpers named after other kinds; for example, Larvies,
            // Battys and most other kinds call AntRoverPreStaterSetterM. Renaming or changing such
            // a helper affects every kind that calls it.
            switch (TypeOfEnemy)
            {
                case TypesOfEnemies.Aminowanas:
                    LefterRighterDetectM();
                    // Zeroing the velocity on every call throws away whatever speed the physics
                    // step left on the rigidbody. The enemy then moves only through what the
                    // handlers below set. The same reset appears in most kind branches, but not in
                    // ItzySpider, and ElDuro only does it in its Friendly and Prepping states.
                    rigidbody.velocity = Vector3.zero;
                    NormalEnemyZHandlerM();

                    // An Aminowanas with at least one entry in Attacks uses the full attacking
                    // state machine. One with an empty list uses a reduced machine that only
                    // answers in kind and has no Tired handling.
                    if (Attacks.Count > 0)
                    {
                        switch (CurrCombatState)
                        {
                            case CombatStates.Friendly:
                                // Friendly runs RespondInKindM and then the prepping animations in
                                // the same call. If RespondInKindM changes the state, the
                                // animations still play once with the old flow.
                                RespondInKindM();
                                EnemyPreppingAnimsM();
                                break;
                            case CombatStates.Prepping:
                                EnemyPreppingAnimsM();
                                break;
                            // Responding does nothing in this branch, so the enemy stays in
                            // Responding until another piece of code sets CurrCombatState.
                            case CombatStates.Responding:

                                break;
                            case CombatStates.Hinting:

                                // Assigning AnimationCompleted replaces any earlier callback
                                // instead of adding to it. Repeating the assignment on every call
                                // while Hinting therefore installs the same single handler each
                                // time.
                                EnemyAnimator.AnimationCompleted = HintingAnimDelgator;
                                break;
                            case CombatStates.Attacking:
                                // Player damage is checked on every call while Attacking, not just
                                // once. The callback installed next decides what happens when the
                                // attack clip finishes.
                                PlayerDamagingM2();
                                EnemyAnimator.AnimationCompleted = AttackInKindDelegate;
                                break;
                            case CombatStates.Stunned:


                                // Values[0] holds the time at which the stun ends. For example,
                                // with Values[0] = 12.5, a call at Time.time 12.6 recovers the
                                // enemy, while a call at 12.4 keeps playing the stunned clips.
                                if (Time.time > Values[0].ParamValue)
                                {

                                    // On recovery, a player on the left plays Anims[1] and a
                                    // player on the right plays Anims[0]. If neither flag is set,
                                    // no recovery clip is started.
                                    if (PlayerLeft)
                                    {
                                        EnemyAnimator.Play(Anims[1].Text);
                                    }
                                    else if (PlayerRight)
                                    {
                                        EnemyAnimator.Play(Anims[0].Text);
                                    }
                                    // Recovery resets the attack gate and refills stamina. The
                                    // attack timer coroutine is then restarted: the old one is
                                    // stopped before the new one starts, so only one
                                    // AttackWaitingTimer runs for this enemy.
                                    AttackLimiter = 0;
                                    CurrStamina = MaxStamina;
                                    StopCoroutine(AttackerRutine);
                                    AttackerRutine = AttackWaitingTimer();
                                    StartCoroutine(AttackerRutine);
                                    CurrCombatState = CombatStates.Prepping;
                                }
                                else
                                {
                                    // These two checks are separate ifs rather than an else-if, so
                                    // if both PlayerLeft and PlayerRight are true, Anims[10] is
                                    // played after Anims[11].
                                    if (PlayerLeft)
                                    {

                                        EnemyAnimator.Play(Anims[11].Text);
                                    }
                                    if (PlayerRight)
                                    {

                                        EnemyAnimator.Play(Anims[10].Text);
                                    }
                                }
                                break;
                            case CombatStates.Tired:
                                EnemyTiredAnimsM();
                                break;
                        }
                    }
                    else
                    {
                        // This is the branch for an Aminowanas with no Attacks. Friendly and
                        // Prepping both just respond in kind. Responding and Attacking install the
                        // same completion callback, AttackInKindDelegate.
                        switch (CurrCombatState)
                        {
                            case CombatStates.Friendly:
                                RespondInKindM();
                                break;
                            case CombatStates.Prepping:
                                RespondInKindM();
                                break;
                            case CombatStates.Responding:
                                EnemyAnimator.AnimationCompleted = AttackInKindDelegate;
                                break;
                            case CombatStates.Hinting:
                                EnemyAnimator.AnimationCompleted = HintingAnimDelgator;
                                break;
                            case CombatStates.Attacking:
                                EnemyAnimator.AnimationCompleted = AttackInKindDelegate;
                                break;
                            case CombatStates.Stunned:

                                // The stunned clips here are the same as in the attacking branch:
                                // Anims[11] for the left side and Anims[10] for the right. This
                                // branch has no timed recovery, so leaving Stunned depends on code
                                // outside this switch.
                                if (PlayerLeft)
                                {
                                    EnemyAnimator.Play(Anims[11].Text);
                                }
                                if (PlayerRight)
                                {

                                    EnemyAnimator.Play(Anims[10].Text);
                                }
                                break;
                        }
                    }
                    break;
                case TypesOfEnemies.Mothys:
                    // The battle-setting call runs before the velocity reset and the state switch,
                    // on every call and in every state. Facing is only updated in Friendly, so the
                    // side the Mothy faces stays fixed in its other states.
                    MothyBattleSettingM();
                    rigidbody.velocity = Vector3.zero;
                    switch (CurrCombatState)
                    {
                        case CombatStates.Friendly:
                            LefterRighterDetectM();
                            MothyAttackDetectingM();
                            MothyNonTacklePosHandlerM();
                            break;
                        case CombatStates.Prepping:
                            MothyPreppingM();
                            MothyNonTacklePosHandlerM();
                            break;
                        case CombatStates.Responding:
                            MothyRecoveringM();
                            break;
                        case CombatStates.Hinting: MothyHintingM();
                            MothyNonTacklePosHandlerM();
                            break;
                        case CombatStates.Attacking:
                            MothyTacklingM();
                            break;
                        case CombatStates.OtherAttacking:
                            MothyPolleingM();
                            MothyNonTacklePosHandlerM();
                            break;
                        case CombatStates.Stunned:
                            MothyStunnedM();
                            break;
                        case CombatStates.Tired:
                            MothyTiredM();
                            break;
                        case CombatStates.Hurting:
                            MothyHurtingM();
                            break;
                        // ManualCOntrol only keeps the non-tackle position handling running, so
                        // the state logic does nothing while in this state.
                        case CombatStates.ManualCOntrol:
                            MothyNonTacklePosHandlerM();
                            break;
                    }
                    break;
                case TypesOfEnemies.AntRovers:
                    LefterRighterDetectM();
                    rigidbody.velocity = Vector3.zero;
                    // Responding is an empty case for AntRovers. Attacking, Stunned, Tired and
                    // Hurting skip AntRoverPreStaterSetterM, while the remaining states call it
                    // before their own handler.
                    switch (CurrCombatState)
                    {
                        case CombatStates.Friendly:
                            AntRoverPreStaterSetterM();
                            AntRoverFriendlyM();
                            break;
                        case CombatStates.Prepping:
                            AntRoverPreStaterSetterM();
                            AntRoverPreppingM();
                            break;
                        case CombatStates.Responding:
                            break;
                        case CombatStates.Hinting:
                            AntRoverPreStaterSetterM();
                            AntRoverHintingM();
                            break;
                        case CombatStates.Attacking:
                            AntRoverAttackingM();
                            break;
                        case CombatStates.MovingOut:
                            AntRoverPreStaterSetterM();
                            AntRoverMovingOutM();
                            break;
                        case CombatStates.MovingIn:
                            AntRoverPreStaterSetterM();
                            AntRoverMovingInM();
                            break;
                        case CombatStates.OtherAttacking:
                            AntRoverPreStaterSetterM();
                            AntRoverOtherAttackingM();
                            break;
                        case CombatStates.Stunned:
                            AntRoverStunnedM();
                            break;
                        case CombatStates.Tired:
                            AntRoverTiredM();
                            break;
                        case CombatStates.Hurting:
                            AntRoverHurtingM();
                            break;
                    }
                    break;
                case TypesOfEnemies.Larvies:
                    LefterRighterDetectM();
                    rigidbody.velocity = Vector3.zero;
                    switch (CurrCombatState)
                    {
                        // Larvies has no Friendly handler method; this case sets up the prepping
                        // timer in place and moves straight to Prepping, so it runs only once per
                        // entry into Friendly.
                        case CombatStates.Friendly:
                            // Values[1] is the prep start time, and Values[0] is the deadline: the
                            // start plus a random float between Values[2] and Values[3]. For
                            // example, at Time.time 10 with a range of 2 to 4, the deadline falls
                            // between 12 and 14. Values[6] is cleared to 0 for the next phase.
                            Values[1].ParamValue = Time.time;
                            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
                            Values[6].ParamValue = 0f;
                            CurrCombatState = CombatStates.Prepping;
                            // Kamikazeing is set to true as soon as combat starts for a Larvie.
                            Kamikazeing = true;
                            AntRoverPreStaterSetterM();
                            break;
                        case CombatStates.Prepping:
                            AntRoverPreStaterSetterM();
                            LarviePreppingM();
                            break;
                        case CombatStates.Hinting: LarvieHintingM();
                            break;
                        case CombatStates.MovingOut: LarvieMovingOutM();
                            break;
                        case CombatStates.OtherAttacking:
                            AntRoverPreStaterSetterM();
                            LarvieTunedAroundM();
                            break;
                        case CombatStates.MovingIn: LarvieMovingInM();
                            break;
                        case CombatStates.Hurting: LarvieHurtingM();
                            break;
                        case CombatStates.Attacking:
                            LarvieAttackingM();
                            break;
                        case CombatStates.Stunned: LarvieStunnedM();
                            break;
                    }
                    break;
                case TypesOfEnemies.PvtSalty:
                    // SaltyBattleSetterM runs on every call before facing detection and the
                    // velocity reset, whatever the current state is.
                    SaltyBattleSetterM();
                    LefterRighterDetectM();
                    rigidbody.velocity = Vector3.zero;
                    switch (CurrCombatState)
                    {
                        case CombatStates.Friendly:
                            AntRoverPreStaterSetterM();
                            PvtSaltyIdleM();
                            break;
                        case CombatStates.Prepping:
                            AntRoverPreStaterSetterM();
                            PvtSaltyPreppingM();
                            break;
                        case CombatStates.Responding:
                            AntRoverPreStaterSetterM();
                            PvtSaltyTackleHoldingM();
                            break;
                        case CombatStates.Hinting:
                            PvtSaltySpitHintingM();
                            break;
                        case CombatStates.Attacking:
                            PvtSaltySpittingM();
                            break;
                        case CombatStates.OtherAttacking:
                            PvtSaltyTacklePreppingM();
                            break;
                        // MovingIn and MovingOut each map to one tackle direction, left and right,
                        // instead of to generic in and out movement.
                        case CombatStates.MovingIn:
                            PvtSaltyTacklingLeftM();
                            break;
                        case CombatStates.MovingOut:
                            PvtSaltyTacklingRightM();
                            break;
                        case CombatStates.Hurting:
                            PvtSaltyHurtingM();
                            break;
                        case CombatStates.Tired:
                            PvtSaltyTiredM();
                            break;
                        case CombatStates.Stunned:
                            PvtSaltyStunnedM();
                            break;
                    }
                    break;
                case TypesOfEnemies.Battys:
                    // Battys reuse the Mothy battle setter, and like Mothys they only update
                    // facing while Friendly.
                    MothyBattleSettingM();
                    rigidbody.velocity = Vector3.zero;
                    switch (CurrCombatState)
                    {
                        case CombatStates.Friendly:
                            LefterRighterDetectM();
                            BattyAttackDetectingM();
                            AntRoverPreStaterSetterM();
                            break;
                        case CombatStates.Prepping:
                            BattyPreppingM();
                            BattyNonTacklePosHandlerM();
                            AntRoverPreStaterSetterM();
                            break;
                        case CombatStates.Hinting:
                            BattyHintingM();
                            BattyNonTacklePosHandlerM();
                            break;
                        case CombatStates.MovingIn:
                            // Both low and high tackles switch the collider to trigger mode, so
                            // the bat passes through other colliders while tackling. Nothing in
                            // this method switches trigger mode back off.
                            collider.isTrigger = true;
                            BattyLowTacklingM();
                            break;
                        case CombatStates.MovingOut:
                            collider.isTrigger = true;
                            BattyHighTacklingM();
                            break;
                        case CombatStates.Attacking:
                            BattySuckTacklingM();
                            break;
                        case CombatStates.OtherAttacking:
                            BattySuckingM();
                            break;
                        case CombatStates.Stunned:
                            BattyStunnedM();
                            break;
                        case CombatStates.Hurting:
                            BattyHurtingM();
                            break;
                        // Tired runs three calls in a row: the tired behaviour, the position
                        // handler for the tired state, and the shared pre-state setter.
                        case CombatStates.Tired:
                            BattyTiredM();
                            BattyNonTackleTiredPosHandlerM();
                            AntRoverPreStaterSetterM();
                            break;
                    }
                    break;
                case TypesOfEnemies.Zompos:
                    // ZompoBattleSetterM runs before facing detection and the velocity reset on
                    // every call, whatever the current state is.
                    ZompoBattleSetterM();
                    LefterRighterDetectM();
                    rigidbody.velocity = Vector3.zero;
                    switch (CurrCombatState)
                    {
                        case CombatStates.Friendly:
                            AntRoverPreStaterSetterM();
                            FriendlyZompoM();
                            break;
                        case CombatStates.Prepping:
                            AntRoverPreStaterSetterM();
                            ZompoPreppingM();
                            break;
                        case CombatStates.Hinting:
                            ZompoHintingM();
                            break;
                        case CombatStates.Attacking:
                            ZompoAttackingM();
                            break;
                        case CombatStates.Responding:
                            HiddenZompoM();
                            break;
                        case CombatStates.MovingOut:
                            RisingZompoM();
                            break;
                        case CombatStates.OtherAttacking:
                            ZompoDecoyM();
                            break;
                        case CombatStates.Hurting:
                            ZompoHurtingM();
                            break;
                        case CombatStates.Stunned:
                            ZompoStunnedM();
                            break;
                    }
                    break;
                case TypesOfEnemies.ItzySpider:
                    // ItzySpider reuses the Zompo battle setter and runs ItzyMoverM on every call.
                    // It does not zero the rigidbody velocity. Facing is only updated in Friendly,
                    // and Tired is an empty case.
                    ZompoBattleSetterM();
                    ItzyMoverM();
                    switch (CurrCombatState)
                    {
                        case CombatStates.Friendly:
                            LefterRighterDetectM();
                            AntRoverPreStaterSetterM();
                            FriendlyItzyM();
                            break;
                        case CombatStates.Prepping:
                            AntRoverPreStaterSetterM();
                            ItzyPreppingM();
                            break;
                        case CombatStates.Hinting:
                            ItzyHintingM();
                            break;
                        case CombatStates.Attacking:
                            ItzyAttackingM();
                            break;
                        case CombatStates.Responding:
                            ItzyStuckM();
                            break;
                        case CombatStates.Hurting:
                            ItzyHurtingM();
                            break;
                        case CombatStates.Stunned:
                            ItzyStunnedM();
                            break;
                        case CombatStates.Tired:
                            break;
                    }
                    break;
                case TypesOfEnemies.DavidBlowie:
                    // Both the physics velocity and MovementVector are cleared at the start of
                    // each call.
                    rigidbody.velocity = Vector3.zero;
                    MovementVector = Vector3.zero;
                    if (HP > 0)
                    {
                        // While alive and not fully opaque, the sprite fades in a bit on each
                        // call. Alpha moves the fraction Values[6] of the remaining gap toward 1;
                        // for example, alpha 0.5 with Values[6] = 0.1 becomes 0.55.
                        if (Spritter.color.a < 1)
                        {
                            Color ColorToBe = Spritter.color;
                            ColorToBe.a = Mathf.Lerp(ColorToBe.a, 1, Values[6].ParamValue);
                           
                            // InverseLerp over the range 0 to 1 gives the alpha itself, clamped to
                            // [0,1], and it is stored in Values[2]. The two lights are then scaled
                            // by it; for example, with alpha 0.55 and Values[4] = 2, light 0 gets
                            // intensity 1.1.
                            Values[2].ParamValue = Mathf.InverseLerp(0, 1, ColorToBe.a);
                            EnemLights[0].intensity = Values[4].ParamValue * Values[2].ParamValue;
                            EnemLights[1].intensity = Values[3].ParamValue * Values[2].ParamValue;
                            // Color is a struct, so the changed copy has to be written back to
                            // Spritter.color for the fade to show.
                            Spritter.color = ColorToBe;
                        }
                    }
                    // The battle setter and the combat-ender check both run before the state
                    // switch on every call, including after HP reaches zero.
                    BlowieBattleSetterM();
                    
                    BlowieCombatEnderM();
                    switch (CurrCombatState)
                    {
                        case CombatStates.Friendly:
                            AntRoverPreStaterSetterM();
                            LefterRighterDetectM();
                            BlowieFriendlyM();
                            CloseBlowieFloatM();
                            break;
                        // Responding maps to dodging here. The float calls pair with states:
                        // Friendly uses the close float, while Prepping, Hinting and Attacking use
                        // the far float.
                        case CombatStates.Responding:
                            BlowieDodgingM();
                            break;
                        case CombatStates.Prepping:
                            AntRoverPreStaterSetterM();
                            BlowiePreppingM();
                            FarBlowieFloatM();
                            break;
                        case CombatStates.Hinting:
                            BlowieHintingM();
                            FarBlowieFloatM();
                            break;
                        case CombatStates.Attacking:
                            BlowieSuckingM();
                            FarBlowieFloatM();
                            break;
                        case CombatStates.OtherAttacking:
                            BlowieBlowingM();
                            break;

                        case CombatStates.Tired:
                            MunchingBlowieM();
                            break;
                        case CombatStates.Hurting:
                            SleepPreppingBlowieM();
                            break;
                        case CombatStates.Stunned:
                            BlowieSleepingM();
                            break;
                        // SecondResponding is where this enemy runs its stunned handler, while the
                        // Stunned state runs the sleeping handler.
                        case CombatStates.SecondResponding:
                            BlowieStunnedM();
                            break;
                    }
                    break;
                case TypesOfEnemies.PartyGhost:
                    LefterRighterDetectM();
                    rigidbody.velocity = Vector3.zero;
                    switch (CurrCombatState)
                    {
                        case CombatStates.Friendly:
                            // The Handy check runs in Friendly, Prepping, MovingOut, Hinting and
                            // MovingIn. It is skipped in the attack, hurt, stun, sad and
                            // responding states. The battle setter runs only in Friendly.
                            GhostCheckForHandyInCombat();
                            PartyGhostBattleSettingM();
                            AntRoverPreStaterSetterM();
                            PartyGhostIdleM();
                            break;
                        case CombatStates.Prepping:
                            GhostCheckForHandyInCombat();
                            AntRoverPreStaterSetterM();
                            PartyGhostPreppingM();
                            break;
                        case CombatStates.MovingOut:
                            GhostCheckForHandyInCombat();
                            AntRoverPreStaterSetterM();
                            PartyGhostMovingOutM();
                            break;
                        case CombatStates.Hinting:
                            GhostCheckForHandyInCombat();
                            PartyGhostHintingM();
                            break;
                        case CombatStates.Attacking:
                            PartyGhostAttackingM();
                            break;
                        case CombatStates.OtherAttacking:
                            PartyGhostAfterAttackM();
                            break;
                        case CombatStates.MovingIn:
                            GhostCheckForHandyInCombat();
                            AntRoverPreStaterSetterM();
                            PartyGhostMovingInM();
                            break;
                        // Responding only runs the shared pre-state setter and has no
                        // ghost-specific behaviour.
                        case CombatStates.Responding:
                            AntRoverPreStaterSetterM();
                            break;
                        case CombatStates.Hurting:
                            PartyGhostHurtingM();
                            break;
                        case CombatStates.Stunned:
                            ShockedPartyGhostM();
                            break;
                        case CombatStates.Tired:
                            AntRoverPreStaterSetterM();
                            SadPartyGhostM();
                            break;
                        case CombatStates.SecondResponding:
                            PartyGhostStunnedM();
                            break;
                    }
                    break;
                case TypesOfEnemies.Volcanoid:
                    LefterRighterDetectM();
                    rigidbody.velocity = Vector3.zero;
                    switch (CurrCombatState)
                    {
                        case CombatStates.Friendly:
                            AntRoverPreStaterSetterM();
                            FriendlyVolcanoidM();
                            break;
                        case CombatStates.Prepping:
                            AntRoverPreStaterSetterM();
                            PreppingVolcanoidM();
                            break;
                        case CombatStates.Hinting:
                            AntRoverPreStaterSetterM();
                            HintingVolcanoidM();
                            break;
                        // The Volcanoid cycles through its flip and flight states, SecondMoveOut,
                        // SecondaryIdle, MovingOut, OtherAttacking, MovingIn and SecondMoveIn,
                        // each of which calls exactly one handler.
                        case CombatStates.Responding:
                            MovingToSideVolcanoidM();
                            break;
                        case CombatStates.Attacking:
                            AntRoverPreStaterSetterM();
                            VolcanoidAttackingM();
                            break;
                        case CombatStates.Tired:
                            VolcanoidTurningToCenterM();
                            break;
                        case CombatStates.SecondMoveOut:
                            VolcFlipAtoB();
                            break;
                        case CombatStates.SecondaryIdle:
                            AntRoverPreStaterSetterM();
                            VolcFlippedIdleM();
                            break;
                        case CombatStates.MovingOut:
                            VolcTakeOffM();
                            break;
                        case CombatStates.OtherAttacking:
                            VolcTopAttackingM();
                            break;
                        case CombatStates.MovingIn:
                            VolcLandingM();
                            break;
                        case CombatStates.SecondMoveIn:
                            VolcFlipBtoA();
                            break;
                        case CombatStates.Hurting:
                            VolcHurtingM();
                            break;
                        case CombatStates.Stunned:
                            VolcanoidStunnedM();
                            break;
                    }
                    break;
                case TypesOfEnemies.ElDuro:

                    // Values[2] is set to the current time before the switch, so every ElDuro
                    // handler in this call reads the same timestamp from that slot.
                    Values[2].ParamValue = Time.time;
                    switch (CurrCombatState)
                    {
                        case CombatStates.Friendly:
                            // ElDuro zeroes velocity and updates facing only in Friendly and
                            // Prepping. The other states leave velocity to their handlers, and
                            // ElDuroHoldTheX runs in every state except the two rolling ones.
                            LefterRighterDetectM();
                            rigidbody.velocity = Vector3.zero;
                            ElDuroFriendlyM();
                            ElDuroHoldTheX();
                            break;
                        case CombatStates.Prepping:
                            AntRoverPreStaterSetterM();
                            LefterRighterDetectM();
                            rigidbody.velocity = Vector3.zero;
                            ElDuroPreppingM();
                            ElDuroHoldTheX();
                            break;
                        case CombatStates.Hinting:
                            ElDuroHintingM();
                            ElDuroHoldTheX();
                            break;
                        case CombatStates.Attacking:
                            ElDuroShockwavingM();
                            ElDuroHoldTheX();
                            break;
                        case CombatStates.OtherAttacking:
                            ElDuroDuritosSpewingM();
                            ElDuroHoldTheX();
                            break;
                        case CombatStates.MovingIn:
                            // The two rolling states pass mirrored arguments. MovingIn passes
                            // (Values[14], -Values[15]) and MovingOut passes (-Values[14],
                            // Values[15]), so one method handles both directions.
                            ElDuroRollingM(Values[14].ParamValue,-Values[15].ParamValue);
                            break;
                        case CombatStates.MovingOut:
                            ElDuroRollingM(-Values[14].ParamValue, Values[15].ParamValue);
                            break;
                        case CombatStates.SecondMoveIn:
                            ElDuroWallsSpawningM();
                            ElDuroHoldTheX();
                            break;
                        case CombatStates.SecondMoveOut:
                            ElDuroWallsCrashingM();
                            ElDuroHoldTheX();
                            break;
                        case CombatStates.Tired:
                            ElDuroFallingM();
                            ElDuroHoldTheX();
                            break;
                        case CombatStates.Responding:
                            ElDuroUnflippingM();
                            ElDuroHoldTheX();
                            break;
                        case CombatStates.SecondaryIdle:
                            AntRoverPreStaterSetterM();
                            ElDuroFlippedIdleM();
                            ElDuroHoldTheX();
                            break;
                        case CombatStates.Hurting:
                            ElDuroHurtingM();
                            ElDuroHoldTheX();
                            break;
                        case CombatStates.Stunned:
                            ElDuroStunnedM();
                            ElDuroHoldTheX();
                            break;
                    }
                    break;
                case TypesOfEnemies.Monkan:
                    // Values[2] is refreshed to the current time, and velocity is zeroed for every
                    // Monkan state before the switch. Facing is only updated in Friendly and
                    // Prepping.
                    Values[2].ParamValue = Time.time;
                    rigidbody.velocity = Vector3.zero;
                    switch (CurrCombatState)
                    {
                        case CombatStates.Friendly:
                            AntRoverPreStaterSetterM();
                            LefterRighterDetectM();
                            MonkanFriendlyM();
                            break;
                        case CombatStates.Prepping:
                            AntRoverPreStaterSetterM();
                            LefterRighterDetectM();
                            MonkanPreppingM();
                            break;
                        case CombatStates.MovingOut:
                            MonkanStraightUpJumpingM();
                            break;
                        case CombatStates.Attacking:
                            MonkanSwitchAttackingM();
                            break;
                        // MovingIn and SecondMoveIn both use the straight-up falling handler, so a
                        // straight jump and a switch jump end with the same fall.
                        case CombatStates.MovingIn:
                            MonkanStraightUpFallingM();
                            break;
                        case CombatStates.SecondMoveOut:
                            MonkanSwitchJumpingM();
                            break;
                        case CombatStates.SecondMoveIn:
                            MonkanStraightUpFallingM();
                            break;
                        case CombatStates.Hinting:
                            MonkanAirHittedM();
                            break;
                        case CombatStates.SecondaryIdle:
                            DownedMonkanM();
                            break;
                        case CombatStates.OtherAttacking:
                            MonkanRobbingM();
                            break;
                        case CombatStates.Tired:
                            MonkanCountingM();
                            break;
                        case CombatStates.Hurting:
                            MonkanHurtingM();
                            break;
                        case CombatStates.Stunned:
                            StunnedMonkanM();
                            break;
                        case CombatStates.Responding:
                            MonkanLeavingM();
                            break;
                    }
                    break;
                case TypesOfEnemies.Volcarilla:
                    LefterRighterDetectM();
                    rigidbody.velocity = Vector3.zero;
                    // Values[2] is set to the current time after the facing check and the velocity
                    // reset. SecondMoveOut and OtherAttacking are empty cases for Volcarilla.
                    Values[2].ParamValue = Time.time;
                    switch (CurrCombatState)
                    {
                        case CombatStates.Friendly:
                            AntRoverPreStaterSetterM();
                            LefterRighterDetectM();
                            VolcarillaFriendlyM();
                            break;
                        case CombatStates.Prepping:
                            VolcarillaPreppingM();
                            break;
                        case CombatStates.Hinting:
                            VolcarillaHintingM();
                            break;
                        case CombatStates.Attacking:
                            VolcarillaAttackingM();
                            break;
                        case CombatStates.Responding:
                            VolcarillaLaughingM();
                            break;
                        case CombatStates.Tired:
                            VolcarillaPissedM();
                            break;
                        case CombatStates.SecondMoveIn:
                            VolcarillaAssHurtingM();
                            break;
                        case CombatStates.SecondaryIdle:
                            VolcarillaTurnedM();
                            break;
                        case CombatStates.MovingIn:
                            VolcarillaRagingM();
                            break;
                        case CombatStates.SecondMoveOut:
                            break;
                        case CombatStates.OtherAttacking:
                            break;
                        case CombatStates.SecondResponding:
                            VolcarillaAfterRagingM();
                            break;
                        case CombatStates.MovingOut:
                            VolcarillaCoolingDownM();
                            break;
                        case CombatStates.Hurting:
                            VolcarillaHurtingM();
                            break;
                        case CombatStates.Stunned:
                            VolcarillaStunnedM();
                            break;
                    }
                    break;
                case TypesOfEnemies.Monitor:
                    // Before the switch, every Monitor call zeroes velocity, refreshes Values[2]
                    // to the current time, updates facing and runs the sprite and animator
                    // manager.
                    rigidbody.velocity = Vector3.zero;
                    Values[2].ParamValue = Time.time;
                    LefterRighterDetectM();
                    ItormonSpritterAndMinatorManagerM();
                    switch (CurrCombatState)
                    {
                        case CombatStates.Friendly:
                            FriendlyMonitorM();
                            break;
                        case CombatStates.Prepping:
                            ItormonPreppingM();
                            break;
                        case CombatStates.Hinting:
                            ItormonShowingIconsM();
                            break;
                        case CombatStates.Responding:
                            ItormonCountingDownM();
                            break;
                        case CombatStates.Attacking:
                            ItormonAwaitingResponseM();
                            break;
                        case CombatStates.MovingIn:
                            ItormonCorrectM();
                            break;
                        case CombatStates.Tired:
                            ItormonAwaitingAttackM();
                            break;
                        case CombatStates.MovingOut:
                            ItormonErrorM();
                            break;
                        case CombatStates.SecondMoveIn:
                            ItormonFlashesPreppingM();
                            break;
                        case CombatStates.OtherAttacking:
                            ItormonFlashingM();
                            break;

                        case CombatStates.Hurting:
                            ItormonHurtingM();
                            break;
                        case CombatStates.Stunned:
                            ItormonStunnedM();
                            break;
                    }
                    break;
                
                case TypesOfEnemies.PolaDroid:
                    // Values[2] is set to the current time here, and PoladroidBombingM later
                    // compares it against its deadline in the same call. Attacking,
                    // OtherAttacking, Hurting and Stunned are empty cases, so in those states only
                    // the calls before the switch run.
                    rigidbody.velocity = Vector3.zero;
                    Values[2].ParamValue = Time.time;
                    LefterRighterDetectM();
                    PoladroidAnimsManagerM();
                    switch (CurrCombatState)
                    {
                        case CombatStates.Friendly:
                            PoladroidFriendlyM();
                            break;
                        case CombatStates.Prepping:
                            PoladroidPreppingM();
                            PoladroidFlyingM();
                            break;
                        case CombatStates.Hinting:
                            PoladroidFlyingM();
                            break;
                        case CombatStates.Attacking:
                            break;
                        case CombatStates.OtherAttacking:
                            break;

                        case CombatStates.MovingIn:
                            PoladroidFlyingM();
                            PoladroidBombingM();
                            break;
                        case CombatStates.MovingOut:
                            PoladroidFlyingM();
                            PoladroidFlashingM();
                            break;
                        case CombatStates.Hurting:
                            break;
                        case CombatStates.Stunned:
                            break;
                    }
                    break;
            }
        
            // CompareHP holds the HP value from the last report. Any difference starts the spasm
            // effect and shows floating numbers. A drop shows the damage amount; for example, a
            // change from 30 to 22 shows "8". A rise shows the amount healed.
            if (CompareHP != HP)
            {
                Trackington.MakeCombatSpasmM();
                if (CompareHP > HP)
                {
                    // When CheckIfBeated returns true, damage numbers use the alternate style,
                    // MakeOtherDamageNumbers, instead of the normal one.
                    if (Trackington.CheckIfBeated())
                    {
                        Trackington.MakeOtherDamageNumbers(gameObject, (CompareHP - HP).ToString());
                    }
                    else
                    {
                        Trackington.MakeDamageNumbers(gameObject, (CompareHP - HP).ToString());
                    }
                }
                else
                {

                    Trackington.MakeHealingNumbers(gameObject, (HP - CompareHP).ToString());
                }
                // Balloons appear only for a non-Interacting enemy that is still alive after the
                // HP change.
                if (TypeOfEnemy != TypesOfEnemies.Interacting && HP > 0)
                {
                    Trackington.MakeBallons(gameObject);
                }
                // An Interacting object reacts to a player attack only while AttackLimiter is
                // below 1. Setting it to 1 limits the reaction to once per player attack. The
                // reset below clears it once the player is no longer attacking.
                if(TypeOfEnemy == TypesOfEnemies.Interacting && Player.GetComponent<Explore_Movement>().IsAttacking && AttackLimiter <1)
                {
                    AttackLimiter = 1;
            
                // A player on the left plays Anims[3] and a player on the right plays Anims[2].
                // The sound is optional and only plays when AttackSound is assigned.
                if (PlayerLeft)
                {
                    EnemyAnimator.Play(Anims[3].Text);
                    }
                    if (PlayerRight)
                    {
                        EnemyAnimator.Play(Anims[2].Text);
                    }
                    if(AttackSound != null)
                    {
                        GetComponent<AudioSource>().PlayOneShot(AttackSound);
                    }
                   
                        // When the hit clip finishes, AttackCompleteDelegate is called. This
                        // replaces whatever completion callback was set before.
                        EnemyAnimator.AnimationCompleted = AttackCompleteDelegate;
                }
                // This reset sits inside the HP-changed block, so AttackLimiter only returns to 0
                // on a call where HP has changed and the player is not attacking.
                if (!(Player.GetComponent<Explore_Movement>().IsAttacking))
                {
                    AttackLimiter = 0;
                }
                // CompareHP is updated only after all reporting, so each HP change produces
                // numbers exactly once. A later call with the same HP skips the whole block.
                CompareHP = HP;
             
            }
            // The kill calls run on every call while HP is zero or less, not only the first time,
            // and GeneralKillM always runs before OtherKillM.
            if (HP <= 0)
            {
                GeneralKillM();
                OtherKillM();
            }
    }

    /// <summary>
    /// This is the MovingOut step for PolaDroid. It installs a completion callback, so the flash
    /// projectile spawns only when the current clip finishes.
    /// </summary>
    private void PoladroidFlashingM()
    {
        EnemyAnimator.AnimationCompleted = PoladroidFlashingDelgator;
    }
    /// <summary>
    /// The parameters match the tk2d AnimationCompleted signature, but neither is used. The
    /// callback spawns SecondaryProjectileFab from the object pool at the enemy's current position
    /// and then hands control to MakePoladroidAwaitBombM.
    /// </summary>
    private void PoladroidFlashingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        ObjectPool.Spawn(SecondaryProjectileFab, transform.position);
        MakePoladroidAwaitBombM();
    }
    /// <summary>
    /// While Charging is true, the PolaDroid goes back to combat prepping with the argument true.
    /// Otherwise, it waits until the time in Values[2] passes the deadline in Values[14], then
    /// plays Anims[2] and switches to MovingOut, where the flashing step takes over.
    /// </summary>
    private void PoladroidBombingM()
    {
        if (Charging)
        {
            MakeCombatPoladroidPrepM(true);
        }
        else
        {
            // Values[2] was set to Time.time earlier in the same call. For example, with
            // Values[14] = 20, a call at 20.1 triggers the switch to MovingOut, while a call at
            // 19.9 waits.
            if (Values[2].ParamValue > Values[14].ParamValue)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[2].Text);
                CurrCombatState = CombatStates.MovingOut;
            }
        }
    }
}
