/*
 * Runs two kinds of enemy behaviour on one sprite: a tackler that rests at one of two points,
 * charges at the player and returns, and a hide-and-seek enemy that pops up, either for real or as
 * a decoy. TacklingEnemy advances the tackle state machine held in CurrTackle on each call and
 * writes the wanted speed into MovementVector. The WaitToTackleRutine and WaitToFlyOffRutine
 * coroutines make the timed moves from StandingBy to Tackling and from Waiting to Returning.
 * HideAndSeekEnemy steps CurrHideState the same way, with timed coroutines and tk2d
 * animation-completed delegates moving it between Hidden, Rising, Outside and Hiding, or through
 * the decoy states.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class EnemyHealthPointsScript : MonoBehaviour {
	
	/// <summary>
	/// Moves the tackle through StandingBy, Tackling, Waiting and Returning, then sets the
	/// Rigidbody constraints and the collider heights for the state it ends in.
	/// </summary>
	void TacklingEnemy()	{
		bool WantInit = true;
		
		// Caches each collider once, together with its starting height, so the stretch applied
		// while Waiting can be undone later.
		if(this.BoxerBox==null){
			IniBoxer = this.GetComponent<BoxCollider>().size.y;
			BoxerBox = this.GetComponent<BoxCollider>();
		}
		if(this.CapsCap==null){
			IniCaps = this.GetComponent<CapsuleCollider>().height;
			CapsCap = this.GetComponent<CapsuleCollider>();
		}
		// The call that first caches the sphere returns early, so the state machine only starts
		// running on the next call.
		if(this.EsperSpher==null){
			EsperSpher = this.GetComponent<SphereCollider>();
			return;
		}
		if(this.CapsCap==null||this.BoxerBox==null||this.EsperSpher==null){
			
		}
		else{
			switch(CurrTackle){
			case TacklingStates.StandingBy:
				DeactivateComp(CapsCap);
				DeactivateComp(BoxerBox);
				DeactivateComp(EsperSpher);
				// Faces the player: Anims[0] when the player is level with or right of the enemy,
				// Anims[1] when the player is to its left.
				if(Player.transform.position.x>=this.transform.position.x){
					if(EnemyAnimator.IsPlaying(Anims[0].Text)==false){
						EnemyAnimator.Play(Anims[0].Text);
					}
				}
				else{
					if(EnemyAnimator.IsPlaying(Anims[1].Text)==false){
						EnemyAnimator.Play(Anims[1].Text);
					}
				}
				Trackington.PlayLoopedOnSpecific(this.audio, IdleSound);
				switch(RestPos){
				case TacklingPos.AtInitial:
					MovementVector.y=0;
					if(GoingRight==false){
						if(ReadyToTackle==false){
							if(Player.transform.position.x<this.transform.position.x){
								// The detection reach is InitialOffset/DetectFrac*DetectMult; with
								// 6, 2 and 1 that gives 3 units in front of the enemy. The player
								// must also be below the rest point but no more than HeighDiff
								// below the enemy.
								if(Player.transform.position.x>(this.transform.position.x-(InitialOffset/DetectFrac*DetectMult))){
									if(Player.transform.position.y<InitialPos.y){
										if(Player.transform.position.y>(this.transform.position.y-HeighDiff)){
											
											// ReadyToTackle is set in the same call, so later
											// calls don't start a second charge while this one is
											// still counting down.
											StartCoroutine(this.WaitToTackleRutine());
											ReadyToTackle=true;
										}
									}
								}
							}
						}
					}
					else if(GoingRight==WantInit){
						if(ReadyToTackle==false){
							if(Player.transform.position.x>this.transform.position.x){
								if(Player.transform.position.x<(this.transform.position.x+(InitialOffset/DetectFrac*DetectMult))){
									if(Player.transform.position.y<InitialPos.y){
										if(Player.transform.position.y>(this.transform.position.y-HeighDiff)){
											
											StartCoroutine(this.WaitToTackleRutine());
											ReadyToTackle=true;
										}
									}
								}
							}
						}
					}
					break;
				case TacklingPos.AtSecondary:
					// From the secondary point the directions are mirrored: "in front" here is the
					// opposite side to the one used at the initial point.
					if(GoingRight==false){
						if(ReadyToTackle==false){
							if(Player.transform.position.x>this.transform.position.x){
								if(Player.transform.position.x<(this.transform.position.x+(InitialOffset/DetectFrac*DetectMult))){
									if(Player.transform.position.y<SecondaryPos.y){
										if(Player.transform.position.y>(this.transform.position.y-HeighDiff)){
											
											StartCoroutine(this.WaitToTackleRutine());
											ReadyToTackle=true;
										}
									}
								}
							}
						}
					}
					else if(GoingRight==WantInit){
						if(ReadyToTackle==false){
							if(Player.transform.position.x<this.transform.position.x){
								if(Player.transform.position.x>(this.transform.position.x-(InitialOffset/DetectFrac*DetectMult))){
									if(Player.transform.position.y<SecondaryPos.y){
										if(Player.transform.position.y>(this.transform.position.y-HeighDiff)){
											
											StartCoroutine(this.WaitToTackleRutine());
											ReadyToTackle=true;
										}
									}
								}
							}
						}
					}
					break;
				}
				break;
			case TacklingStates.Tackling:
				Trackington.PlayLoopedOnSpecific(this.audio, AttackSound);
				// The sphere acts as a trigger only while the charge is moving, and stays enabled
				// until the Waiting branch turns it off.
				ActivateComp(EsperSpher);
				EsperSpher.isTrigger = true;
				if(ReadyToTackle==true){
					// Clearing the flag lets StandingBy detect the player again once the enemy is
					// back at rest.
					ReadyToTackle=false;
				}
				if(Player.transform.position.x>=this.transform.position.x){
					if(EnemyAnimator.IsPlaying(Anims[2].Text)==false){
						EnemyAnimator.Play(Anims[2].Text);
					}
				}
				else{
					if(EnemyAnimator.IsPlaying(Anims[3].Text)==false){
						EnemyAnimator.Play(Anims[3].Text);
					}
				}
				switch(RestPos){
				case TacklingPos.AtInitial:
					if(GoingRight==true){
						// The charge keeps going until the enemy passes the target x plus
						// TackleOffset, then switches to Waiting. The two branches split on
						// whether the target was at or below the launch height, or above it.
						if(base.transform.position.x<=TargetVector.x+TackleOffset&&TargetVector.y<=LaunchPos.y){
							if(base.transform.position.y>Player.transform.position.y){
								// Vertical speed grows with BendY by how far x is between the
								// overshoot point and the rest point. With ChaseSpeed 4, BendY 2
								// and a fraction of 0.25, the y factor is 4.5 times
								// TargetVector2.y.
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*(ChaseSpeed+BendY*Mathf.InverseLerp(TargetVector.x+TackleOffset, InitialPos.x, base.transform.position.x))), TargetVector2.z);
							}
							else if((Player.transform.position.y-BattiesSafeOffset)>base.transform.position.y){
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*-ChaseSpeed)-BendY*Mathf.InverseLerp(TargetVector.x+TackleOffset, InitialPos.x, base.transform.position.y), TargetVector2.z);
							}
							else{
								// Inside the BattiesSafeOffset band around the player's height,
								// the charge moves only sideways.
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, 0, TargetVector2.z);
							}

							// For a nearly vertical charge (|x| ≤ 0.1), x is forced to a full unit
							// so the enemy still moves across toward the overshoot point.
							if(TargetVector2.x >= -0.1f&&TargetVector2.x <= 0.1f){
								if(base.transform.position.y<Player.transform.position.y){
									TargetVector2.x=1;
								}
							}
						}
						else if(base.transform.position.x<=TargetVector.x+TackleOffset&&TargetVector.y>LaunchPos.y){
							if(base.transform.position.y<Player.transform.position.y){
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*(ChaseSpeed+BendY*Mathf.InverseLerp(TargetVector.x+TackleOffset, InitialPos.x, base.transform.position.x))), TargetVector2.z);
							}
							else if((Player.transform.position.y+BattiesSafeOffset)>base.transform.position.y){
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*-ChaseSpeed)-BendY*Mathf.InverseLerp(TargetVector.x+TackleOffset, InitialPos.x, base.transform.position.y), TargetVector2.z);
							}
							else{
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, 0, TargetVector2.z);
							}
							
							if(TargetVector2.x >= -0.1f&&TargetVector2.x <= 0.1f){
								if(base.transform.position.y>Player.transform.position.y){
									TargetVector2.x=1;
								}
							}
						}
						else{
							CurrTackle=TacklingStates.Waiting;
						}
					}
					else if(GoingRight==false){
						if(base.transform.position.x>=TargetVector.x+TackleOffset&&TargetVector.y<=LaunchPos.y){
							if(base.transform.position.y>Player.transform.position.y){
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*(ChaseSpeed+BendY*Mathf.InverseLerp(TargetVector.x-TackleOffset, InitialPos.x, base.transform.position.x))), TargetVector2.z);
							}
							else if((Player.transform.position.y-BattiesSafeOffset)>base.transform.position.y){
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*-ChaseSpeed)-BendY*Mathf.InverseLerp(TargetVector.x+TackleOffset, InitialPos.x, base.transform.position.y), TargetVector2.z);
							}
							else{
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, 0, TargetVector2.z);
							}
							
							if(TargetVector2.x >= -0.1f&&TargetVector2.x <= 0.1f){
								if(base.transform.position.y<Player.transform.position.y){
									TargetVector2.x=-1;
								}
							}
						}
						else if(base.transform.position.x>=TargetVector.x+TackleOffset&&TargetVector.y>LaunchPos.y){
							if(base.transform.position.y<Player.transform.position.y){
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*(ChaseSpeed+BendY*Mathf.InverseLerp(TargetVector.x+TackleOffset, InitialPos.x, base.transform.position.x))), TargetVector2.z);
							}
							else if((Player.transform.position.y+BattiesSafeOffset)>base.transform.position.y){
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*-ChaseSpeed)-BendY*Mathf.InverseLerp(TargetVector.x+TackleOffset, InitialPos.x, base.transform.position.y), TargetVector2.z);
							}
							else{
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, 0, TargetVector2.z);
							}
							
							if(TargetVector2.x >= -0.1f&&TargetVector2.x <= 0.1f){
								if(base.transform.position.y>Player.transform.position.y){
									TargetVector2.x=-1;
								}
							}
						}
						else{
							CurrTackle=TacklingStates.Waiting;
						}
					}
					break;
				case TacklingPos.AtSecondary:
					if(GoingRight==true){
						if(base.transform.position.x>=TargetVector.x+TackleOffset&&TargetVector.y<=LaunchPos.y){
							if(base.transform.position.y>Player.transform.position.y){
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*(ChaseSpeed+BendY*Mathf.InverseLerp(TargetVector.x-TackleOffset, InitialPos.x, base.transform.position.x))), TargetVector2.z);
							}
							else if((Player.transform.position.y-BattiesSafeOffset)>base.transform.position.y){
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*-ChaseSpeed)-BendY*Mathf.InverseLerp(TargetVector.x+TackleOffset, InitialPos.x, base.transform.position.y), TargetVector2.z);
							}
							else{
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, 0, TargetVector2.z);
							}
							
							if(TargetVector2.x >= -0.1f&&TargetVector2.x <= 0.1f){
								if(base.transform.position.y<Player.transform.position.y){
									TargetVector2.x=-1;
								}
							}
						}
						else if(base.transform.position.x>=TargetVector.x+TackleOffset&&TargetVector.y>LaunchPos.y){
							if(base.transform.position.y<Player.transform.position.y){
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*(ChaseSpeed+BendY*Mathf.InverseLerp(TargetVector.x+TackleOffset, InitialPos.x, base.transform.position.x))), TargetVector2.z);
							}
							else if((Player.transform.position.y+BattiesSafeOffset)>base.transform.position.y){
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*-ChaseSpeed)-BendY*Mathf.InverseLerp(TargetVector.x+TackleOffset, InitialPos.x, base.transform.position.y), TargetVector2.z);
							}
							else{
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, 0, TargetVector2.z);
							}
							
							if(TargetVector2.x >= -0.1f&&TargetVector2.x <= 0.1f){
								if(base.transform.position.y>Player.transform.position.y){
									TargetVector2.x=-1;
								}
							}
						}
						else{
							CurrTackle=TacklingStates.Waiting;
						}
					}
					else if(GoingRight==false){
						if(base.transform.position.x<=TargetVector.x+TackleOffset&&TargetVector.y<=LaunchPos.y){
							if(base.transform.position.y>Player.transform.position.y){
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*(ChaseSpeed+BendY*Mathf.InverseLerp(TargetVector.x+TackleOffset, InitialPos.x, base.transform.position.x))), TargetVector2.z);
							}
							else if((Player.transform.position.y-BattiesSafeOffset)>base.transform.position.y){
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*-ChaseSpeed)-BendY*Mathf.InverseLerp(TargetVector.x+TackleOffset, InitialPos.x, base.transform.position.y), TargetVector2.z);
							}
							else{
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, 0, TargetVector2.z);
							}
							
							if(TargetVector2.x >= -0.1f&&TargetVector2.x <= 0.1f){
								if(base.transform.position.y<Player.transform.position.y){
									TargetVector2.x=1;
								}
							}
						}
						else if(base.transform.position.x<=TargetVector.x+TackleOffset&&TargetVector.y>LaunchPos.y){
							if(base.transform.position.y<Player.transform.position.y){
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*(ChaseSpeed+BendY*Mathf.InverseLerp(TargetVector.x+TackleOffset, InitialPos.x, base.transform.position.x))), TargetVector2.z);
							}
							else if((Player.transform.position.y+BattiesSafeOffset)>base.transform.position.y){
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, (TargetVector2.y*-ChaseSpeed)-BendY*Mathf.InverseLerp(TargetVector.x+TackleOffset, InitialPos.x, base.transform.position.y), TargetVector2.z);
							}
							else{
								MovementVector = new Vector3(TargetVector2.x*ChaseSpeed, 0, TargetVector2.z);
							}
							
							if(TargetVector2.x >= -0.1f&&TargetVector2.x <= 0.1f){
								if(base.transform.position.y>Player.transform.position.y){
									TargetVector2.x=1;
								}
							}
						}
						else{
							CurrTackle=TacklingStates.Waiting;
						}
					}
					break;
				}
				break;
			case TacklingStates.Waiting:
				Trackington.PlayLoopedOnSpecific(this.audio, IdleSound);
				if(Player.transform.position.x>=this.transform.position.x){
					if(EnemyAnimator.IsPlaying(Anims[0].Text)==false){
						EnemyAnimator.Play(Anims[0].Text);
					}
				}
				else{
					if(EnemyAnimator.IsPlaying(Anims[1].Text)==false){
						EnemyAnimator.Play(Anims[1].Text);
					}
				}
				if(EsperSpher.enabled==true){
					MovementVector=Vector3.zero;
					// XOR clears only the Y position bit from FreezeAll. Rotation and X stay
					// frozen while the enemy waits.
					rigidbody.constraints = RigidbodyConstraints.FreezeAll^RigidbodyConstraints.FreezePositionY;
					// The body colliders come back on while the enemy waits, so it can be hit
					// between charges.
					ActivateComp(CapsCap);
					ActivateComp(BoxerBox);
					bool BreakLot=false;
					// Swaps the rest point, so the return flight goes to the other end of the
					// route.
					if(BreakLot==false&&RestPos==TacklingPos.AtInitial){
						RestPos=TacklingPos.AtSecondary;
						BreakLot=true;
					}
					else if(BreakLot==false&&RestPos==TacklingPos.AtSecondary){
						RestPos=TacklingPos.AtInitial;
						BreakLot=true;
					}
					StartCoroutine(this.WaitToFlyOffRutine());
					// Turning the sphere off makes this block run only once per Waiting spell; the
					// enabled check above then fails.
					DeactivateComp(EsperSpher);
				}
				break;
			case TacklingStates.Returning:
				Trackington.PlayLoopedOnSpecific(this.audio, AttackSound);
				DeactivateComp(CapsCap);
				DeactivateComp(BoxerBox);
				DeactivateComp(EsperSpher);
				bool Arrived=false;
				// Counts as arrived inside a 0.1-unit box around the target; an exact float match
				// would rarely happen.
				if(base.transform.position.x<=TargetVector.x+0.1f){
					if(base.transform.position.x>=TargetVector.x-0.1f){
						if(base.transform.position.y<=TargetVector.y+0.1f){
							if(base.transform.position.y>=TargetVector.y-0.1f){
								CurrTackle=TacklingStates.StandingBy;
								MovementVector = Vector3.zero;
								Arrived=true;
							}
						}
					}
				}
				if(Arrived==false){
					if(base.transform.position.y<TargetVector.y){
						// Rising speed is ChaseSpeed plus BendY scaled by progress in x from the
						// fly-off point. Going from x 0 to x 10, at x 5 it is ChaseSpeed +
						// 0.5·BendY. Descending uses half of ChaseSpeed.
						MovementVector.y = Mathf.InverseLerp(TargetVector2.x, TargetVector.x, base.transform.position.x)*BendY+ChaseSpeed;
					}
					else if(base.transform.position.y>TargetVector.y){
						MovementVector.y = -ChaseSpeed/2;
					}
					else{
						MovementVector.y = 0;
					}
					
					if(base.transform.position.x>TargetVector.x){
						MovementVector.x = -ChaseSpeed;
					}
					else if(base.transform.position.x<TargetVector.x){
						MovementVector.x = ChaseSpeed;
					}
					else if(base.transform.position.x==TargetVector.x){
						MovementVector.x = 0;
					}
				}
				break;
			}
			
			// While returning above the initial height, only X is free. StandingBy and Tackling
			// free both X and Y. Waiting keeps the constraint it set itself.
			if(CurrTackle==TacklingStates.Returning){
				if(base.transform.position.y>InitialPos.y){
					rigidbody.constraints = RigidbodyConstraints.FreezeAll^RigidbodyConstraints.FreezePositionX;
				}
			}
			else if(CurrTackle!=TacklingStates.Waiting){
				rigidbody.constraints = RigidbodyConstraints.FreezeAll^RigidbodyConstraints.FreezePositionY^RigidbodyConstraints.FreezePositionX;
			}
			if(this.BoxerBox==null){
				CapsCap = this.GetComponent<CapsuleCollider>();
				BoxerBox = this.GetComponent<BoxCollider>();
			}
			else if(this.CurrTackle==TacklingStates.Waiting){
				if(this.transform.position.y>Player.transform.position.y){
					// Stretches the colliders down toward a player standing below. With enemy y 5,
					// CollsDiffer 2 and player y 4, InverseLerp(5,3,4) is 0.5, so the height
					// becomes the initial height plus 1. InverseLerp clamps, so the stretch is at
					// most CollsDiffer.
					BoxerBox.size = new Vector3(BoxerBox.size.x, IniBoxer+CollsDiffer*(Mathf.InverseLerp(this.transform.position.y, this.transform.position.y-CollsDiffer, Player.transform.position.y)), BoxerBox.size.z);
					CapsCap.height = IniCaps+CollsDiffer*(Mathf.InverseLerp(this.transform.position.y, this.transform.position.y-CollsDiffer, Player.transform.position.y));
				}
			}
			else if(CapsCap.height != IniCaps){
				// Outside Waiting, heights return to their cached starting values; the check skips
				// the write when they already match.
				BoxerBox.size = new Vector3(BoxerBox.size.x, IniBoxer, BoxerBox.size.z);
				CapsCap.height = IniCaps;
			}
		}
	}
	
	/// <summary>
	/// After AttackTime of waiting, aims the return at the current RestPos and records the start of
	/// the return in TargetVector2, which the Returning branch uses for its curve.
	/// </summary>
	IEnumerator WaitToFlyOffRutine()	{
		yield return new WaitForSeconds(AttackTime); 
		rigidbody.constraints = RigidbodyConstraints.FreezeAll^RigidbodyConstraints.FreezePositionY^RigidbodyConstraints.FreezePositionX;
		switch(RestPos){
		case TacklingPos.AtInitial:
			TargetVector = InitialPos;
			break;
		case TacklingPos.AtSecondary:
			TargetVector = SecondaryPos;
			break;
		}
		TargetVector2 = this.transform.position;
		DeactivateComp(CapsCap);
		DeactivateComp(BoxerBox);
		DeactivateComp(EsperSpher);
		// Releases the player from whatever state it entered when it touched this enemy, but only
		// if this enemy is the one it touched.
		if(Player.GetComponent<Explore_Movement>().TouchedEnemy==gameObject){
			Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
		}
		CurrTackle = TacklingStates.Returning;
	}
	
	/// <summary>
	/// ActivateComp and DeactivateComp write enabled only when it differs from the wanted value.
	/// </summary>
	void ActivateComp(Collider Comper)	{
		if(Comper.enabled==false){
			Comper.enabled=true;
		}
	}
	
	void DeactivateComp(Collider Comper)	{
		if(Comper.enabled==true){
			Comper.enabled=false;
		}
	}
	
	/// <summary>
	/// After ChargeTime, fixes the charge on the player's position at that moment, keeping the
	/// enemy's own z, and stores a unit direction in TargetVector2.
	/// </summary>
	IEnumerator WaitToTackleRutine()	{
		yield return new WaitForSeconds(ChargeTime); 
		
		TargetVector = new Vector3(Player.transform.position.x, Player.transform.position.y, this.transform.position.z);
		LaunchPos = this.transform.position;
		
		TargetVector2 = TargetVector-LaunchPos;
		TargetVector2 = TargetVector2.normalized;
		
		// Sets the sign of TackleOffset to match the charge direction, so the overshoot lands past
		// the player. An offset of 0.5 with the player on the left becomes -0.5.
		if(Player.transform.position.x>=LaunchPos.x){
			if(TackleOffset<0)	{
				TackleOffset=TackleOffset*-1;
			}
		}
		else if(Player.transform.position.x<LaunchPos.x){
			if(TackleOffset>0)	{
				TackleOffset=TackleOffset*-1;
			}
		}
		
		CurrTackle = TacklingStates.Tackling;
	}
	
	/// <summary>
	/// Outside combat a Hidden enemy just holds its hidden clip. Any other state plays its
	/// going-down clip, cancels pending timers, and falls back to Hidden when the clip ends.
	/// </summary>
	void NonCombatHideAndSeekEnemy()	{
		if(CurrHideState==HideStates.Hidden){
			if(EnemyAnimator.IsPlaying(HideAndSeekAnims[0])==false){
				EnemyAnimator.Play(HideAndSeekAnims[0]);
			}
		}
		else{
			if(CurrHideState==HideStates.DecoyHide||CurrHideState==HideStates.DecoySet||CurrHideState==HideStates.RisingDecoy){
				if(EnemyAnimator.IsPlaying(HideAndSeekAnims[4])==false){
					EnemyAnimator.Play(HideAndSeekAnims[4]);
					Trackington.PlayOneShotOnSpecific(this.audio, ExtraSound);
				}
			}
			if(CurrHideState==HideStates.Rising||CurrHideState==HideStates.Outside||CurrHideState==HideStates.Outside){
				if(EnemyAnimator.IsPlaying(HideAndSeekAnims[3])==false){
					EnemyAnimator.Play(HideAndSeekAnims[3]);
					Trackington.PlayOneShotOnSpecific(this.audio, ExtraSound);
				}
			}
			// Stops this component's pending coroutines, so a timer from the old state can't
			// overwrite the forced return to Hidden.
			this.StopAllCoroutines();
			EnemyAnimator.AnimationCompleted = this.EnemyHidingDelegate;
		}
	}
	
	void HideAndSeekEnemy()	{
		switch(CurrHideState){
		case HideStates.Hidden:
			// HideTrans makes sure each timed state starts its coroutine once; the coroutine
			// clears it when it moves the state on.
			if(HideTrans==false){
				HideTrans=true;
				EnemyAnimator.Play(HideAndSeekAnims[0]);
				StartCoroutine(this.SelectUnhideObject());
			}
			break;
		case HideStates.Rising:
			EnemyAnimator.AnimationCompleted = this.EnemyRisingDelegate;
			break;
		case HideStates.RisingDecoy:
			EnemyAnimator.AnimationCompleted = this.DecoyRisingDelegate;
			break;
		case HideStates.Outside:
			if(HideTrans==false){
				HideTrans=true;
				StartCoroutine(this.HideObject());
			}
			// AttackLimiter lets one attack press cost the player AttackPower only once; it resets
			// when the player stops attacking.
			if(Player.GetComponent<Explore_Movement>().IsAttacking==true&&AttackLimiter<1){
				AttackLimiter=1;
				if(PlayerLeft==true){
					EnemyAnimator.Play(Anims[3].Text);
				}
				if(PlayerRight==true){
					EnemyAnimator.Play(Anims[2].Text);
				}
				if(AttackSound!=null){
					Trackington.PlayOneShotOnSpecific(this.audio, AttackSound);
				}
				Player.GetComponent<PlayerHeatlhScript>().CurrentHealth=Player.GetComponent<PlayerHeatlhScript>().CurrentHealth-AttackPower;
				EnemyAnimator.AnimationCompleted = this.AttackCompleteDelegate;
			}
			if(Player.GetComponent<Explore_Movement>().IsAttacking==false){
				AttackLimiter=0;
			}
			break;
		case HideStates.Hiding:
			EnemyAnimator.AnimationCompleted = this.EnemyHidingDelegate;
			break;
		case HideStates.DecoySet:
			if(HideTrans==false){
				HideTrans=true;
				StartCoroutine(this.HideDecoy());
			}
			// Hitting a set decoy with the hammer sets it off.
			if(Player.GetComponent<Explore_Movement>().IsAttacking==true&&Player.GetComponent<Explore_Movement>().Attack_HUD_Select==Explore_Movement.Attack_HUD_Objects.Hammer){
				DecoyExplosionDoer();
			}
			break;
		case HideStates.DecoyHide:
			EnemyAnimator.AnimationCompleted = this.DecoyHidingDelegate;
			break;
		case HideStates.DecoyUse:
			CheckForExplosionDone();
			break;
		}
		// Only Outside and DecoySet count as grounded; every other hide state reports the enemy as
		// hiding.
		if(CurrHideState==HideStates.Outside||CurrHideState==HideStates.DecoySet){
			if(CurrEnemyState!=EnemyStates.Grounded){
				CurrEnemyState=EnemyStates.Grounded;
			}
		}
		else{
			if(CurrEnemyState!=EnemyStates.Hiding){
				CurrEnemyState=EnemyStates.Hiding;
			}
		}
	}
	
	/// <summary>
	/// tk2d calls these when the assigned clip finishes. Each assignment replaces the previous
	/// callback, so only the latest state's delegate fires.
	/// </summary>
	void EnemyRisingDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)	{
		EnemyAnimator.Play(Anims[1].Text);
		CurrHideState=HideStates.Outside;
	}
	void EnemyHidingDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)	{
		CurrHideState=HideStates.Hidden;
	}
	void DecoyRisingDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)	{
		EnemyAnimator.Play(HideAndSeekAnims[5]);
		CurrHideState=HideStates.DecoySet;
	}
	void DecoyHidingDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)	{
		CurrHideState=HideStates.Hidden;
	}
	void DecoyBoomDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)	{
		HideTrans=false;
		CurrHideState=HideStates.Hidden;
	}
	/// <summary>
	/// Once the explosion object has been deactivated, the cycle restarts from Hidden with
	/// HideTrans cleared.
	/// </summary>
	void CheckForExplosionDone()	{
		if(DecoyExplosion.activeInHierarchy==false)	{
			HideTrans=false;
			CurrHideState=HideStates.Hidden;
		}
	}
	/// <summary>
	/// Stopping coroutines here cancels any pending HideDecoy, so it can't move the state away from
	/// DecoyUse.
	/// </summary>
	void DecoyExplosionDoer()	{
		if(DecoyExplosion.activeInHierarchy==false){
			DecoyExplosion.SetActive(true);
			Trackington.PlayOneShotOnSpecific(this.audio, ChargeSound);
		}
		this.StopAllCoroutines();
		EnemyAnimator.Play(HideAndSeekAnims[0]);
		CurrHideState=HideStates.DecoyUse;
	}
	/// <summary>
	/// After ChargeTime spent outside, the enemy plays its sinking clip and enters Hiding, where
	/// the completion delegate returns it to Hidden.
	/// </summary>
	IEnumerator HideObject()	{
		yield return new WaitForSeconds(ChargeTime);
		EnemyAnimator.Play(HideAndSeekAnims[3]);
		Trackington.PlayOneShotOnSpecific(this.audio, ExtraSound);
		HideTrans=false;
		CurrHideState=HideStates.Hiding;
	}
	/// <summary>
	/// Does the same for the decoy, leading to DecoyHide.
	/// </summary>
	IEnumerator HideDecoy()	{
		yield return new WaitForSeconds(ChargeTime);
		EnemyAnimator.Play(HideAndSeekAnims[4]);
		Trackington.PlayOneShotOnSpecific(this.audio, ExtraSound);
		HideTrans=false;
		CurrHideState=HideStates.DecoyHide;
	}
	IEnumerator SelectUnhideObject()	{
		yield return new WaitForSeconds(ChargeTime/2);
		// Random.Range with ints excludes 150. That gives 101 of 150 rolls (about 67%) for a real
		// rise, and the other 49 for a decoy.
		var Choker=Random.Range(0,150);
		if(Choker<=100){
			EnemyAnimator.Play(HideAndSeekAnims[1]);
			Trackington.PlayOneShotOnSpecific(this.audio, ExtraSound);
			HideTrans=false;
			CurrHideState=HideStates.Rising;
		}
		else{
			EnemyAnimator.Play(HideAndSeekAnims[2]);
			Trackington.PlayOneShotOnSpecific(this.audio, ExtraSound);
			HideTrans=false;
			CurrHideState=HideStates.RisingDecoy;
		}
	}
}
