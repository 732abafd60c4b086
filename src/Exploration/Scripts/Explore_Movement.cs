/*
 * Resolves a player's melee hit on a boss or a regular enemy, picking the damage, hit sound and
 * visual effect from the rhythm state. Both methods take most of their input from shared fields of
 * the partial class rather than from parameters. BeatBox.Beated and NotesCounter decide whether a
 * hit counts as on the beat, hit or TouchedEnemy give the target and impact point, and
 * Attack_HUD_Select names the weapon. A hit that is off the beat while NotesCounter is below 10
 * takes the plain damage path and calls NoteSoundsResetter. A beat hit takes the AttackRounderM
 * path and does not call it. Boss hits also call BurstStaminaPenaltyM, BurstPenaltyResetM or
 * EndBurstModeM, depending on the boss type and the branch.
 */
using UnityEngine;
using System;

public partial class Explore_Movement : MonoBehaviour {

	/// <summary>
	/// Applies one burst-mode hit to a boss, with rules chosen by Boss.Boss. Each branch lowers
	/// Boss.CurrentHp in place, plays HitSound on AuSource1 and spawns an effect. Nothing is
	/// returned.
	/// </summary>
	private void BurstBossHittingMethod(BossHealthPointsScript Boss,AudioClip HitSound)
	{
		// Boss types that are not listed fall through to default, so the hit has no effect on them
		// at all.
		switch(Boss.Boss)
		{
		case BossHealthPointsScript.TypesOfBosses.MothQueen:
			// The plain branch runs only when the beat has not fired and fewer than 10 notes are
			// counted. With Beated false and NotesCounter 10, the hit still goes to the beat
			// branch below.
			if(!BeatBox.Beated && NotesCounter<10)
			{
				// Random.Range with int arguments excludes its upper bound, so this roll is always
				// 1 or 2, whatever PlayerPower is.
				Boss.CurrentHp-=UnityEngine.Random.Range(1,3);
				Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
				if(EnemyRight)
				{
					
					// The effect is placed at the left edge (bounds.min.x) and vertical centre of
					// TouchedEnemy's collider, at the enemy's own z depth. TouchedEnemy and its
					// collider must be set before this call.
					this.AttackEffectsMetho2(TouchedEnemy,new Vector3(TouchedEnemy.collider.bounds.min.x,
					                                                   TouchedEnemy.collider.bounds.center.y,
					                                                   TouchedEnemy.transform.position.z),
					                          Attack_HUD_Select,true);
					
				}
				else
				{
					this.AttackEffectsMetho2(TouchedEnemy,new Vector3(TouchedEnemy.collider.bounds.min.x,
					                                                   TouchedEnemy.collider.bounds.center.y,
					                                                   TouchedEnemy.transform.position.z),
					                          Attack_HUD_Select,true);
				}
				// After a plain hit the note sounds are reset first, and then the burst stamina
				// penalty is applied.
				NoteSoundsResetter();
				BurstStaminaPenaltyM();
				
			}
			else
			{
				// The beat damage is an int roll between two AttackRounderM results, with the
				// upper one excluded. For example, if those calls return 5 and 7, the boss loses 5
				// or 6.
				Boss.CurrentHp-=UnityEngine.Random.Range(AttackRounderM(PlayerPower+1),AttackRounderM(PlayerPower+2));
				Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
				if(EnemyRight)
				{
					this.NotesEffectsMethod(TouchedEnemy,new Vector3(TouchedEnemy.collider.bounds.min.x,
					                                                 TouchedEnemy.collider.bounds.center.y,
					                                                 TouchedEnemy.transform.position.z),
					                        Attack_HUD_Select,true);				                         	                        
				}
				else
				{
					this.NotesEffectsMethod(TouchedEnemy,new Vector3(TouchedEnemy.collider.bounds.min.x,
					                                                 TouchedEnemy.collider.bounds.center.y,
					                                                 TouchedEnemy.transform.position.z),
					                        Attack_HUD_Select,true);
				}
				// A beat hit calls BurstPenaltyResetM instead of the stamina penalty, so the two
				// outcomes feed the burst state in opposite ways.
				BurstPenaltyResetM();
			}
			
			break;
		// For this boss the Defending flag decides whether any HP is taken. The beat test inside
		// each case follows the same rules as MothQueen.
		case BossHealthPointsScript.TypesOfBosses.GrayKid:
			switch(Boss.Defending)
			{
			// When not defending, the damage, effects and burst calls are the same as in the
			// MothQueen case.
			case false:
				if(!BeatBox.Beated && NotesCounter <10)
				{
					Boss.CurrentHp-=UnityEngine.Random.Range(1,3);
					Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
					if(EnemyRight)
					{
						this.AttackEffectsMetho2(TouchedEnemy,new Vector3(TouchedEnemy.collider.bounds.min.x,
						                                                   TouchedEnemy.collider.bounds.center.y,
						                                                   TouchedEnemy.transform.position.z),
						                          Attack_HUD_Select,true);
						
					}
					else
					{
						this.AttackEffectsMetho2(TouchedEnemy,new Vector3(TouchedEnemy.collider.bounds.min.x,
						                                                   TouchedEnemy.collider.bounds.center.y,
						                                                   TouchedEnemy.transform.position.z),
						                          Attack_HUD_Select,true);
					}
					NoteSoundsResetter();
					BurstStaminaPenaltyM();
				}
				else
				{
					Boss.CurrentHp-=UnityEngine.Random.Range(AttackRounderM(PlayerPower+1),AttackRounderM(PlayerPower+2));
					Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
					if(EnemyRight)
					{
						this.NotesEffectsMethod(TouchedEnemy,new Vector3(TouchedEnemy.collider.bounds.min.x,
						                                                 TouchedEnemy.collider.bounds.center.y,
						                                                 TouchedEnemy.transform.position.z),
						                        Attack_HUD_Select,true);						                         	                        
					}
					else
					{
						this.NotesEffectsMethod(TouchedEnemy,new Vector3(TouchedEnemy.collider.bounds.min.x,
						                                                 TouchedEnemy.collider.bounds.center.y,
						                                                 TouchedEnemy.transform.position.z),
						                        Attack_HUD_Select,true);
					}
					BurstPenaltyResetM();
				}
				break;
			// While defending, CurrentHp is never changed. The sound, the effect and the penalty
			// or reset calls still run, so a blocked hit costs or restores burst state just like a
			// landed one.
			case true:
				if(!BeatBox.Beated && NotesCounter <10)
				{
					Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
					if(EnemyRight)
					{
						this.AttackEffectsMetho2(TouchedEnemy,new Vector3(TouchedEnemy.collider.bounds.min.x,
						                                                   TouchedEnemy.collider.bounds.center.y,
						                                                   TouchedEnemy.transform.position.z),
						                          Attack_HUD_Select,true);
						
					}
					else
					{
						this.AttackEffectsMetho2(TouchedEnemy,new Vector3(TouchedEnemy.collider.bounds.min.x,
						                                                   TouchedEnemy.collider.bounds.center.y,
						                                                   TouchedEnemy.transform.position.z),
						                          Attack_HUD_Select,true);
					}
					NoteSoundsResetter();
					BurstStaminaPenaltyM();
				}
				else
				{
					Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
					if(EnemyRight)
					{
						this.NotesEffectsMethod(TouchedEnemy,new Vector3(TouchedEnemy.collider.bounds.min.x,
						                                                 TouchedEnemy.collider.bounds.center.y,
						                                                 TouchedEnemy.transform.position.z),
						                        Attack_HUD_Select,true);						                         	                        
					}
					else
					{
						this.NotesEffectsMethod(TouchedEnemy,new Vector3(TouchedEnemy.collider.bounds.min.x,
						                                                 TouchedEnemy.collider.bounds.center.y,
						                                                 TouchedEnemy.transform.position.z),
						                        Attack_HUD_Select,true);
					}
					BurstPenaltyResetM();
				}
				break;
			}
			break;
		// This boss and the ones that follow it take their target and impact point from hit, not
		// from TouchedEnemy, so hit must hold the current collision.
		case BossHealthPointsScript.TypesOfBosses.ZombieKnight:
			if(!BeatBox.Beated && NotesCounter<10)
			{
				// Plain damage here scales with PlayerPower. With PlayerPower 4 the roll is 3, 4
				// or 5. With PlayerPower 0 it is -1, 0 or 1, and a roll of -1 raises CurrentHp.
				Boss.CurrentHp-=UnityEngine.Random.Range((PlayerPower-1),(PlayerPower+2));
				Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
				this.AttackEffectsMetho2(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
				NoteSoundsResetter();
				// A plain hit on this boss calls EndBurstModeM rather than the stamina penalty
				// used by MothQueen and GrayKid.
				EndBurstModeM();
				
			}
			else
			{
				// The beat branch for this group calls neither EndBurstModeM nor any penalty or
				// reset method.
				Boss.CurrentHp-=UnityEngine.Random.Range(AttackRounderM(PlayerPower+1),AttackRounderM(PlayerPower+2));
				Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
				this.NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
			}

			break;
		// The rules here match ZombieKnight: a PlayerPower-based plain roll that ends with
		// EndBurstModeM, and a rounded beat roll with no burst call.
		case BossHealthPointsScript.TypesOfBosses.GhostKnight:
			if(!BeatBox.Beated && NotesCounter<10)
			{
				Boss.CurrentHp-=UnityEngine.Random.Range((PlayerPower-1),(PlayerPower+2));
				Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
				this.AttackEffectsMetho2(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
				NoteSoundsResetter();
				EndBurstModeM();
				
			}
			else
			{
				Boss.CurrentHp-=UnityEngine.Random.Range(AttackRounderM(PlayerPower+1),AttackRounderM(PlayerPower+2));
				Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
				this.NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
			}
			break;
		// The rules here match ZombieKnight exactly.
		case BossHealthPointsScript.TypesOfBosses.KnightPiece:
			if(!BeatBox.Beated && NotesCounter<10)
			{
				Boss.CurrentHp-=UnityEngine.Random.Range((PlayerPower-1),(PlayerPower+2));
				Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
				this.AttackEffectsMetho2(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
				NoteSoundsResetter();
				EndBurstModeM();
				
			}
			else
			{
				Boss.CurrentHp-=UnityEngine.Random.Range(AttackRounderM(PlayerPower+1),AttackRounderM(PlayerPower+2));
				Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
				this.NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
			}
			break;
		// The rules here match ZombieKnight exactly.
		case BossHealthPointsScript.TypesOfBosses.ElFuegoDragon:
			if(!BeatBox.Beated && NotesCounter<10)
			{
				Boss.CurrentHp-=UnityEngine.Random.Range((PlayerPower-1),(PlayerPower+2));
				Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
				this.AttackEffectsMetho2(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
				NoteSoundsResetter();
				EndBurstModeM();
				
			}
			else
			{
				Boss.CurrentHp-=UnityEngine.Random.Range(AttackRounderM(PlayerPower+1),AttackRounderM(PlayerPower+2));
				Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
				this.NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
			}
			
			break;
		// Damage is rolled into a first and only applied after the branch, so that the Defending
		// check can scale it once for both paths.
		case BossHealthPointsScript.TypesOfBosses.TheBoss:
			int a =0;
			if(!BeatBox.Beated && NotesCounter<10)
			{
				 a=UnityEngine.Random.Range((PlayerPower-1),(PlayerPower+2));
				Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
				// This case uses AttackEffectsMethod, while the other bosses in this group use
				// AttackEffectsMetho2.
				this.AttackEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
				NoteSoundsResetter();
				EndBurstModeM();
				
			}
			else
			{
				 a=UnityEngine.Random.Range(AttackRounderM(PlayerPower+1),AttackRounderM(PlayerPower+2));
				Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
				this.NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
			}
			// The Defending check comes after the effects, so the sound and visuals play whether
			// or not the hit is reduced.
			if(Boss.Defending)
			{
				// Integer division cuts defended damage to a quarter, rounded toward zero. A roll
				// of 7 deals 1, and any roll below 4 deals nothing.
				Boss.CurrentHp-=a/4;
			}
			else
			{
				Boss.CurrentHp-=a;
			}

			break;
		// The rules here match ZombieKnight exactly.
		case BossHealthPointsScript.TypesOfBosses.TheEndsMan:
			if(!BeatBox.Beated && NotesCounter<10)
			{
				Boss.CurrentHp-=UnityEngine.Random.Range((PlayerPower-1),(PlayerPower+2));
				Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
				this.AttackEffectsMetho2(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
				NoteSoundsResetter();
				EndBurstModeM();
				
			}
			else
			{
				Boss.CurrentHp-=UnityEngine.Random.Range(AttackRounderM(PlayerPower+1),AttackRounderM(PlayerPower+2));
				Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
				this.NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
			}
			break;
		// Boss types with no case of their own take no damage and trigger no sound or effect.
		default:
			break;
			
		}
	}

	/// <summary>
	/// Applies a Sword or Hammer hit of Damager points to a regular enemy, gated by the enemy's
	/// state and type. Any other Attack_HUD_Select value does nothing. Enemy.HP is lowered in
	/// place, and hits that are refused call MissShowingM and NoteSoundsResetter instead.
	/// </summary>
	public void NewEnemyHammerHittingMethod(EnemyHealthPointsScript Enemy, AudioClip HitSound,int Damager)
	{
		// Only Sword and Hammer have cases, and they carry the same rules.
		switch(Attack_HUD_Select)
		{
		case Attack_HUD_Objects.Sword:
			// Only a Grounded enemy can be damaged. Airborne and Hiding count as misses, and any
			// other state does nothing.
			switch(Enemy.CurrEnemyState)
			{
			case EnemyHealthPointsScript.EnemyStates.Grounded:
				// A Zompos can only be hit while its hide state is Outside. Otherwise the swing is
				// shown as a miss.
				if(Enemy.TypeOfEnemy==EnemyHealthPointsScript.TypesOfEnemies.Zompos)
				{
					if(Enemy.CurrHideState==EnemyHealthPointsScript.HideStates.Outside)
					{
						// UseBeat turns on beat scaling for this enemy. Without it, every hit
						// deals a flat Damager and resets the note sounds.
						if (UseBeat)
						{
							// An off-beat hit while NotesCounter is below 10 deals exactly Damager
							// and resets the note sounds. Otherwise AttackRounderM(Damager) is
							// dealt and the note sounds are left as they are.
							if (BeatBox.Beated == false && NotesCounter < 10) {

								Enemy.HP -= Damager;
								Enemy.MakeThemHurtM();
								Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
								this.AttackEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
								NoteSoundsResetter ();
							} else {
								Enemy.HP -= AttackRounderM(Damager);
								Enemy.MakeThemHurtM();
								Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
								this.NotesEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							}
						}
						else
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.AttackEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							NoteSoundsResetter ();
						}
					}
					else
					{
						// A miss still resets the note sounds, so hitting a hidden target costs
						// the same note state as an off-beat hit.
						MissShowingM ();
						NoteSoundsResetter ();
					}
				}
				else if(Enemy.TypeOfEnemy==EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
				{
					// DavidBlowie can only be damaged while its combat state is Stunned. Otherwise
					// the same beat rules as Zompos apply.
					if(Enemy.CurrCombatState==EnemyHealthPointsScript.CombatStates.Stunned)
					{
						if(UseBeat)
						{
							if (BeatBox.Beated == false && NotesCounter < 10) {

								Enemy.HP -= Damager;
								Enemy.MakeThemHurtM();
								Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
								this.AttackEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
								NoteSoundsResetter ();
							} else {
								Enemy.HP -= AttackRounderM(Damager);
								Enemy.MakeThemHurtM();
								Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
								this.NotesEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							}
						}
						else
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.AttackEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							NoteSoundsResetter ();
						}
					}
					else
					{
						MissShowingM ();
						NoteSoundsResetter ();
					}
				}
				else if(Enemy.TypeOfEnemy==EnemyHealthPointsScript.TypesOfEnemies.Volcanoid)
				{
					// Volcanoid can only be damaged in SecondaryIdle, and UseBeat is not checked
					// here. Both beat branches deal the flat Damager. They differ only in which
					// effect plays and whether the note sounds are reset.
					if(Enemy.CurrCombatState==EnemyHealthPointsScript.CombatStates.SecondaryIdle)
					{
						if(BeatBox.Beated ==false&&NotesCounter<10)
						{
							
							Enemy.HP-=Damager;
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.AttackEffectsMethod (hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							NoteSoundsResetter();
						}
						else
						{
							Enemy.HP-=Damager;
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
						}
					}
					else
					{
						MissShowingM();
						NoteSoundsResetter();
					}
				}
				else if(Enemy.TypeOfEnemy==EnemyHealthPointsScript.TypesOfEnemies.ElDuro)
				{
					// ElDuro follows the Volcanoid rules, but a refused hit also throws sparks.
					if(Enemy.CurrCombatState==EnemyHealthPointsScript.CombatStates.SecondaryIdle)
					{
						if(BeatBox.Beated ==false&&NotesCounter<10)
						{
							
							Enemy.HP-=Damager;
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.AttackEffectsMethod (hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							NoteSoundsResetter();
						}
						else
						{
							Enemy.HP-=Damager;
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
						}
					}
					else
					{
						// The spark sound is taken from CharacterSounds at index 6, so that array
						// must have at least seven entries.
						SparksHitsMethod(Enemy.gameObject,CharacterSounds[6].Clip);
						MissShowingM();
						NoteSoundsResetter();
					}
				}

				else
				{
					// Every other enemy type is hit whenever it is grounded, under the same
					// UseBeat rules as Zompos.
					if(UseBeat)
					{
						if (BeatBox.Beated == false && NotesCounter < 10) {
							
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.AttackEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							NoteSoundsResetter ();
						} 
						else
						{
							Enemy.HP -= AttackRounderM(Damager);
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.NotesEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						}
					}
					else
					{
						// On this path HP is lowered and the effects play, but MakeThemHurtM is
						// not called.
						Enemy.HP -= Damager;
						Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
						this.AttackEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						NoteSoundsResetter ();
					}
				}
				// Grounded is handled in full. The other states follow.
				break;
			// A target in the air cannot be hit. The swing shows a miss and resets the note
			// sounds.
			case EnemyHealthPointsScript.EnemyStates.Airborne:
				MissShowingM ();
				NoteSoundsResetter ();
				break;

			// A hiding target is treated the same way as an airborne one.
			case EnemyHealthPointsScript.EnemyStates.Hiding:
				MissShowingM ();
				NoteSoundsResetter ();
				break;
			}
			break;
		// The Hammer case repeats the Sword rules for each state and enemy type, using the same
		// Damager, beat test and effects.
		case Attack_HUD_Objects.Hammer:
			switch(Enemy.CurrEnemyState)
			{
			case EnemyHealthPointsScript.EnemyStates.Grounded:
				// Zompos must be Outside, as in the Sword case.
				if(Enemy.TypeOfEnemy==EnemyHealthPointsScript.TypesOfEnemies.Zompos)
				{
					if(Enemy.CurrHideState==EnemyHealthPointsScript.HideStates.Outside)
					{
						
						if (UseBeat)
						{
							// An off-beat hit deals flat Damager and resets the notes. A beat hit
							// deals AttackRounderM(Damager).
							if (BeatBox.Beated == false && NotesCounter < 10) {
								
								Enemy.HP -= Damager;
								Enemy.MakeThemHurtM();
								Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
								this.AttackEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
								NoteSoundsResetter ();
							} else {
								Enemy.HP -= AttackRounderM(Damager);
								Enemy.MakeThemHurtM();
								Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
								this.NotesEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							}
						}
						else
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.AttackEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							NoteSoundsResetter ();
						}
					}
					else
					{
						MissShowingM ();
						NoteSoundsResetter ();
					}
				}
				else if(Enemy.TypeOfEnemy==EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
				{
					// DavidBlowie must be Stunned, as in the Sword case.
					if(Enemy.CurrCombatState==EnemyHealthPointsScript.CombatStates.Stunned)
					{
						if(UseBeat)
						{
							if (BeatBox.Beated == false && NotesCounter < 10) {
								
								Enemy.HP -= Damager;
								Enemy.MakeThemHurtM();
								Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
								this.AttackEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
								NoteSoundsResetter ();
							} else {
								Enemy.HP -= AttackRounderM(Damager);
								Enemy.MakeThemHurtM();
								Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
								this.NotesEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							}
						}
						else
						{
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.AttackEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							NoteSoundsResetter ();
						}
					}
					else
					{
						MissShowingM ();
						NoteSoundsResetter ();
					}
				}
				else if(Enemy.TypeOfEnemy==EnemyHealthPointsScript.TypesOfEnemies.Volcanoid)
				{
					// Volcanoid must be in SecondaryIdle and takes flat Damager on both beat
					// branches.
					if(Enemy.CurrCombatState==EnemyHealthPointsScript.CombatStates.SecondaryIdle)
					{
						if(BeatBox.Beated ==false&&NotesCounter<10)
						{
							
							Enemy.HP-=Damager;
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.AttackEffectsMethod (hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							NoteSoundsResetter();
						}
						else
						{
							Enemy.HP-=Damager;
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
						}
					}
					else
					{
						MissShowingM();
						NoteSoundsResetter();
					}
				}
				else if(Enemy.TypeOfEnemy==EnemyHealthPointsScript.TypesOfEnemies.ElDuro)
				{
					// ElDuro must be in SecondaryIdle. A refused hit throws sparks before it shows
					// the miss.
					if(Enemy.CurrCombatState==EnemyHealthPointsScript.CombatStates.SecondaryIdle)
					{
						if(BeatBox.Beated ==false&&NotesCounter<10)
						{
							
							Enemy.HP-=Damager;
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.AttackEffectsMethod (hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
							NoteSoundsResetter();
						}
						else
						{
							Enemy.HP-=Damager;
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.NotesEffectsMethod(hit.collider.gameObject,hit.point,Attack_HUD_Select,true);
						}
					}
					else
					{
						// The spark sound again reads CharacterSounds at index 6.
						SparksHitsMethod(Enemy.gameObject,CharacterSounds[6].Clip);
						MissShowingM();
						NoteSoundsResetter();
					}
				}

				else
				{
					// Other enemy types use the UseBeat rules, as in the Sword case.
					if(UseBeat)
					{
						if (BeatBox.Beated == false && NotesCounter < 10) {
							
							Enemy.HP -= Damager;
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.AttackEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							NoteSoundsResetter ();
						} 
						else
						{
							Enemy.HP -= AttackRounderM(Damager);
							Enemy.MakeThemHurtM();
							Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
							this.NotesEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						}
					}
					else
					{
						// As in the Sword case, the non-beat path skips MakeThemHurtM.
						Enemy.HP -= Damager;
						Trackingtong.PlayOneShotOnSpecific(AuSource1,HitSound);
						this.AttackEffectsMethod (hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						NoteSoundsResetter ();
					}
				}
				break;
			// Airborne and Hiding targets are misses for the hammer too.
			case EnemyHealthPointsScript.EnemyStates.Airborne:
				MissShowingM ();
				NoteSoundsResetter ();
				break;
			case EnemyHealthPointsScript.EnemyStates.Hiding:
				MissShowingM ();
				NoteSoundsResetter ();
				break;
			}
			break;

		}
	}
}
