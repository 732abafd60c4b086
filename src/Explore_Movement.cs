using UnityEngine;


public partial class Explore_Movement : MonoBehaviour
{
	/// <summary>
	/// This is for the Gran Greg Pieces. 
	/// Each thing has a distinct animation for the damage, so i defined one local method so i would be able to work with it more smootlhy.
	/// </summary>
	/// <param name="Objt">Objt.</param>

	void GregPieceDamageAnim(GameObject Objt)
	{
		// This is the instanced method for the GranGreg arm.
		if(Objt.GetComponent<GranGregArm>()!= null)
		{
			Objt.GetComponent<GranGregArm>().MakeDamageM();
		}
		// This is the instanced method for the GranGreg leg.
		else if(Objt.GetComponent<GranGregLeg>()!= null)
		{
			Objt.GetComponent<GranGregLeg>().MakeDamageM();
		}
		// This is the instanced method for the GranGreg chest.
		else if(Objt.GetComponent<GranGregTorso>()!= null)
		{
			Objt.GetComponent<GranGregTorso>().MakeDamageM();
		}
		// This is the instanced method for the GranGreg lance.
		else if(Objt.GetComponent<GranGregLance>()!= null)
		{
			Objt.GetComponent<GranGregLance>().MakeDamageM();
		}
		// This is the instanced method for the GranGreg's head.
		else if(Objt.GetComponent<GranGregHead>()!= null)
		{
			Objt.GetComponent<GranGregHead>().MakeDamageM();
		}

	}
	
	
	/// <summary>
	/// What this does is the slignstone damaging routine. Has some effects and particles.
	/// </summary>
	
	public void NewSlingStoneDamagerM(GameObject EnemObjt, Vector3 Pointer)
	{
		// The object must carry an EnemyHealthPointsScript. Otherwise GetComponent gives null and
		// the HP line throws.
		EnemyHealthPointsScript EnemySlingHit = EnemObjt.GetComponent<EnemyHealthPointsScript>();
		
		//If the player is using the beat box.	
		if(UseBeat)
		{
			// Then, applies the player power to effect the damage.
			if(!(BeatBox.Beated)&& NotesCounter < 10)
			{
				// Plain damage needs both no beat and fewer than 10 notes. From the tenth note on,
				// the boosted branch runs even when the beat was missed.
				EnemySlingHit.HP-= (PlayerPower);
				EnemySlingHit.MakeThemHurtM();
				AttackEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
				Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
				NoteSoundsResetter();
			}
			else
			{
				//This applies, if the player hits the beat, the damage is multiplied by the round added multiplier.
				EnemySlingHit.HP-= AttackRounderM(PlayerPower);
				// The boosted branch never calls NoteSoundsResetter, so the note state carries
				// into the next hit. Every plain branch resets it.
				EnemySlingHit.MakeThemHurtM();
				NotesEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
				Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
			}
		}
		//If the player is not using the beat box.	
		else
		{
			EnemySlingHit.HP-= (PlayerPower);
			EnemySlingHit.MakeThemHurtM();
			AttackEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
			Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
			NoteSoundsResetter();
		}
	}
	
	/// <summary>
	/// This one does the job of the slingstone damage applicator.
	/// </summary>
	
	public void NewSlingStoneShieldDamagerM(GameObject EnemObjt, Vector3 Pointer)
	{
		// Shields get no hurt reaction, only the attack effect plus sparks with sound index 6.
		ShieldScript ShieldSlingHit = EnemObjt.GetComponent<ShieldScript>();
		
		//If the player is using the beat box.	
		if(UseBeat)
		{
			// Then, applies the player power to effect the damage.
			if(!(BeatBox.Beated)&& NotesCounter < 10)
			{
				ShieldSlingHit.Hp-= (PlayerPower);
				AttackEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
				Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
				NoteSoundsResetter();
				SparksHitsMethod(EnemObjt, CharacterSounds[6].Clip);
			}
			else
			{
				//This applies, if the player hits the beat, the damage is multiplied by the round added multiplier.
				ShieldSlingHit.Hp-= AttackRounderM(PlayerPower);
				NotesEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
				Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
				SparksHitsMethod(EnemObjt, CharacterSounds[6].Clip);
			}
		}
		//If the player is not using the beat box.	
		else
		{
			ShieldSlingHit.Hp-= (PlayerPower);
			AttackEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
			Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
			NoteSoundsResetter();
			SparksHitsMethod(EnemObjt, CharacterSounds[6].Clip);
		}
	}

