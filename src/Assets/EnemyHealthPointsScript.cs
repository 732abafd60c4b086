/*
 * Drives two enemy behaviours through a shared timer and state machine: one that jumps, attacks in
 * mid-air and falls back beside the player, and one that picks among shockwave, roll, spawn and
 * projectile attacks. Most phases set a timer with Values[1] as the start and Values[0] as the
 * end, then compare the running reading in Values[2] against Values[0] to decide when to leave the
 * phase. CurrCombatState holds the active phase and PreCombatState holds the kind of move in
 * progress, which later picks the motion curve and the next step. Methods starting with Make set
 * up a phase and the others advance it. Several Values indices mean different things in the two
 * behaviours, such as Values[18] and Values[19].
 */
using UnityEngine;
using System;

public partial class EnemyHealthPointsScript : MonoBehaviour {

	/// <summary>
	/// Sets up the fall after a switch attack, landing on the opposite side of the player from
	/// where the straight fall lands. With PlayerLeft true the target is player.x minus Values[4],
	/// while the prep position and the straight fall use plus Values[4].
	/// </summary>
	private void MonkanSwitchFallMakerM (){
		// Clears the ±45 degree tilt applied by MonkanMakeSwitchAttackM.
		transform.rotation = Quaternion.Euler(Vector3.zero);

		if (PlayerLeft == true){
			TargetVector = new Vector3(Player.transform.position.x - Values[4].ParamValue, CombatStartPos.y, CombatStartPos.z);
		}
		else {
			TargetVector = new Vector3(Player.transform.position.x + Values[4].ParamValue, CombatStartPos.y, CombatStartPos.z);
		}

		StartAttackPos = transform.position;

		if (PlayerLeft == true){
			EnemyAnimator.Play(Anims[5].Text);
		}
		else {
			EnemyAnimator.Play(Anims[4].Text);
		}

		// The fall lasts Values[10] + Values[40]. SecondMoveIn makes MonkanJumpingM smooth x and y
		// separately, using Values[41] to offset their ranges.
		Values[1].ParamValue = Values[2].ParamValue;
		Values[0].ParamValue = Values[1].ParamValue + (Values[10].ParamValue + Values[40].ParamValue);

		PreCombatState = CombatStates.SecondMoveIn;
		CurrCombatState = CombatStates.SecondMoveIn;
	}

	/// <summary>
	/// The switch attack tilts the sprite 45 degrees toward the side the player is on before
	/// playing the attack clip.
	/// </summary>
	private void MonkanMakeSwitchAttackM (){

		if (PlayerLeft == true){
			transform.rotation = Quaternion.Euler(0f, 0f, 45f);
			EnemyAnimator.Play(Attacks[0].AttackAnimLeft);
		}
		else {
			transform.rotation = Quaternion.Euler(0f, 0f, -45f);
			EnemyAnimator.Play(Attacks[0].AttackAnimRight);
		}

		CurrCombatState = CombatStates.Attacking;
	}

	/// <summary>
	/// AttackLimiter works as a once-per-attack latch. While it is 0 the method waits for the
	/// damage frame, spawns one projectile and sets it to 1. After that, every call assigns the
	/// completion callback that picks which fall comes next.
	/// </summary>
	private void MonkanSwitchAttackingM () {

		if (AttackLimiter == 0){
			if (EnemyAnimator.CurrentFrame >= Attacks[0].AnimDamageFrame){

				Explore_Movement TwoStagesBeJoke = Player.GetComponent<Explore_Movement>();
				Vector3 AttackPos = new Vector3();

				if(PlayerLeft == true){
					// The offset runs Values[6] along the sprite's right axis, mirrored by side,
					// and Values[7] down its up axis. Because the sprite may be tilted, these axes
					// are rotated too.
					AttackPos = -transform.right * Values[6].ParamValue;
					AttackPos += -transform.up * Values[7].ParamValue;
				}
				else {
					AttackPos = transform.right * Values[6].ParamValue;
					AttackPos += -transform.up * Values[7].ParamValue;
				}

				// Moves the spawn point 0.0001 toward negative z, away from the enemy's own depth.
				AttackPos = new Vector3(AttackPos.x, AttackPos.y, AttackPos.z - 0.0001f);

				// Only a MovingOut jump, with the player not in OtherFigthing, can roll for the
				// primary projectile. Every other case spawns the secondary one.
				if (TwoStagesBeJoke.Fight_States == Explore_Movement.Fighting_States.OtherFigthing){
					ObjectPool.Spawn(SecondaryProjectileFab, transform.position + AttackPos);
				}
				else if (PreCombatState == CombatStates.MovingOut){
					// Values[8] acts as a percentage. For example, Values[8] = 25 gives a
					// threshold of 25000 out of 100000, so ProjectilePrefab spawns about a quarter
					// of the time.
					float Chance = UnityEngine.Random.Range(0f, 100000f);

					if (Chance <= 1000f * Values[8].ParamValue){
						ObjectPool.Spawn(ProjectilePrefab, transform.position + AttackPos);
					}
					else {
						ObjectPool.Spawn(SecondaryProjectileFab, transform.position + AttackPos);
					}
				}
				else {
					ObjectPool.Spawn(SecondaryProjectileFab, transform.position + AttackPos);
				}
				AttackLimiter = 1;
			}
		}

		else {
			// Straight jumps and retreat jumps fall straight back down. A SecondMoveOut jump goes
			// through the switch fall instead.
			if (PreCombatState == CombatStates.MovingOut || PreCombatState == CombatStates.OtherAttacking){
				EnemyAnimator.AnimationCompleted = MonkanStraightDelgator;
			}

			else {
				EnemyAnimator.AnimationCompleted = MonkanSwitchDelgator;
			}
		}
	}

