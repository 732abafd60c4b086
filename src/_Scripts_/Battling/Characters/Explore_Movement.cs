/*
 * Resolves the player's melee attacks in combat: it raycasts toward the enemy's side, sorts what
 * was struck, applies boss damage by boss type and weapon, charges stamina, and plays spark and
 * shake effects. MainFightCommandMethod and StartAttackRayDetectionM each cast a ray into the
 * shared hit field and sort the collider by tag and component. The first passes that result to
 * MakeAttackOnFrameM; the second falls back to CheckEnemyStateForMissFought when nothing usable
 * was found. BossHittingMethod reads the same hit field to place its effects, so it depends on a
 * raycast having filled it. Every boss case ends in StaminaConsumeOnTypeM. MissFoughtMethod sets
 * Over_State back to Exploring.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public partial class Explore_Movement : MonoBehaviour
{
	//Boss Hitting Method - short clip for each type of attack-ish
	void BossHittingMethod(BossHealthPointsScript Boss, AudioClip HitSound)
	{
		// Most boss cases share one pattern. A slingshot only shows a miss and resets note sounds.
		// Otherwise the beat test below chooses between plain PlayerPower damage and
		// AttackRounderM-based damage. Each case ends with StaminaConsumeOnTypeM, so the stamina
		// check also runs after a slingshot miss or a blocked hit.
		switch (Boss.Boss)
		{
			case BossHealthPointsScript.TypesOfBosses.MothQueen:
				if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
				{
					MissShowingM();
					NoteSoundsResetter();
				}         
				//This If is for the usage of the Sorter of Beats
				else if (UseBeat)
				{
					// This branch runs when BeatBox.Beated is false and NotesCounter is below 10.
					// A true Beated, or a count of 10 or more, sends the hit to the AttackRounderM
					// branch instead.
					if (!BeatBox.Beated && (NotesCounter < 10))
					{
						if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
						{
							Boss.CurrentHp -= PlayerPower;
						}
						else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
						{
							// The integer Random.Range excludes its upper bound, so the sword
							// deals PlayerPower-1 to PlayerPower+1. With PlayerPower 5 that is 4,
							// 5 or 6, while the hammer always deals exactly 5.
							Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
						}

						AuSource1.PlayOneShot(HitSound);

						// Reads the class-level hit, which each raycast in this class overwrites.
						// The effect lands on whatever collider and point the most recent raycast
						// stored.
						AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						NoteSoundsResetter();
					}
					else
					{
						if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
						{
							Boss.CurrentHp -= AttackRounderM(PlayerPower);
						}
						else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
						{
							// Integer Random.Range excludes the AttackRounderM(PlayerPower + 2)
							// bound. When both rounded bounds are equal, Random.Range returns that
							// single value.
							Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
						}

						AuSource1.PlayOneShot(HitSound);

						// Unlike the other damage paths, no NoteSoundsResetter call follows, so
						// the current note-sound state carries into the next attack.
						NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
					}
				}
				else
				{
					// With UseBeat off, every hit takes the plain PlayerPower path whatever the
					// beat state is.
					if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
					{
						Boss.CurrentHp -= PlayerPower;
					}
					else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
					{
						Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
					}

					AuSource1.PlayOneShot(HitSound);

					AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
					NoteSoundsResetter();
				}

				StaminaConsumeOnTypeM();
				break;
			// GrayKid adds a Defending gate. While it is defending, no damage is dealt and a block
			// sound plus optional sparks play instead.
			case BossHealthPointsScript.TypesOfBosses.GrayKid:
				if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
				{
					MissShowingM();
					NoteSoundsResetter();
				}
				else
					if (!Boss.Defending)
				{
					if (UseBeat)
					{
						if (!BeatBox.Beated && (NotesCounter < 10))
						{
							if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
							{
								Boss.CurrentHp -= PlayerPower;
							}
							else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
							{
								Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
							}

							AuSource1.PlayOneShot(HitSound);

							AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							NoteSoundsResetter();
						}
						else
						{
							if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
							{
								Boss.CurrentHp -= AttackRounderM(PlayerPower);
							}
							else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
							{
								Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
							}

							AuSource1.PlayOneShot(HitSound);

							NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						}
					}
					else
					{
						if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
						{
							Boss.CurrentHp -= PlayerPower;
						}
						else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
						{
							Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
						}

						AuSource1.PlayOneShot(HitSound);

						AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						NoteSoundsResetter();
					}
				}
				else if (Boss.Defending)
				{
					// The block sound is chosen by weapon from CharacterSounds: index 6 for the
					// sword, 8 for the hammer. A slingshot never reaches this block because it was
					// caught above.
					if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
					{
						AuSource1.PlayOneShot(CharacterSounds[6].Clip);
					}
					else if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
					{
						AuSource1.PlayOneShot(CharacterSounds[8].Clip);
					}

					// Sparks is checked for null, so a boss with no sparks object still blocks,
					// just without the visual.
					if (Boss.Sparks != null)
					{
						Boss.Sparks.SetActive(true);
					}

					NoteSoundsResetter();
				}

				StaminaConsumeOnTypeM();
				break;
			case BossHealthPointsScript.TypesOfBosses.ZombieKnight:
				if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
				{
					MissShowingM();
					NoteSoundsResetter();
				}
				else if (UseBeat)
				{
					if (!BeatBox.Beated && (NotesCounter < 10))
					{
						if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
						{
							Boss.CurrentHp -= PlayerPower;
						}
						else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
						{
							Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
						}

						AuSource1.PlayOneShot(HitSound);

						// ZombieKnight, GhostKnight and KnightPiece use AttackEffectsMetho2 on
						// their plain-damage paths. Their damage numbers match the other bosses.
						AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						NoteSoundsResetter();
					}
					else
					{
						if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
						{
							Boss.CurrentHp -= AttackRounderM(PlayerPower);
						}
						else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
						{
							Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
						}

						AuSource1.PlayOneShot(HitSound);

						NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
					}
				}
				else
				{
					if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
					{
						Boss.CurrentHp -= PlayerPower;
					}
					else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
					{
						Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
					}

					AuSource1.PlayOneShot(HitSound);

					AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
					NoteSoundsResetter();
				}

				StaminaConsumeOnTypeM();
				break;
			case BossHealthPointsScript.TypesOfBosses.GhostKnight:


				// While a GhostKnight is defending, the whole attack is skipped: no damage, no
				// sound, not even the slingshot miss display. StaminaConsumeOnTypeM still runs
				// after this block.
				if (Boss.Defending)
				{
				}
				else
				{
					if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
					{
						MissShowingM();
						NoteSoundsResetter();
					}
					else if (UseBeat)
					{
						if (!BeatBox.Beated && (NotesCounter < 10))
						{
							if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
							{
								Boss.CurrentHp -= PlayerPower;
							}
							else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
							{
								Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
							}

							AuSource1.PlayOneShot(HitSound);

							AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
							NoteSoundsResetter();
						}
						else
						{
							if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
							{
								Boss.CurrentHp -= AttackRounderM(PlayerPower);
							}
							else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
							{
								Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
							}

							AuSource1.PlayOneShot(HitSound);

							NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						}
					}
					else
					{
						if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
						{
							Boss.CurrentHp -= PlayerPower;
						}
						else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
						{
							Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
						}

						AuSource1.PlayOneShot(HitSound);

						AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						NoteSoundsResetter();
					}
				}

				StaminaConsumeOnTypeM();
				break;
			case BossHealthPointsScript.TypesOfBosses.KnightPiece:
				if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
				{
					MissShowingM();
					NoteSoundsResetter();
				}
				else if (UseBeat)
				{
					if (!BeatBox.Beated && (NotesCounter < 10))
					{
						if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
						{
							Boss.CurrentHp -= PlayerPower;
						}
						else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
						{
							Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
						}

						AuSource1.PlayOneShot(HitSound);

						AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						NoteSoundsResetter();
					}
					else
					{
						if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
						{
							Boss.CurrentHp -= AttackRounderM(PlayerPower);
						}
						else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
						{
							Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
						}

						AuSource1.PlayOneShot(HitSound);

						NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
					}
				}
				else
				{
					if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
					{
						Boss.CurrentHp -= PlayerPower;
					}
					else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
					{
						Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
					}

					AuSource1.PlayOneShot(HitSound);

					AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
					NoteSoundsResetter();
				}

				StaminaConsumeOnTypeM();
				break;
			case BossHealthPointsScript.TypesOfBosses.ElFuegoDragon:
				if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
				{
					MissShowingM();
					NoteSoundsResetter();
				}
				else if (UseBeat)
				{
					if (!BeatBox.Beated && (NotesCounter < 10))
					{
						if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
						{
							Boss.CurrentHp -= PlayerPower;
						}
						else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
						{
							Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
						}

						AuSource1.PlayOneShot(HitSound);

						AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						NoteSoundsResetter();
					}
					else
					{
						if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
						{
							Boss.CurrentHp -= AttackRounderM(PlayerPower);
						}
						else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
						{
							Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
						}

						AuSource1.PlayOneShot(HitSound);

						NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
					}
				}
				else
				{
					if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
					{
						Boss.CurrentHp -= PlayerPower;
					}
					else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
					{
						Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
					}

					AuSource1.PlayOneShot(HitSound);

					AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
					NoteSoundsResetter();
				}

				StaminaConsumeOnTypeM();
				break;
			// TheBoss has no slingshot branch. Under UseBeat a slingshot leaves Demagio at 0, so
			// sound and effects play but no HP is lost.
			case BossHealthPointsScript.TypesOfBosses.TheBoss:
				// Damage is collected in Demagio first so that the Defending check below can scale
				// it before it is subtracted.
				int Demagio = 0;
				if (UseBeat)
				{
					if (!BeatBox.Beated && (NotesCounter < 10))
					{
						if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
						{
							Demagio = PlayerPower;
						}
						else if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
						{
							Demagio = PlayerPower;
						}
						else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
						{
							Demagio = UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
						}

						AuSource1.PlayOneShot(HitSound);

						AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						NoteSoundsResetter();
					}
					else
					{
						if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
						{
							Demagio = AttackRounderM(PlayerPower);
						}
						else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
						{
							Demagio = UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
						}

						AuSource1.PlayOneShot(HitSound);

						NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
					}

					// Integer division gives a defending boss a quarter of the damage, rounded
					// down: 7 becomes 1, and anything under 4 becomes 0.
					if (Boss.Defending)
					{
						Boss.CurrentHp -= (Demagio / 4);
					}
					else
					{
						Boss.CurrentHp -= Demagio;
					}

				}
				else
				{
					// Without UseBeat, damage goes straight to CurrentHp and Boss.Defending is not
					// consulted. A slingshot here matches neither weapon, so only the sound and
					// effects play.
					if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
					{
						Boss.CurrentHp -= PlayerPower;
					}
					else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
					{
						Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
					}

					AuSource1.PlayOneShot(HitSound);

					AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
					NoteSoundsResetter();
				}

				StaminaConsumeOnTypeM();
				break;
			case BossHealthPointsScript.TypesOfBosses.TheEndsMan:
				if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
				{
					MissShowingM();
					NoteSoundsResetter();
				}
				else if (UseBeat)
				{
					if (!BeatBox.Beated && (NotesCounter < 10))
					{
						if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
						{
							Boss.CurrentHp -= PlayerPower;
						}
						else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
						{
							Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
						}

						AuSource1.PlayOneShot(HitSound);

						AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
						NoteSoundsResetter();
					}
					else
					{
						if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
						{
							Boss.CurrentHp -= AttackRounderM(PlayerPower);
						}
						else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
						{
							Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(PlayerPower + 1), AttackRounderM(PlayerPower + 2));
						}

						AuSource1.PlayOneShot(HitSound);

						NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
					}
				}
				else
				{
					if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
					{
						Boss.CurrentHp -= PlayerPower;
					}
					else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
					{
						Boss.CurrentHp -= UnityEngine.Random.Range(PlayerPower - 1, PlayerPower + 2);
					}

					AuSource1.PlayOneShot(HitSound);

					AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
					NoteSoundsResetter();
				}

				StaminaConsumeOnTypeM();
				break;
		}
	}

	//Stamina Consumption per attacking type of move 
	void StaminaConsumeOnTypeM()
	{
		// Every weapon is charged the same AttackStaminaConsume. Only the Values entry handed to
		// OverCheckIfCanAttack differs (22 hammer, 20 sword, 21 slingshot), and nothing is charged
		// once NotesCounter reaches 10.
		switch (Attack_HUD_Select)
		{
			case Attack_HUD_Objects.Hammer:
				// Mathf.RoundToInt rounds halves to the even integer, so a ParamValue of 2.5
				// passes 2 and 3.5 passes 4.
				if (OverCheckIfCanAttack(Mathf.RoundToInt(Values[22].ParamValue)) && NotesCounter < 10)
				{
					CurrStamina -= AttackStaminaConsume;
				}

				break;
			case Attack_HUD_Objects.Sword:
				if (OverCheckIfCanAttack(Mathf.RoundToInt(Values[20].ParamValue)) && NotesCounter < 10)
				{
					CurrStamina -= AttackStaminaConsume;
				}

				break;
			case Attack_HUD_Objects.Slingshot:
				if (OverCheckIfCanAttack(Mathf.RoundToInt(Values[21].ParamValue)) && NotesCounter < 10)
				{
					CurrStamina -= AttackStaminaConsume;
				}

				break;
		}
	}

	/// <summary>
	/// A coroutine that shakes the character sideways. It alternates X between CharacterX -
	/// recoverDiff and CharacterX + recoverDiff eight times, 0.04 s apart (about 0.32 s of scaled
	/// time). Y and Z are re-read at each step, so movement on those axes is kept.
	/// </summary>
	IEnumerator FacePlantingRutine(float CharacterX)
	{
		transform.position = new Vector3(CharacterX - recoverDiff, transform.position.y, transform.position.z);
		yield return new WaitForSeconds(.04f);
		transform.position = new Vector3(CharacterX + recoverDiff, transform.position.y, transform.position.z);
		yield return new WaitForSeconds(.04f);
		transform.position = new Vector3(CharacterX - recoverDiff, transform.position.y, transform.position.z);
		yield return new WaitForSeconds(.04f);
		transform.position = new Vector3(CharacterX + recoverDiff, transform.position.y, transform.position.z);
		yield return new WaitForSeconds(.04f);
		transform.position = new Vector3(CharacterX - recoverDiff, transform.position.y, transform.position.z);
		yield return new WaitForSeconds(.04f);
		transform.position = new Vector3(CharacterX + recoverDiff, transform.position.y, transform.position.z);
		yield return new WaitForSeconds(.04f);
		transform.position = new Vector3(CharacterX - recoverDiff, transform.position.y, transform.position.z);
		yield return new WaitForSeconds(.04f);
		transform.position = new Vector3(CharacterX + recoverDiff, transform.position.y, transform.position.z);
		yield return new WaitForSeconds(.04f);
		// The last step leaves the character at CharacterX + recoverDiff rather than at
		// CharacterX. recovering is cleared only after the full shake, and ButtonPresses rises by
		// one per run.
		recovering = false;

		ButtonPresses++;
	}

	//Actual Spark Effect on Damage Delt
	void SparksHitsMethod(GameObject Target)
	{
		// Puts the effect on the target's side that faces the player. A target to the right is
		// offset back by SparksXoff and the effect turned to 270 degrees; otherwise the offset and
		// turn are mirrored. The effect also sits 0.1 toward negative Z from the target.
		if (Target.transform.position.x > transform.position.x)
		{
			SparksEffect.transform.position = new Vector3(Target.transform.position.x - SparksXoff, Target.transform.position.y, Target.transform.position.z - .1f);
			SparksEffect.transform.rotation = Quaternion.Euler(0, 270, 0);
		}
		else
		{
			SparksEffect.transform.position = new Vector3(Target.transform.position.x + SparksXoff, Target.transform.position.y, Target.transform.position.z - .1f);
			SparksEffect.transform.rotation = Quaternion.Euler(0, 90, 0);
		}


		// Each channel is drawn on its own between the two colors, so the light can take a mix
		// neither endpoint has. Alpha is fixed at 1.
		float Red = UnityEngine.Random.Range(SparksColor1.r, SparksColor2.r);
		float Green = UnityEngine.Random.Range(SparksColor1.g, SparksColor2.g);
		float Blue = UnityEngine.Random.Range(SparksColor1.b, SparksColor2.b);
		SparkEffectLight.color = new Color(Red, Green, Blue, 1);
		SparkEffectLight.intensity = SparksLightIntent;
		SparksParticles.Play();

	}

	//Actual Spark Effect on Damage Delt
	void SparksHitsMethod(GameObject Target, AudioClip SpecialSound)
	{
		// Same placement, light color and particles as the one-argument overload, plus
		// SpecialSound played through Trackingtong's secondary one-shot.
		if (Target.transform.position.x > transform.position.x)
		{
			SparksEffect.transform.position = new Vector3(Target.transform.position.x - SparksXoff, Target.transform.position.y, Target.transform.position.z - .1f);
			SparksEffect.transform.rotation = Quaternion.Euler(0, 270, 0);
		}
		else
		{
			SparksEffect.transform.position = new Vector3(Target.transform.position.x + SparksXoff, Target.transform.position.y, Target.transform.position.z - .1f);
			SparksEffect.transform.rotation = Quaternion.Euler(0, 90, 0);
		}


		float Red = UnityEngine.Random.Range(SparksColor1.r, SparksColor2.r);
		float Green = UnityEngine.Random.Range(SparksColor1.g, SparksColor2.g);
		float Blue = UnityEngine.Random.Range(SparksColor1.b, SparksColor2.b);
		SparkEffectLight.color = new Color(Red, Green, Blue, 1);
		SparkEffectLight.intensity = SparksLightIntent;
		SparksParticles.Play();
		Trackingtong.PlayOneShotOnSecondary(SpecialSound);
	}

	/// <summary>
	/// Undoes a fight start that found no target. If TouchedEnemy is null, only the miss display
	/// and the switch to Exploring happen.
	/// </summary>
	void MissFoughtMethod()
	{

		if (TouchedEnemy != null)
		{
			// The two checks are separate: an enemy without EnemyHealthPointsScript still gets its
			// BoxCollider re-enabled below.
			if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
			{
				TouchedEnemy.GetComponent<EnemyHealthPointsScript>().InCombat = false;
				TouchedEnemy.GetComponent<EnemyHealthPointsScript>().Shielded = false;
			}
			if (TouchedEnemy.GetComponent<BoxCollider>())
			{
				TouchedEnemy.GetComponent<BoxCollider>().enabled = true;
			}
		}


		MissShowingM();

		Over_State = Player_States.Exploring;

	}

	/// <summary>
	/// At fight start, checks whether anything combat-relevant lies on the enemy's side. If nothing
	/// does, it hands off to CheckEnemyStateForMissFought.
	/// </summary>
	void StartAttackRayDetectionM() //Method specifically for a ray found at the start of the fight
	{
		Vector3 ReyDitRection = new Vector3();

		// If both EnemyRight and EnemyLeft are set, the left check runs second and wins. If
		// neither is set, the direction stays the zero vector.
		if (EnemyRight)
		{
			ReyDitRection = transform.right;
		}
		if (EnemyLeft)
		{
			ReyDitRection = -transform.right;
		}

		CombatRayFoundType ObjectFoundType = CombatRayFoundType.Enemy;

		// The out argument rewrites the shared hit field on every call, hit or miss. The ray
		// length comes from Values[41], and only layers in EnemMask are tested.
		if (Physics.Raycast(transform.position, ReyDitRection, out hit, Values[41].ParamValue, EnemMask))
		{
			// The component checks run in order and each overrides the one before. A collider with
			// both BossHealthPointsScript and DuroWallScr counts as Other, and an Enemy-tagged
			// collider with none of the three keeps the default Enemy.
			if (hit.collider.tag == "Enemy")
			{
				if (hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>())
				{
					ObjectFoundType = CombatRayFoundType.Enemy;
				}
				if (hit.collider.gameObject.GetComponent<BossHealthPointsScript>())
				{
					ObjectFoundType = CombatRayFoundType.Boss;
				}
				if (hit.collider.gameObject.GetComponent<DuroWallScr>())
				{
					// FoundOther is assigned only in this method, not in MainFightCommandMethod's
					// matching classification.
					FoundOther = hit.collider.gameObject;
					ObjectFoundType = CombatRayFoundType.Other;
				}


			}

			if (hit.collider.tag == "Shield")
			{
				ObjectFoundType = CombatRayFoundType.Shield;
			}
			// Any tag other than Enemy or Shield, including the default untagged value, counts as
			// NonCombatant.
			if (hit.collider.tag != "Enemy" && hit.collider.tag != "Shield")
			{
				ObjectFoundType = CombatRayFoundType.NonCombatant;
			}

		}
		else
		{
			ObjectFoundType = CombatRayFoundType.None;
		}

		// Enemy, Boss, Shield and Other results end the method with no further action.
		if (ObjectFoundType == CombatRayFoundType.NonCombatant || ObjectFoundType == CombatRayFoundType.None)
		{
			CheckEnemyStateForMissFought();
		}
	}

	//Attack Command Method
	public void MainFightCommandMethod(string Anim, LefterRighterter WhereTo, AudioClip EnemyHitSound, AudioClip ShieldHitSound)
	{
		// Uses the same raycast and classification as StartAttackRayDetectionM, but the side comes
		// from WhereTo. A WhereTo other than Right or Left leaves the zero direction.
		CombatRayFoundType ObjectFoundType = CombatRayFoundType.Enemy;

		Vector3 ReyDitRection = new Vector3();

		switch (WhereTo)
		{
			case LefterRighterter.Right:
				ReyDitRection = transform.right;
				break;
			case LefterRighterter.Left:
				ReyDitRection = -transform.right;
				break;
		}

		if (Physics.Raycast(transform.position, ReyDitRection, out hit, Values[41].ParamValue, EnemMask))
		{
			if (hit.collider.tag == "Enemy")
			{
				if (hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>())
				{
					ObjectFoundType = CombatRayFoundType.Enemy;
				}
				if (hit.collider.gameObject.GetComponent<BossHealthPointsScript>())
				{
					ObjectFoundType = CombatRayFoundType.Boss;
				}
				if (hit.collider.gameObject.GetComponent<DuroWallScr>())
				{
					ObjectFoundType = CombatRayFoundType.Other;
				}
			}

			if (hit.collider.tag == "Shield")
			{
				ObjectFoundType = CombatRayFoundType.Shield;
			}
			if (hit.collider.tag != "Enemy" && hit.collider.tag != "Shield")
			{
				ObjectFoundType = CombatRayFoundType.NonCombatant;
			}

		}
		else
		{
			ObjectFoundType = CombatRayFoundType.None;
		}

		// The animation starts before MakeAttackOnFrameM receives the result and sounds. The
		// completion delegate is assigned afterwards and replaces any delegate set on Animatrix
		// before.
		Animatrix.Play(Anim);
		MakeAttackOnFrameM(ObjectFoundType, EnemyHitSound, ShieldHitSound);
		Animatrix.AnimationCompleted = AttackCompleteDelgate;
	}

	/// <summary>
	/// Casts along the caller's Dir rather than the character's right axis, with the same range
	/// (Values[41]) and EnemMask. The out argument rewrites the shared hit field that
	/// BossHittingMethod reads.
	/// </summary>
	public void CastHitM(Vector3 Dir) //This is when you want to make a remote attack on enemies.
	{
		Vector3 ReyDitRection = new Vector3();

		ReyDitRection = Dir;

		if (Physics.Raycast(transform.position, ReyDitRection, out hit, Values[41].ParamValue, EnemMask))
		{
			if (hit.collider.tag == "Enemy")
			{
				if (hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>())
				{
				}
				if (hit.collider.gameObject.GetComponent<BossHealthPointsScript>())
				{
				}
				if (hit.collider.gameObject.GetComponent<DuroWallScr>())
				{
				}
			}

			if (hit.collider.tag == "Shield")
			{
			}
			if (hit.collider.tag != "Enemy" && hit.collider.tag != "Shield")
			{
			}

		}
	}


}