	/// <summary>
	/// Applies the damage of the selected weapon to an enemy, depending on its state.
	/// </summary>

	void EnemyHittingMethod(EnemyHealthPointsScript Enemy, AudioClip HitSound)
	{
		// Effects are placed from the hit field, not from Enemy, so hit must already hold the
		// raycast that found this enemy.
		switch(Attack_HUD_Select)
		{
		case Explore_Movement.Attack_HUD_Objects.Sword:
		{
			switch(Enemy.CurrEnemyState)
			{
			case EnemyHealthPointsScript.EnemyStates.Grounded:
				// Do something to deal the player's sword attack damage to it. If it's a Zompo.
				if(Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos)
				{
					// Check if the Zompo is hiding. If they're outside, then they can take damage!
					if(Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside && Enemy.gameObject.name!= "Zompo")
					{
						// Check if the beat is there.
						if(UseBeat)
						{
							if(!BeatBox.Beated && NotesCounter < 10)
							{
								// Int Random.Range excludes its max, so with PlayerPower 5 this
								// rolls 4, 5 or 6.
								int SwordDamage;
								//When the player is using the beat box.
								SwordDamage = UnityEngine.Random.Range(PlayerPower - 1,PlayerPower+2);

								Enemy.HP -= SwordDamage;
								Enemy.MakeThemHurtM();

								AuSource1.PlayOneShot(HitSound);

								AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

								NoteSoundsResetter();


							} else 
							{
								// The max is exclusive here as well, so the roll runs from
								// AttackRounderM(PlayerPower + 1) up to one below
								// AttackRounderM(PlayerPower + 2).
								int SwordDamage;
								//When there is a beated.
								SwordDamage = UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1),AttackRounderM(PlayerPower + 2));
								
								Enemy.HP -= SwordDamage;
								Enemy.MakeThemHurtM();
								
								AuSource1.PlayOneShot(HitSound);
								
								NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							}
						} else // player is not using the beat box.
						{
							int SwordDamage;
						SwordDamage = UnityEngine.Random.Range(PlayerPower - 1,PlayerPower+2);
							
							Enemy.HP -= SwordDamage;
							Enemy.MakeThemHurtM();
							
							AuSource1.PlayOneShot(HitSound);
							
							AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							
							NoteSoundsResetter();
						}

					} else if(Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside && Enemy.gameObject.name == "Zompo")
					{
						// A Zompo-type enemy named exactly "Zompo" shrugs off the sword even when
						// outside. The hammer case below does damage it.
						this.MissShowingM();
						NoteSoundsResetter();
					}
					else
					{
						// A Zompo that is not outside always whiffs.
						this.MissShowingM();
						NoteSoundsResetter();
					}
				} else
				{
					// Non-Zompo grounded enemies take the same sword roll with no hide check.
					if(UseBeat)
					{
						if(!BeatBox.Beated && NotesCounter < 10)
						{
							int SwordDamage;
							//When the player is using the beat box.
							SwordDamage = UnityEngine.Random.Range(PlayerPower - 1,PlayerPower+2);

							Enemy.HP -= SwordDamage;
							Enemy.MakeThemHurtM();

							AuSource1.PlayOneShot(HitSound);

							AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

							NoteSoundsResetter();
						}
						else
						{
							int SwordDamage;
							//When there is a beated.
							SwordDamage = UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1),AttackRounderM(PlayerPower + 2));

							Enemy.HP -= SwordDamage;
							Enemy.MakeThemHurtM();
							
							AuSource1.PlayOneShot(HitSound);

							NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						}
					} else // player is not using the beat box.
					{
						int SwordDamage;
						SwordDamage = UnityEngine.Random.Range(PlayerPower - 1,PlayerPower+2);

						Enemy.HP -= SwordDamage;
						Enemy.MakeThemHurtM();

						AuSource1.PlayOneShot(HitSound);

						AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

						NoteSoundsResetter();
					}
				}
				break;

