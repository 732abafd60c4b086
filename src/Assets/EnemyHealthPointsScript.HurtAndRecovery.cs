/*
 * Decides how enemies react when struck, how they leave the hurt state, and how the moth-type and
 * batty enemies move and attack during combat. MakeThemHurtM picks a hurt starter by enemy type
 * and current combat state, and each starter writes timing slots in the shared Values array and
 * sets CurrCombatState to Hurting. In most methods Values[1] holds a start time and Values[0] a
 * deadline that per-frame state methods compare with Time.time. The same Values indices carry
 * different meanings per enemy type, e.g. Values[6] is a bob floor for the moth but a move speed
 * for the batty. Other methods react to player attacks by starting or stopping the AttackerRutine
 * and StunnerRutine coroutines, damaging the player's health or shield, or stunning the enemy on a
 * counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class EnemyHealthPointsScript : MonoBehaviour {

	/// <summary>
	/// A zompo that was Friendly before the hit gets a fresh attack timer; any other prior state is
	/// forced back Outside and keeps its existing deadline.
	/// </summary>
	void ZomposRecoveringM()
	{
		if(PreCombatState == CombatStates.Friendly)
		{
			MakeCombatZompoPrepM(true);
		}
		else
		{
			CurrHideState = HideStates.Outside;
			MakeCombatZompoPrepM(false);
		}
	}
	
	/// <summary>
	/// With ResetTimer true, the deadline falls AttackTimes[0]..AttackTimes[1] seconds after now,
	/// e.g. at time 10 with range 2..4 it lands between 12 and 14; with false the old deadline in
	/// Values[0] stays.
	/// </summary>
	void MakePartyGhostPrepM(bool ResetTimer)
	{
		if(ResetTimer)
		{
			Values[1].ParamValue = Time.time;
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(AttackTimes[0],AttackTimes[1]);
		}
		CurrCombatState = CombatStates.Prepping;
	}
	/// <summary>
	/// An ant rover hit while moving or in its other attack goes straight back to that state so its
	/// motion resumes; any other prior state goes to Prepping without a new timer.
	/// </summary>
	void AntRoverRecoveryM()
	{
		if(PreCombatState == CombatStates.MovingIn
		   || PreCombatState == CombatStates.MovingOut
		   || PreCombatState == CombatStates.OtherAttacking)
		{
			CurrCombatState = PreCombatState;
		}
		else
		{
			MakeAntRoverCombatPrepM(false);
		}
	}
	/// <summary>
	/// Friendly and Tired prior states both get a fresh attack timer; all others keep the deadline
	/// they had.
	/// </summary>
	void BattyRecoveryM()
	{
		if(PreCombatState == CombatStates.Friendly)
		{
			MakeCombatBattyPrepM(true);
		}
		else if(PreCombatState == CombatStates.Tired)
		{
			MakeCombatBattyPrepM(true);
		}
		else
		{
			MakeCombatBattyPrepM(false);
		}
	}


	/// <summary>
	/// Only the type and state pairs listed below lead to a hurt starter; every other pair leaves
	/// the state unchanged, so an Aminowana is never put into Hurting here.
	/// </summary>
	public void MakeThemHurtM()
	{
		switch(TypeOfEnemy)
		{
		case TypesOfEnemies.Aminowanas:
			break;

		case TypesOfEnemies.Mothys:
			// A friendly mothy first checks whether the player is attacking, which can switch it
			// to Prepping, and is then hurt in either case.
			if(CurrCombatState == CombatStates.Friendly)
			{
				MothyAttackDetectingM();
				MakeItHurtM();
			}
			else if(CurrCombatState == CombatStates.Prepping
				|| CurrCombatState == CombatStates.Responding)
			{
				MakeItHurtM();
			}
			break;

		case TypesOfEnemies.AntRovers:
			if(CurrCombatState == CombatStates.Friendly)
			{
				AntRoverFriendlyM();
				MakeItHurtM();
			}
			else if(CurrCombatState == CombatStates.Prepping
				|| CurrCombatState == CombatStates.MovingIn
				|| CurrCombatState == CombatStates.MovingOut)
			{
				MakeItHurtM();
			}
			else if(CurrCombatState == CombatStates.OtherAttacking)
			{
				// An ant rover in its other attack is not hurt; it only plays the flinch clip for
				// the player's side. If both side flags were set, the second Play call would win.
				if(PlayerLeft)
				{
					EnemyAnimator.Play(Anims[18].Text);
				}
				if(PlayerRight)
				{
					EnemyAnimator.Play(Anims[19].Text);
				}
			}
			break;

		case TypesOfEnemies.Larvies:
			
			Explore_Movement Fighty = Player.GetComponent<Explore_Movement>();
			if(CurrCombatState == CombatStates.Prepping)
			{
				MakeItHurtM();
			}
			else if(CurrCombatState == CombatStates.OtherAttacking)
			{
				MakeItHurtM();
			}

			break;

		case TypesOfEnemies.PvtSalty:
			if(CurrCombatState == CombatStates.Friendly)
			{
				MakeItHurtM();
			}
			else if(CurrCombatState == CombatStates.Prepping)
			{
				MakeItHurtM();
			}
			else if(CurrCombatState == CombatStates.Responding)
			{
				MakeItHurtM();
			}
			break;
		case TypesOfEnemies.PartyGhost:
			if(CurrCombatState == CombatStates.Friendly)
			{
				MakeItHurtM();
			}
			else if(CurrCombatState == CombatStates.Prepping)
			{
				MakeItHurtM();
			}
			else if(CurrCombatState == CombatStates.Responding)
			{
				MakeItHurtM();
			}
			else if(CurrCombatState == CombatStates.MovingOut)
			{
				MakeItHurtM();
			}
			else if(CurrCombatState == CombatStates.MovingIn)
			{
				MakeItHurtM();
			}
			else if(CurrCombatState == CombatStates.Tired)
			{
				MakeItHurtM();
			}
			break;
			
			
		case TypesOfEnemies.Battys:
			if(CurrCombatState == CombatStates.Friendly)
			{
				MakeItHurtM();
			}
			else if(CurrCombatState == CombatStates.Prepping)
			{
				MakeItHurtM();
			}
			break;
		case TypesOfEnemies.Zompos:
			// Zompos take a hit only while Outside; while hidden, a hit in any state has no
			// effect.
			if(CurrCombatState == CombatStates.Friendly)
			{
				if(CurrHideState == HideStates.Outside)
				{
					MakeItHurtM();
				}
				
			}
			else if(CurrCombatState == CombatStates.Prepping)
			{
				if(CurrHideState == HideStates.Outside)
				{
					MakeItHurtM();
				}
			}
			else if(CurrCombatState == CombatStates.MovingOut)
			{
				if(CurrHideState == HideStates.Outside)
				{
					MakeItHurtM();
				}
			}
			break;
		case TypesOfEnemies.ItzySpider:
			if(CurrCombatState == CombatStates.Friendly
			   || CurrCombatState == CombatStates.Prepping
			   || CurrCombatState == CombatStates.Hinting)
			{
				MakeItHurtM();
			}
			break;
		case TypesOfEnemies.Volcanoid:
			// A volcanoid is hurt only in SecondaryIdle; during OtherAttacking it just plays clip
			// 12 through Trackington.
			if(CurrCombatState == CombatStates.SecondaryIdle)
			{
				MakeItHurtM();
			}
			else if(CurrCombatState == CombatStates.OtherAttacking)
			{
				Trackington.MakeAnimPlay(EnemyAnimator,Anims[12].Text);
			}
			break;

		case TypesOfEnemies.ElDuro:
			// ElDuro is hurt in every state, including while already Hurting, which restarts its
			// hurt timer.
			MakeItHurtM();
			break;

		case TypesOfEnemies.Monkan:
			if(CurrCombatState == CombatStates.Friendly
			   || CurrCombatState == CombatStates.Prepping
			   || CurrCombatState == CombatStates.SecondaryIdle)
			{
				// Monkan uses the second hurt starter, which stores its deadline in Values[1]
				// instead of Values[0].
				MakeItHurt2M();
			}
			break;

		case TypesOfEnemies.Volcarilla:
			if(CurrCombatState == CombatStates.Hinting
			  || CurrCombatState == CombatStates.Prepping
			  || CurrCombatState == CombatStates.SecondaryIdle
			  || CurrCombatState == CombatStates.Responding
			  || CurrCombatState == CombatStates.Tired
			  || CurrCombatState == CombatStates.Friendly)
			{
				VolcarillaMakeHurtM();
			}
			break;

		case TypesOfEnemies.Monitor:
			if(CurrCombatState == CombatStates.Tired)
			{
				MakeItHurtM();
			}
			break;

		}
	}
	
	/// <summary>
	/// Times the hurt from Values[2] rather than Time.time, and is the only hurt starter here that
	/// records PreCombatState, so recovery can return to the state it was in.
	/// </summary>
	void VolcarillaMakeHurtM()
	{
		Values[1].ParamValue = Values[2].ParamValue;
		Values[0].ParamValue = Values[1].ParamValue + Random.Range(HurtingTimes[0],HurtingTimes[1]);
			
		PreCombatState = CurrCombatState;
		CurrCombatState = CombatStates.Hurting;
	}
	
	/// <summary>
	/// The deadline goes into Values[1], based on Values[2]; Values[0] is left as it was, so
	/// whatever ends this hurt must read Values[1].
	/// </summary>
	void MakeItHurt2M()
	{
		Values[1].ParamValue = Values[2].ParamValue + Random.Range(HurtingTimes[0],HurtingTimes[1]);
		
		CurrCombatState = CombatStates.Hurting;
	}
	
	/// <summary>
	/// Standard hurt timer: Values[1] is now and Values[0] is now plus a HurtingTimes roll, e.g.
	/// now 5 with range 0.5..1 gives a deadline between 5.5 and 6.
	/// </summary>
	void MakeItHurtM()
	{
		Values[1].ParamValue = Time.time;
		Values[0].ParamValue = Values[1].ParamValue + Random.Range(HurtingTimes[0],HurtingTimes[1]);
		
		CurrCombatState = CombatStates.Hurting;
	}

	/// <summary>
	/// Runs each frame while stunned: plays the stun clip, drifts at half the normal lerp factor
	/// toward a point beside the player's start, and returns to Prepping once Values[0] passes.
	/// </summary>
	void MothyStunnedM()
	{
		
		if(PlayerLeft)
		{
			EnemyAnimator.Play(Anims[11].Text);
		}
		if(PlayerRight)
		{
			EnemyAnimator.Play(Anims[10].Text);
		}

		Explore_Movement Minner = Player.GetComponent<Explore_Movement>();

		if(Minner.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting)
		{
			// RelPos is the enemy's start offset from the player's start; flipping the sign of x
			// keeps the moth to the right of the player's start when EnemyRight is true and to the
			// left otherwise, e.g. x of -2 with EnemyRight becomes +2.
			Vector3 RelPos = (CombatStartPos - PlayerStartCombatPos);

			if(Minner.EnemyRight)
			{
				if(RelPos.x < 0)
				{
					RelPos = new Vector3(-RelPos.x,RelPos.y,RelPos.z);
				}
			}
			else
			{
				if(RelPos.x > 0)
				{
					RelPos = new Vector3(-RelPos.x,RelPos.y,RelPos.z);
				}
			}

			MothyMoveToPos(Values[4].ParamValue * 0.5f,PlayerStartCombatPos + RelPos);
		}

		// Values[0] is the stun deadline written by whichever method entered Stunned, such as the
		// StunTimes roll in PlayerDamagingM2.
		if(Time.time > Values[0].ParamValue)
		{			
			MakeCombatMothyPrepM();
		}
	}

	void PvtSaltyHurtingM()
	{
		// The side clip is replayed every frame, and HurtingRecoveryM then decides each frame
		// whether the hurt is over.
		if(PlayerLeft)
		{
			EnemyAnimator.Play(Anims[4].Text);
		}
		if(PlayerRight)
		{
			EnemyAnimator.Play(Anims[5].Text);
		}
		HurtingRecoveryM();
	}


	/// <summary>
	/// Each frame the moth bobs and lerps back to its hover point beside the player's live
	/// position; on arrival it becomes Tired when stamina is spent, otherwise it turns solid again
	/// and preps.
	/// </summary>
	void MothyRecoveringM()
	{
		if(PlayerLeft)
		{
			EnemyAnimator.Play(Anims[1].Text);
		}
		if(PlayerRight)
		{
			EnemyAnimator.Play(Anims[0].Text);
		}

		// Values[5] is a vertical bob offset that moves by Values[8] per call between Values[6]
		// and Values[7], reversing at each bound; with 6=-0.1, 7=0.1 and 8=0.02, Bottom steps 0,
		// -0.02 … -0.1 and then switches to Top.
		switch(CurrUpDowPos)
		{
		case UpperDownerPos.Bottom:
			if(Values[5].ParamValue > Values[6].ParamValue)
			{	
				Values[5].ParamValue -= Values[8].ParamValue;
			}
			else
			{
				CurrUpDowPos = UpperDownerPos.Top;
			}
			break;
			
		case UpperDownerPos.Top:
			if(Values[5].ParamValue < Values[7].ParamValue)
			{
				Values[5].ParamValue += Values[8].ParamValue;
			}
			else
			{
				CurrUpDowPos = UpperDownerPos.Bottom;
			}
			break;
		}
		
		
		
		// With PlayerLeft the hover point lies Values[9] toward +x of the player, with PlayerRight
		// toward -x; its height is Values[10] plus the bob, with a 0.0005 z offset. If neither
		// flag is set it stays at the origin.
		Vector3 NormPos = new Vector3();
		Vector3 PlayerPos = Player.transform.position;
		if(PlayerLeft)
		{
			NormPos = new Vector3(PlayerPos.x + Values[9].ParamValue,PlayerPos.y+ Values[10].ParamValue + Values[5].ParamValue ,PlayerPos.z+0.0005f);
		}
		if(PlayerRight)
		{
			NormPos = new Vector3(PlayerPos.x - Values[9].ParamValue,PlayerPos.y + Values[10].ParamValue + Values[5].ParamValue,PlayerPos.z+0.0005f);
		}

		MothyMoveToPos(Values[4].ParamValue,NormPos);

		// A lerp with a constant factor never lands exactly on its target, so arrival is judged
		// within ±0.005 on x and y.
		if(transform.position.x >= (NormPos.x-0.005f))
		{
			if(transform.position.x <= (NormPos.x+0.005f))
			{
				if(transform.position.y >= (NormPos.y-0.005f))
				{
					if(transform.position.y <= (NormPos.y+0.005f))
					{
						if(CurrStamina <= 0)
						{
							MakeMothyTiredM();
						}
						else
						{
							// Ends the trigger mode that the tackle switched on, so the moth
							// collides solidly again.
							collider.isTrigger = false;

							MakeCombatMothyPrepM();
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Each frame the moth moves along MothLaunchVect scaled by Values[13] and deltaTime; the
	/// vector is not normalised, so a launch from farther away travels faster. Passing the player's
	/// x counts as a miss.
	/// </summary>
	void MothyTacklingM()
	{
		transform.Translate(MothLaunchVect *Values[13].ParamValue * Time.deltaTime);
		if(PlayerRight && !PlayerLeft)
		{
			if(transform.position.x > Player.transform.position.x)
			{
				// Exactly one side flag is true in this branch, so toggling both swaps the moth to
				// the other side.
				PlayerLeft = !PlayerLeft;
				PlayerRight = !PlayerRight;
				AttackMissPlayerStaminaRegenM(Attacks[0].StaminaRegenOnMiss);

				CurrCombatState = CombatStates.Responding;

			}
		}
		else if(PlayerLeft && !PlayerRight)
		{
			if(transform.position.x < Player.transform.position.x)
			{
				PlayerLeft = !PlayerLeft;
				PlayerRight = !PlayerRight;
				AttackMissPlayerStaminaRegenM(Attacks[0].StaminaRegenOnMiss);

				CurrCombatState = CombatStates.Responding;
			}
		}
	}

	/// <summary>
	/// Starts the Tired state with a deadline TiredTimes[0]..TiredTimes[1] seconds after now.
	/// </summary>
	void MakeMothyTiredM()
	{
		if(PlayerLeft)
		{
			EnemyAnimator.Play(Anims[13].Text);
		}
		if(PlayerRight)
		{
			EnemyAnimator.Play(Anims[12].Text);
		}
		Values[1].ParamValue = Time.time;
		Values[0].ParamValue = Values[1].ParamValue + Random.Range(TiredTimes[0],TiredTimes[1]);
		
		CurrCombatState = CombatStates.Tired;

	}
	/// <summary>
	/// When the tired deadline passes, stamina refills to MaxStamina and the moth preps; until then
	/// it bobs at half the step and hovers beside the player.
	/// </summary>
	void MothyTiredM()
	{
		if(Time.time > Values[0].ParamValue)
		{	
			CurrStamina = MaxStamina;
			MakeCombatMothyPrepM();
		}
		else
		{
			switch(CurrUpDowPos)
			{
			case UpperDownerPos.Bottom:
				if(Values[5].ParamValue > Values[6].ParamValue)
				{	
					Values[5].ParamValue -= Values[8].ParamValue * 0.5f;
				}
				else
				{
					CurrUpDowPos = UpperDownerPos.Top;
				}
				break;
				
			case UpperDownerPos.Top:
				if(Values[5].ParamValue < Values[7].ParamValue)
				{
					Values[5].ParamValue += Values[8].ParamValue * 0.5f;
				}
				else
				{
					CurrUpDowPos = UpperDownerPos.Bottom;
				}
				break;
			}
			
			
			
			Vector3 NormPos = new Vector3();
			Vector3 PlayerPos = Player.transform.position;
			if(PlayerLeft)
			{
				
				NormPos = new Vector3(PlayerPos.x + Values[9].ParamValue,
				                      PlayerPos.y + Values[10].ParamValue + Values[5].ParamValue,
				                      PlayerPos.z+0.0005f);
			}
			if(PlayerRight)
			{

				
				NormPos = new Vector3(PlayerPos.x - Values[9].ParamValue,
				                      PlayerPos.y + Values[10].ParamValue + Values[5].ParamValue,
				                      PlayerPos.z+0.0005f);
			}
			
			MothyMoveToPos(Values[4].ParamValue,NormPos);
		}
	}

	/// <summary>
	/// Before Values[0] the pollen particles and looping attack sound keep running; after it,
	/// emission stops, the moth idles while particles remain alive, and only once none are left
	/// does it award a miss, then tire or prep.
	/// </summary>
	void MothyPolleingM()
	{
		if(Time.time > Values[0].ParamValue)
		{
			// Stop is called every frame after the deadline; live particles still finish, and
			// IsAlive keeps the moth waiting until they are gone.
			BlowParticles.particleSystem.Stop();

			if(BlowParticles.particleSystem.IsAlive())
			{
				if(PlayerLeft)
				{
					EnemyAnimator.Play(Anims[1].Text);
				}
				if(PlayerRight)
				{
					EnemyAnimator.Play(Anims[0].Text);
				}
				Trackington.AuSourceStopper(audio);
			}
			else
			{
				// AttackLimiter still 0 means the player was never seen in Hurting during the
				// blow, so the player regains Values[14] stamina for the miss.
				if(AttackLimiter == 0)
				{
					AttackMissPlayerStaminaRegenM(Values[14].ParamValue);
				}
				
				if(CurrStamina <= 0)
				{
					MakeMothyTiredM();
				}
				else
				{
					MakeCombatMothyPrepM();
				}
			}

		}
		else
		{
			if(!BlowParticles.particleSystem.isPlaying)
			{
				BlowParticles.particleSystem.Play();
			}

			Explore_Movement Fighty = Player.GetComponent<Explore_Movement>();
			// Marks the pollen as having hit once the player enters the Hurting fight state.
			if(Fighty.Fight_States == Explore_Movement.Fighting_States.Hurting)
			{
				if(AttackLimiter == 0)
				{
					AttackLimiter = 1;
				}
			}
			Trackington.PlayLoopedOnSpecific(audio,Attacks[AttackNumber].AttackSound);


		}
	}
	
	void MothyHintingM()
	{
		// Assignment replaces any earlier completion handler, so the attack itself starts only
		// when the current pre-attack clip finishes.
		EnemyAnimator.AnimationCompleted = MothyHintingDelgatorM;
	}
	
	/// <summary>
	/// Plays the attack clip for the player's side, spends the attack's stamina and then sets up
	/// one of two attacks: 0 is a tackle, 1 is a pollen blow.
	/// </summary>
	void MothyHintingDelgatorM(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		
		if(PlayerLeft)
		{
			EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimLeft);
		}
		if(PlayerRight)
		{
			EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimRight);
		}
		

		// Only the tackle plays its sound here; the pollen's sound loops from MothyPolleingM.
		if(AttackNumber == 0)
		{
			Trackington.TrySinglePlayOnObjtOrSecond(this.gameObject,Attacks[AttackNumber].AttackSound);
		}
		CurrStamina -= Attacks[AttackNumber].StaminaConsume;
		
		switch(AttackNumber)
		{
		case 0:
			collider.isTrigger = true;
			// The tackle aims at the player's current x and z but at the height the player had
			// when combat began, not the player's present height.
			MothLaunchVect = new Vector3(
				Player.transform.position.x,
				PlayerStartCombatPos.y,
				Player.transform.position.z) - transform.position;
			
			Explore_Movement Inner = Player.GetComponent<Explore_Movement>();
			// The tackle is set to hit a grounded or ducking player; this needs AreasOfHit to have
			// at least two entries.
			Attacks[AttackNumber].AreasOfHit[0] = Explore_Movement.PlayerBattleStates.Grounded;
			Attacks[AttackNumber].AreasOfHit[1] = Explore_Movement.PlayerBattleStates.Ducking;
			AttackLimiter = 0;
			CurrCombatState = CombatStates.Attacking;
			break;
		case 1:
			Values[1].ParamValue = Time.time;
			// The pollen blow lasts a random Values[11]..Values[12] seconds, stored as the
			// Values[0] deadline.
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[11].ParamValue,Values[12].ParamValue);
			AttackLimiter = 0;
			
			CurrCombatState = CombatStates.OtherAttacking;
			break;
		}
	}

	/// <summary>
	/// Does nothing until the player's start position is set; while CanTalk the batty returns to
	/// CombatStartPos, otherwise it hovers at a jittered offset from the player's start position.
	/// </summary>
	void BattyNonTacklePosHandlerM()
	{
		if(SettedPlayerStartPos)
		{
			
			if(CanTalk)
			{
				
				MothyMoveToPos(Values[6].ParamValue,CombatStartPos);
				
			}
			else
			{
				
				Vector3 NormPos = new Vector3();
				Vector3 PlayerPos = PlayerStartCombatPos;
				if(PlayerLeft)
				{
					// The hover point is Values[7] to the side and Values[8] above the player's
					// start.
					NormPos = new Vector3(PlayerPos.x + Values[7].ParamValue,PlayerPos.y+Values[8].ParamValue,PlayerPos.z+0.0005f);
				}
				if(PlayerRight)
				{
					NormPos = new Vector3(PlayerPos.x - Values[7].ParamValue,PlayerPos.y+Values[8].ParamValue,PlayerPos.z+0.0005f);
				}
				
				float CurrMap = Time.time;
				
				// When Values[2] passes, the jitter is re-rolled: Values[9] within ±Values[11],
				// Values[10] within ±Values[12], with the next re-roll Values[4]..Values[5]
				// seconds later.
				if(CurrMap > Values[2].ParamValue)
				{
					Values[9].ParamValue = Random.Range(-Values[11].ParamValue,Values[11].ParamValue);
					Values[10].ParamValue = Random.Range(-Values[12].ParamValue,Values[12].ParamValue);
					Values[3].ParamValue = CurrMap;
					Values[2].ParamValue = Values[3].ParamValue + Random.Range(Values[4].ParamValue,Values[5].ParamValue);

				}

				NormPos = NormPos + new Vector3(Values[9].ParamValue,Values[10].ParamValue,0);
				
				MothyMoveToPos(Values[6].ParamValue,NormPos);
				// Once the batty is at least Values[31] from the player's start position, a
				// trigger collider turns solid again.
				if(Vector3.Distance(transform.position,PlayerPos) >= Values[31].ParamValue && collider.isTrigger)
				{
					collider.isTrigger = false;
				}
			}
		}
	}
	/// <summary>
	/// The tired form re-rolls jitter over Values[4]..2×Values[5] seconds and moves at Values[32]
	/// instead of Values[6].
	/// </summary>
	void BattyNonTackleTiredPosHandlerM()
	{
		if(SettedPlayerStartPos)
		{
			
			if(CanTalk)
			{
				
				MothyMoveToPos(Values[6].ParamValue,CombatStartPos);
				
			}
			else
			{
				
				Vector3 NormPos = new Vector3();
				Vector3 PlayerPos = PlayerStartCombatPos;
				if(PlayerLeft)
				{
					NormPos = new Vector3(PlayerPos.x + Values[7].ParamValue,PlayerPos.y+Values[8].ParamValue,PlayerPos.z+0.0005f);
				}
				if(PlayerRight)
				{
					NormPos = new Vector3(PlayerPos.x - Values[7].ParamValue,PlayerPos.y+Values[8].ParamValue,PlayerPos.z+0.0005f);
				}
				
				float CurrMap = Time.time;
				
				if(CurrMap > Values[2].ParamValue)
				{
					Values[9].ParamValue = Random.Range(-Values[11].ParamValue,Values[11].ParamValue);
					Values[10].ParamValue = Random.Range(-Values[12].ParamValue,Values[12].ParamValue);
					Values[3].ParamValue = CurrMap;
					Values[2].ParamValue = Values[3].ParamValue + Random.Range(Values[4].ParamValue,Values[5].ParamValue*2);
					
				}
				
				NormPos = NormPos + new Vector3(Values[9].ParamValue,Values[10].ParamValue,0);
				
				MothyMoveToPos(Values[32].ParamValue,NormPos);
				if(Vector3.Distance(transform.position,PlayerPos) >= Values[31].ParamValue && collider.isTrigger)
				{
					collider.isTrigger = false;
				}
			}
		}
	}

	/// <summary>
	/// Same bob and hover as recovery, but anchored to the player's start-of-combat position, with
	/// no arrival check or state change.
	/// </summary>
	void MothyNonTacklePosHandlerM()
	{
		if(SettedPlayerStartPos)
		{
			
			if(CanTalk)
			{

				MothyMoveToPos(Values[4].ParamValue,CombatStartPos);

			}
			else
			{
				
				switch(CurrUpDowPos)
				{
				case UpperDownerPos.Bottom:
					if(Values[5].ParamValue > Values[6].ParamValue)
					{	
						Values[5].ParamValue -= Values[8].ParamValue;
					}
					else
					{
						CurrUpDowPos = UpperDownerPos.Top;
					}
					break;
					
				case UpperDownerPos.Top:
					if(Values[5].ParamValue < Values[7].ParamValue)
					{
						Values[5].ParamValue += Values[8].ParamValue;
					}
					else
					{
						CurrUpDowPos = UpperDownerPos.Bottom;
					}
					break;
				}
				
				
				
				Vector3 NormPos = new Vector3();
				Vector3 PlayerPos = PlayerStartCombatPos;
				if(PlayerLeft)
				{
					NormPos = new Vector3(PlayerPos.x + Values[9].ParamValue,PlayerPos.y+ Values[10].ParamValue + Values[5].ParamValue ,PlayerPos.z+0.0005f);
				}
				if(PlayerRight)
				{
					NormPos = new Vector3(PlayerPos.x - Values[9].ParamValue,PlayerPos.y + Values[10].ParamValue + Values[5].ParamValue,PlayerPos.z+0.0005f);
				}

				
				MothyMoveToPos(Values[4].ParamValue,NormPos);

			}
		}
	}

	/// <summary>
	/// When the prep deadline passes, an attack index is drawn, its side-specific pre-attack clip
	/// and hint sound play, and Hinting begins, which waits for that clip to finish.
	/// </summary>
	void MothyPreppingM()
	{
		if(Time.time > Values[0].ParamValue)
		{
			AttackNumber = Trackington.RandomizerMethod(Attacks.Count,0,Attacks.Count * 1000,0);

			if(PlayerLeft)
			{
				EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimLeft);
			}
			if(PlayerRight)
			{
				EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimRight);
			}
			Trackington.PlayOneShotOnSecondary(Attacks[AttackNumber].HintSound);
			CurrCombatState = CombatStates.Hinting;
		}
	}

	/// <summary>
	/// Covers the fraction Speed of the remaining gap per call, e.g. 0.1 closes 10% each time and 1
	/// snaps straight to the target.
	/// </summary>
	void MothyMoveToPos(float Speed, Vector3 TargetPos)
	{
		transform.position = Vector3.Lerp(transform.position,TargetPos,Speed);
	}
	void BattyAttackDetectingM()
	{
		if(Player.GetComponent<Explore_Movement>().IsAttacking)
			{
			CanTalk = false;
			// A player attack ends the batty's talkable phase and starts combat with a fresh
			// timer.
			MakeCombatBattyPrepM(true);
		}
	}
	public void MakeCombatBattyPrepM(bool Resetter)
	{
		// Plays Anims[0] whatever the player's side and clears any rotation before prepping.
		EnemyAnimator.Play(Anims[0].Text);
		
		if(Resetter)
		{
			Values[1].ParamValue = Time.time;
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(AttackTimes[0],AttackTimes[1]);
		}
		transform.rotation = Quaternion.Euler(Vector3.zero);
		
		CurrCombatState = CombatStates.Prepping;
	}

	void MothyAttackDetectingM()
	{
		if(Player.GetComponent<Explore_Movement>().IsAttacking)
		{
			CanTalk = false;
			// A player attack ends the mothy's talkable phase and starts combat prep.
			MakeCombatMothyPrepM();
		}
	}
	public void MakeCombatMothyPrepM()
	{
		if(PlayerLeft)
		{
			EnemyAnimator.Play(Anims[1].Text);
		}
		if(PlayerRight)
		{
			EnemyAnimator.Play(Anims[0].Text);
		}
		
		
		Values[1].ParamValue = Time.time;
		// The mothy always gets a fresh timer, rolled over Values[2]..Values[3].
		Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue,Values[3].ParamValue);
		
		CurrCombatState = CombatStates.Prepping;
	}

	void NormalEnemyZHandlerM()
	{
		Vector3 Minim = transform.position;
		
		// The enemy sits 0.002 below the player's z while Responding or Attacking and 0.002 above
		// it otherwise, so the two swap z order during its attack.
		if(CurrCombatState == CombatStates.Responding
		   || CurrCombatState == CombatStates.Attacking)
		{
			Minim = new Vector3(Minim.x,Minim.y,
			                    Player.transform.position.z-0.002f);
		}
		else
	{
			Minim = new Vector3(Minim.x,Minim.y,
			                    Player.transform.position.z+0.002f);
			
		}
		transform.position = Minim;
	}

	void ChargeInKind()
	//This Charges when Combat Anitity is actually made.
	{	
		// Charging is set on entry, so further player attacks do not restart the charge while it
		// remains true.
		if(Player.GetComponent<Explore_Movement>().IsAttacking && !Charging )
		{
			Charging = true;

			if(PlayerLeft)
			{
				EnemyAnimator.Play(Anims[7].Text);
			}
			if(PlayerRight)
			{
				EnemyAnimator.Play(Anims[6].Text);
			}

			AttackLimiter = 1;
			// The old timer is stopped before the stored enumerator is replaced, so it does not
			// keep running alongside the new ChargeTimer.
			StopCoroutine(AttackerRutine);
			AttackerRutine = ChargeTimer(ChargeTime);
			StartCoroutine(AttackerRutine);
			
		}
		
	}

	/// <summary>
	/// In combat it responds at most once per AttackLimiter window with a counter-free hit; from
	/// Friendly it opens combat, and AttackFirstHelper reopens the window after 0.8 s.
	/// </summary>
	public void MakeAminoPrepM()
	//This makes the response if in combat, else it makes the combat queue!
	{
		if(CurrCombatState != CombatStates.Friendly)
		{
			if(AttackLimiter < 1)
			{
				AttackLimiter = 1;
				
				if(PlayerLeft)
				{
					EnemyAnimator.Play(Anims[3].Text);
				}
				if(PlayerRight)
				{
					EnemyAnimator.Play(Anims[2].Text);
				}
				if(AttackSound != null)
				{
					GetComponent<AudioSource>().PlayOneShot(AttackSound);
				}
				
				CurrCombatState = CombatStates.Responding;
				PlayerDamagingM(AttackPower,false);
				StopCoroutine(AttackerRutine);

			}
		}
		else
		{
			CanTalk = false;
			AttackLimiter = 1;
			StartCoroutine(AttackFirstHelper());
			CurrCombatState = CombatStates.Prepping;
			StartCoroutine(AttackerRutine);
		}
	}
	
	/// <summary>
	/// Same response as MakeAminoPrepM, but it acts only while the player is attacking.
	/// </summary>
	public void RespondInKindM()
	//This makes the response if in combat, else it makes the combat queue!
	{
		
		if(Player.GetComponent<Explore_Movement>().IsAttacking)
		{
			if(CurrCombatState != CombatStates.Friendly)
			{
				if(AttackLimiter < 1)
				{
					AttackLimiter = 1;
					
					if(PlayerLeft)
					{
						EnemyAnimator.Play(Anims[3].Text);
					}
					if(PlayerRight)
					{
						EnemyAnimator.Play(Anims[2].Text);
					}
					if(AttackSound != null)
					{
						GetComponent<AudioSource>().PlayOneShot(AttackSound);
					}
					
					CurrCombatState = CombatStates.Responding;
					PlayerDamagingM(AttackPower,false);
					StopCoroutine(AttackerRutine);


				}
			}
			else
			{
				CanTalk = false;
				AttackLimiter = 1;
				StartCoroutine(AttackFirstHelper());
				CurrCombatState = CombatStates.Prepping;
				StartCoroutine(AttackerRutine);
			}
		}
	}
	IEnumerator AttackFirstHelper()
	{
		
		// Keeps AttackLimiter at 1 for 0.8 s after combat opens, so the enemy cannot respond at
		// once.
		yield return new WaitForSeconds(0.8f);
		AttackLimiter = 0;
	}

	/// <summary>
	/// Acts only on the attack's damage frame and handles only NormalAttack: a counter stuns the
	/// enemy, a block damages the shield once per attack, and anything else damages the player.
	/// </summary>
	void PlayerDamagingM2()
	{
		Explore_Movement Hurter = Player.GetComponent<Explore_Movement>();
		if(EnemyAnimator.CurrentFrame == Attacks[AttackNumber].AnimDamageFrame)
		{
			switch(Attacks[AttackNumber].TypeOfAttack)
			{
			case EnemyAttacksBuilder.TypesOfAttack.NormalAttack:
				if(Hurter.Countering)
				{
					ShieldCounterPartsM(Attacks[AttackNumber].StaminaRegenOnMiss);
					// The stun deadline is now plus a StunTimes roll, which MothyStunnedM watches.
					Values[0].ParamValue = Time.time + Random.Range(StunTimes[0],StunTimes[1]);
					Trackington.TrySinglePlayOnObjtOrSecond(this.gameObject,Attacks[AttackNumber].AttackSound);
					Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
					CurrCombatState = CombatStates.Stunned;
				}
				else if(Hurter.Defending)
				{
					
					if(AttackLimiter == 0)
					{
						ShieldDamagingM(Attacks[AttackNumber].Damage);

						Trackington.TrySinglePlayOnObjtOrSecond(this.gameObject,Attacks[AttackNumber].AttackSound);
						
						AttackLimiter = 1;
					}
				}
				else
				{
					
					PlayerDamagingDamager();
				}
				break;
				
			}
		}
	}

	/// <summary>
	/// If the player's selected HUD attack matches any negating attack, the enemy's attack
	/// coroutine stops and a fresh stun coroutine starts; duplicate matches restart it again.
	/// </summary>
	void AttackOverpoweredM(Explore_Movement Explor)
	{
		if(Attacks[AttackNumber].NegatingAttacks.Length > 0)
		{
			for(int Counter = 0;Counter<Attacks[AttackNumber].NegatingAttacks.Length;Counter++)
			{
				if(Explor.Attack_HUD_Select == Attacks[AttackNumber].NegatingAttacks[Counter])
				{
					CurrCombatState = CombatStates.Stunned;
					StopCoroutine(StunnerRutine);
					StunnerRutine = StunnerWaiter();
					StopCoroutine(AttackerRutine);
					Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
					CurrCombatState = CombatStates.Stunned;
					StartCoroutine(StunnerRutine);
				}
			}
		}
	}

	/// <summary>
	/// With CanBeCountered false, damage goes to health unless the player is defending, in which
	/// case the shield takes it; with true, a player counter stuns the enemy instead.
	/// </summary>
	void PlayerDamagingM(int Damage, bool CanBeCountered)
	{
		bool Ugh = CanBeCountered;
		switch(Ugh)
		{
		case false:
			if(!Player.GetComponent<Explore_Movement>().Defending)
			{
				Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
			}
			else
			{
				ShieldDamagingM(Damage);
			}
			break;
		case true:
			if(Player.GetComponent<Explore_Movement>().Countering)
			{
				
				CurrCombatState = CombatStates.Stunned;
				StopCoroutine(StunnerRutine);
				// A fresh StunnerWaiter enumerator is made because a stopped or finished
				// IEnumerator cannot be run again.
				StunnerRutine = StunnerWaiter();
				StopCoroutine(AttackerRutine);
				// The counter reward uses the first attack's miss regen when any attacks exist,
				// else the no-argument overload.
				if(Attacks.Count > 0)
				{
					ShieldCounterPartsM(Attacks[0].StaminaRegenOnMiss);
				}
				else
				{
					ShieldCounterPartsM();
				}
				Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
				CurrCombatState = CombatStates.Stunned;
				StartCoroutine(StunnerRutine);
			}
			else if(!Player.GetComponent<Explore_Movement>().Defending)
			{
				Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
			}
			else
			{
				ShieldDamagingM(Damage);
			}
			break;

		}
	}

		/// <summary>
		/// When the player attacks, the enemy answers at once with its current AttackNumber: it
		/// reopens AttackLimiter, spends stamina, plays the side clip and switches to Attacking.
		/// </summary>
		void PorFaltaERespetoM()
	{
		if(Player.GetComponent<Explore_Movement>().IsAttacking)
		{
			AttackLimiter = 0;
			CurrStamina -= Attacks[AttackNumber].StaminaConsume;
			
			if(PlayerLeft)
			{
				EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimLeft);
			}
			if(PlayerRight)
			{
				EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimRight);
			}
			
			switch(TypeOfEnemy)
			{
			case TypesOfEnemies.Larvies:
				// Larvies also stop the delayed sound on the secondary source.
				Trackington.StopDelayedSecondary();
				break;
			}
			CurrCombatState = CombatStates.Attacking;
			StopCoroutine(AttackerRutine);

			
		}
	}

}
