/*
 * Drives the state machines for two enemy kinds that share one component: a zombie that hides,
 * rises and strikes from below, and a bat that hovers, latches on to drain health and tackles
 * along a timed path. Both keep their timing in the shared Values array. Values[1] holds the
 * moment a phase started and Values[0] holds the deadline that ends it, and each phase rolls a new
 * deadline when it begins. The same Values indices carry different meanings for each enemy kind.
 * For example, Values[7] is an attack frame bound for the zombie but a horizontal hover offset for
 * the bat. Animation-completed callbacks from the sprite animator move each enemy from one phase
 * to the next.
 */
using UnityEngine;

public partial class EnemyHealthPointsScript:MonoBehaviour
{
	private void ZompoDecoyRisingDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		// Starts the decoy phase: the wait before the next move is drawn from the range Values[9]
		// to Values[10], and the state becomes DecoySet.
		Values[1].ParamValue = Time.time;//Attack0Marker
		Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[9].ParamValue,Values[10].ParamValue);
		EnemyAnimator.Play(Anims[5].Text);
		CurrHideState = HideStates.DecoySet;
	}
	
	private void RisingZompoM()
	{
		switch (CurrHideState)
		{
		case HideStates.Hidden:
			// Rising only starts once the hidden animation is really playing, so the rise clip
			// never cuts into another clip.
			if (EnemyAnimator.IsPlaying(Anims[0].Text))
			{
				EnemyAnimator.Play(Anims[1].Text);
				CurrHideState = HideStates.Rising;
			}
			break;
		case HideStates.Rising:
			// The callback is assigned, not added, so setting it again on every frame while rising
			// still leaves only one handler.
			EnemyAnimator.AnimationCompleted = ZompoRisingDelegate;
			break;
		case HideStates.Outside:
			Explore_Movement PlayingKey = Player.GetComponent<Explore_Movement>();
			// A hammer attack gets no reaction here. A slingshot attack leads to the quick prep,
			// which has no wait, and any other weapon leads to the normal prep. With no attack at
			// all, the zombie preps once the deadline set when it surfaced has passed.
			if (PlayingKey.IsAttacking && PlayingKey.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Hammer)
			{
				if (PlayingKey.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Slingshot)
				{
					MakeCombatZompoPrepM(true);
				}
				else if (PlayingKey.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Sword)
				{
					MakeCombatZompoQuickPrepM(true);
				}
			}
			else if (Time.time > Values[0].ParamValue){MakeCombatZompoPrepM(true);}
			break;
		}
	}
	
	
	/// <summary>
	/// Fires when the rise clip ends. It starts the surfaced phase, whose length is drawn from
	/// Values[12] to Values[13].
	/// </summary>
	private void ZompoRisingDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		Values[1].ParamValue = Time.time;//Attack0Marker
		Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[12].ParamValue,Values[13].ParamValue);
		EnemyAnimator.Play(Anims[2].Text);
		CurrHideState = HideStates.Outside;
	}
	
	/// <summary>
	/// Called while hidden. Once the deadline passes, it rolls between a decoy rise and a real
	/// rise.
	/// </summary>
	private void HiddenZompoM()
	{
		if ((Time.time > Values[0].ParamValue))
		{
			// The integer overload excludes its maximum, so the roll is 0 to 9999. Values[2] is
			// treated as a percent. For example, 25 becomes 2500, and rolls 0 to 2500 (2501 of
			// 10000) choose the decoy.
			int PlayingChanceRand = Random.Range(0,10000);
			float RandomHideDecoyChance = 100.0f * Mathf.RoundToInt(Values[2].ParamValue);
			if (PlayingChanceRand <= RandomHideDecoyChance){MakeZompoDecoyRiseM();}
			else{MakeZompoRiseM();}
		}
	}
	
	private void MakeZompoDecoyRiseM()
	{
		// Both Make...Rise methods reset the hide state to Hidden so the rise sequence starts from
		// its first step. Only the combat state they set differs.
		CurrHideState = HideStates.Hidden;
		CurrCombatState = CombatStates.OtherAttacking;
	}
	
	private void MakeZompoRiseM()
	{
		CurrHideState = HideStates.Hidden;
		CurrCombatState = CombatStates.MovingOut;
	}
	
	
	private void ZompoAttackingM()
	{
		// AttackLimiter is 0 until this attack lands, so the player is damaged at most once per
		// strike.
		if (AttackLimiter == 0)
		{
			int indexKey = EnemyAnimator.CurrentFrame;
			// A hit counts only while the clip is within the frame window Values[6] to Values[7],
			// inclusive, after rounding. For example, with 3 and 5, frames 3, 4 and 5 can hit.
			if (indexKey >= Mathf.RoundToInt(Values[6].ParamValue) && indexKey <= Mathf.RoundToInt(Values[7].ParamValue))
			{
				Explore_Movement PlayingKey = Player.GetComponent<Explore_Movement>();
				// The strike only reaches a player who is ducking or grounded, so a player in any
				// other battle state avoids the damage.
				if (PlayingKey.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking || PlayingKey.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded)
				{
					PlayerHeatlhScript PlayingKey2 = Player.GetComponent<PlayerHeatlhScript>();
					PlayingKey2.CurrentHealth -= Mathf.RoundToInt(Values[8].ParamValue);
					if (PlayingKey.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
					{
						PlayingKey.Fight_States = Explore_Movement.Fighting_States.Hurting;
						PlayingKey.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
					}
					AttackLimiter = 1;
				}
			}
		}
		// The completion handler is assigned each frame, so it stays ZompoAttackDelgator for as
		// long as this state runs.
		EnemyAnimator.AnimationCompleted = ZompoAttackDelgator;
	}
	
	private void ZompoAttackDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		// A strike that never landed restores some stamina, scaled by Values[14].
		if (AttackLimiter == 0){AttackMissPlayerStaminaRegenM(Values[14].ParamValue);}
		transform.position = CombatStartPos;
		MakeHiddenZompoM();
	}
	
	
	/// <summary>
	/// Returns the zombie to its combat start position, plays the hidden clip and rolls the next
	/// emerge delay from Values[4] to Values[5].
	/// </summary>
	private void MakeHiddenZompoM()
	{
		transform.position = CombatStartPos;
		collider.isTrigger = false;
		CurrHideState = HideStates.Hidden;
		EnemyAnimator.Play(Anims[0].Text);
		Values[1].ParamValue = Time.time;//Attack0Marker
		Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[4].ParamValue,Values[5].ParamValue);
		CurrCombatState = CombatStates.Responding;
	}
	
	private void ZompoHintingM()
	{
		// Once the hint clip reaches frame Values[3], the zombie counts as Hiding. The state check
		// keeps this from being set again on later frames.
		if (EnemyAnimator.CurrentFrame >= Mathf.RoundToInt(Values[3].ParamValue) && CurrHideState != HideStates.Hiding)
		{
			CurrHideState = HideStates.Hiding;
		}
		EnemyAnimator.AnimationCompleted = ZompoHintDelgator;
	}
	
	private void ZompoHintDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{	
		collider.isTrigger = true;
		CurrHideState = HideStates.Hidden;
		// Re-emerges at the player's starting x and z, but keeps its own combat height. The tiny z
		// offset keeps it off the exact same depth as the player.
		transform.position = new Vector3(PlayerStartCombatPos.x, CombatStartPos.y, PlayerStartCombatPos.z - 0.0001f);
		
		// The attack clip is picked by which side the player is on.
		if (PlayerLeft){EnemyAnimator.Play(Anims[10].Text);}
		else{EnemyAnimator.Play(Anims[9].Text);}
		
		// Clears the hit flag so the coming attack can land once.
		AttackLimiter = 0;
		BlowParticles.particleSystem.Play();
		CurrCombatState = CombatStates.Attacking;
	}
	
	private void ZompoPreppingM()
	{
		// When the prep deadline passes, the zombie begins the hint clip. Before that, a slingshot
		// attack or a sword attack moves it to the hint phase early, with a different clip for
		// each. Otherwise it keeps playing its idle clip.
		if (Time.time > Values[0].ParamValue)
		{
			EnemyAnimator.Play(Anims[8].Text);
			CurrCombatState = CombatStates.Hinting;
		}
		else
		{
			Explore_Movement PlayingKey = Player.GetComponent<Explore_Movement>();
			if (PlayingKey.IsAttacking)
			{
				if (PlayingKey.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Slingshot)
				{
					EnemyAnimator.Play(Anims[8].Text);
					CurrCombatState = CombatStates.Hinting;
				}
				else if (PlayingKey.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Sword)
				{
					EnemyAnimator.Play(Anims[13].Text);
					CurrCombatState = CombatStates.Hinting;
				}
			}
			else{EnemyAnimator.Play(Anims[2].Text);}
		}
	}
	
	private void ZompoHurtingM()
	{
		// Plays the hurt clip, then HurtingRecoveryM handles the rest of the recovery.
		EnemyAnimator.Play(Anims[11].Text);
		HurtingRecoveryM();
	}
	
	private void MakeCombatZompoPrepM(bool Resetter)
	{
		collider.isTrigger = false;
		EnemyAnimator.Play(Anims[2].Text);
		// With Resetter false, the existing deadline is kept. With true, the prep lasts a random
		// time from AttackTimes[0] to AttackTimes[1].
		if (Resetter)
		{
			Values[1].ParamValue = Time.time;//Attack0Marker
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(AttackTimes[0],AttackTimes[1]);
		}
		// Clears any tilt the enemy picked up earlier, so it stands upright again.
		transform.rotation = Quaternion.Euler(Vector3.zero);
		CurrCombatState = CombatStates.Prepping;
	}
	
	private void MakeCombatZompoQuickPrepM(bool Resetter)
	{
		collider.isTrigger = false;
		EnemyAnimator.Play(Anims[13].Text);
		if (Resetter)
		{
			Values[1].ParamValue = Time.time;//Attack0Marker
			// The deadline equals the start time, so the first ZompoPreppingM check on a later
			// frame sees Time.time past it and goes straight to the hint phase.
			Values[0].ParamValue = Values[1].ParamValue;
		}
		transform.rotation = Quaternion.Euler(Vector3.zero);
		CurrCombatState = CombatStates.Prepping;
	}
	
	/// <summary>
	/// Uses the same rise sequence as RisingZompoM, but the collider stays a trigger. Once
	/// surfaced, the zombie only reacts to slingshot or sword attacks and has no deadline of its
	/// own to attack on.
	/// </summary>
	private void FriendlyZompoM()
	{
		collider.isTrigger = true;
		switch (CurrHideState)
		{
		case HideStates.Hidden:
			if (EnemyAnimator.IsPlaying(Anims[0].Text))
			{
				EnemyAnimator.Play(Anims[1].Text);
				CurrHideState = HideStates.Rising;
			}
			break;
		case HideStates.Rising:
			EnemyAnimator.AnimationCompleted = ZompoRisingDelegate;
			break;
		case HideStates.Outside:
			Explore_Movement PlayingKey = Player.GetComponent<Explore_Movement>();
			if (PlayingKey.IsAttacking && (PlayingKey.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Slingshot))
			{
				EnemyAnimator.Play(Anims[8].Text);
				CurrCombatState = CombatStates.Hinting;
			}
			else if (PlayingKey.IsAttacking && (PlayingKey.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Sword))
			{
				EnemyAnimator.Play(Anims[13].Text);
				CurrCombatState = CombatStates.Hinting;
			}
			break;
		}
		
	}
		
		
	#region Battler Attacks
	private void BattyStunnedM()
	{
		Vector3 PlayerOffsetPos = new Vector3();
		Vector3 PlayerPos = PlayerStartCombatPos;
		// Hovers Values[7] to the player's side on which the bat sits and Values[8] above the
		// player's start position, moving at 30% of the speed in Values[6].
		if (Player.transform.position.x <= transform.position.x)
		{
			PlayerOffsetPos = new Vector3(PlayerPos.x + Values[7].ParamValue, PlayerPos.y + Values[8].ParamValue, PlayerPos.z + 0.0005f);
		}
		else{PlayerOffsetPos = new Vector3(PlayerPos.x - Values[7].ParamValue, PlayerPos.y + Values[8].ParamValue, PlayerPos.z + 0.0005f);}
		
		MothyMoveToPos(Values[6].ParamValue * 0.3f,PlayerOffsetPos);
		// When the stun ends, the side flags are set from the current positions before the prep,
		// so the next attack heads toward the player.
		if (Time.time > Values[0].ParamValue)
		{
			if (Player.transform.position.x <= transform.position.x){PlayerLeft = true;PlayerRight = false;}
			else {PlayerLeft = false;PlayerRight = true;}
			MakeCombatBattyPrepM(true);
		}
		else
		{
			transform.rotation = Quaternion.Euler(Vector3.zero);
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[2].Text);
		}
	}
	
	private void BattySuckingM()
	{
		// Each frame the bat is pinned to the player's current position. The horizontal offset is
		// smaller on the right side (half of Values[23]), and both sides use a fixed small z
		// offset.
		Vector3 NewPosition = Player.transform.position;
		if (PlayerLeft)
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[3].Text);
			NewPosition = NewPosition + new Vector3(Values[23].ParamValue, Values[24].ParamValue, -0.005f);
		}
		else
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[4].Text);
			NewPosition = NewPosition + new Vector3(-Values[23].ParamValue * 0.5f, Values[24].ParamValue, -0.005f);
		}
		transform.position = NewPosition;
		float CurrTime = Time.time;
		// Every Values[25] seconds, the player loses the attack's damage and the bat heals by the
		// same amount, capped at MaxHp. For example, with MaxHp 10, HP 8 and damage 5, the gap of
		// 2 is at most 5, so HP becomes 10.
		if (CurrTime > Values[0].ParamValue)
		{
			PlayerHeatlhScript playingKey = Player.GetComponent<PlayerHeatlhScript>();
			playingKey.CurrentHealth -= Attacks[AttackNumber].Damage;
			if (HP < MaxHp)
			{
				if (MaxHp - HP <= Attacks[AttackNumber].Damage){HP = MaxHp;}
				else {HP += Attacks[AttackNumber].Damage;}
			}
			Values[0].ParamValue = CurrTime + Values[25].ParamValue;
		}
		// The drain ends once the player has left the BloodSucked state. The stamina cost is
		// passed to the end check with its sign flipped.
		if (Player.GetComponent<Explore_Movement>().CurrOtherCombatState != Explore_Movement.OtherCombatStates.BloodSucked)
		{
			BattyAttackEndCheckM(-Attacks[AttackNumber].StaminaConsume);
		}
	}
	
	private void BattySuckTacklingM()
	{
		float currTime = Time.time;
		// Until the deadline, the bat backs off against its launch direction at speed Values[27].
		// After that, it dives along the launch direction.
		if (currTime <= Values[0].ParamValue)
		{
			transform.Translate((-MothLaunchVect) * Values[27].ParamValue * Time.deltaTime);
		}
		else
		{
			// The dive clip is set on each frame until the hit flag is set, and the player's side
			// chooses between the left and right clip.
			if (AttackLimiter == 0)
			{
				if (PlayerLeft){EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimLeft);}
				if (PlayerRight){EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimRight);}
			}
			// Speed in Values[30] grows by Values[29] per frame until it reaches at least
			// Values[28], so it can go past the limit by one step. For example, starting at 0 with
			// a step of 3 and a limit of 10, the speed goes 3, 6, 9, 12 and then holds.
			if (Values[30].ParamValue < Values[28].ParamValue)
			{
				Values[30].ParamValue += Values[29].ParamValue;
			}
			transform.Translate(MothLaunchVect * Values[30].ParamValue * Time.deltaTime);
		}
		
		// The tackle has missed once the bat has passed the player's x on the side it was heading
		// toward. It then regains stamina, swaps the side flags for the next pass and runs the end
		// check.
		bool HitQuestFalse = false;
		if (PlayerRight && !PlayerLeft)
		{
			if (transform.position.x > Player.transform.position.x){HitQuestFalse = true;}
		}
		if (PlayerLeft && !PlayerRight)
		{
			if(transform.position.x < Player.transform.position.x){HitQuestFalse = true;}
		}
		if (HitQuestFalse)
		{
			AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
			PlayerLeft = !PlayerLeft;
			PlayerRight = !PlayerRight;
			BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);
		}
	}
	
	private void BattyHighTacklingM()
	{
		float PlayingTime = Time.time;
		
		// RolledTime is the whole tackle length, from the start time Values[1] to the deadline
		// Values[0]. Each marker splits it into segments, using fractions built from Values[18] to
		// Values[20].
		float RolledTime = (Values[0].ParamValue - Values[1].ParamValue);
		float CurrTempPosDegrees = 0.0f;
		Vector3 PointA = new Vector3();
		Vector3 PointB = new Vector3();
		
		switch (CurrUpDowPos)
		{
		case UpperDownerPos.Top:
			// For the top path, the segments are: rise, two middle arcs, then the last stretch.
			// For example, with Values[19] = 0.5, Values[20] = 0.5 and Values[18] = 0, MarkerA
			// falls at 50% of the tackle, MarkerB at 75%, and MarkerC at 100%.
			float MarkerA = Values[1].ParamValue + (RolledTime * (Values[19].ParamValue - (Values[18].ParamValue / 2.0f)));
			float MarkerB = MarkerA + (RolledTime * ((Values[20].ParamValue / 2.0f) - (Values[18].ParamValue / 4.0f)));
			float MarkerC = MarkerB + (RolledTime * ((Values[20].ParamValue / 2.0f) - (Values[18].ParamValue / 4.0f)));
			float MarkerD = MarkerC + (RolledTime * (Values[18].ParamValue / 2.0f));
			
			if (PlayingTime <= MarkerA)
			{
				PointA = PlayerStartCombatPos + StartAttackPos;
				PointB = PlayerStartCombatPos + new Vector3(0.0f,Values[17].ParamValue,0.0f);
				
				// Shortens the window for the vertical lerp so height reaches its target when a
				// Values[22] share of the segment has passed. InverseLerp clamps, so height then
				// holds. For example, with Values[22] = 0.5, y finishes halfway through the
				// segment.
				CurrTempPosDegrees = ((MarkerA - Values[1].ParamValue) * (1 - Values[22].ParamValue));
				float MarkerTime = Mathf.InverseLerp(Values[1].ParamValue,MarkerA,PlayingTime);
				float MarkerTimeTempDegrees = Mathf.InverseLerp(Values[1].ParamValue,MarkerA - CurrTempPosDegrees,PlayingTime);
				
				// The first segment travels from the attack start offset to a point Values[17]
				// above the player's start position. x and z follow the full segment, and y
				// follows the shortened window.
				transform.position = new Vector3(Mathf.Lerp(PointA.x,PointB.x,MarkerTime), Mathf.Lerp(PointA.y,PointB.y,MarkerTimeTempDegrees), Mathf.Lerp(PointA.z,PointB.z,MarkerTime));
				if (PlayerLeft && !PlayerRight){BattyRottInTackleM(0,0 - 90,MarkerTime);}
				else if (!PlayerLeft && PlayerRight){BattyRottInTackleM(0,0 + 90,MarkerTime);}
			}
			else if (PlayingTime > MarkerA && PlayingTime <= MarkerB)
			{
				CurrTempPosDegrees = ((MarkerB - MarkerA) * (1 - Values[22].ParamValue));
				float MarkerTime = Mathf.InverseLerp(MarkerA,MarkerB,PlayingTime);
				float MarkerTimeTempDegrees = Mathf.InverseLerp(MarkerA,MarkerB - CurrTempPosDegrees,PlayingTime);
				if (PlayerLeft && !PlayerRight)
				{
					// Each arc is passed as a start offset and an end offset, together with
					// progress values. The position of the shortened value among the progress
					// arguments differs between segments.
					TackleMoverM(new Vector3(0.0f,Values[17].ParamValue,0.0f), new Vector3(0 - Values[16].ParamValue,Values[17].ParamValue * 0.5f,0.0f),MarkerTimeTempDegrees,MarkerTime,MarkerTime);
					BattyRottInTackleM(0 - 90,0,MarkerTime);
				}
				else if (!PlayerLeft && PlayerRight){
					TackleMoverM(new Vector3(0.0f,Values[17].ParamValue,0.0f), new Vector3(Values[16].ParamValue,Values[17].ParamValue * 0.5f,0.0f),MarkerTimeTempDegrees,MarkerTime,MarkerTime);
					BattyRottInTackleM(0 + 90,0,MarkerTime);
				}
			}
			else if (PlayingTime > MarkerB && PlayingTime <= MarkerC)
			{
				CurrTempPosDegrees = ((MarkerC - MarkerB) * (1 - Values[22].ParamValue));
				float MarkerTime = Mathf.InverseLerp(MarkerB,MarkerC,PlayingTime);
				float MarkerTimeTempDegrees = Mathf.InverseLerp(MarkerB,MarkerC - CurrTempPosDegrees,PlayingTime);
				if (PlayerLeft && !PlayerRight){
					TackleMoverM(new Vector3(0.0f - Values[16].ParamValue,Values[17].ParamValue * 0.5f,0.0f), Vector3.zero,MarkerTime,MarkerTimeTempDegrees,MarkerTime);
					BattyRottInTackleM(0,0 + 90,MarkerTime);
				}
				else if (!PlayerLeft && PlayerRight){
					TackleMoverM(new Vector3(Values[16].ParamValue,Values[17].ParamValue * 0.5f,0.0f), Vector3.zero,MarkerTime,MarkerTimeTempDegrees,MarkerTime);
					BattyRottInTackleM(0,0 - 90,MarkerTime);
				}
			}
			else if (PlayingTime > MarkerC)
			{
				CurrTempPosDegrees = ((MarkerD - MarkerC) * (1 - Values[22].ParamValue));
				float MarkerTime = Mathf.InverseLerp(MarkerC,MarkerD,PlayingTime);
				float MarkerTimeTempDegrees = Mathf.InverseLerp(MarkerC,MarkerD - CurrTempPosDegrees,PlayingTime);
				if (PlayerLeft && !PlayerRight){TackleMoverM(Vector3.zero, new Vector3(Values[16].ParamValue,(Values[17].ParamValue * 0.25f),0.0f),MarkerTime,MarkerTime,MarkerTime);}
				else if (!PlayerLeft && PlayerRight){TackleMoverM(Vector3.zero, new Vector3(0.0f - Values[16].ParamValue,Values[17].ParamValue * 0.25f,0.0f),MarkerTime,MarkerTime,MarkerTime);}
			}
			
			// When the deadline passes, the bat regains stamina if no hit landed, and then runs
			// the end check.
			if (PlayingTime > Values[0].ParamValue)
			{
				if (AttackLimiter == 0){AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);}
				BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);
			}
			break;
		case UpperDownerPos.Bottom:
			// The bottom path has six segments: an entry of Values[19]/2, four arcs of
			// Values[20]/4 each, and an exit of Values[19]/2. For example, with Values[19] = 0.4
			// and Values[20] = 0.6, MarkerA1 falls at 20%, each arc adds 15%, and EndMarker is at
			// 100%.
			float MarkerA1 = Values[1].ParamValue + (RolledTime * (Values[19].ParamValue / 2.0f));
			float MarkerB1 = MarkerA1 + (RolledTime * (Values[20].ParamValue / 4.0f));
			float MarkerC1 = MarkerB1 + (RolledTime * (Values[20].ParamValue / 4.0f));
			float MarkerD1 = MarkerC1 + (RolledTime * (Values[20].ParamValue / 4.0f));
			
			float MarkerE1 = MarkerD1 + (RolledTime * (Values[20].ParamValue / 4.0f));
			float EndMarker = MarkerE1 + (RolledTime * (Values[19].ParamValue / 2.0f));
			if (PlayingTime <= MarkerA1)
			{
				PointA = PlayerStartCombatPos + StartAttackPos;
				PointB = PlayerStartCombatPos + new Vector3(0.0f,Values[17].ParamValue,0.0f);
				
				CurrTempPosDegrees = ((MarkerA1 - Values[1].ParamValue) * (1 - Values[22].ParamValue));
				float MarkerTime = Mathf.InverseLerp(Values[1].ParamValue,MarkerA1,PlayingTime);
				float MarkerTimeTempDegrees = Mathf.InverseLerp(Values[1].ParamValue,MarkerA1 - CurrTempPosDegrees,PlayingTime);
				
				transform.position = new Vector3(Mathf.Lerp(PointA.x,PointB.x,MarkerTime), Mathf.Lerp(PointA.y,PointB.y,MarkerTimeTempDegrees), Mathf.Lerp(PointA.z,PointB.z,MarkerTime));
				
				if (PlayerLeft && !PlayerRight){BattyRottInTackleM(0,0 - 90,MarkerTime);}
				else if (!PlayerLeft && PlayerRight){BattyRottInTackleM(0,0 + 90,MarkerTime);}
			}
			else if (PlayingTime > MarkerA1 && PlayingTime <= MarkerB1)
			{
				CurrTempPosDegrees = ((MarkerB1 - MarkerA1) * (1 - Values[22].ParamValue));
				float MarkerTime = Mathf.InverseLerp(MarkerA1,MarkerB1,PlayingTime);
				float MarkerTimeTempDegrees = Mathf.InverseLerp(MarkerA1,MarkerB1 - CurrTempPosDegrees,PlayingTime);
				if (PlayerLeft && !PlayerRight)
				{
					TackleMoverM(new Vector3(0.0f,Values[17].ParamValue,0.0f), new Vector3(0 - Values[16].ParamValue,Values[17].ParamValue * 0.5f,0.0f),MarkerTimeTempDegrees,MarkerTime,MarkerTime);
					BattyRottInTackleM(0 - 90,0,MarkerTime);
				}
				else if (!PlayerLeft && PlayerRight){
					TackleMoverM(new Vector3(0.0f,Values[17].ParamValue,0.0f), new Vector3(Values[16].ParamValue,Values[17].ParamValue * 0.5f,0.0f),MarkerTimeTempDegrees,MarkerTime,MarkerTime);
					BattyRottInTackleM(0 + 90,0,MarkerTime);
				}
			}
			else if (PlayingTime > MarkerB1 && PlayingTime <= MarkerC1)
			{
				CurrTempPosDegrees = ((MarkerC1 - MarkerB1) * (1 - Values[22].ParamValue));
				float MarkerTime = Mathf.InverseLerp(MarkerB1,MarkerC1,PlayingTime);
				float MarkerTimeTempDegrees = Mathf.InverseLerp(MarkerB1,MarkerC1 - CurrTempPosDegrees,PlayingTime);
				if (PlayerLeft && !PlayerRight){
					TackleMoverM(new Vector3(0.0f - Values[16].ParamValue,Values[17].ParamValue * 0.5f,0.0f), Vector3.zero,MarkerTime,MarkerTimeTempDegrees,MarkerTime);
					BattyRottInTackleM(0,0 + 90,MarkerTime);
				}
				else if (!PlayerLeft && PlayerRight){
					TackleMoverM(new Vector3(Values[16].ParamValue,Values[17].ParamValue * 0.5f,0.0f), Vector3.zero,MarkerTime,MarkerTimeTempDegrees,MarkerTime);
					BattyRottInTackleM(0,0 - 90,MarkerTime);
				}
			}
			else if (PlayingTime > MarkerC1 && PlayingTime <= MarkerD1)
			{
				CurrTempPosDegrees = ((MarkerD1 - MarkerC1) * (1 - Values[22].ParamValue));
				float MarkerTime = Mathf.InverseLerp(MarkerC1,MarkerD1,PlayingTime);
				float MarkerTimeTempDegrees = Mathf.InverseLerp(MarkerC1,MarkerD1 - CurrTempPosDegrees,PlayingTime);
				if (PlayerLeft && !PlayerRight){
					TackleMoverM(Vector3.zero, new Vector3(Values[16].ParamValue,Values[17].ParamValue * 0.5f,0.0f),MarkerTimeTempDegrees,MarkerTime,MarkerTime);
					// The rotation angle pairs in the fourth and fifth arcs go past 90, to ±180
					// and ±270.
					BattyRottInTackleM(0 + 90,0 + 180,MarkerTime);
				}
				else if (!PlayerLeft && PlayerRight){
					TackleMoverM(Vector3.zero, new Vector3(0.0f - Values[16].ParamValue,Values[17].ParamValue * 0.5f,0.0f),MarkerTimeTempDegrees,MarkerTime,MarkerTime);
					BattyRottInTackleM(0 - 90,0 - 180,MarkerTime);
				}
			}
			else if (PlayingTime > MarkerD1 && PlayingTime <= MarkerE1)
			{
				CurrTempPosDegrees = ((MarkerE1 - MarkerD1) * (1 - Values[22].ParamValue));
				float MarkerTime = Mathf.InverseLerp(MarkerD1,MarkerE1,PlayingTime);
				float MarkerTimeTempDegrees = Mathf.InverseLerp(MarkerD1,MarkerE1 - CurrTempPosDegrees,PlayingTime);
				if (PlayerLeft && !PlayerRight){
					TackleMoverM(new Vector3(Values[16].ParamValue,Values[17].ParamValue * 0.5f,0.0f), new Vector3(0.0f,Values[17].ParamValue,0.0f),MarkerTime,MarkerTimeTempDegrees,MarkerTime);
					BattyRottInTackleM(0 + 180,0 + 270,MarkerTime);
				}
				else if (!PlayerLeft && PlayerRight){
					TackleMoverM(new Vector3(0.0f - Values[16].ParamValue,Values[17].ParamValue * 0.5f,0.0f), new Vector3(0.0f,Values[17].ParamValue,0.0f),MarkerTime,MarkerTimeTempDegrees,MarkerTime);
					BattyRottInTackleM(0 - 180,0 - 270,MarkerTime);
				}
			}
			else if (PlayingTime > MarkerE1)
			{
				CurrTempPosDegrees = ((EndMarker - MarkerE1) * (1 - Values[22].ParamValue));
				float MarkerTime = Mathf.InverseLerp(MarkerE1,EndMarker,PlayingTime);
				float MarkerTimeTempDegrees = Mathf.InverseLerp(MarkerE1,EndMarker - CurrTempPosDegrees,PlayingTime);
				// The exit segment mirrors the start offset in x, so the bat finishes on the
				// player's other side.
				PointA = PlayerStartCombatPos + new Vector3(0.0f,Values[17].ParamValue,0.0f);
				PointB = PlayerStartCombatPos + new Vector3(0.0f - StartAttackPos.x,StartAttackPos.y,StartAttackPos.z);
				
				transform.position = new Vector3(Mathf.Lerp(PointA.x,PointB.x,MarkerTime), Mathf.Lerp(PointA.y,PointB.y,MarkerTimeTempDegrees), Mathf.Lerp(PointA.z,PointB.z,MarkerTime));
			}
			
			if (PlayingTime > Values[0].ParamValue)
			{
				if (AttackLimiter == 0){AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);}
				// The sides are swapped at the end of a bottom tackle because the bat finishes on
				// the opposite side of the player.
				PlayerLeft = !PlayerLeft;
				PlayerRight = !PlayerRight;
				BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);
			}
			break;
		}
	}
	#endregion
	
}