			// The sword only lands on grounded enemies. Airborne and hiding ones whiff.
			case EnemyHealthPointsScript.EnemyStates.Airborne:

					//Whiff	
					MissShowingM();
					NoteSoundsResetter();

				break;

			case EnemyHealthPointsScript.EnemyStates.Hiding:

					//Whiff
					MissShowingM();
					NoteSoundsResetter();

				break;
			}

		}break;
		
		
		// Hammer damage is flat PlayerPower with no roll. Both the named and unnamed Zompo take it
		// while outside.
		case Explore_Movement.Attack_HUD_Objects.Hammer:
		{
			switch(Enemy.CurrEnemyState)
			{
				case EnemyHealthPointsScript.EnemyStates.Grounded:
				// Do something to deal the player's hammer attack damage to it. If it's a Zompo.
				if(Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos)
				{
					// Check if the Zompo is hiding. If they're outside, then they can take damage!
					if(Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside && Enemy.gameObject.name!= "Zompo")
					{
						// Check if the beat is there.
						if(UseBeat)
						{
							if(!BeatBox.Beated && NotesCounter < 10)
							{
								//When the player is using the beat box.
								Enemy.HP -= PlayerPower;
								Enemy.MakeThemHurtM();
								
								AuSource1.PlayOneShot(HitSound);
								
								AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
								
								NoteSoundsResetter();
							} else 
							{
								//When there is a beated.
								Enemy.HP -= AttackRounderM(PlayerPower);
								Enemy.MakeThemHurtM();
								
								AuSource1.PlayOneShot(HitSound);
								
								NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							}
						} else // player is not using the beat box.
						{
							Enemy.HP -= PlayerPower;
							Enemy.MakeThemHurtM();
							
							AuSource1.PlayOneShot(HitSound);
							
							AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							
							NoteSoundsResetter();
						}

					}
					else if(Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside && Enemy.gameObject.name == "Zompo")
					{
						if(UseBeat)
						{
							if(!BeatBox.Beated && NotesCounter < 10)
							{
								//When the player is using the beat box.
								Enemy.HP -= PlayerPower;
								Enemy.MakeThemHurtM();
								
								AuSource1.PlayOneShot(HitSound);
								
								AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

								NoteSoundsResetter();
							}
							else
							{
								Enemy.HP -= AttackRounderM(PlayerPower);
								Enemy.MakeThemHurtM();

								
								AuSource1.PlayOneShot(HitSound);
								
								NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							}
						} else
						{
							Enemy.HP -= PlayerPower;
							Enemy.MakeThemHurtM();
							
							AuSource1.PlayOneShot(HitSound);
							
							AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

							NoteSoundsResetter();
						}
					}
					else
					{
						//Whiff
						MissShowingM();
						NoteSoundsResetter();
					}
				} else
				{
					if(UseBeat)
					{
						if(!BeatBox.Beated && NotesCounter < 10)
						{
							//When the player is using the beat box.
							Enemy.HP -= PlayerPower;
							Enemy.MakeThemHurtM();
							
							AuSource1.PlayOneShot(HitSound);
							
							AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

							NoteSoundsResetter();
						}
						else
						{
							//When there is a beated.
							Enemy.HP -= AttackRounderM(PlayerPower);
							Enemy.MakeThemHurtM();
							
							AuSource1.PlayOneShot(HitSound);
							
							NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						}
					} else // player is not using the beat box.
					{
						Enemy.HP -= PlayerPower;
						AuSource1.PlayOneShot(HitSound);
						
						AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						
						NoteSoundsResetter();
					}
				}
				break;
				
				case EnemyHealthPointsScript.EnemyStates.Airborne:
				
				//Whiff	
				MissShowingM();
				NoteSoundsResetter();
				
				break;
				
				case EnemyHealthPointsScript.EnemyStates.Hiding:
				
				//Whiff
				MissShowingM();
				NoteSoundsResetter();
				
				break;
			}
		}break;
			
		// The slingshot only lands on airborne enemies. Grounded and hiding ones whiff.
		case Explore_Movement.Attack_HUD_Objects.Slingshot:
		{	
			switch(Enemy.CurrEnemyState)
			{
			case EnemyHealthPointsScript.EnemyStates.Grounded:
				//Whiff
				MissShowingM();
				NoteSoundsResetter();
				break;
			case EnemyHealthPointsScript.EnemyStates.Airborne:
				//Hit.
				if(UseBeat)
				{
					if(!BeatBox.Beated && NotesCounter < 10)
					{
						//When the player is using the beat box.
						Enemy.HP -= PlayerPower;
						AuSource1.PlayOneShot(HitSound);
						
						AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						
						NoteSoundsResetter();
					}
					else
					{
						//When there is a beated.
						Enemy.HP -= AttackRounderM(PlayerPower);
						AuSource1.PlayOneShot(HitSound);
						
						NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
					}
				} else // player is not using the beat box.
				{
					Enemy.HP -= PlayerPower;
					AuSource1.PlayOneShot(HitSound);
					
					AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
					
					NoteSoundsResetter();
				}
				break;
			case EnemyHealthPointsScript.EnemyStates.Hiding:
					//Whiff
					MissShowingM();
					NoteSoundsResetter();

				break;
			}
		}break;
		}
		
		// Stamina is spent on every call, whiffs included, and also when the selected weapon has
		// no case here.
		StaminaConsumeOnTypeM();
	}
	
	
	/// <summary>
	/// What this does is the slignstone damaging routine. Has some effects and particles.
	/// </summary>
	
	public void SlingStoneDamagerM(GameObject EnemObjt, Vector3 Pointer)
	{
		EnemyHealthPointsScript EnemySlingHit = EnemObjt.GetComponent<EnemyHealthPointsScript>();
		
		//If the player is using the beat box.	
		if(UseBeat)
		{
			// Then, applies the player power to effect the damage.
			if(!(BeatBox.Beated)&& NotesCounter < 10)
			{
				EnemySlingHit.HP-= (PlayerPower);
				EnemySlingHit.MakeThemHurtM();
				AttackEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
				Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
				NoteSoundsResetter();
			}
			else
			{
				//This applies, if the player hits the beat, the damage is multiplied by the round added multiplier.
				EnemySlingHit.HP-= AttackRounderM(PlayerPower);
				EnemySlingHit.MakeThemHurtM();
				NotesEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
				Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
			}
		}
		//If the player is not using the beat box.	
		else
		{
			EnemySlingHit.HP-= (PlayerPower);
			EnemySlingHit.MakeThemHurtM();
			AttackEffectsMethod(EnemObjt, Pointer, Attack_HUD_Select, true);
			NoteSoundsResetter();
		}
	}
	
	
	/// <summary>
	/// Boss Stone Damage method.
	/// </summary>
	
	public void BossStoneDamagerM(GameObject EnemObjt, Vector3 Pointer)
	{
		BossHealthPointsScript EnemySlingHit = EnemObjt.GetComponent<BossHealthPointsScript>();
		
		// Boss stone hits use the same sound index 14 as the other sling stone hits, so reordering
		// CharacterSounds changes them all.
		NewBossHittingMethod(EnemySlingHit, CharacterSounds[14].Clip, PlayerPower);
	}
	
	// Another slingstone method.
	public void SlingStoneDamagerM(GameObject EnemObjt)
	{
		// Effects use the hit field's point instead of a passed point, so hit must hold the
		// stone's contact before the call.
		EnemyHealthPointsScript EnemySlingHit = EnemObjt.GetComponent<EnemyHealthPointsScript>();
		
		if(UseBeat)
		{
			if(!BeatBox.Beated && NotesCounter < 10)
			{
				EnemySlingHit.HP -= PlayerPower;
				AttackEffectsMethod(EnemObjt, hit.point, Attack_HUD_Select, true);
				Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
				NoteSoundsResetter();
			}
			else
			{
				EnemySlingHit.HP -= AttackRounderM(PlayerPower);
				NotesEffectsMethod(EnemObjt, hit.point, Attack_HUD_Select, true);
				Trackingtong.PlayOneShotOnSecondary(CharacterSounds[14].Clip);
			}
		}
		//If the player is not using the beat box.	
		else
		{
			EnemySlingHit.HP-= (PlayerPower);
			// This branch places the effect on hit.collider.gameObject rather than EnemObjt.
			AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
			NoteSoundsResetter();
		}
	}
	
	
	/// <summary>
	/// Damagert is the projectile's own damage, boosted through AttackRounderM the same way as
	/// PlayerPower.
	/// </summary>
	public void DeflectedProjectileDamagerM(GameObject EnemObjt, int Damagert, Vector3 ObjtPoint)
	{
		EnemyHealthPointsScript EnemySlingHit = EnemObjt.GetComponent<EnemyHealthPointsScript>();
		
		if(UseBeat)
		{
			if(!BeatBox.Beated && NotesCounter < 10)
			{
				EnemySlingHit.HP-= (Damagert);
				EnemySlingHit.MakeThemHurtM();
				AttackEffectsMethod(EnemObjt, ObjtPoint, Attack_HUD_Select, true);
				NoteSoundsResetter();
			}
			else
			{
				EnemySlingHit.HP-= AttackRounderM(Damagert);
				EnemySlingHit.MakeThemHurtM();
				NotesEffectsMethod(EnemObjt, ObjtPoint, Attack_HUD_Select, true);
			}
		}
		//If the player is not using the beat box.	
		else
		{
			// Without the beat box, a deflected projectile only counts against enemies that are
			// InCombat. With it, the damage always lands.
			if(EnemySlingHit.InCombat)
			{
				EnemySlingHit.MakeThemHurtM();
				EnemySlingHit.HP-= (Damagert);
				AttackEffectsMethod(EnemObjt, ObjtPoint, Attack_HUD_Select, true);
				NoteSoundsResetter();
			}
		}
	}
	
	public void DeflectedItzyProjectileDamagerM(GameObject EnemObjt, int Damagert, ItzySpitFabScr.Typers Type, Vector3 ObjtPoint)
	{
		EnemyHealthPointsScript EnemySlingHit = EnemObjt.GetComponent<EnemyHealthPointsScript>();
		
		if(UseBeat)
		{
			if(!BeatBox.Beated && NotesCounter < 10)
			{
				EnemySlingHit.HP-= (Damagert);
				
				// Only ItzySpider reacts to the spit type. Poison plays the hurt reaction and Web
				// sticks it. Other enemies just lose HP.
				if(EnemySlingHit.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
				{
					switch(Type)
					{
					case ItzySpitFabScr.Typers.Poison:
						EnemySlingHit.MakeThemHurtM();
						break;
						
					case ItzySpitFabScr.Typers.Web:
						EnemySlingHit.MakeItzyStuckM();
						break;

					}
				}

				AttackEffectsMethod(EnemObjt, ObjtPoint, Attack_HUD_Select, true);
				NoteSoundsResetter();
			}
			else
			{
				EnemySlingHit.HP-= AttackRounderM(Damagert);
				
				if(EnemySlingHit.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
				{
					switch(Type)
					{
					case ItzySpitFabScr.Typers.Poison:
						EnemySlingHit.MakeThemHurtM();
						break;
						
					case ItzySpitFabScr.Typers.Web:
						EnemySlingHit.MakeItzyStuckM();
						break;
						
					}
				}

				NotesEffectsMethod(EnemObjt, ObjtPoint, Attack_HUD_Select, true);
			}
		}
		//If the player is not using the beat box.	
		else
		{
			if(EnemySlingHit.InCombat)
			{
				// In this branch the reaction runs before HP is reduced, unlike the beat branches.
				if(EnemySlingHit.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
				{
					switch(Type)
					{
					case ItzySpitFabScr.Typers.Poison:
						EnemySlingHit.MakeThemHurtM();
						break;
						
					case ItzySpitFabScr.Typers.Web:
						EnemySlingHit.MakeItzyStuckM();
						break;
						
					}
				}

				EnemySlingHit.HP-= (Damagert);
				AttackEffectsMethod(EnemObjt, ObjtPoint, Attack_HUD_Select, true);
				NoteSoundsResetter();
			}
		}
	}

	void SlingStoneAttackM(GameObject Enemy, int Damage)
	{
		// The slingstone's object by itself
		SlingStoneScr StoneObj = SlingStones.GetComponent<SlingStoneScr>();
		
		//The first thing it checks, where's the enemy at, check the triggers of the attack tracker.
		if(EnemyRight == true)
		{
			Vector3 SlingFallSeries = new Vector3(transform.position.x + Values[7].ParamValue, transform.position.y + Values[8].ParamValue, (transform.position.z + 0.0001f));
			
		} else if(EnemyLeft == true)
		{
			Vector3 SlingFallSeries = new Vector3(transform.position.x - Values[7].ParamValue, transform.position.y + Values[8].ParamValue, (transform.position.z + 0.0001f)); 

		} 
	}


	/// <summary>
	/// Only hammer, slingshot and sword are handled. Any other selection leaves the shield
	/// untouched.
	/// </summary>
	public void ShieldHittingMethod(GameObject Shield, AudioClip HitSound, int BaseAttack)
	{
		ShieldScript ShieldTest = Shield.GetComponent<ShieldScript>();

		//Player hitting something.
		switch(Attack_HUD_Select)
		{
			case Explore_Movement.Attack_HUD_Objects.Hammer:

				// Check if the beat is there.
				if(UseBeat)
				{
					if(!BeatBox.Beated && NotesCounter < 10)
					{
						//When the player is using the beat box.
						ShieldTest.Hp -= BaseAttack;
						
						AuSource1.PlayOneShot(HitSound);
						
						SparksHitsMethod(Shield);
						
						NoteSoundsResetter();
					} else 
					{
						//When there is a beated.
						ShieldTest.Hp -= AttackRounderM(BaseAttack);
						
						AuSource1.PlayOneShot(HitSound);
						
						SparksHitsMethod(Shield);
					}
				} else // Player is not using the beat box.
				{
					ShieldTest.Hp -= BaseAttack;
					
					AuSource1.PlayOneShot(HitSound);
					
					SparksHitsMethod(Shield);
					
					NoteSoundsResetter();
				}
			break;

			case Explore_Movement.Attack_HUD_Objects.Slingshot:
				
				// Check if the beat is there.
				if(UseBeat)
				{
					if(!BeatBox.Beated && NotesCounter < 10)
					{
						//When the player is using the beat box.
						ShieldTest.Hp -= BaseAttack;
						
						AuSource1.PlayOneShot(HitSound);
						
						SparksHitsMethod(Shield);
						
						NoteSoundsResetter();
					} else 
					{
						//When there is a beated.
						ShieldTest.Hp -= AttackRounderM(BaseAttack);
						
						AuSource1.PlayOneShot(HitSound);
						
						SparksHitsMethod(Shield);
					}
				} else // Player is not using the beat box.
				{
					ShieldTest.Hp -= BaseAttack;
					
					AuSource1.PlayOneShot(HitSound);
					
					SparksHitsMethod(Shield);
					
					NoteSoundsResetter();
				}

			break;

			// The sword alone rolls its on-beat shield damage. Off-beat it uses BaseAttack flat,
			// unlike the sword's roll against enemies.
			case Explore_Movement.Attack_HUD_Objects.Sword:
				
				// Check if the beat is there.
				if(UseBeat)
				{
					if(!BeatBox.Beated && NotesCounter < 10)
					{
						//When the player is using the beat box.
						ShieldTest.Hp -= BaseAttack;

						AuSource1.PlayOneShot(HitSound);
						
						SparksHitsMethod(Shield);
						
						NoteSoundsResetter();
					} else 
					{
						//When there is a beated.
						ShieldTest.Hp -= UnityEngine.Random.Range(AttackRounderM(BaseAttack + 1),AttackRounderM(BaseAttack + 2));
						
						AuSource1.PlayOneShot(HitSound);
						
						SparksHitsMethod(Shield);
					}
				} else // Player is not using the beat box.
				{
					ShieldTest.Hp -= BaseAttack;
					
					AuSource1.PlayOneShot(HitSound);
					
					SparksHitsMethod(Shield);
					
					NoteSoundsResetter();
				}

			break;
		}
	}
}
