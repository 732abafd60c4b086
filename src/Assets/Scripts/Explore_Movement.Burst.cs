/*
 * Burst-mode and non-burst combat logic for the player, plus the special "other fight" states such
 * as being stuck, fallen or restrained. During a burst, BurstingOverCombatM runs each call: it
 * keeps the touched enemy (or every in-combat ItzySpider) stunned, routes on Fight_States to the
 * starting animation, input detection or the frame-gated attack, then drains stamina, and ends the
 * burst when stamina reaches zero. NonBurstOverCombatM is the matching dispatcher for ordinary
 * combat. Many steps hand off through Animatrix.AnimationCompleted, so a state change often
 * happens only when the current tk2d clip finishes. Tuning numbers are read from and written to
 * the shared Values table, and Anims indices pick left- or right-facing clips.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour {

	//burst methods

	void BurstInputObjectAblerM () { //used to tell player if they burst input
		// CanStunner comes from the enemy's own CanDoBurstM, or is forced true for a GrayKid boss.
		// With no touched enemy it keeps whatever value it had last.
		if (TouchedEnemy != null) {
			if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>()) {
				CanStunner = TouchedEnemy.GetComponent<EnemyHealthPointsScript>().CanDoBurstM();
			}
			if (TouchedEnemy.GetComponent<BossHealthPointsScript>()) {
				BossHealthPointsScript.TypesOfBosses typerinos = TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss;
				switch (typerinos) {
				case BossHealthPointsScript.TypesOfBosses.GrayKid:
					CanStunner = true;
					break;
				}
			}
		}
		// The burst prompt appears once burst energy is full, but it is only usable when stamina
		// is also full and the enemy can be stunned.
		if (CanBurstUse) {
			if (CurrBurstEnergy >= MaxBurstEnergy) {
				if (!BurstInputObjt.activeInHierarchy) {
					BurstInputObjt.SetActive(true);
				}
				if (CurrStamina >= MaxStamina) {
					BurstInputObjt.GetComponent<BurstInputOppacityScr>().CanUse =  CanStunner;
				} else {
					BurstInputObjt.GetComponent<BurstInputOppacityScr>().CanUse = false;
				}
			} else {
				// During a burst, BurstEnergyReducerM pulls energy below max, so the prompt is
				// kept visible while Bursting instead of being hidden here.
				if (CurrBattleState != PlayerBattleStates.Bursting && BurstInputObjt.activeInHierarchy){
					BurstInputObjt.SetActive(false);
				}
			}
		} else {
			if (BurstInputObjt.activeInHierarchy) {
				BurstInputObjt.SetActive(false);
			}
		}
	}

	void BurstStartingM() { //activated when in combat and player did start burst press nicely
		// The delegate fires when the clip playing now completes, so the burst state change waits
		// for the start animation to finish.
		Animatrix.AnimationCompleted = BurstStartingDelgator;
	}

	void BurstStartingDelgator (tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper) {
		ObjectPool.Spawn<Component> (BurstParticlesFab, transform.position);
		// EnemyLeft and EnemyRight are checked separately, so if both are true the right-facing
		// clip (85) is the one left playing.
		if (EnemyLeft) {
			Animatrix.Play(Anims[84].Text);
		} 
		if (EnemyRight) {
			Animatrix.Play(Anims[85].Text);
		}
		CurrBattleState = PlayerBattleStates.Bursting;
		Fight_States = Fighting_States.Selecting;
	}

	void BurstingOverCombatM () { //called all the time when burst is active
        // Stamina can drop below zero by one consume step or a penalty; that still ends the burst
        // here.
        if (CurrStamina <= 0) {
			EndBurstModeM();
		} else {
			// This expects TouchedEnemy to be assigned for the whole burst, since it is
			// dereferenced without a null check.
			if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>() && TouchedEnemy.GetComponent<EnemyHealthPointsScript>()) {
				EnemyHealthPointsScript tossino = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
				// ItzySpiders are handled as a group: every Enemy-tagged ItzySpider with InCombat
				// set is re-stunned, not just the touched one. The scene search runs on every
				// call.
				if (tossino.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider) {
					var Enemies = GameObject.FindGameObjectsWithTag ("Enemy");
					var ItzyEnems = new List<GameObject>();
					EnemyHealthPointsScript Enemytongue = tossino;

					for (int i = 0; i < Enemies.Length; i++) {
						if (Enemies [i].GetComponent<EnemyHealthPointsScript>()) {
							Enemytongue = Enemies [i].GetComponent<EnemyHealthPointsScript> ();
							if (Enemytongue.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider) {
								if (Enemytongue.InCombat) {
									ItzyEnems.Add (Enemies [i]);
								}
							}
						}
					}
					for (int y = 0; y < ItzyEnems.Count; y++) {
						Enemytongue = ItzyEnems[y].GetComponent<EnemyHealthPointsScript> ();
						Enemytongue.KeepStunnedM();
					}

				} else {
					tossino.KeepStunnedM();
				}
			} 
			if (TouchedEnemy.GetComponent<BossHealthPointsScript>()) {
				TouchedEnemy.GetComponent<BossHealthPointsScript> ().KeepStunnedM ();
			}

			// PreppingSword waits for the start clip, Selecting drains energy and reads input, and
			// Attacking runs the single-hit slash; stamina is consumed after whichever branch ran.
			switch (Fight_States) {
			case Fighting_States.PreppingSword:
				BurstStartingM ();
				break;

			case Fighting_States.Selecting:
				BurstEnergyReducerM ();
				BurstInputDetectM ();
				break;

			case Fighting_States.Attacking:
				BurstMainFightCommandMethod ();
				break;
			}
			BurstingStaminaConsumerM ();
		}
	}

	void BurstEnergyReducerM () { //changes burst energy bar look given stamina
		// InverseLerp gives the stamina fraction, clamped to 0..1, and Lerp scales it to the
		// energy range. Example: stamina 25 of 100 with max energy 50 gives 0.25, so energy is
		// 12.5.
		CurrBurstEnergy = Mathf.Lerp (0, MaxBurstEnergy, Mathf.InverseLerp (0, MaxStamina, CurrStamina));
	}

	void BurstInputDetectM () { //controls buttons for using burst
		// Both combat axes must sit inside the ±0.5 dead zone before CombatAxisLimiter is
		// released.
		if (Input.GetAxis ("Combat X") >= -0.5f && Input.GetAxis ("Combat X") <= 0.5f && Input.GetAxis ("Combat Y") >= -0.5f && Input.GetAxis ("Combat Y") <= 0.5f) {
			if (CombatAxisLimiter) {
				CombatAxisLimiter = false;
			}
		}

		if (Input.GetButtonDown ("joystick button 2") || Input.GetKeyDown (KeyCode.A)) { //sword pressed
			Attack_HUD_Select = Attack_HUD_Objects.Sword;
			BurstSwordUseM ();
		} 

		float CurrTime = 0;
		switch (CurrentInput) {
		case(InputType.MouseAndKey):
			CurrTime = Time.time;
			if (Input.GetKeyDown(KeyCode.Q)){
				// Pressing a shoulder key opens a window of Values[46] seconds for that key.
				// Values[45] holds the Q or left-button deadline and Values[44] holds the E or
				// right-button deadline.
				Values [45].ParamValue = CurrTime + Values [46].ParamValue;
			}
			if (Input.GetKeyDown(KeyCode.E)) {
				Values [44].ParamValue = CurrTime + Values [46].ParamValue; 
			}
			// The burst ends when both deadlines are still in the future, so both keys were
			// pressed within one window. Example: window 0.3, Q at 10.0 sets 10.3, E at 10.2 sets
			// 10.5; at 10.2, 10.5 ≥ 10.2 and 10.3 > 10.2, so the burst ends.
			if (Values[44].ParamValue >= CurrTime && Values[45].ParamValue > CurrTime) {
				EndBurstModeM ();
			}
			break;

		case(InputType.PcController):
			CurrTime = Time.time;
			if (Input.GetButtonDown("joystick button 4")) {
				Values [45].ParamValue = CurrTime + Values [46].ParamValue;
			}
			if (Input.GetButtonDown("joystick button 5")) {
				Values [44].ParamValue = CurrTime + Values [46].ParamValue;
			}
			if (Values[44].ParamValue >= CurrTime && Values[45].ParamValue > CurrTime) {
				EndBurstModeM ();
			}
			break;
		}
		
	}

	/// <summary>
	/// Resetting ThrewSlingStone re-arms the one-hit guard in BurstAttackOnFrameM. Setting
	/// Attacking makes the next burst call run BurstMainFightCommandMethod.
	/// </summary>
	public void BurstSwordUseM () { //activated when in good result during burst mode
		if (EnemyLeft) {
			Animatrix.Play(Anims[80].Text);
		} 
		if (EnemyRight) {
			Animatrix.Play(Anims[81].Text);
		}
		Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, CharacterSounds[23].Clip);
		RushSlashesCheckForItzy ();
		ThrewSlingStone = false;
		CombattingPreStateMaker (PlayerBattleStates.Grounded);
		Fight_States = Fighting_States.Attacking;

	}

	/// <summary>
	/// This is the same as BurstSwordUseM except that ThrewSlingStone is left as it is, so a hit
	/// already spent stays spent.
	/// </summary>
	void BurstSwordUse2M () {
		if (EnemyLeft) {
			Animatrix.Play(Anims[80].Text);
		} 
		if (EnemyRight) {
			Animatrix.Play(Anims[81].Text);
		}
		Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, CharacterSounds[23].Clip);
		RushSlashesCheckForItzy ();
		CombattingPreStateMaker (PlayerBattleStates.Grounded);
		Fight_States = Fighting_States.Attacking;
	}

	void RushSlashesCheckForItzy () { // got to check in for them fricken spiders
		if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>()) {
			EnemyHealthPointsScript tossino = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
			// For spiders, TouchedEnemy is reassigned to each in-combat spider before one slash is
			// spawned for it. After the loop, TouchedEnemy holds the last spider found. A touched
			// object without EnemyHealthPointsScript, such as a boss, gets no slash.
			if (tossino.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider) {
				var Enemies = GameObject.FindGameObjectsWithTag ("Enemy");
				var ItzyEnems = new List<GameObject>();
				EnemyHealthPointsScript Enemytongue = tossino;

				for (int i = 0; i < Enemies.Length; i++) {
					if (Enemies [i].GetComponent<EnemyHealthPointsScript>()) {
						Enemytongue = Enemies [i].GetComponent<EnemyHealthPointsScript> ();
						if (Enemytongue.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider) {
							if (Enemytongue.InCombat) {
								ItzyEnems.Add (Enemies [i]);
							}
						}
					}
				}
				for (int y = 0; y < ItzyEnems.Count; y++) {
					TouchedEnemy = ItzyEnems [y];
					ObjectPool.Spawn<Component> (RushSlashFab);
				}

			} else {
				ObjectPool.Spawn<Component>(RushSlashFab);
			}
		} 
	}

	public void BurstDamageProcessMethod () { //finds what was touched and passes it on to the burst damage methods
		// Classification order matters: an object with EnemyHealthPointsScript counts as Enemy
		// even if it also carries a boss script. Anything else, or no touched object, counts as
		// None.
		CombatRayFoundType FoundType = CombatRayFoundType.Enemy;
		if (TouchedEnemy != null) {
			if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>()) {
				FoundType = CombatRayFoundType.Enemy;
			} 
			else if (TouchedEnemy.GetComponent<BossHealthPointsScript>()) {
				FoundType = CombatRayFoundType.Boss;
			} 
			else {
				FoundType = CombatRayFoundType.None;
			}
		} else {
			FoundType = CombatRayFoundType.None;

		}
		AudioClip EnemyClipin = new AudioClip ();
		AudioClip MetalClipin = new AudioClip ();
		// Clearing the flag right before the post-process lets exactly one hit through per call,
		// since the post-process sets it again.
		ThrewSlingStone = false;
		BurstDamagePostProcessMethod (FoundType, EnemyClipin, MetalClipin); //hit it once

	}

	void BurstDamagePostProcessMethod (CombatRayFoundType FoundType, AudioClip EnemyHitSound, AudioClip ShieldHitSound) { //processes burst damage after it found the right objs
		// ThrewSlingStone acts as a one-hit latch; it is set true after any outcome, hit or miss.
		if (ThrewSlingStone == false) {
			int currPower = 0;
			currPower = PlayerPower;
			switch (FoundType) {
			case CombatRayFoundType.Enemy:
				BurstEnemyHittingMethod (TouchedEnemy.GetComponent<EnemyHealthPointsScript>(), CharacterSounds[5].Clip, currPower);
				break;
			case CombatRayFoundType.Boss:
				BurstBossHittingMethod (TouchedEnemy.GetComponent<BossHealthPointsScript> (), CharacterSounds[5].Clip);
				break;
			case CombatRayFoundType.Shield:
				ShieldHittingMethod (hit.collider.gameObject, CharacterSounds[6].Clip ,currPower);
				break;
			case CombatRayFoundType.NonCombatant:
				CheckEnemyStateForMissFought ();
				EndBurstModeM ();
				break;
			// A whiff counts as a miss against the enemy and also drops out of burst mode.
			case CombatRayFoundType.None:
				CheckEnemyStateForMissFought ();
				EndBurstModeM ();
				break;
			}
			ThrewSlingStone = true;
		}
	}

	/// <summary>
	/// This does the same re-arming as BurstSwordUseM without playing a clip or sound.
	/// </summary>
	public void SpawnBurstSlashFabM () { //animations tell when to spawn this fab and where to make the actual damage process
		RushSlashesCheckForItzy ();
		ThrewSlingStone = false;
		CombattingPreStateMaker (PlayerBattleStates.Grounded);
		Fight_States = Fighting_States.Attacking;
	}

	/// <summary>
	/// Going back to Selecting and Grounded takes the player out of the Bursting state.
	/// </summary>
	void EndBurstModeM () {
		Fight_States = Fighting_States.Selecting;
		CurrBattleState = PlayerBattleStates.Grounded;
	}

	void BurstingStaminaConsumerM () { //makes energy bar decrease per time based on speed
		// The drain is a fixed amount per call, with no Time.deltaTime factor. A value pushed
		// below zero is clamped to 0 on the next call.
		if (CurrStamina > 0) {
			CurrStamina -= BurstStaminaConsumeSpeed;
		} else {
			CurrStamina = 0;
		}
	}

	void BurstModePressM () { //for the first input of burst mode, input is both Q and E in quick succession

		if (CanStunner) {
			SuccesfulBurstPressM ();
		} else {
			FailBurstPressM ();
		}
	}
	void FailBurstPressM() {
		MissShowingM ();
		// Setting both deadlines one second in the past makes the double-press check in
		// BurstInputDetectM false until new presses arrive.
		Values [44].ParamValue = Time.time - 1;
		Values [45].ParamValue = Time.time - 1;
	}

	void SuccesfulBurstPressM () { //successful stun process
		ObjectPool.Spawn<Component> (BurstStartFab, transform.position);
		Fight_States = Fighting_States.PreppingSword;
		// The left/right clip is only restarted if it is not already playing, so repeated presses
		// do not reset the animation.
		if (EnemyLeft) { //opposite directions cuz we face opposite of player
			if (!Animatrix.IsPlaying (Anims [82].Text)) {
				Animatrix.Play (Anims [82].Text);
			}
		} else if (EnemyRight && !Animatrix.IsPlaying (Anims [83].Text)) {
			Animatrix.Play (Anims [83].Text);
		}

		Trackingtong.TrySinglePlayOnObjtOrSecond (this.gameObject, CharacterSounds [22].Clip);
		// Zeroing the deadlines clears any pending double-press so the opening input cannot end
		// the burst at once.
		Values [44].ParamValue = 0;
		Values [45].ParamValue = 0;
		if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>()) {
			EnemyHealthPointsScript tossino = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
			if (tossino.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider) {
				var Enemies = GameObject.FindGameObjectsWithTag ("Enemy");
				var ItzyEnems = new List<GameObject>();
				EnemyHealthPointsScript Enemytongue = tossino;

				for (int i = 0; i < Enemies.Length; i++) {
					if (Enemies [i].GetComponent<EnemyHealthPointsScript>()) {
						Enemytongue = Enemies [i].GetComponent<EnemyHealthPointsScript> ();
						if (Enemytongue.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider) {
							if (Enemytongue.InCombat) {
								ItzyEnems.Add (Enemies [i]);
							}
						}
					}
				}
				for (int y = 0; y < ItzyEnems.Count; y++) {
					Enemytongue = ItzyEnems[y].GetComponent<EnemyHealthPointsScript> ();
					Enemytongue.StunTheEnemyM();
				}

			} else {
				tossino.StunTheEnemyM();
			}
		} 
		// Bursting is set last, after the enemies are stunned, so BurstingOverCombatM starts on
		// the following call with PreppingSword active.
		CurrBattleState = PlayerBattleStates.Bursting;
	}

	public void BurstFabSpawningM () {
		ObjectPool.Spawn<Component> (BurstStartFab, transform.position);
		ObjectPool.Spawn<Component> (BurstParticlesFab, transform.position);
	}

	public void BurstMainFightCommandMethod () { // this command method is called during all burst mode
		bool Leftinator = true; //tells it which direction to shoot ray
		CombatRayFoundType FoundType = CombatRayFoundType.Enemy;
		Vector3 rayDir = new Vector3 ();
		if (EnemyRight == !Leftinator) {
			rayDir = -transform.right;
		} else if (EnemyRight == Leftinator) {
			rayDir = transform.right;
		}

		// The same classification as BurstDamageProcessMethod: the enemy script wins over the boss
		// script, and everything else is None.
		if (TouchedEnemy != null) {
			if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>()) {
				FoundType = CombatRayFoundType.Enemy;
			} 
			else if (TouchedEnemy.GetComponent<BossHealthPointsScript>()) {
				FoundType = CombatRayFoundType.Boss;
			} 
			else {
				FoundType = CombatRayFoundType.None;
			}
		} else {
			FoundType = CombatRayFoundType.None;

		}
		AudioClip EnemyClipin = new AudioClip ();
		AudioClip MetalClipin = new AudioClip ();
		BurstAttackOnFrameM (FoundType, EnemyClipin, MetalClipin); //hit it once
		// The delegate is reassigned on every attacking call, so AttackCompleteDelgate runs when
		// the slash clip ends.
		Animatrix.AnimationCompleted = AttackCompleteDelgate;
	}

	void BurstAttackOnFrameM (CombatRayFoundType FoundType, AudioClip EnemyHitSound, AudioClip ShieldHitSound) {
		bool CanAttackHere = false;
		// The hit is delayed until the clip reaches frame Values[47], rounded. Example: 3.4 rounds
		// to 3, so frames 3 and later can hit.
		if (Animatrix.CurrentFrame >= Mathf.RoundToInt(Values [47].ParamValue)) {
			CanAttackHere = true;
		}
		if (CanAttackHere && ThrewSlingStone ==  false) {
			int currPower = 0;
			currPower = PlayerPower;
			switch (FoundType) {
			case CombatRayFoundType.Enemy:
				if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>()) {
					EnemyHealthPointsScript tossino = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
					// Every in-combat spider takes the hit, but only the last one gets the hit
					// sound and the others get null, so a single sound plays. TouchedEnemy ends up
					// as the last spider.
					if (tossino.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider) {
						var Enemies = GameObject.FindGameObjectsWithTag ("Enemy");
						var ItzyEnems = new List<GameObject>();
						EnemyHealthPointsScript Enemytongue = tossino;

						for (int i = 0; i < Enemies.Length; i++) {
							if (Enemies [i].GetComponent<EnemyHealthPointsScript>()) {
								Enemytongue = Enemies [i].GetComponent<EnemyHealthPointsScript> ();
								if (Enemytongue.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider) {
									if (Enemytongue.InCombat) {
										ItzyEnems.Add (Enemies [i]);
									}
								}
							}
						}
						for (int y = 0; y < ItzyEnems.Count; y++) {
							TouchedEnemy = ItzyEnems [y];
							Enemytongue = ItzyEnems [y].GetComponent<EnemyHealthPointsScript>();
							if (y == ItzyEnems.Count-1) {
							BurstEnemyHittingMethod (Enemytongue, CharacterSounds [5].Clip, currPower);
							} else {
								BurstEnemyHittingMethod (Enemytongue, null, currPower);
							}
						}
					} else {
						BurstEnemyHittingMethod (tossino, CharacterSounds [5].Clip, currPower);
					}
				} 
				break;
			case CombatRayFoundType.Boss:
				BurstBossHittingMethod (TouchedEnemy.GetComponent<BossHealthPointsScript> (), CharacterSounds [5].Clip);
				break;
			case CombatRayFoundType.Shield:
				// Penalty paths drain extra stamina before resolving the hit or ending the burst.
				BurstStaminaPenaltyM ();
				ShieldHittingMethod (hit.collider.gameObject, CharacterSounds [6].Clip, currPower);
				break;
			case CombatRayFoundType.NonCombatant:
				BurstStaminaPenaltyM ();
				CheckEnemyStateForMissFought ();
				EndBurstModeM ();
				break;
			case CombatRayFoundType.None:
				BurstStaminaPenaltyM ();
				CheckEnemyStateForMissFought ();
				EndBurstModeM ();
				break;
			}
			ThrewSlingStone = true;
		}

	}

	//methods used to deal with burst penalties

	void BurstStaminaPenaltyM() { //stamina penalty based off object hit
		if (TouchedEnemy != null) {
			if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>()) {
				// Values[77] is a running penalty that grows with each call and is only cleared by
				// BurstPenaltyResetM. Example: with Values[78] at 5, three calls subtract 5, 10
				// and 15, for 30 in total.
				Values[77].ParamValue += Values[78].ParamValue; //penalty from enemy hituno
			} else if (TouchedEnemy.GetComponent<BossHealthPointsScript>()) {
				Values[77].ParamValue += Values[79].ParamValue; //penalty from boss hituno
			} else {
				Values[77].ParamValue += Values[78].ParamValue; //penalty from not hitting anything
			}
		}

		// The accumulated total is subtracted even when TouchedEnemy is null and nothing was added
		// this time.
		CurrStamina -= Values [77].ParamValue;
	}

	void BurstPenaltyResetM () {
		Values [77].ParamValue = 0;
	}

	//NonBurst methds

	void NonBurstOverCombatM () {
		// Each Fight_States value maps to one handler. Only Selecting runs several systems: state
		// setting, the pause menu, input, overshield and counter/defense.
		switch (Fight_States) {

		case Fighting_States.Starting:
			FightStartingM ();
			break;

		case Fighting_States.Selecting:
			PlayerBattleStatesSetter ();
			PauseMenuOn ();
			CombatInputDetectM ();
			OverShieldFightingM ();
			CounterAndDefenseM ();
			break;

		case Fighting_States.Healing:
			CombatHealingM ();
			break;

		case Fighting_States.Attacking:
			NewMainFightCommandMethod ();
			break;

		case Fighting_States.Hurting:
			FightStaterHurtingM ();
			break;

		case Fighting_States.PreppingSling:
			SlingPreppingM ();
			break;

		case Fighting_States.HoldingSling:
			SlingHoldingM ();
			break;

		case Fighting_States.PreppingSword:
			SwordPreppingM ();
			break;

		case Fighting_States.HoldingSword:
			SwordHoldingM ();
			break;

		case Fighting_States.PreppingHammer:
			HammerPreppingM ();
			break;

		case Fighting_States.HoldingHammer:
			HammerHoldingM ();
			break;

		case Fighting_States.Bribing:
			BribingM ();
			break;

		case Fighting_States.OtherFigthing:
			OtherFightingManagerM ();
			break;
		}
		// Attack detection runs after every state handler, whatever the current state.
		NewCombatAttackDetectM ();
	}

	void BribingM () { //all done off monster but we include here cuz you need to use ur hands to get em bank cash
		switch (CurrentInput) {
		case (InputType.MouseAndKey):
			if (Input.GetKeyDown (KeyCode.B) || Input.GetKeyDown(KeyCode.Escape)) {
				// A bribe needs the shield lowered and both bribe flags set. On keyboard, Escape
				// triggers it as well as B.
				if (!PlayerShield.activeInHierarchy && CanBribeUse && CanBribe) {
					CombatBribeInputPressM ();
				}
			}
			break;
		case (InputType.PcController):
			if (Input.GetButtonDown ("joystick button 6") && !PlayerShield.activeInHierarchy && CanBribeUse && CanBribe) {
				CombatBribeInputPressM ();
			}
			break;
		}

		Animatrix.AnimationCompleted = AttackCompleteDelgate;
	}

	void FightStartingM () { //conditional method where we check if player is anywhere above ground, if not make floaty walks to enemy and senses for combat
		// On the ground, the player walks away from the enemy, playing the walk clip, until they
		// are farther than Values[40] away or a ray in the walking direction hits a non-combatant
		// collider. Either case opens Selecting.
		if (GroundBelow) {
			if (StartLanded == false) {
				StartLanded = true;
			}
			if (Vector3.Distance (transform.position, TouchedEnemy.transform.position) > Values [40].ParamValue) {
				FoundOther = null;
				Fight_States = Fighting_States.Selecting;
			} else {
				if (EnemyLeft && !EnemyRight) {
					Trackingtong.MakeAnimPlay (Animatrix, Anims [19].Text);
					// Translate uses local space here, so the direction follows the player's
					// rotation.
					transform.Translate (Movement_Speed * Vector3.right * Time.deltaTime);
					bool ClearPath = (StartingRayM (transform.right) == CombatRayFoundType.NonCombatant);
					if (ClearPath) {
						FoundOther = null;
						Fight_States = Fighting_States.Selecting;
					} 
				} else {
					Trackingtong.MakeAnimPlay (Animatrix, Anims [18].Text);
					transform.Translate (Movement_Speed * Vector3.left * Time.deltaTime);
					bool ClearPath = (StartingRayM (-transform.right) == CombatRayFoundType.NonCombatant);
					if (ClearPath) {
						FoundOther = null;
						Fight_States = Fighting_States.Selecting;
					}
				}
			}
		} else {
			// While airborne before the first landing, only the falling clip for the current
			// facing plays. Leaving the ground after having landed ends the battle.
			if (StartLanded == false) { // for when its falling we need anim cues
				if (right && !left) {
					if (!Animatrix.IsPlaying(Anims[27].Text))
					Animatrix.Play (Anims [27].Text);
				} if (!right && left) {
					if (!Animatrix.IsPlaying(Anims[26].Text))
					Animatrix.Play (Anims [26].Text);
				}
			} else {
				BattleEnderM ();
			}
		}

		if (TouchedEnemy != null) {
			if (TouchedEnemy.GetComponent<EnemyHealthPointsScript> ()) {
				// Regular enemies, but not bosses, end the battle when the distance exceeds
				// Values[81].
				if (Vector3.Distance (transform.position, TouchedEnemy.transform.position) > Values [81].ParamValue) {
					BattleEnderM ();
				}
			}
		}
	}

	CombatRayFoundType StartingRayM (Vector3 Dir) {
		CombatRayFoundType FoundType = CombatRayFoundType.None;
		// The cast length is Values[72]; the result also lands in the shared hit field, which
		// ShieldHittingMethod reads.
		Debug.DrawLine (transform.position, transform.position + Dir * Values [72].ParamValue, Color.red);
		if (Physics.Linecast (transform.position, transform.position + Dir * Values [72].ParamValue, out hit)) {
			if (hit.collider.tag == "Enemy") {
				// Checks run in order and later ones win: Boss overrides Enemy, and DuroWallScr
				// overrides both and records the object in FoundOther. An Enemy-tagged object with
				// none of these components stays None.
				if (hit.collider.gameObject.GetComponent<EnemyHealthPointsScript> ()) {
					FoundType = CombatRayFoundType.Enemy;
				}
				if (hit.collider.gameObject.GetComponent<BossHealthPointsScript>()) {
					FoundType = CombatRayFoundType.Boss;
				}
				if (hit.collider.gameObject.GetComponent<DuroWallScr>()) {
					FoundOther = hit.collider.gameObject;
					FoundType = CombatRayFoundType.Other;
				}
			} else if (hit.collider.tag == "Shield") {
				FoundType = CombatRayFoundType.Shield;
			}
			else if (hit.collider.tag != "Enemy" && hit.collider.tag != "Shield") {
				FoundType = CombatRayFoundType.NonCombatant;
			}
		}
		// A linecast that hits nothing returns None.
		return FoundType;
	}


	//healing


	void CombatHealingM () {
		Animatrix.AnimationCompleted = CombatHealingDelgator;
	}

	void CombatHealingDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper) {
		// A finished clip only counts if the player is still healing, so a state change made
		// mid-clip is not overwritten.
		if (Fight_States == Fighting_States.Healing) {
			if (EnemyLeft) {
				Animatrix.Play(Anims[0].Text);
			} 
			if (EnemyRight) {
				Animatrix.Play(Anims[1].Text);
			}
			if (Fight_States != Fighting_States.Starting) {
				Fight_States = Fighting_States.Selecting;
			}
		}

	}

	//Other Stuff

	void CombatOtherObjtsManagerM () { //deals with sling anim ammos
		if (Fight_States == Fighting_States.OtherFigthing) {
			// The four stuck or fallen states swap the sling visuals for the tap-press prompt.
			// Other sub-states hide the prompt.
			if (CurrOtherCombatState == OtherCombatStates.SpitStuck || CurrOtherCombatState == OtherCombatStates.BloodSucked || CurrOtherCombatState == OtherCombatStates.WebStuck || CurrOtherCombatState == OtherCombatStates.Fallen) {
				if (SlingObjts.activeInHierarchy) {
					SlingObjts.SetActive (false);
				}
				if (!StickedTapPresser.activeInHierarchy) {
					StickedTapPresser.SetActive (true);
				}
			} else {
				if (StickedTapPresser.activeInHierarchy) {
					StickedTapPresser.SetActive (false);
				}
			}
		} else {
			if (StickedTapPresser.activeInHierarchy) {
				StickedTapPresser.SetActive (false);
			}
		}
		// The sling objects are hidden throughout OtherFigthing, whatever the sub-state.
		if (Fight_States == Fighting_States.OtherFigthing) {
			if (SlingObjts.activeInHierarchy) {
				SlingObjts.SetActive (false);
			}
		}
	}


	void OtherShieldDisablerM () {
		if (PlayerShield.activeInHierarchy) {
			ShieldReleaseM();
		}
	}


	void OtherFightingManagerM () { //manages the other fights based on the enum type
		// Vertical motion is updated before the sub-state handler, so falling continues while
		// stuck.
		OtherSpeedYM ();
		switch (CurrOtherCombatState) {

		case OtherCombatStates.SpitStuck:

			SpitStickedM ();
			break;

		case OtherCombatStates.SpitReleasing:

			SpitReleasingM ();
			break;

		case OtherCombatStates.BloodSucked:

			SuckStickedM ();
			break;

		case OtherCombatStates.BloodSuckRelease:

			SuckReleasingM ();
			break;

		case OtherCombatStates.WebStuck:

			WebStickedM ();
			break;

		case OtherCombatStates.WebReleasing:

			WebReleasingM ();
			break;

		// The grounded and hold states also drop an active shield.
		case OtherCombatStates.Fallen: //button pressing until you get up

			OtherFightFallenM ();
			OtherShieldDisablerM ();
			break;


		case OtherCombatStates.CoveredInShit: //button pressing until you get up

			CoveredInShitM ();
			OtherShieldDisablerM ();
			break;


		case OtherCombatStates.HoldBlocked: //matt is locking hands

			RestrainedM ();
			OtherShieldDisablerM ();
			break;


		case OtherCombatStates.HoldHurting: //matt is electricfying u

			ShockedM ();
			OtherShieldDisablerM ();
			break;

		case OtherCombatStates.HoldBurnt: //matt is burin u

			BurntM ();
			OtherShieldDisablerM ();
			break;
		}
	}

	void BurntM () { //virus matt method
		// Only a pure left flag picks the left clip; any other combination falls back to the
		// right-facing one.
		if (left && !right) {
			Animatrix.Play(Anims[94].Text);
		} else {
			Animatrix.Play(Anims[95].Text);
		}

	}

	void ShockedM () { //virus matt method
		if (left && !right) {
			Animatrix.Play(Anims[92].Text);
		} else {
			Animatrix.Play(Anims[93].Text);
		}
	}

	void RestrainedM () { //virus matt method
		if (left && !right) {
			Animatrix.Play(Anims[90].Text);
		} else {
			Animatrix.Play(Anims[91].Text);
		}
	}

	void OtherSpeedYM () { //in control of jumpy thing
		if (GroundBelow) {
			// On the ground the vertical speed is zeroed. In the air it drops by JumpReductor per
			// call toward a floor of gravity.y × AvityMult, and can pass the floor by one step.
			// Example: gravity −9.81 × 2 gives −19.62, so at −19 one more step reaches −20 and
			// then stops. In water, the floor and the step are scaled by Values[66] and
			// Values[64].
			MovementVector.y = 0;
		} else {
			if (InWater == false) {
				if (MovementVector.y > Physics.gravity.y*AvityMult) {
					MovementVector.y -= JumpReductor;
				}
			} else {
				if (MovementVector.y > Physics.gravity.y*AvityMult*Values[66].ParamValue) {
					MovementVector.y -= JumpReductor*Values[64].ParamValue;
				}
			}
		}
	}

	void CoveredInShitM () {
		if (left && !right) {
			Animatrix.Play (Anims [0].Text);
		} else {
			Animatrix.Play (Anims [1].Text);
		}
	}

	public void MakeShitCoveredM () { //called when big splosh attack comes out. if not attakced we activate poop cover in
		if (left && !right) {
			Animatrix.Play(Anims[0].Text);
		} else {
			Animatrix.Play(Anims[1].Text);
		}
		// Values[34] is the press counter and Values[33] the target. The target is drawn as a
		// float between Values[38] and Values[39], both ends included, the same pair
		// OtherFightFallenM compares.
		Values [34].ParamValue = 0;
		Values [33].ParamValue = UnityEngine.Random.Range (Values [38].ParamValue, Values [39].ParamValue);
		CurrOtherCombatState = OtherCombatStates.CoveredInShit;
		Fight_States = Fighting_States.OtherFigthing;
	}

	void OtherFightFallenM () { 
		CurrBattleState = PlayerBattleStates.Grounded;
		switch (CurrentInput) {

		case InputType.PcController:
			if (Input.GetButtonDown ("joystick button 0")) {
				// Each fresh press adds one; LimitedPress only tracks whether the button is still
				// held.
				Values [34].ParamValue += 1;
				LimitedPress = true;
			}
			if (Input.GetButtonUp ("joystick button 0")) {
				LimitedPress = false;
			}
			break;

		case InputType.MouseAndKey:
			if (Input.GetKeyDown (KeyCode.UpArrow)) {
				Values [34].ParamValue += 1;
				LimitedPress = true;
			}
			if (Input.GetKeyUp (KeyCode.UpArrow)) {
				LimitedPress = false;
			}
			break;
		}

		// Example: a target of 4.6 needs five presses, since 5 ≥ 4.6. On reaching it, the player
		// gets a jump velocity (Values[68] on land, Values[69] in water) and returns to Selecting.
		if (Values[34].ParamValue >= Values[33].ParamValue) {
			Fight_States = Fighting_States.Selecting;
			if (InWater == false) {
				MovementVector.y = Values [68].ParamValue;
			} else {
				MovementVector.y = Values [69].ParamValue;
			}
			CombatJumped = true;
		}
	}


}