	/// <summary>
	/// Adapter that matches the animator completion signature and starts the switch fall once the
	/// attack clip ends.
	/// </summary>
	private void MonkanSwitchDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper){
		MonkanSwitchFallMakerM();
	}

	/// <summary>
	/// Follows the same latch and offset steps as MonkanSwitchAttackingM, but always chains into
	/// the straight fall when the clip completes.
	/// </summary>
	private void MonkanStraightUpAttackingM () {
		if (AttackLimiter == 0){
			if (EnemyAnimator.CurrentFrame >= Attacks[0].AnimDamageFrame){
				Explore_Movement ThrieStage = Player.GetComponent<Explore_Movement>();
				Vector3 AttackPos = new Vector3();

				if(PlayerLeft == true){
					AttackPos = -transform.right * Values[6].ParamValue;
					AttackPos += -transform.up * Values[7].ParamValue;
				}
				else {
					AttackPos = transform.right * Values[6].ParamValue;
					AttackPos += -transform.up * Values[7].ParamValue;
				}

				AttackPos = new Vector3(AttackPos.x, AttackPos.y, AttackPos.z - 0.0001f);

				if (ThrieStage.Fight_States != Explore_Movement.Fighting_States.OtherFigthing){
					UnityEngine.Random.Range(0f, 100000f);
				}
				AttackLimiter = 1;
			}
		}

		else {
			EnemyAnimator.AnimationCompleted = MonkanStraightDelgator;
		}
	}

	/// <summary>
	/// Adapter that starts the straight fall once the attack clip ends.
	/// </summary>
	private void MonkanStraightDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper){
		MonkanStraightFallMakerM();
	}

	/// <summary>
	/// Waits for the MovingIn descent to finish, then returns to the prep stance and restarts the
	/// attack timer.
	/// </summary>
	private void MonkanStraightUpFallingM () {
		
		if (MonkanJumpingM() == true){
			MakeCombatMonkanPrepM(true);
		}
	}

	/// <summary>
	/// Public entry for knocking the enemy out of the air. It records how much time was left and
	/// switches to Hinting so MonkanAirHittedM can take over.
	/// </summary>
	public void MakeMonkanFallM () {
		Chibi = false;
		if (PlayerLeft == true){
			EnemyAnimator.Play(Anims[14].Text);
		}
		else {
			EnemyAnimator.Play(Anims[15].Text);
		}

		StartAttackPos = transform.position;

		if (PlayerLeft == true){
			// The fall target is the same side offset used by MakeCombatMonkanPrepM.
			TargetVector = new Vector3(Player.transform.position.x + Values[4].ParamValue, CombatStartPos.y, transform.position.z);
		}
		else {
			TargetVector = new Vector3(Player.transform.position.x - Values[4].ParamValue, CombatStartPos.y, transform.position.z);
		}


		// Stores the time that was still left in the interrupted move. For example, with Values[0]
		// = 12 and Values[2] = 11.4, Values[27] becomes 0.6.
		Values[27].ParamValue = Values[0].ParamValue - Values[2].ParamValue;

		Values[1].ParamValue = Values[2].ParamValue;
		// Random pause between Values[30] and Values[31] before the knocked enemy starts moving.
		Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[30].ParamValue, Values[31].ParamValue);

		// Keeps the state active at the hit, which MonkanAirHittedM later switches on.
		PreCombatState = CurrCombatState;
		CurrCombatState = CombatStates.Hinting;
	}

	/// <summary>
	/// Runs in two stages, with Chibi telling them apart. First it waits out the pause set by
	/// MakeMonkanFallM, then sets a fall duration and sets Chibi. After that, each call moves the
	/// enemy with MonkanJumpingM until it lands and is downed.
	/// </summary>
	private void MonkanAirHittedM () {
		
		if (Chibi == true){
			if (MonkanJumpingM() == true){
				MakeDownedMonkanM();
			}
		}
		else {
			if (Values[2].ParamValue > Values[0].ParamValue){
				// The fall duration depends on the interrupted move. Any prior state not listed
				// here leaves the timer as it was.
				switch (PreCombatState){
				case CombatStates.MovingOut :
					Values[1].ParamValue = Values[2].ParamValue;
					// For example, with Values[10] = 1 and Values[27] = 0.6 the duration is 0.4.
					// With Values[27] = 1.2 the difference is -0.2, so the duration becomes
					// Values[9] - Values[27] instead.
					if (Values[10].ParamValue - Values[27].ParamValue <= 0f){
						Values[0].ParamValue = Values[1].ParamValue + (Values[9].ParamValue - Values[27].ParamValue);
					}
					else {
						Values[0].ParamValue = Values[1].ParamValue + (Values[10].ParamValue - Values[27].ParamValue);
					}
					break;

				case CombatStates.Attacking :
					Values[1].ParamValue = Values[2].ParamValue;
					Values[0].ParamValue = Values[1].ParamValue + Values[10].ParamValue;
					break;

				case CombatStates.MovingIn :
					Values[1].ParamValue = Values[2].ParamValue;
					Values[0].ParamValue = Values[1].ParamValue + Values[27].ParamValue;
					break;
				}

				// OtherAttacking makes MonkanJumpingM use a plain linear path from StartAttackPos
				// to TargetVector.
				PreCombatState = CombatStates.OtherAttacking;
				Chibi = true;
			}
		}
	}

	/// <summary>
	/// Puts the enemy on the ground at its side offset, using the down clip, for a random time
	/// between Values[24] and Values[25].
	/// </summary>
	private void MakeDownedMonkanM () {
		TargetVector = new Vector3(Player.transform.position.x + Values[4].ParamValue * ((PlayerLeft == true) ? 1 : -1), CombatStartPos.y, transform.position.z);

		transform.rotation = Quaternion.Euler(Vector3.zero);

		if (PlayerLeft == true){
			EnemyAnimator.Play(Anims[16].Text);
		}
		else{
			EnemyAnimator.Play(Anims[17].Text);
		}

		Values[1].ParamValue = Values[2].ParamValue;
		Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[24].ParamValue, Values[25].ParamValue);

		PreCombatState = CombatStates.SecondaryIdle;
		CurrCombatState = CombatStates.SecondaryIdle;
	}

	/// <summary>
	/// Once the MovingOut or SecondMoveOut jump finishes, a pending attack (AttackLimiter 0) plays
	/// at the peak. Otherwise the enemy falls straight back.
	/// </summary>
	private void MonkanStraightUpJumpingM () {
		
		if (MonkanJumpingM() == true){
			if (AttackLimiter == 0){
				MonkanMakeStraightAttackM();
			}
			else {
				MonkanStraightFallMakerM();
			}
		}
	}

	/// <summary>
	/// Sets up the fall back to the enemy's side offset over Values[10]. MovingIn makes
	/// MonkanJumpingM lerp only the y value.
	/// </summary>
	private void MonkanStraightFallMakerM () {

		if (PlayerLeft == true){
			TargetVector = new Vector3(Player.transform.position.x + Values[4].ParamValue, CombatStartPos.y, CombatStartPos.z);
		}
		else {
			TargetVector = new Vector3(Player.transform.position.x - Values[4].ParamValue, CombatStartPos.y, CombatStartPos.z);
		}

		StartAttackPos = transform.position;

		if(PlayerLeft == true){
			EnemyAnimator.Play(Anims[4].Text);
		}
		else {
			EnemyAnimator.Play(Anims[5].Text);
		}

		Values[1].ParamValue = Values[2].ParamValue;
		Values[0].ParamValue = Values[1].ParamValue + Values[10].ParamValue;

		PreCombatState = CombatStates.MovingIn;
		CurrCombatState = CombatStates.MovingIn;
	}

	/// <summary>
	/// Plays the attack clip without tilting the sprite, unlike the switch attack.
	/// </summary>
	private void MonkanMakeStraightAttackM (){

		if (PlayerLeft == true){
			EnemyAnimator.Play(Attacks[0].AttackAnimLeft);
		}
		else {
			EnemyAnimator.Play(Attacks[0].AttackAnimRight);
		}

		CurrCombatState = CombatStates.Attacking;
	}

	/// <summary>
	/// Moves the enemy one step along the current jump or fall and returns true once progress
	/// Values[5] reaches 1. Progress is InverseLerp of Values[2] between the start and end of the
	/// timer, so it is clamped to 0..1. Values[32] and Values[34] hold separate progress values for
	/// the vertical and horizontal axes, depending on the move.
	/// </summary>
	private bool MonkanJumpingM (){
		bool Stahp = false;

		if(PreCombatState == CombatStates.MovingOut){
			// A MovingOut jump runs past Values[0] by Distoy times Values[33]. For example, with
			// start 10, end 12 and Values[33] = 0.25, completion comes at 12.5. At Values[2] = 11,
			// Values[32] is 0.5 and Values[5] is 0.4.
			float Distoy = Values[0].ParamValue - Values[1].ParamValue;
			Values[32].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
			Values[34].ParamValue = Mathf.InverseLerp(Values[0].ParamValue, Values[0].ParamValue + Distoy * Values[33].ParamValue, Values[2].ParamValue);
			Values[5].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue + Distoy * Values[33].ParamValue, Values[2].ParamValue);
		}
		else if (PreCombatState == CombatStates.SecondMoveOut) {
			// For switch moves, Values[36] and Values[41] make x finish early and y start late,
			// giving a curved path.
			Values[32].ParamValue = Mathf.InverseLerp(Values[1].ParamValue + Values[36].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
			Values[34].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue - Values[36].ParamValue, Values[2].ParamValue);
			Values[5].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
		}
		else if (PreCombatState == CombatStates.SecondMoveIn) {
			Values[32].ParamValue = Mathf.InverseLerp(Values[1].ParamValue + Values[41].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
			Values[34].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue - Values[41].ParamValue, Values[2].ParamValue);
			Values[5].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
		}
		else {
			Values[5].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
		}
		
		// The collider is switched back on whenever a move completes. This undoes the disabling in
		// MakeMonkeyRobbingM and MakeMonkanLeaveM.
		if (Values[5].ParamValue >= 1.0f){
			if(collider.enabled == false){
				collider.enabled = true;
			}

			Stahp = true;
		}
		else {
			Vector3 NeedsTa = transform.position;

			if (PreCombatState == CombatStates.MovingOut){
				// Up to 1 - Values[33] of vertical progress, only y is lerped. After that the
				// current position is kept as the new start and the enemy eases 2% toward the
				// target on each call. LampBounds makes sure that start is recorded only once.
				if (Values[32].ParamValue <= 1f - Values[33].ParamValue){
					LampBounds = false;
					NeedsTa = new Vector3(NeedsTa.x, Mathf.Lerp(StartAttackPos.y, TargetVector.y, Values[32].ParamValue), TargetVector.z);
				}
				else {
					if (LampBounds == false){
						StartAttackPos = NeedsTa;
						LampBounds = true;
					}
					NeedsTa = Vector3.Lerp(NeedsTa, TargetVector, 0.02f);
				}
			}
			else if (PreCombatState == CombatStates.OtherAttacking){
				// This is the linear path used by retreat jumps and by falls after being hit.
				NeedsTa = Vector3.Lerp(StartAttackPos, TargetVector, Values[5].ParamValue);
			}
			else if (PreCombatState == CombatStates.MovingIn){
				NeedsTa = new Vector3(NeedsTa.x, Mathf.Lerp(StartAttackPos.y, TargetVector.y, Values[5].ParamValue), TargetVector.z);
			}
			else if (PreCombatState == CombatStates.SecondMoveIn) {
				// SmoothStep on x and y with their own progress values, and plain Lerp on z.
				NeedsTa = new Vector3(Mathf.SmoothStep(StartAttackPos.x, TargetVector.x, Values[34].ParamValue), Mathf.SmoothStep(StartAttackPos.y, TargetVector.y, Values[32].ParamValue), Mathf.Lerp(StartAttackPos.z, TargetVector.z, Values[5].ParamValue));
			}
			else if (Values[5].ParamValue <= 1f - Values[38].ParamValue){
				NeedsTa = new Vector3(Mathf.SmoothStep(StartAttackPos.x, TargetVector.x, Values[32].ParamValue), Mathf.SmoothStep(StartAttackPos.y, TargetVector.y, Values[34].ParamValue), Mathf.Lerp(StartAttackPos.z, TargetVector.z, Values[5].ParamValue));
			}
			else {
				NeedsTa = Vector3.Lerp(NeedsTa, TargetVector, Values[38].ParamValue);
			}

			transform.position = NeedsTa;
		}

		return Stahp;
	}

	/// <summary>
	/// Idle stance between attacks. It jumps once the prep timer runs out, or sets up
	/// MakeMonkeyRobbingM when the player is in OtherFigthing and CoveredInShit and BeatableGhost
	/// is set. While Charging is true, only the timer is checked.
	/// </summary>
	private void MonkanPreppingM () {
		Explore_Movement EnemyTargeter = Player.GetComponent<Explore_Movement>();

		if (Charging == true){
			if (Values[2].ParamValue > Values[0].ParamValue){
				MakeMonkanJumpM();
			}
			else {
				if (PlayerLeft == true){
					EnemyAnimator.Play(Anims[1].Text);
				}
				else {
					EnemyAnimator.Play(Anims[0].Text);
				}
			}
		}
		else if (EnemyTargeter.Fight_States == Explore_Movement.Fighting_States.OtherFigthing && EnemyTargeter.CurrOtherCombatState == Explore_Movement.OtherCombatStates.CoveredInShit){
			if (BeatableGhost == true){
				MakeMonkeyRobbingM();
			}
			else {
				if (PlayerLeft == true){
					EnemyAnimator.Play(Anims[1].Text);
				}
				else {
					EnemyAnimator.Play(Anims[0].Text);
				}
			}
		}
		else if (Values[2].ParamValue > Values[0].ParamValue){
			MakeMonkanJumpM();
		}
		else {
			if (PlayerLeft == true){
				EnemyAnimator.Play(Anims[1].Text);
			}
			else {
				EnemyAnimator.Play(Anims[0].Text);
			}
		}
	}

	/// <summary>
	/// Snaps the enemy next to the player, 0.005 closer on z, with physics stopped and the collider
	/// disabled. Setting Charging makes later preps count down instead of attacking normally.
	/// </summary>
	private void MakeMonkeyRobbingM () {
		collider.isTrigger = true;
		rigidbody.velocity = Vector3.zero;
		collider.enabled = false;


		// With the end time at zero, any positive Values[2] counts as already past it in later
		// checks.
		Values[0].ParamValue = 0f;

		Charging = true;

		CurrCombatState = CombatStates.OtherAttacking;

		if (PlayerLeft == true){
			EnemyAnimator.Play(Anims[6].Text);
			transform.position = new Vector3(Player.transform.position.x + Values[12].ParamValue, CombatStartPos.y, Player.transform.position.z - 0.005f);
		}
		else {
			EnemyAnimator.Play(Anims[7].Text);
			transform.position = new Vector3(Player.transform.position.x - Values[12].ParamValue, CombatStartPos.y, Player.transform.position.z - 0.005f);
		}
	}

	/// <summary>
	/// Retreat jump to Values[3] above the side offset, lasting Values[9]. Both random outcomes
	/// move out and differ only in whether an attack is pending.
	/// </summary>
	private void MakeMonkanRetreatJumpM () {
		collider.isTrigger = true;
		int RandomAttack = Trackington.RandomizerMethod(2, 0, 20000, 0);

		CombatStates CurrFig = CombatStates.Friendly;

		// If the randomizer returns any value other than 0 or 1, CurrFig stays Friendly.
		switch (RandomAttack) {
		case 0 :
			AttackLimiter = 0;
			CurrFig = CombatStates.MovingOut;
			break;

		case 1 :
			AttackLimiter = 1;
			CurrFig = CombatStates.MovingOut;
			break;

		}

		StartAttackPos = transform.position;

		TargetVector = new Vector3(Player.transform.position.x + Values[4].ParamValue * ((PlayerLeft) == true ? 1 : -1), CombatStartPos.y + Values[3].ParamValue, transform.position.z);

		if (PlayerLeft == true){
			EnemyAnimator.Play(Anims[2].Text);
		}
		else {
			EnemyAnimator.Play(Anims[3].Text);
		}

		Values[1].ParamValue = Values[2].ParamValue;
		Values[0].ParamValue = Values[1].ParamValue + Values[9].ParamValue;

		// PreCombatState OtherAttacking gives a linear path, while CurrCombatState MovingOut runs
		// the jump step.
		PreCombatState = CombatStates.OtherAttacking;
		CurrCombatState = CurrFig;
	}

	/// <summary>
	/// Chooses the next jump. Odd outcomes never attack. Even outcomes attack only when the player
	/// is not in OtherFigthing. Outcomes 2 and 3 use the switch jump.
	/// </summary>
	private void MakeMonkanJumpM () {
		collider.isTrigger = true;
		int RandomAttack = Trackington.RandomizerMethod(6, 0, 30000, 0);
		Explore_Movement ChucklesTheBear = Player.GetComponent<Explore_Movement>();

		CombatStates CurrFig = CombatStates.Friendly;

		switch (RandomAttack) {
		case 0 :
			if (ChucklesTheBear.Fight_States != Explore_Movement.Fighting_States.OtherFigthing){
				AttackLimiter = 0;
			}
			else {
				AttackLimiter = 1;
			}
			CurrFig = CombatStates.MovingOut;
			break;

		case 1 :
			AttackLimiter = 1;
			CurrFig = CombatStates.MovingOut;
			break;

		case 2 :
			if (ChucklesTheBear.Fight_States != Explore_Movement.Fighting_States.OtherFigthing){
				AttackLimiter = 0;
			}
			else {
				AttackLimiter = 1;
			}
			CurrFig = CombatStates.SecondMoveOut;
			break;
			
		case 3 :
			AttackLimiter = 1;
			CurrFig = CombatStates.SecondMoveOut;
			break;

		case 4 :
			if (ChucklesTheBear.Fight_States != Explore_Movement.Fighting_States.OtherFigthing){
				AttackLimiter = 0;
			}
			else {
				AttackLimiter = 1;
			}
			CurrFig = CombatStates.MovingOut;
			break;
			
		case 5 :
			AttackLimiter = 1;
			CurrFig = CombatStates.MovingOut;
			break;
		}

		StartAttackPos = transform.position;


		// The switch jump rises over the player's own x and lasts Values[9] + Values[37]. The
		// straight jump rises over the enemy's current x and lasts Values[9].
		if (CurrFig == CombatStates.SecondMoveOut){
			TargetVector = new Vector3(Player.transform.position.x, CombatStartPos.y + Values[3].ParamValue, transform.position.z);

			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + (Values[9].ParamValue + Values[37].ParamValue);
		}
		else {
			TargetVector = new Vector3(transform.position.x, CombatStartPos.y + Values[3].ParamValue, transform.position.z);

			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[9].ParamValue;
		}
		

		if (PlayerLeft == true){
			EnemyAnimator.Play(Anims[2].Text);
		}
		else {
			EnemyAnimator.Play(Anims[3].Text);
		}

		PreCombatState = CurrFig;
		CurrCombatState = CurrFig;
	}

	/// <summary>
	/// Shared return point after moves. It restores the non-trigger collider and upright rotation,
	/// then places the enemy at the side offset from the player.
	/// </summary>
	private void MakeCombatMonkanPrepM (bool Resetter) {
		collider.isTrigger = false;

		transform.rotation = Quaternion.Euler(Vector3.zero);

		// Runs only once, to record the start position and the x distance to the player. For
		// example, start x 5 and player x 2 give Values[4] = 3. It also clears Charging and
		// BeatableGhost.
		if (SettedPlayerStartPos == false){
			CombatStartPos = transform.position;
			Values[4].ParamValue = Vector3.Distance(CombatStartPos, new Vector3(Player.transform.position.x, CombatStartPos.y, CombatStartPos.z));
			Charging = false;
			BeatableGhost = false;
			SettedPlayerStartPos = true;
		}

		// Side detection must come before SideMove, which reads PlayerLeft.
		LefterRighterDetectM();

		Vector3 SideMove = new Vector3(Player.transform.position.x + Values[4].ParamValue * ((PlayerLeft) == true ? 1 : -1), CombatStartPos.y, CombatStartPos.z);

		transform.position = SideMove;

		// While Charging, Values[19] counts preps down first. After that, Values[18] counts tired
		// phases until the enemy leaves.
		if (Charging == true){
			if (Values[19].ParamValue <= 0){
				if (Values[18].ParamValue <= 0){
					MakeMonkanLeaveM();
				}
				else {
					MonkanMakeCountM();
				}
			}
			else {
				Values[19].ParamValue--;
				MakeMonkanPrepM(Resetter);
			}
		}
		else {
			MakeMonkanPrepM(Resetter);
		}
	}

	/// <summary>
	/// Exit sequence. It disables the collider, sets the camera tagged MainCamera to OffsetBased
	/// mode and enters Responding.
	/// </summary>
	private void MakeMonkanLeaveM () {

		if (PlayerLeft == true){
			EnemyAnimator.Play(Anims[2].Text);
		}
		else {
			EnemyAnimator.Play(Anims[3].Text);
		}

		collider.enabled = false;

		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().CurrFightMode = Character_Follow.FightCameraModes.OffsetBased;

		CurrCombatState = CombatStates.Responding;
	}

	/// <summary>
	/// Values[18] picks the clip: 3 or more uses 8/9, from 2 up to 3 uses 10/11, and below 2 uses
	/// 12/13. It is then decremented, so each call moves down a tier.
	/// </summary>
	private void MonkanMakeCountM () {

		if (Values[18].ParamValue >= 3){
			if (PlayerLeft == true){
				EnemyAnimator.Play(Anims[8].Text);
			}
			else {
				EnemyAnimator.Play(Anims[9].Text);
			}
		}
		else if (Values[18].ParamValue >= 2 && Values[18].ParamValue < 3){
			if (PlayerLeft == true){
				EnemyAnimator.Play(Anims[10].Text);
			}
			else {
				EnemyAnimator.Play(Anims[11].Text);
			}
		}
		else if (Values[18].ParamValue < 2){
			if (PlayerLeft == true){
				EnemyAnimator.Play(Anims[12].Text);
			}
			else {
				EnemyAnimator.Play(Anims[13].Text);
			}
		}

		Values[18].ParamValue--;

		Values[1].ParamValue = Values[2].ParamValue;
		// Random tired time between Values[22] and Values[23].
		Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[22].ParamValue, Values[23].ParamValue);
		
		CurrCombatState = CombatStates.Tired;
	}

	/// <summary>
	/// Peaceful stance that turns hostile only when the player is attacking with the sword
	/// selected.
	/// </summary>
	private void MonkanFriendlyM () {
		AttackLimiter = 0;
		Explore_Movement Tired = Player.GetComponent<Explore_Movement>();
		
		if (Tired.IsAttacking == true && Tired.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Sword){
			MakeCombatMonkanPrepM(true);
		}
		else if (PlayerLeft == true){
			EnemyAnimator.Play(Anims[1].Text);
		}
		else {
			EnemyAnimator.Play(Anims[0].Text);
		}
	}

	/// <summary>
	/// Enters Prepping. Only when Resetter is true does it restart the timer from Time.time plus a
	/// random time between AttackTimes[0] and AttackTimes[1].
	/// </summary>
	private void MakeMonkanPrepM (bool Resetter) {
		CurrCombatState = CombatStates.Prepping;

		if (Resetter == true){
			Values[1].ParamValue = Time.time;
			Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(AttackTimes[0], AttackTimes[1]);
		}
	}

	/// <summary>
	/// Returns to prep when the current clip ends.
	/// </summary>
	private void ElDuroUnflippingM (){
		EnemyAnimator.AnimationCompleted = ElDuroShockwaveDelgator;
	}

	/// <summary>
	/// Keeps the flipped idle clip playing until the timer ends, then plays the recovery clip and
	/// enters Responding.
	/// </summary>
	private void ElDuroFlippedIdleM (){
		if (Values[2].ParamValue > Values[0].ParamValue){
			if (PlayerLeft == true){
				EnemyAnimator.Play(Anims[10].Text);
			}
			else {
				EnemyAnimator.Play(Anims[11].Text);
			}

			CurrCombatState = CombatStates.Responding;
		}
		else {
			if (PlayerLeft == true){
				Trackington.MakeAnimPlay(EnemyAnimator, Anims[12].Text);
			}
			else {
				Trackington.MakeAnimPlay(EnemyAnimator, Anims[13].Text);
			}
		}
	}

	private void ElDuroFallingM (){
		EnemyAnimator.AnimationCompleted = ElDuroFallingDelgator;
	}

	/// <summary>
	/// Once the fall clip ends, it idles on the ground for a random time between Values[19] and
	/// Values[20].
	/// </summary>
	private void ElDuroFallingDelgator (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		if (PlayerLeft == true){
			EnemyAnimator.Play(Anims[12].Text);
		}
		else {
			EnemyAnimator.Play(Anims[13].Text);
		}
		
		Values[1].ParamValue = Values[2].ParamValue;
		Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[19].ParamValue, Values[20].ParamValue);
		
		CurrCombatState = CombatStates.SecondaryIdle;
	}

	/// <summary>
	/// Public entry that starts the fall clip. ElDuroFallingM then waits for it to end.
	/// </summary>
	public void ElDuroMakeFallM () {
		if (PlayerLeft == true){
			EnemyAnimator.Play(Anims[8].Text);
		}
		else {
			EnemyAnimator.Play(Anims[9].Text);
		}

		CurrCombatState = CombatStates.Tired;
	}

	private void ElDuroWallsCrashingM () {

		if (Charging == true && EnemyAnimator.CurrentFrame > Attacks[3].Damage){
			Charging = false;
		}


		EnemyAnimator.AnimationCompleted = ElDuroShockwaveDelgator;
	}

	private void ElDuroWallsSpawningM () {

		// CanChase marks that the one wall projectile has spawned and the timer between Values[22]
		// and Values[23] is running. The method then returns to prep when that timer ends.
		if (CanChase == false){
			if (EnemyAnimator.CurrentFrame > Attacks[3].AnimDamageFrame){
				ObjectPool.Spawn(SecondaryProjectileFab, transform.position);
				
				Values[1].ParamValue = Values[2].ParamValue;
				Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[22].ParamValue, Values[23].ParamValue);

				CanChase = true;
			}
		}
		else if (Values[2].ParamValue > Values[0].ParamValue){
			MakeCombatElDuroPrepM(true, true);
		}
	}

	/// <summary>
	/// Values[0] ends the whole attack, while Values[1] is reused here as the time of the next
	/// spawn.
	/// </summary>
	private void ElDuroDuritosSpewingM () {

		if (Values[2].ParamValue > Values[0].ParamValue){
			MakeCombatElDuroPrepM(true, true);
		}
		else if (Values[2].ParamValue > Values[1].ParamValue) {
			Vector3 Rollin = transform.position;
			if (PlayerLeft == true){
				// Projectiles spawn ahead of the enemy by Values[17] in x and Values[18] in y, at
				// depth offset Values[21].
				ObjectPool.Spawn(ProjectilePrefab, new Vector3(Rollin.x - Values[17].ParamValue, Rollin.y + Values[18].ParamValue, Rollin.z + Values[21].ParamValue));
			}
			else {
				ObjectPool.Spawn(ProjectilePrefab, new Vector3(Rollin.x + Values[17].ParamValue, Rollin.y + Values[18].ParamValue, Rollin.z + Values[21].ParamValue));
			}

			// Each spawn moves the next one 0.0001 further toward negative z.
			Values[21].ParamValue -= 0.0001f;
			
			// The next spawn comes a random time between Values[10] and Values[11] after the
			// current reading.
			Values[1].ParamValue = Values[2].ParamValue + UnityEngine.Random.Range(Values[10].ParamValue, Values[11].ParamValue);
		}
	}

	/// <summary>
	/// Rolls in two phases. Before the timer ends it moves at BackSpeed, and after that at
	/// RollSpeed. It ends once the enemy passes the player's x by more than Values[16] in the
	/// direction the roll heads, which depends on PlayerLeft.
	/// </summary>
	private void ElDuroRollingM (float BackSpeed, float RollSpeed) {
		
		if (Values[2].ParamValue > Values[0].ParamValue){
			rigidbody.velocity = new Vector3(RollSpeed, 0f, 0f);

			float PlayerPos = Player.transform.position.x;
			float EnemyPos = transform.position.x;

			if (PlayerLeft == true){
				if (EnemyPos < PlayerPos - Values[16].ParamValue){
					// With AttackLimiter still 0, the roll counts as a miss and the player gets
					// the stamina reward.
					if (AttackLimiter == 0){
						AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);	
					}
					// Records where the roll stopped.
					Values[24].ParamValue = transform.position.x;
					
					MakeCombatElDuroPrepM(true, true);
				}
			}
			else {
				if (EnemyPos > PlayerPos + Values[16].ParamValue){
					if (AttackLimiter == 0){
						AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);	
					}
					Values[24].ParamValue = transform.position.x;

					MakeCombatElDuroPrepM(true, true);
				}
			}
		}
		else {
			rigidbody.velocity = new Vector3(BackSpeed, 0f, 0f);
		}
	}

	/// <summary>
	/// At the damage frame it applies one hit, latched by AttackLimiter. A player who is grounded
	/// or ducking takes the damage. Any other player state counts as a miss. The camera shake and
	/// flash happen either way.
	/// </summary>
	private void ElDuroShockwavingM () {
		if (AttackLimiter == 0 && EnemyAnimator.CurrentFrame > Attacks[0].AnimDamageFrame){
			Explore_Movement ZombiePlayer = Player.GetComponent<Explore_Movement>();

			if (ZombiePlayer.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded || ZombiePlayer.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking){
				PlayerHeatlhScript KillMePlz = Player.GetComponent<PlayerHeatlhScript>();
				KillMePlz.CurrentHealth -= Attacks[AttackNumber].Damage;
				ZombiePlayer.MakeBloodSuckM();
			}
			else {
				AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
			}

			Trackington.ShakeTheCamM();
			Trackington.MakeWhiteFlash();

			AttackLimiter = 1;
		}

		EnemyAnimator.AnimationCompleted = ElDuroShockwaveDelgator;
	}

	/// <summary>
	/// Returns to prep when the attack clip ends.
	/// </summary>
	private void ElDuroShockwaveDelgator (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
		MakeCombatElDuroPrepM(true, true);
	}
	
	/// <summary>
	/// Only AttackNumber 0 and 1 have a follow-up here. Other numbers stay in Hinting.
	/// </summary>
	private void ElDuroHintingM () {
		
		if (Values[2].ParamValue > Values[0].ParamValue){
			switch (AttackNumber){
			case 0 :
				ElDuroMakeShockwaveM();
				break;

			case 1 :
				ElDuroMakeRollM();
				break;
			}
		}
	}

	/// <summary>
	/// Starts the roll with the trigger collider on and a wind-up between Values[12] and
	/// Values[13]. The roll state depends on the side the player is on.
	/// </summary>
	private void ElDuroMakeRollM () {
		collider.isTrigger = true;

		Values[1].ParamValue = Values[2].ParamValue;
		Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[12].ParamValue, Values[13].ParamValue);

		if (PlayerLeft == true){
			EnemyAnimator.Play(Attacks[1].AttackAnimLeft);
			CurrCombatState = CombatStates.MovingIn;
		}
		else {
			EnemyAnimator.Play(Attacks[1].AttackAnimRight);
			CurrCombatState = CombatStates.MovingOut;
		}
	}

	private void ElDuroMakeShockwaveM () {

		if (PlayerLeft == true){
			EnemyAnimator.Play(Attacks[0].AttackAnimLeft);
		}
		else {
			EnemyAnimator.Play(Attacks[0].AttackAnimRight);
		}

		CurrCombatState = CombatStates.Attacking;
	}

	/// <summary>
	/// When the timer ends it clears the hit latch and draws AttackNumber. Results 3 and 4 lead to
	/// the same attack. Other values start nothing but still overwrite AttackNumber.
	/// </summary>
	private void ElDuroPreppingM () {
		if (Values[2].ParamValue > Values[0].ParamValue){
			AttackLimiter = 0;

			AttackNumber = Trackington.RandomizerMethod(5, 0, 25000, 0);

			switch (AttackNumber){
			case 0 :
				ElDuroMakeShockwavePrepM();
				break;

			case 1 :
				ElDuroMakeRollPrepM();
				break;

			case 2 :
				ElDuroMakeDuritosSpawningM();
				break;

			case 3:
				ElDuroMakeTheTrumpM();
				break;

			case 4:
				ElDuroMakeTheTrumpM();
				break;
			}
		}
		else {
			ElDuroTopIdleAnimsM();
		}
	}
}
