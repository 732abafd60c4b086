/*
 * Runs an enemy's hit resolution and its out-of-combat behaviour against components on the Player
 * object. An attack is checked against the player's battle state, and then either ComplexDamageM
 * applies damage and a status or a miss method refunds stamina. The shield methods handle blocked
 * hits. ComplexDamageM, the private miss methods and ShieldDamagingM each test and set
 * AttackLimiter, so after it is reset to 0 only the first of them to run has an effect.
 * StunnerWaiter and PatrolTurner are coroutines that restart the attack cycle or turn a patrol
 * after a random wait. InNonCombatMethod chooses per enemy type between facing, chasing, returning
 * home and patrolling, and InteractingEnemyMethod drives the PartyGhost lift.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public partial class EnemyHealthPointsScript : MonoBehaviour
{
	/// <summary>
	/// Checks each entry of the current attack's AreasOfHit against the player's CurrBattleState,
	/// and the first match sets CanAvoidHit. A Grounded or Ducking area hits a grounded player, a
	/// Ducking area also hits a ducking player, and an Airborne area hits only an airborne player.
	/// For example, AreasOfHit {Ducking} lands on a grounded or ducking player but misses an
	/// airborne one, and an empty array always misses.
	/// </summary>
	void PlayerDamagingDamager()
	{
		Explore_Movement PlayerMoveScript=Player.GetComponent<Explore_Movement>();	
		bool CanAvoidHit=false;
		
		for (int i=0;i<Attacks[AttackNumber].AreasOfHit.Length;i++)
		{
			if (Attacks[AttackNumber].AreasOfHit[i]==Explore_Movement.PlayerBattleStates.Grounded && PlayerMoveScript.CurrBattleState==Explore_Movement.PlayerBattleStates.Grounded)
			{
				CanAvoidHit=true;
				break;
			}
			
			
			if (Attacks[AttackNumber].AreasOfHit[i]==Explore_Movement.PlayerBattleStates.Ducking && PlayerMoveScript.CurrBattleState==Explore_Movement.PlayerBattleStates.Grounded)
			{
				CanAvoidHit=true;
				break;
			}
			
			if (Attacks[AttackNumber].AreasOfHit[i]==Explore_Movement.PlayerBattleStates.Ducking && PlayerMoveScript.CurrBattleState==Explore_Movement.PlayerBattleStates.Ducking)
			{
				CanAvoidHit=true;
				break;
			}	
			
			if (Attacks[AttackNumber].AreasOfHit[i]==Explore_Movement.PlayerBattleStates.Airborne && PlayerMoveScript.CurrBattleState==Explore_Movement.PlayerBattleStates.Airborne)
			{
				CanAvoidHit=true;
				break;
			}					
		}
		
		// True here means the attack connected, so damage is applied; otherwise the player gets
		// the attack's StaminaRegenOnMiss.
		if (CanAvoidHit==true)
			ComplexDamageM();
		
		
		else
			AttackMissPlayerStaminaRegenM();
		
	}
	
	/// <summary>
	/// Adds stamina directly, without the AttackLimiter check or attack sound of the private miss
	/// methods, so every call counts.
	/// </summary>
	public void PublicAttackMissPlayerStaminaRegenM(float RegenAmount)
	{
		Player.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(RegenAmount);
	}
	
	/// <summary>
	/// Miss variant used by ShieldCounterPartsM. It has the same once-per-attack guard and
	/// Aminowanas sound as the other miss methods, but grants stamina through
	/// MakeChunkAddingNoLettersM.
	/// </summary>
	void AttackMissPlayerStaminaRegen2M(float RegenAmount)
	{
		if (AttackLimiter==0)
		{
			// Only Aminowanas plays its attack sound on a miss; other enemy types stay silent
			// here.
			switch(TypeOfEnemy)
			{
				case(TypesOfEnemies.Aminowanas):
				{
					Trackington.TrySinglePlayOnObjtOrSecond(gameObject,Attacks[AttackNumber].AttackSound);
					
					break;
				}					
			}
			
			// Closing the limiter makes ComplexDamageM, ShieldDamagingM and the private miss
			// methods do nothing for this attack until it is reset to 0.
			AttackLimiter=1;
			Player.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingNoLettersM(RegenAmount);
		}
	}		
	
	/// <summary>
	/// Same as the no-argument version, except the caller supplies the amount instead of the
	/// attack's StaminaRegenOnMiss.
	/// </summary>
	void AttackMissPlayerStaminaRegenM(float RegenAmount)
	{
		if (AttackLimiter==0)
		{
			switch(TypeOfEnemy)
			{
				case(TypesOfEnemies.Aminowanas):
				{
					Trackington.TrySinglePlayOnObjtOrSecond(gameObject,Attacks[AttackNumber].AttackSound);
					
					break;
				}					
			}
			
			AttackLimiter=1;
			Player.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(RegenAmount);
		}
	}	
	
	/// <summary>
	/// Default miss result for PlayerDamagingDamager, granting the current attack's
	/// StaminaRegenOnMiss.
	/// </summary>
	void AttackMissPlayerStaminaRegenM()
	{
		if (AttackLimiter==0)
		{
			switch(TypeOfEnemy)
			{
				case(TypesOfEnemies.Aminowanas):
				{
					Trackington.TrySinglePlayOnObjtOrSecond(gameObject,Attacks[AttackNumber].AttackSound);
					
					break;
				}					
			}
			
			AttackLimiter=1;
			Player.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(Attacks[AttackNumber].StaminaRegenOnMiss);
		}
	}	
	
	/// <summary>
	/// Applies a landed hit once per attack: a sound for every enemy type, the health loss, a
	/// possible status and the hurt state.
	/// </summary>
	void ComplexDamageM()
	{
		if (AttackLimiter==0)
		{
			Trackington.TrySinglePlayOnObjtOrSecond(gameObject,Attacks[AttackNumber].AttackSound);
			AttackLimiter=1;
			PlayerHeatlhScript PlayerScript= Player.GetComponent<PlayerHeatlhScript>();
			Explore_Movement PlayerMovescript=Player.GetComponent<Explore_Movement>();
			PlayerScript.CurrentHealth-=Attacks[AttackNumber].Damage;
			
			if (Attacks[AttackNumber].AttackType!=PlayerHeatlhScript.Statuses.Normal)
			{
				// The integer Range call returns 0 to 99. With StatusChance 30 the status lands on
				// 31 of the 100 rolls, and a value of 99 or more always lands.
				if (UnityEngine.Random.Range(0,100)<=Attacks[AttackNumber].StatusChance)
				{
					PlayerScript.CurrStatus=Attacks[AttackNumber].AttackType;
				}
			}
			
			// A player who is already Damaged is not pushed into Hurting again, so back-to-back
			// hits take health without restarting the hurt state.
			if (PlayerMovescript.CurrBattleState!=Explore_Movement.PlayerBattleStates.Damaged)
			{
				PlayerMovescript.Fight_States=Explore_Movement.Fighting_States.Hurting;
				PlayerMovescript.CurrBattleState=Explore_Movement.PlayerBattleStates.Damaged;
			}
		}
	}
	
	/// <summary>
	/// Applies the same health loss and status roll as ComplexDamageM but ignores AttackLimiter and
	/// sets no sound or hurt state, so every call damages again.
	/// </summary>
	void ComplexDamageM2()
	{
		
		PlayerHeatlhScript PlayerScript= Player.GetComponent<PlayerHeatlhScript>();
		
		PlayerScript.CurrentHealth-=Attacks[AttackNumber].Damage;
		
		if (Attacks[AttackNumber].AttackType!=PlayerHeatlhScript.Statuses.Normal)
		{
			if (UnityEngine.Random.Range(0,100)<=Attacks[AttackNumber].StatusChance)
			{
				PlayerScript.CurrStatus=Attacks[AttackNumber].AttackType;
			}
		}		
	}
	
	
	/// <summary>
	/// Rewards a shield counter with half the floored amount, at least 1. For example, 7.8 becomes
	/// 7 and then 3.5, while 1.5 becomes 1, then 0.5, and is raised to 1.
	/// </summary>
	public void ShieldCounterPartsM(float StaminaRegenAmount)
	{
		float StaminaRegenFloat=Mathf.Floor(StaminaRegenAmount);
		
		StaminaRegenFloat/=2;
		
		if (StaminaRegenFloat<1)
			StaminaRegenFloat=1;
		
		// This grant goes through the limiter, so it is skipped if the attack has already
		// resolved, but the counter effects below still play.
		AttackMissPlayerStaminaRegen2M(StaminaRegenFloat);
		
		
		
		Explore_Movement PlayerMoveScript=Player.GetComponent<Explore_Movement>();
		
		GameObject PlayerShield=PlayerMoveScript.PlayerShield;
		
		PlayerShieldScr ShieldScript=PlayerShield.GetComponent<PlayerShieldScr>();
		
		ShieldScript.MakeCounterEffects();
		
	}
	
	/// <summary>
	/// Plays only the shield counter effects, with no stamina and no limiter check.
	/// </summary>
	void ShieldCounterPartsM()
	{
		Explore_Movement PlayerMoveScript=Player.GetComponent<Explore_Movement>();
		
		GameObject PlayerShield=PlayerMoveScript.PlayerShield;
		
		PlayerShieldScr ShieldScript=PlayerShield.GetComponent<PlayerShieldScr>();
		
		ShieldScript.MakeCounterEffects();
	}
	
	/// <summary>
	/// Takes Damager off the shield's durability once per attack. It shares AttackLimiter with the
	/// damage and miss paths, so those do nothing afterwards for this attack.
	/// </summary>
	void ShieldDamagingM(int Damager)
	{
		if (AttackLimiter==0)
		{
			Explore_Movement PlayerMoveScript=Player.GetComponent<Explore_Movement>();
			
			GameObject PlayerShield=PlayerMoveScript.PlayerShield;
			
			PlayerShieldScr ShieldScript=PlayerShield.GetComponent<PlayerShieldScr>();
			
			ShieldScript.ShieldDuability-=Damager;
			

			AttackLimiter=1;
		}
	}
	
	
	/// <summary>
	/// Its parameters match the tk2d animation callback and are not read. It reopens AttackLimiter
	/// so the new attack can resolve, then starts that attack toward the player's side.
	/// </summary>
	void HintingAnimDelgator(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper)
	{
		AttackLimiter=0;
		
		// With Attacks entries, the chosen attack's stamina cost is paid and its own left or right
		// clip plays. If both side flags are set, the right clip is the one left playing.
		if (Attacks.Count>0)
		{
			CurrStamina-=Attacks[AttackNumber].StaminaConsume;
			
			if (PlayerLeft==true)
			{
				EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimLeft);
			}
			
			if (PlayerRight==true)
			{
				EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimRight);				
			}					
			
			
		}
		
		else
			
		{
			
			// AttackLimiter was just set to 0 above, so this test always passes and the fallback
			// attack resolves at once through PlayerDamagingM.
			if (AttackLimiter<1)
				
			{
				
				AttackLimiter=1;
				
				if (PlayerLeft==true)
					
				{
					
					EnemyAnimator.Play(Anims[3].Text);
					
				}
				
				
				
				if (PlayerRight==true)
					
				{
					
					EnemyAnimator.Play(Anims[2].Text);
					
				}
				
				PlayerDamagingM(AttackPower,true);
				
			}
			
		}
		
		
		if (AttackSound!=null)
			
			GetComponent<AudioSource>().PlayOneShot(AttackSound);
		
		
		// Stops the stored timer coroutine so that it does not keep running during the attack.
		CurrCombatState=CombatStates.Attacking;
		
		StopCoroutine(AttackerRutine);
		
	}
	
	
	/// <summary>
	/// Waits a random StunTimes[0] to StunTimes[1] seconds, faces the player, and then restarts the
	/// attack cycle by type. Types other than Aminowanas and PvtSalty only change animation.
	/// </summary>
	IEnumerator StunnerWaiter()
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(StunTimes[0],StunTimes[1]));
		
		if (PlayerLeft==true)
		{
			EnemyAnimator.Play(Anims[1].Text);
		}
		
		
		
		else if (PlayerRight==true)
		{
			EnemyAnimator.Play(Anims[0].Text);
		}
		
		
		switch(TypeOfEnemy)
		{
		case(TypesOfEnemies.Aminowanas):
		{
			
			// Aminowanas come out of stun with the limiter open, stamina at MaxStamina and a fresh
			// AttackWaitingTimer. The stored routine is stopped before it is replaced, so two
			// timers never run at once.
			AttackLimiter=0;
			CurrStamina=MaxStamina;
			StopCoroutine(AttackerRutine);
			AttackerRutine=AttackWaitingTimer();
			StartCoroutine(AttackerRutine);	
			CurrCombatState=CombatStates.Prepping;
			
			break;
		}
			
		case(TypesOfEnemies.PvtSalty):
		{		
			// PvtSalty keeps the limiter closed and starts a ChargeTimer of ChargeTime instead,
			// setting Charging and playing its charge clip for the player's side.
			AttackLimiter=1;
			if (PlayerLeft==true)
			{
				EnemyAnimator.Play(Anims[7].Text);
			}
			
			if (PlayerRight==true)
			{
				EnemyAnimator.Play(Anims[6].Text);
			}				
			StopCoroutine(AttackerRutine);
			AttackerRutine=ChargeTimer(ChargeTime);
			StartCoroutine(AttackerRutine);
			Charging=true;
			CurrCombatState=CombatStates.Prepping;
			break;
		}
			
		}
		

			
		
	}
	
	/// <summary>
	/// Pauses a stopped patrol and then reverses it. A MaxPatrolTurnTime of 0 falls back to a 0.1
	/// to 1.2 second wait.
	/// </summary>
	IEnumerator PatrolTurner()
	{
		if (MaxPatrolTurnTime==0)
			yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f,1.2f));
	
		else
			yield return new WaitForSeconds(UnityEngine.Random.Range(MinPatrolTurnTime,MaxPatrolTurnTime));
		
		
		// Sets the new direction's speed and moves the enemy 0.001 units that way at once, before
		// GoingRight flips.
		if (GoingRight==false)
		{
			MovementVector.x=ChaseSpeed;
			
			transform.position= new Vector3(transform.position.x+0.001f,transform.position.y,transform.position.z);
		}
		
		
		else
		{
			MovementVector.x=-ChaseSpeed;
			transform.position= new Vector3(transform.position.x-0.001f,transform.position.y,transform.position.z);
		}
		
		GoingRight=!GoingRight;
		
		// Clearing WaiterTer lets the patrol start another turn at the next bound; the patrol sets
		// it when it starts this coroutine.
		WaiterTer=false;
		
		
	}
	
	/// <summary>
	/// Per-frame out-of-combat behaviour. The branches are exclusive, so patrolling is reached only
	/// with CanChase false. For most types, Anims[0] and Anims[4] go with the player or movement to
	/// the right and Anims[1] and Anims[5] with the left; PartyGhost uses Anims[1] for right and
	/// Anims[0] for left.
	/// </summary>
	void InNonCombatMethod()
	{
		
		
		
		// Stationary enemies only face the player. PvtSalty and PartyGhost use the swapped clips,
		// Zompos and Battys play none here, and ItzySpider keeps its MovementVector. If player and
		// enemy share the same x, nothing changes.
		if (CanChase==false && Patrols==false)
		{
			if (Player.transform.position.x<transform.position.x)
			{
				if (TypeOfEnemy!=TypesOfEnemies.Zompos && TypeOfEnemy!=TypesOfEnemies.Battys && TypeOfEnemy!=TypesOfEnemies.PvtSalty && TypeOfEnemy!=TypesOfEnemies.PartyGhost)
				{
					EnemyAnimator.Play(Anims[1].Text);
					
					
				}
				
				else if (TypeOfEnemy==TypesOfEnemies.PvtSalty)
				{
					EnemyAnimator.Play(Anims[0].Text);
					
				}
				
				else if (TypeOfEnemy==TypesOfEnemies.PartyGhost)
				{
					EnemyAnimator.Play(Anims[0].Text);
					
				}
				
				if (TypeOfEnemy!=TypesOfEnemies.ItzySpider)
				{
					MovementVector=Vector3.zero;
				}
			}
			
			
			
			else if (Player.transform.position.x>transform.position.x)
			{
				if (TypeOfEnemy!=TypesOfEnemies.Zompos && TypeOfEnemy!=TypesOfEnemies.Battys && TypeOfEnemy!=TypesOfEnemies.PvtSalty && TypeOfEnemy!=TypesOfEnemies.PartyGhost)
					EnemyAnimator.Play(Anims[0].Text);
					
				else if (TypeOfEnemy==TypesOfEnemies.PvtSalty)
				{
					EnemyAnimator.Play(Anims[1].Text);
				}
				
				else if (TypeOfEnemy==TypesOfEnemies.PartyGhost)
				{
					EnemyAnimator.Play(Anims[1].Text);
				}
				
				if (TypeOfEnemy!=TypesOfEnemies.ItzySpider)
				{
					MovementVector=Vector3.zero;
				}
				
					
			}
			
			
			// Zompos hand off to their own hide-and-seek logic after the facing step.
			if (TypeOfEnemy==TypesOfEnemies.Zompos)
			{
				NonCombatHideAndSeekEnemy();
			}
		}
		
		

		
		
		else if (CanChase==true && Player.GetComponent<Explore_Movement>().enabled==true && TypeOfEnemy!=TypesOfEnemies.DavidBlowie)
		{
			// PlayerInBounds is true only if the player's x is within MinXChase to MaxXChase
			// inclusive, its y is strictly within HeighDiff of the enemy's, and the player is
			// Exploring.
			if (Player.transform.position.x>=MinXChase)
				
			{
				if (Player.transform.position.x<=MaxXChase)
					
				{
					if (Player.transform.position.y<transform.position.y+(HeighDiff))
						
					{
						if (Player.transform.position.y>transform.position.y-(HeighDiff))
						{
							if (Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Exploring)
							{
								PlayerInBounds=true;
							}
							
							else
								PlayerInBounds=false;
							
						}
						
						else
							PlayerInBounds=false;
						
					}
					
					else
						PlayerInBounds=false;
					
				}				
				
				else
					PlayerInBounds=false;
				
			}
			
			else
				PlayerInBounds=false;				
			
			// The home zone is InitialX plus or minus InitialOffset. Reaching it with the player
			// out of bounds sets AtStart and stops the enemy facing the player, which ends the
			// return walk below in the same call. For example, with InitialX 10, InitialOffset 0.5
			// and the enemy at 12, it walks left until x is 10.5 or less.
			if (transform.position.x<=InitialX+InitialOffset)
				
			{
				if (transform.position.x>=InitialX-InitialOffset)
				{
					if (PlayerInBounds==false)
					{
						AtStart=true;
						
						if (Player.transform.position.x<transform.position.x)
						{
							if (TypeOfEnemy!=TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[1].Text);	
							}
							
							else if (TypeOfEnemy==TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[0].Text);	
							}
							
							MovementVector=Vector3.zero;
						}
						
						
						if (Player.transform.position.x>transform.position.x)
						{
							if (TypeOfEnemy!=TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[0].Text);	
							}
							
							else if (TypeOfEnemy==TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[1].Text);	
							}								
							MovementVector=Vector3.zero;
						}					
					}
				}
			}
			
			// Walks back toward InitialX at ReturnSpeed only until AtStart is set.
			if (PlayerInBounds==false && AtStart==false)
			{
				if (transform.position.x<InitialX)
				{

					if (TypeOfEnemy!=TypesOfEnemies.PartyGhost)
					{
						EnemyAnimator.Play(Anims[4].Text);
					}
					
					else if (TypeOfEnemy==TypesOfEnemies.PartyGhost)
					{
						EnemyAnimator.Play(Anims[1].Text);
					}
					
					MovementVector.x=ReturnSpeed;
				
					
				}
				
				
				if (transform.position.x>InitialX)
				{

					if (TypeOfEnemy!=TypesOfEnemies.PartyGhost)
					{
						EnemyAnimator.Play(Anims[5].Text);
					}
					
					else if (TypeOfEnemy==TypesOfEnemies.PartyGhost)
					{
						EnemyAnimator.Play(Anims[0].Text);
					}					
					
					MovementVector.x=-ReturnSpeed;

				}					
			}		
			
			// AtStart is cleared so the enemy will walk home again once the player leaves the
			// bounds.
			if (PlayerInBounds==true)
			{
				ChaserChecker();
				
				AtStart=false;
				
				// With EnemyAhead set, the enemy holds position facing the player instead of
				// advancing.
				if (EnemyAhead==true)
				{
					MovementVector=Vector3.zero;
					if (Player.transform.position.x<transform.position.x)
					{
						if (TypeOfEnemy!=TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[1].Text);	
						}
						
						else if (TypeOfEnemy==TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[0].Text);	
						}							
					}
					
					if (Player.transform.position.x>transform.position.x)
					{
						if (TypeOfEnemy!=TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[0].Text);	
						}
						
						else if (TypeOfEnemy==TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[1].Text);	
						}							
					}
				}
				
				
				// Chases at ChaseSpeed toward the player's side. With equal x, neither branch runs
				// and the previous MovementVector stays.
				if (EnemyAhead==false)
				{
					if (Player.transform.position.x<transform.position.x && EnemyAhead==false)
					{
						if (TypeOfEnemy!=TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[5].Text);
						}
						
						else if (TypeOfEnemy==TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[0].Text);
						}							

						MovementVector.x=-ChaseSpeed;
					}
					
					if (Player.transform.position.x>transform.position.x && EnemyAhead==false)
					{
						if (TypeOfEnemy!=TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[4].Text);
						}
						
						else if (TypeOfEnemy==TypesOfEnemies.PartyGhost)
						{
							EnemyAnimator.Play(Anims[1].Text);
						}							

						MovementVector.x=ChaseSpeed;
					}
				}
			}
			
		}
		
		
		else if (CanChase==true && Player.GetComponent<Explore_Movement>().enabled==false)
		{
			// While the player's movement script is disabled, a chasing enemy stops and plays
			// Anims[0] whatever its side or type.
			MovementVector=Vector3.zero;
			EnemyAnimator.Play(Anims[0].Text);
		}
		
		
		

		else
		{
			// Patrols only while the player is in one of the listed Over_States. Any other state
			// makes the enemy stop and face the player in the else branch below, without the
			// PartyGhost swap.
			if (Patrols==true && Player.GetComponent<Explore_Movement>().enabled==true && TypeOfEnemy!=TypesOfEnemies.DavidBlowie)
			{
				if (Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Exploring
					|| Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Fighting
					|| Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Climbing
					|| Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Interacting
					|| Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.FacePlanting
					|| Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Tossed
					|| Player.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Paused)
				{
					ChaserChecker();
					
					if (EnemyAhead==true)
					{
						MovementVector=Vector3.zero;
						if (Player.transform.position.x<transform.position.x)
						{
							if (TypeOfEnemy!=TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[1].Text);	
							}
							
							else if (TypeOfEnemy==TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[0].Text);	
							}							
						}
						
						if (Player.transform.position.x>transform.position.x)
						{
							if (TypeOfEnemy!=TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[0].Text);	
							}
							
							else if (TypeOfEnemy==TypesOfEnemies.PartyGhost)
							{
								EnemyAnimator.Play(Anims[1].Text);	
							}							
						}
					}
					
					
					
					if (EnemyAhead==false)
					{
						// Walks right to MaxXChase, then stops and starts PatrolTurner. WaiterTer
						// stays true until the turner ends, so later frames at the bound do not
						// start another.
						if (GoingRight==true)
						{
							if (transform.position.x<MaxXChase)
							{
								
								if (TypeOfEnemy!=TypesOfEnemies.PartyGhost)
								{
									EnemyAnimator.Play(Anims[4].Text);
								}
								
								else if (TypeOfEnemy==TypesOfEnemies.PartyGhost)
								{
									EnemyAnimator.Play(Anims[1].Text);
								}							
								if (MovementVector.x==0)
								{
									if (GoingRight==false)
									{
										MovementVector.x=ChaseSpeed;
										
										transform.position= new Vector3(transform.position.x+0.001f,transform.position.y,transform.position.z);
									}
									
									
									else
									{
										MovementVector.x=-ChaseSpeed;
										transform.position= new Vector3(transform.position.x-0.001f,transform.position.y,transform.position.z);
									}
								}	
								
								MovementVector.x=ChaseSpeed;
							
							}
							
							
							else if (transform.position.x>=MaxXChase)
							{
								if (WaiterTer==false)
								{
									{
										
										EnemyAnimator.Play(Anims[0].Text);									
										MovementVector.x=0;
										StartCoroutine(PatrolTurner());

										WaiterTer=true;
									}
								}
							}
							
						}
						
						
						else if (GoingRight==false)
						{
							// The leftward leg mirrors the rightward one: it moves left while x is
							// above MinXChase, then stops with Anims[1] and one PatrolTurner at
							// the left end.
							if (transform.position.x>MinXChase)
							{
								
								if (TypeOfEnemy!=TypesOfEnemies.PartyGhost)
								{
									EnemyAnimator.Play(Anims[5].Text);
								}
								
								else if (TypeOfEnemy==TypesOfEnemies.PartyGhost)
								{
									EnemyAnimator.Play(Anims[0].Text);
								}							
								if (MovementVector.x==0)
								{
									if (GoingRight==false)
									{
										MovementVector.x=ChaseSpeed;
										
										transform.position= new Vector3(transform.position.x+0.001f,transform.position.y,transform.position.z);
									}
									
									
									else
									{
										MovementVector.x=-ChaseSpeed;
										transform.position= new Vector3(transform.position.x-0.001f,transform.position.y,transform.position.z);
									}
								}								
								
								MovementVector.x=-ChaseSpeed;
							}
							
							
							else if (transform.position.x<=MaxXChase)
							{
								if (WaiterTer==false)
								{
									{
										
										EnemyAnimator.Play(Anims[1].Text);										
										MovementVector.x=0;
										StartCoroutine(PatrolTurner());

										WaiterTer=true;
									}
								}
							}					
						}
					}	
					
					// Plain assignment replaces any other AnimationCompleted handler with
					// AttackCompleteDelegate, and this is redone on every patrolling frame.
					EnemyAnimator.AnimationCompleted=AttackCompleteDelegate;
					
				}
				
				
				else
				{
					MovementVector=Vector3.zero;
					if (Player.transform.position.x<transform.position.x)
					{
						EnemyAnimator.Play(Anims[1].Text);	
					}
					
					if (Player.transform.position.x>transform.position.x)
					{
						EnemyAnimator.Play(Anims[0].Text);	
					}				
				}
				
			}
		}
		
		
		
		
		
		
		
		// DavidBlowie runs its own routine whenever the player can move, in addition to whichever
		// branch above matched.
		if (Player.GetComponent<Explore_Movement>().enabled==true && TypeOfEnemy==TypesOfEnemies.DavidBlowie)
		{
			NonCombatBlowieM();
		}	
		
		
	}		
	
	
	/// <summary>
	/// Out-of-combat routine for DavidBlowie. Its bounds are a box around the enemy itself, x
	/// within InitialOffset inclusive and y strictly within HeighDiff, with no check of the
	/// player's Over_State.
	/// </summary>
	void NonCombatBlowieM()
	{
		// If the helper component exists but is disabled, DeactivatorM is called on it on every
		// call of this method.
		if (GetComponent<BlowieSuckingHelperScr>())
		{
			if (GetComponent<BlowieSuckingHelperScr>().enabled==false)
				GetComponent<BlowieSuckingHelperScr>().DeactivatorM();
		}
		
		
		if (SettedPlayerStartPos==true)
		{
			SettedPlayerStartPos=false;
		}
		
		
		// While not beatable, the ghost stands still and fades toward invisible with the player in
		// range, and back toward opaque otherwise.
		if (BeatableGhost==false)
		{

			MovementVector=Vector3.zero;
			if (Player.transform.position.x>=transform.position.x-(InitialOffset))	
			{
				if (Player.transform.position.x<=transform.position.x+(InitialOffset))
				{
					if (Player.transform.position.y<transform.position.y+(HeighDiff))
					{
						if (Player.transform.position.y>transform.position.y-(HeighDiff))
						{	
							PlayerInBounds=true;
						}
						
						else
							PlayerInBounds=false;
						
					}
						
					else
						PlayerInBounds=false;
					
				}				
				
				else
					PlayerInBounds=false;

			}
				
			else
				PlayerInBounds=false;
			
			
			if (PlayerInBounds==true)
			{
				if (Spritter.color.a>0)
				{
					Color ColorScrino=Spritter.color;
					
					// Each call moves alpha a fraction Values[6] of the way. From 1 with 0.1 it
					// goes 0.9, then 0.81, then 0.729, easing toward the target.
					ColorScrino.a=Mathf.Lerp(ColorScrino.a,0,Values[6].ParamValue);
					
					// InverseLerp(0,1,a) is alpha clamped to 0 to 1. It is stored in Values[2] and
					// scales both lights from their bases in Values[4] and Values[3], so alpha 0.5
					// halves each light.
					Values[2].ParamValue=Mathf.InverseLerp(0,1,ColorScrino.a);
					
					EnemLights[0].intensity=Values[4].ParamValue*Values[2].ParamValue;
					
					EnemLights[1].intensity=Values[3].ParamValue*Values[2].ParamValue;
					
					Spritter.color=ColorScrino;
				}
			}
			
			
			else
			{
				if (Spritter.color.a<1)
				{
					Color ColorScrino=Spritter.color;
					
					ColorScrino.a=Mathf.Lerp(ColorScrino.a,1,Values[6].ParamValue);
					
					
					Values[2].ParamValue=Mathf.InverseLerp(0,1,ColorScrino.a);
					
					EnemLights[0].intensity=Values[4].ParamValue*Values[2].ParamValue;
					
					EnemLights[1].intensity=Values[3].ParamValue*Values[2].ParamValue;					
					
					Spritter.color=ColorScrino;
				}				
			}
		}
		
		else
		{
			if (Player.transform.position.x>=transform.position.x-(InitialOffset))	
			{
				if (Player.transform.position.x<=transform.position.x+(InitialOffset))
				{
					if (Player.transform.position.y<transform.position.y+(HeighDiff))
					{
						if (Player.transform.position.y>transform.position.y-(HeighDiff))
						{
							PlayerInBounds=true;
						}
						
						else
							PlayerInBounds=false;
						
					}
						
					else
						PlayerInBounds=false;
					
				}				
				
				else
					PlayerInBounds=false;

			}
				
			else
				PlayerInBounds=false;
			
	
			// Blowing makes this start only once: the enemy stops, shows an exclamation, and plays
			// the blow clip for the player's side and the charge sound.
			if (PlayerInBounds==true && BeatableGhost==true)
			{
				if (Blowing==false)
				{
					Blowing=true;
					MovementVector=Vector3.zero;
					Trackington.MakeExclamation(gameObject,ExclamationOffset);
				
					if (PlayerRight==true)
					{
						EnemyAnimator.Play("Blowie R Blow");
					}

					else if (PlayerLeft==true)
					{
						EnemyAnimator.Play("Blowie L Blow");
					}
					
					
					Trackington.PlayOneShotOnSpecific(audio,ChargeSound);
					

					
				}
			}	
			
			
			else if (PlayerInBounds==false && Blowing==false)
			{
				
				
				
				// Plays the idle sound, then applies the same EnemyAhead hold as the chasers. The
				// patrol below also needs Patrols and a non-zero DistanceDiff.
				Trackington.PlayLoopedOnSpecific(audio,IdleSound);
				
				ChaserChecker();
				
				if (EnemyAhead==true)
				{
					MovementVector=Vector3.zero;
					if (Player.transform.position.x<transform.position.x)
					{
						EnemyAnimator.Play(Anims[1].Text);
						
					}
					
					if (Player.transform.position.x>transform.position.x)
					{
						EnemyAnimator.Play(Anims[0].Text);
						
					}
				}
				
				// Unlike the patrol in InNonCombatMethod, this one reverses at MaxXChase or
				// MinXChase by flipping GoingRight straight away, with no PatrolTurner pause.
				// Anims[0] goes with moving right and Anims[1] with moving left.
				if (EnemyAhead==false && Patrols==true && DistanceDiff!=0)
				{
					if (GoingRight==true)
					{
						if (transform.position.x<MaxXChase)
						{
							EnemyAnimator.Play(Anims[0].Text);
							
							MovementVector.x=ChaseSpeed;
						}
						
						
						else if (transform.position.x>=MaxXChase)
						{
							GoingRight=false;
						}
						
					}
					
					
					else if (GoingRight==false)
					{
						if (transform.position.x>MinXChase)
						{
							EnemyAnimator.Play(Anims[1].Text);
							
							MovementVector.x=-ChaseSpeed;
						}
						
						
						else if (transform.position.x<=MinXChase)
						{
							GoingRight=true;
						}
					}	

					
					// Play is called only when the source is not already playing, so a running
					// sound is not restarted from here.
					if (ChaseSound!=null)
					{
						GetComponent<AudioSource>().clip=ChaseSound;
						
						if (audio.isPlaying==false)
						{
							GetComponent<AudioSource>().Play();
						}
					}
					
				}

			}
			
			
			
	
		}
		
		// As in the patrol branch, the end of any clip now calls AttackCompleteDelegate.
		EnemyAnimator.AnimationCompleted=AttackCompleteDelegate;
	}
	

	/// <summary>
	/// Only PartyGhostInteracting is handled: the ghost moves to a small box just above the player
	/// and then lifts the player with it.
	/// </summary>
	void InteractingEnemyMethod()
	{
		switch (InteractionType)
		{
		case(TypeOfEnemyInteraction.PartyGhostInteracting):
			{
				// Assigning constraints leaves the Z-position freeze as the only one, and both
				// colliders are turned off so the ghost does not collide while it moves.
				rigidbody.constraints=RigidbodyConstraints.FreezePositionZ;
				
				if (GetComponent<BoxCollider>().enabled==true)
					GetComponent<BoxCollider>().enabled=false;
				
				if (GetComponent<CapsuleCollider>().enabled==true)
					GetComponent<CapsuleCollider>().enabled=false;
				
				// The target box is x from player.x-0.02 to player.x+0.01 and y from player.y+0.15
				// to player.y+0.16. Outside it, the ghost steers toward x-0.01 at twice ChaseSpeed
				// and toward y+0.155 at three times ChaseSpeed per second. For example, with the
				// player at (5,2) and the ghost at (4.9,2.3), it moves right and down.
				if ((transform.position.x<Player.transform.position.x-(0.02f) || transform.position.x>Player.transform.position.x+(0.01f))
					|| (transform.position.y>Player.transform.position.y+(0.160f) || transform.position.y<Player.transform.position.y+(0.15f)))
				{
					
					// The player is switched into Interacting once, with velocity, movement and
					// TouchedEnemy cleared and the battle HUD hidden.
					if (Player.GetComponent<Explore_Movement>().Over_State!=Explore_Movement.Player_States.Interacting)
					{
						Player.GetComponent<Explore_Movement>().Over_State=Explore_Movement.Player_States.Interacting;
						
						
						Player.rigidbody.velocity=Vector3.zero;
						Player.GetComponent<Explore_Movement>().MovementVector=Vector3.zero;
						Player.GetComponent<Explore_Movement>().TouchedEnemy=null;
						Player.GetComponent<Explore_Movement>().Battle_HUD.SetActive(false);						
					}
					
					if (transform.position.x<Player.transform.position.x-(0.01f))
					{
						MovementVector.x=ChaseSpeed*2;
					}
					
				
					else
					{
						MovementVector.x=-ChaseSpeed*2;
					}
					
					if (transform.position.y>Player.transform.position.y+0.155f)
					{
						// Vertical steering uses Translate directly rather than MovementVector,
						// scaled by Time.deltaTime.
						transform.Translate(Vector3.down*(ChaseSpeed*3)*Time.deltaTime);
					}
					
					else if (transform.position.y<Player.transform.position.y+0.155f)
					{
						transform.Translate(Vector3.up*(ChaseSpeed*3)*Time.deltaTime);
					}						
					
				}
				
				else
				{
					
					if (transform.position.x>Player.transform.position.x-0.02f)
					{
						if (transform.position.x<Player.transform.position.x+(0.01f))
						{
							if (transform.position.y<Player.transform.position.y+0.16f)
							{
								if (transform.position.y>Player.transform.position.y+(0.15f))
								{
									
									// A non-zero MovementVector.x marks the first frame inside the
									// box. Zeroing it makes the load routine and charge sound
									// start only once.
									if (MovementVector.x!=0)
									{
										StartCoroutine(PartyGhostLoadRutine());
										
										MovementVector.x=0;
										Trackington.PlayOneShotOnSpecific(audio,ChargeSound);
									}
									
									// The player is switched to Other with gravity off once, so it
									// can be carried.
									if (Player.GetComponent<Explore_Movement>().Over_State!=Explore_Movement.Player_States.Other)
									{
										Player.GetComponent<Explore_Movement>().Over_State=Explore_Movement.Player_States.Other;
										Player.rigidbody.useGravity=false;
										
									}
									
									Trackington.MakeCharacterPlayForLeftOrRight("R Jump D","L Jump D");
									
									
									// Ghost and player rise by the same amount, 1.5 times
									// ChaseSpeed per second, so the lift leaves their offset
									// unchanged.
									transform.Translate(Vector3.up*(ChaseSpeed*1.5f)*Time.deltaTime);
									Player.transform.Translate(Vector3.up*(ChaseSpeed*1.5f)*Time.deltaTime);
								}
							}
						}
					}
				}
				
				break;
			}
		}
	}
}
