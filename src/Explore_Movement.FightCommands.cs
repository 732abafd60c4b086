/*
 * Implements the player's side of combat and ground, platform and water movement for this partial
 * MonoBehaviour. NewMainFightCommandMethod picks a target category, from a single forward raycast
 * for most weapons or an upward fan of rays for the hammer, with a fallback to the touched boss.
 * It then hands that category to MakeAttackOnFrameM, which waits for a weapon-specific animation
 * frame before dealing damage or routing misses through CheckEnemyStateForMissFought. The movement
 * methods share MovementVector.x and the right/left/Righty/Lefty flags, so the horizontal velocity
 * and facing built by one call carry into the next frame's call and into MakeIdle's braking.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour
{
	/// <summary>
	/// Runs per attack frame: classifies what lies in front of the player into thytis, then lets
	/// MakeAttackOnFrameM decide whether this frame lands the blow. thytis starts as Enemy, so a
	/// path that assigns nothing (for example a boss type absent from the switch) keeps that value.
	/// </summary>
	public void NewMainFightCommandMethod()
	{
		bool twtwy = true;
		Explore_Movement.CombatRayFoundType thytis = Explore_Movement.CombatRayFoundType.Enemy;
		Vector3 theDirection = new Vector3 ();
		// EnemyRight picks the ray direction: false casts along -transform.right and true casts
		// along transform.right.
		bool hfbrf = EnemyRight;
		if (!hfbrf)
		{
			theDirection = -transform.right;
		}
		else
		{
			bool flag = hfbrf == twtwy;
			if (flag)
			{
				theDirection = transform.right;
			}
		}
		// Every weapon except the hammer uses one ray; the hammer uses the fan of rays in the else
		// branch.
		bool flag2 = this.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Hammer;
		if (flag2)
		{
			// The ray length comes from Values[41] and only layers in EnemMask are tested; the
			// result is kept in the shared hit field, which the hitting calls in
			// MakeAttackOnFrameM read later.
			bool flag3 = Physics.Raycast(transform.position, theDirection, out this.hit, this.Values[41].ParamValue, this.EnemMask);
			if (flag3)
			{
				bool flag4 = this.hit.collider.tag == "Enemy";
				if (flag4)
				{
					// These checks run in sequence and each can overwrite thytis, so on an
					// "Enemy"-tagged object DuroWallScr beats BossHealthPointsScript, which beats
					// EnemyHealthPointsScript. FoundOther is set only in the DuroWallScr case.
					bool flag5 = this.hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>();
					if (flag5)
					{
						thytis = Explore_Movement.CombatRayFoundType.Enemy;
					}
					bool flag6 = this.hit.collider.gameObject.GetComponent<BossHealthPointsScript>();
					if (flag6)
					{
						thytis = Explore_Movement.CombatRayFoundType.Boss;
					}
					bool flag7 = this.hit.collider.gameObject.GetComponent<DuroWallScr>();
					if (flag7)
					{
						this.FoundOther = this.hit.collider.gameObject;
						thytis = Explore_Movement.CombatRayFoundType.Other;
					}
				}
				bool flag8 = this.hit.collider.tag == "Shield";
				if (flag8)
				{
					thytis = Explore_Movement.CombatRayFoundType.Shield;
				}
				// Any hit whose tag is neither "Enemy" nor "Shield" counts as NonCombatant, which
				// later leads to the miss checks instead of damage.
				bool flag9 = this.hit.collider.tag != "Enemy" && this.hit.collider.tag != "Shield";
				if (flag9)
				{
					thytis = Explore_Movement.CombatRayFoundType.NonCombatant;
				}
			}
			else
			{
				// With no ray hit, the touched boss decides: only KnightPiece and TheEndsMan are
				// treated as hittable (Boss), and every other listed boss gives None. Boss damage
				// is later applied through TouchedEnemy, not through hit, so it still works
				// without a ray hit.
				bool flag10 = this.TouchedEnemy.GetComponent<BossHealthPointsScript>() != null;
				if (flag10)
				{
					switch (this.TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss)
					{
					case BossHealthPointsScript.TypesOfBosses.MothQueen:
						thytis = Explore_Movement.CombatRayFoundType.None;
						break;
					case BossHealthPointsScript.TypesOfBosses.GrayKid:
						thytis = Explore_Movement.CombatRayFoundType.None;
						break;
					case BossHealthPointsScript.TypesOfBosses.ZombieKnight:
						thytis = Explore_Movement.CombatRayFoundType.None;
						break;
					case BossHealthPointsScript.TypesOfBosses.GhostKnight:
						thytis = Explore_Movement.CombatRayFoundType.None;
						break;
					case BossHealthPointsScript.TypesOfBosses.KnightPiece:
						thytis = Explore_Movement.CombatRayFoundType.Boss;
						break;
					case BossHealthPointsScript.TypesOfBosses.ElFuegoDragon:
						thytis = Explore_Movement.CombatRayFoundType.None;
						break;
					case BossHealthPointsScript.TypesOfBosses.TheBoss:
						thytis = Explore_Movement.CombatRayFoundType.None;
						break;
					case BossHealthPointsScript.TypesOfBosses.TheEndsMan:
						thytis = Explore_Movement.CombatRayFoundType.Boss;
						break;
					}
				}
				else
				{
					thytis = Explore_Movement.CombatRayFoundType.None;
				}
			}
		}
		else
		{
			// Hammer: HammerFramer records which ray of the fan found a target, and
			// MakeAttackOnFrameM subtracts it from the hammer's strike frame.
			this.HammerFramer = 0;
			bool staHitCheck = false;
			int i = 0;
			// The loop casts RoundToInt(HammerRays)+1 rays. With HammerRays = 4 and a rightward
			// direction, the y components are 0, 0.25, 0.5, 0.75 and 1, so the rays sweep from
			// straight ahead up to 45 degrees above it.
			while (i <= Mathf.RoundToInt(this.HammerRays))
			{
				this.HammerFramer = i;
				// The two-argument Vector3 constructor leaves z at 0; only the x of theDirection
				// is kept and y rises with i.
				Vector3 upRaycast = new Vector3(theDirection.x, Mathf.Lerp(0f, 1f, Mathf.InverseLerp(0f, this.HammerRays, (float)i)));
				bool flag11 = Physics.Raycast(transform.position, upRaycast, out this.hit, this.Values[41].ParamValue, this.EnemMask);
				if (flag11)
				{
					bool flag12 = this.hit.collider.tag == "Enemy";
					if (flag12)
					{
						bool flag13 = this.hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>();
						if (flag13)
						{
							thytis = Explore_Movement.CombatRayFoundType.Enemy;
						}
						bool flag14 = this.hit.collider.gameObject.GetComponent<BossHealthPointsScript>();
						if (flag14)
						{
							thytis = Explore_Movement.CombatRayFoundType.Boss;
						}
						bool flag15 = this.hit.collider.gameObject.GetComponent<DuroWallScr>();
						if (flag15)
						{
							this.FoundOther = this.hit.collider.gameObject;
							thytis = Explore_Movement.CombatRayFoundType.Other;
						}
					}
					bool flag16 = this.hit.collider.tag == "Shield";
					if (flag16)
					{
						thytis = Explore_Movement.CombatRayFoundType.Shield;
					}
					bool flag17 = this.hit.collider.tag != "Enemy" && this.hit.collider.tag != "Shield";
					if (flag17)
					{
						thytis = Explore_Movement.CombatRayFoundType.NonCombatant;
					}
					// The first ray that hits anything ends the sweep, so lower rays take
					// priority, and hit and HammerFramer describe that ray.
					staHitCheck = true;
					break;
				}
				i++;
			}
			// No ray hit: HammerFramer goes back to 0, and unlike the non-hammer branch
			// TouchedEnemy is checked for null before the boss lookup.
			bool flag18 = !staHitCheck;
			if (flag18)
			{
				this.HammerFramer = 0;
				bool flag19 = this.TouchedEnemy != null;
				if (flag19)
				{
					bool flag20 = this.TouchedEnemy.GetComponent<BossHealthPointsScript>() != null;
					if (flag20)
					{
						switch (this.TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss)
						{
						case BossHealthPointsScript.TypesOfBosses.MothQueen:
							thytis = Explore_Movement.CombatRayFoundType.None;
							break;
						case BossHealthPointsScript.TypesOfBosses.GrayKid:
							thytis = Explore_Movement.CombatRayFoundType.None;
							break;
						case BossHealthPointsScript.TypesOfBosses.ZombieKnight:
							thytis = Explore_Movement.CombatRayFoundType.None;
							break;
						case BossHealthPointsScript.TypesOfBosses.GhostKnight:
							thytis = Explore_Movement.CombatRayFoundType.None;
							break;
						case BossHealthPointsScript.TypesOfBosses.KnightPiece:
							thytis = Explore_Movement.CombatRayFoundType.Boss;
							break;
						case BossHealthPointsScript.TypesOfBosses.ElFuegoDragon:
							thytis = Explore_Movement.CombatRayFoundType.None;
							break;
						case BossHealthPointsScript.TypesOfBosses.TheBoss:
							thytis = Explore_Movement.CombatRayFoundType.None;
							break;
						case BossHealthPointsScript.TypesOfBosses.TheEndsMan:
							thytis = Explore_Movement.CombatRayFoundType.Boss;
							break;
						}
					}
					else
					{
						thytis = Explore_Movement.CombatRayFoundType.None;
					}
				}
				else
				{
					thytis = Explore_Movement.CombatRayFoundType.None;
				}
			}
		}
		AudioClip hitAudio = new AudioClip();
		AudioClip shieldAudio = new AudioClip();
		// The two AudioClip arguments are not read by MakeAttackOnFrameM, which picks its sounds
		// from CharacterSounds.
		this.MakeAttackOnFrameM(thytis, hitAudio, shieldAudio);
		// Plain assignment replaces any handler already on AnimationCompleted, so
		// AttackCompleteDelgate is the only one called when the clip ends.
		this.Animatrix.AnimationCompleted = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(this.AttackCompleteDelgate);
	}

	/// <summary>
	/// Resolves a swing that found no damageable target. It does nothing unless TouchedEnemy has an
	/// EnemyHealthPointsScript, so bosses never reach the miss logic here.
	/// </summary>
	private void CheckEnemyStateForMissFought()
	{
		bool flag = this.TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
		if (flag)
		{
			// A hammer swing during Attacking always gets its impact sound (clip 39) and dust,
			// even when it turns out to be a miss.
			bool flag2 = this.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Hammer && this.Fight_States == Explore_Movement.Fighting_States.Attacking;
			if (flag2)
			{
				this.AuSource1.PlayOneShot(this.CharacterSounds[39].Clip);
				this.SpawnHammerDustM();
			}
			EnemyHealthPointsScript enemScr = this.TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
			// The outcome depends on both the enemy's state and its type. Grounded Aminowanas and
			// any Hiding enemy go to MissFoughtMethod; Grounded AntRovers miss only in certain
			// combat states; other listed Grounded types and Airborne Mothys/Battys always miss.
			// Any other pair does nothing.
			switch (enemScr.CurrEnemyState)
			{
			case EnemyHealthPointsScript.EnemyStates.Grounded:
				switch (enemScr.TypeOfEnemy)
				{
				case EnemyHealthPointsScript.TypesOfEnemies.Aminowanas:
					this.MissFoughtMethod();
					break;
				case EnemyHealthPointsScript.TypesOfEnemies.AntRovers:
					this.AntRoverDetectionM(enemScr);
					break;
				case EnemyHealthPointsScript.TypesOfEnemies.ItzySpider:
					this.MothyDetectionM();
					break;
				case EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie:
					this.MothyDetectionM();
					break;
				case EnemyHealthPointsScript.TypesOfEnemies.PartyGhost:
					this.MothyDetectionM();
					break;
				case EnemyHealthPointsScript.TypesOfEnemies.Monkan:
					this.MothyDetectionM();
					break;
				}
				break;
			case EnemyHealthPointsScript.EnemyStates.Airborne:
				switch (enemScr.TypeOfEnemy)
				{
				case EnemyHealthPointsScript.TypesOfEnemies.Mothys:
					this.MothyDetectionM();
					break;
				case EnemyHealthPointsScript.TypesOfEnemies.Battys:
					this.MothyDetectionM();
					break;
				}
				break;
			case EnemyHealthPointsScript.EnemyStates.Hiding:
				this.MissFoughtMethod();
				break;
			}
		}
	}

	/// <summary>
	/// AntRovers can be missed only while MovingIn, MovingOut, OtherAttacking or Tired. In any
	/// other combat state this call does nothing.
	/// </summary>
	private void AntRoverDetectionM(EnemyHealthPointsScript Scrrr)
	{
		bool flag = Scrrr.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingIn || Scrrr.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingOut || Scrrr.CurrCombatState == EnemyHealthPointsScript.CombatStates.OtherAttacking || Scrrr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Tired;
		if (flag)
		{
			this.MakeMissM();
		}
	}

	/// <summary>
	/// Always a miss for the types routed here; the name does not limit it to Mothys.
	/// </summary>
	private void MothyDetectionM()
	{
		this.MakeMissM();
	}

	/// <summary>
	/// Misses are shown only while the fight state is Attacking, so calls made outside an attack
	/// have no effect.
	/// </summary>
	private void MakeMissM()
	{
		bool flag = this.Fight_States == Explore_Movement.Fighting_States.Attacking;
		if (flag)
		{
			this.MissShowingM();
			this.NoteSoundsResetter();
		}
	}

	/// <summary>
	/// Runs every attack frame. ThrewSlingStone latches after the first qualifying frame, so
	/// damage, shield hits or the sling throw happen once per attack for every weapon, not only the
	/// slingshot.
	/// </summary>
	private void MakeAttackOnFrameM(Explore_Movement.CombatRayFoundType FoundType, AudioClip EnemyHitSound, AudioClip ShieldHitSound)
	{
		bool flag = false;
		bool flag2 = this.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Sword;
		if (flag2)
		{
			// The sword strikes from frame RoundToInt(Values[24]) on, the hammer from
			// RoundToInt(Values[25]) minus HammerFramer, and the slingshot from
			// RoundToInt(Values[26]). Example: Values[25] = 10 and the third ray (HammerFramer 2)
			// hit, so the hammer lands from frame 8.
			bool flag3 = (float)this.Animatrix.CurrentFrame >= Mathf.RoundToInt(this.Values[24].ParamValue);
			if (flag3)
			{
				flag = true;
			}
		}
		else
		{
			bool flag4 = this.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Hammer;
			if (flag4)
			{
				bool flag5 = (float)this.Animatrix.CurrentFrame >= Mathf.RoundToInt(this.Values[25].ParamValue) - (float)this.HammerFramer;
				if (flag5)
				{
					flag = true;
				}
			}
			else
			{
				bool flag6 = this.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Slingshot;
				if (flag6)
				{
					bool flag7 = (float)this.Animatrix.CurrentFrame >= Mathf.RoundToInt(this.Values[26].ParamValue);
					if (flag7)
					{
						flag = true;
					}
				}
			}
		}
		bool flag8 = flag && !this.ThrewSlingStone;
		if (flag8)
		{
			int IntoHitted = 0;
			bool flag9 = this.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Sword;
			if (flag9)
			{
				// Sword damage is PlayerPower unchanged. Boss damage goes to TouchedEnemy's
				// script, while enemy and shield damage go to the object the ray hit.
				IntoHitted = this.PlayerPower;
				switch (FoundType)
				{
				case Explore_Movement.CombatRayFoundType.Enemy:
					this.NewEnemyHittingMethod(this.hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>(), this.CharacterSounds[5].Clip, IntoHitted);
					break;
				case Explore_Movement.CombatRayFoundType.Boss:
					this.NewBossHittingMethod(this.TouchedEnemy.GetComponent<BossHealthPointsScript>(), this.CharacterSounds[5].Clip, IntoHitted);
					break;
				case Explore_Movement.CombatRayFoundType.Shield:
					this.ShieldHittingMethod(this.hit.collider.gameObject, this.CharacterSounds[6].Clip, IntoHitted);
					break;
				case Explore_Movement.CombatRayFoundType.NonCombatant:
					this.CheckEnemyStateForMissFought();
					break;
				case Explore_Movement.CombatRayFoundType.None:
					this.CheckEnemyStateForMissFought();
					break;
				// Other is set only for DuroWallScr hits, which get sparks plus HurtTheWall with
				// the same damage an enemy would take.
				case Explore_Movement.CombatRayFoundType.Other:
					bool flag10 = this.FoundOther.GetComponent<DuroWallScr>();
					if (flag10)
					{
						this.SparksHitsMethod(this.FoundOther, this.CharacterSounds[6].Clip);
						this.FoundOther.GetComponent<DuroWallScr>().HurtTheWall(IntoHitted);
					}
					break;
				}
			}
			else
			{
				bool flag11 = this.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Hammer;
				if (flag11)
				{
					// Hammer damage multiplies PlayerPower by the rounded Values[35]: PlayerPower
					// 3 and Values[35] = 2.4 give 3 × 2 = 6.
					IntoHitted = this.PlayerPower * Mathf.RoundToInt(this.Values[35].ParamValue);
					switch (FoundType)
					{
					case Explore_Movement.CombatRayFoundType.Enemy:
						// Only a hit from the lowest ray (HammerFramer 0) plays the ground-impact
						// sound, spawns dust and sets HammerSound. Higher rays use clip 46 and
						// leave HammerSound false, so the impact can still play below.
						if (this.HammerFramer <= 0)
						{
							this.NewEnemyHittingMethod(this.hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>(), this.CharacterSounds[39].Clip, IntoHitted);
							this.SpawnHammerDustM();
							this.HammerSound = true;
						}
						else
						{
							this.NewEnemyHittingMethod(this.hit.collider.gameObject.GetComponent<EnemyHealthPointsScript>(), this.CharacterSounds[46].Clip, IntoHitted);
						}
						break;
					case Explore_Movement.CombatRayFoundType.Boss:
						if (this.HammerFramer <= 0)
						{
							this.NewBossHittingMethod(this.TouchedEnemy.GetComponent<BossHealthPointsScript>(), this.CharacterSounds[39].Clip, IntoHitted);
							this.SpawnHammerDustM();
							this.HammerSound = true;
						}
						else
						{
							this.NewBossHittingMethod(this.TouchedEnemy.GetComponent<BossHealthPointsScript>(), this.CharacterSounds[46].Clip, IntoHitted);
						}
						break;
					case Explore_Movement.CombatRayFoundType.Shield:
						if (this.HammerFramer <= 0)
						{
							this.ShieldHittingMethod(this.hit.collider.gameObject, this.CharacterSounds[34].Clip, IntoHitted);
							this.SpawnHammerDustM();
						}
						else
						{
							this.ShieldHittingMethod(this.hit.collider.gameObject, this.CharacterSounds[34].Clip, IntoHitted);
						}
						break;
					case Explore_Movement.CombatRayFoundType.NonCombatant:
						this.CheckEnemyStateForMissFought();
						break;
					case Explore_Movement.CombatRayFoundType.None:
						this.CheckEnemyStateForMissFought();
						break;
					case Explore_Movement.CombatRayFoundType.Other:
						bool flag12 = this.FoundOther.GetComponent<DuroWallScr>();
						if (flag12)
						{
							this.SparksHitsMethod(this.FoundOther, this.CharacterSounds[6].Clip);
							this.FoundOther.GetComponent<DuroWallScr>().HurtTheWall(IntoHitted);
						}
						break;
					}
					// The hammer shakes the camera whether or not it hit anything, using
					// Values[70], Values[71] and CombatDamageCurve.
					this.Trackingtong.ShakeTheCamM(this.Values[70].ParamValue, this.Values[71].ParamValue, this.CombatDamageCurve);
				}
				else
				{
					bool flag13 = this.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Slingshot;
					if (flag13)
					{
						this.SlingStoneThrowM();
					}
				}
			}
			// Latches for all three weapons. This method never resets it, so the next attack
			// cannot strike until another method clears the flag.
			this.ThrewSlingStone = true;
		}
		// After the strike, once the frame reaches RoundToInt(Values[25]) and no impact sound has
		// played yet (for example an upper-ray hammer hit or a miss), the impact sound and dust
		// play once. The condition does not check which weapon is selected.
		bool flag14 = !this.HammerSound && this.ThrewSlingStone && (float)this.Animatrix.CurrentFrame >= Mathf.RoundToInt(this.Values[25].ParamValue);
		if (flag14)
		{
			this.Trackingtong.PlayOneShotOnSpecific(this.AuSource1, this.CharacterSounds[39].Clip);
			this.SpawnHammerDustM();
			this.HammerSound = true;
		}
	}

	/// <summary>
	/// Spawns a pooled sling stone offset by Values[7] horizontally toward the side the enemy is
	/// on, Values[8] upward and 0.001 lower in z. When neither EnemyRight nor EnemyLeft is set,
	/// sPlacer keeps its default zero value.
	/// </summary>
	private void SlingStoneThrowM()
	{
		Vector3 sPlacer = new Vector3();
		bool enemyRight = this.EnemyRight;
		if (enemyRight)
		{
			sPlacer = new Vector3(base.transform.position.x + this.Values[7].ParamValue, base.transform.position.y + this.Values[8].ParamValue, base.transform.position.z - 0.001f);
		}
		else
		{
			bool enemyLeft = this.EnemyLeft;
			if (enemyLeft)
			{
				sPlacer = new Vector3(base.transform.position.x - this.Values[7].ParamValue, base.transform.position.y + this.Values[8].ParamValue, base.transform.position.z - 0.001f);
			}
		}
		this.AuSource1.PlayOneShot(this.CharacterSounds[9].Clip);
		ObjectPool.Spawn(this.SlingStones, sPlacer);
	}

	/// <summary>
	/// Same throw, but the offset always goes to the right and no side flags are read.
	/// </summary>
	public void SlingStoneThrowM2()
	{
		Vector3 sPlacer = new Vector3();
		sPlacer = new Vector3(base.transform.position.x + this.Values[7].ParamValue, base.transform.position.y + this.Values[8].ParamValue, base.transform.position.z - 0.001f);
		this.AuSource1.PlayOneShot(this.CharacterSounds[9].Clip);
		ObjectPool.Spawn(this.SlingStones, sPlacer);
	}

	/// <summary>
	/// Running away needs at least one inventory item with ItemID 2. Without one, nothing happens
	/// and no message is shown.
	/// </summary>
	private void CombatRunAwayMethod()
	{
		this.RunnersCounter = 0;
		for (int j = 0; j < this.PInventory.Inventory.Count; j++)
		{
			bool flag = this.PInventory.Inventory[j].ItemID == 2;
			if (flag)
			{
				this.RunnersCounter = 1;
			}
		}
		bool flag2 = this.RunnersCounter > 0;
		if (flag2)
		{
			// The coroutine starts before the item is removed. The removal loop takes out only the
			// first ItemID 2 because Spent blocks later matches, so it relies on Spent being false
			// on entry.
			base.StartCoroutine(this.RunAwayTime());
			for (int i = 0; i < this.PInventory.Inventory.Count; i++)
			{
				bool flag3 = this.PInventory.Inventory[i].ItemID == 2 && !this.Spent;
				if (flag3)
				{
					this.PInventory.Inventory.Remove(this.PInventory.Inventory[i]);
					this.Spent = true;
				}
			}
			// Spent is reset so the next use of the item can consume one again.
			this.Spent = false;
			this.Animatrix.AnimationCompleted = new Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(this.AttackCompleteDelgate);
		}
	}

	/// <summary>
	/// Heals by Restorer capped at MaxHealth and returns true. It returns false with no effects
	/// when health is already full, so the caller can tell whether the pickup was used. Example:
	/// 80/100 with Restorer 30 gives 110, which is clamped to 100.
	/// </summary>
	public bool LifePickupM(int Restorer)
	{
		bool yay = false;
		bool flag = this.Lifer.CurrentHealth < this.Lifer.MaxHealth;
		if (flag)
		{
			bool flag2 = this.Lifer.CurrentHealth + Restorer > this.Lifer.MaxHealth;
			if (flag2)
			{
				this.Lifer.CurrentHealth = this.Lifer.MaxHealth;
			}
			else
			{
				this.Lifer.CurrentHealth += Restorer;
			}
			this.SpawnHealingPaticlesM();
			this.Trackingtong.TrySinglePlayOnObjtOrSecond(base.gameObject, this.CharacterSounds[3].Clip);
			yay = true;
		}
		return yay;
	}

	/// <summary>
	/// Combat potion: needs an item with ItemID 0. With none, the stamina warning is shown. With a
	/// potion but full health, nothing happens and the potion is kept.
	/// </summary>
	public void CombatPotionMethod()
	{
		this.PotionCounter = 0;
		for (int j = 0; j < this.PInventory.Inventory.Count; j++)
		{
			bool flag = this.PInventory.Inventory[j].ItemID == 0;
			if (flag)
			{
				this.PotionCounter = 1;
			}
		}
		bool flag2 = this.PotionCounter > 0;
		if (flag2)
		{
			bool flag3 = this.Lifer.CurrentHealth < this.Lifer.MaxHealth;
			if (flag3)
			{
				// Both side checks run, so if both EnemyLeft and EnemyRight are true the
				// right-facing animation (17) replaces the left one.
				bool enemyLeft = this.EnemyLeft;
				if (enemyLeft)
				{
					this.Animatrix.Play(this.Anims[16].Text);
				}
				bool enemyRight = this.EnemyRight;
				if (enemyRight)
				{
					this.Animatrix.Play(this.Anims[17].Text);
				}
				// Heals half of MaxHealth using integer division before rounding: MaxHealth 101
				// gives 50. From 70/101 that would be 120, so it is clamped to 101.
				int heal = Mathf.RoundToInt((float)(this.Lifer.MaxHealth / 2));
				bool flag4 = this.Lifer.CurrentHealth + heal > this.Lifer.MaxHealth;
				if (flag4)
				{
					this.Lifer.CurrentHealth = this.Lifer.MaxHealth;
				}
				else
				{
					this.Lifer.CurrentHealth += heal;
				}
				this.SpawnHealingPaticlesM();
				this.Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
				// Removes only the first ItemID 0 item, using the same Spent latch as the run-away
				// item, which is cleared again afterwards.
				for (int i = 0; i < this.PInventory.Inventory.Count; i++)
				{
					bool flag5 = this.PInventory.Inventory[i].ItemID == 0 && !this.Spent;
					if (flag5)
					{
						this.PInventory.Inventory.Remove(this.PInventory.Inventory[i]);
						this.Spent = true;
					}
				}
				this.Spent = false;
				this.Poisontier.GetComponent<AmountOfPotionsGetter>().enabled = true;
				this.Trackingtong.TrySinglePlayOnObjtOrSecond(base.gameObject, this.CharacterSounds[3].Clip);
				// Switching to Healing puts the fight flow in its healing state after the potion
				// is drunk.
				this.Fight_States = Explore_Movement.Fighting_States.Healing;
			}
		}
		else
		{
			this.NotEnoughStaminaShowM();
		}
	}

	/// <summary>
	/// Healing variant with no inventory search and no fight-state change. It always plays
	/// animation 17, and the stock is reduced through PInventory.RemoveItem(0).
	/// </summary>
	public void CombatPotionMethod2()
	{
		bool flag = this.Lifer.CurrentHealth < this.Lifer.MaxHealth;
		if (flag)
		{
			this.Animatrix.Play(this.Anims[17].Text);
			int heal = Mathf.RoundToInt((float)(this.Lifer.MaxHealth / 2));
			bool flag2 = this.Lifer.CurrentHealth + heal > this.Lifer.MaxHealth;
			if (flag2)
			{
				this.Lifer.CurrentHealth = this.Lifer.MaxHealth;
			}
			else
			{
				this.Lifer.CurrentHealth += heal;
			}
			this.SpawnHealingPaticlesM();
			this.Trackingtong.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
			this.Spent = false;
			this.PInventory.RemoveItem(0);
			this.Poisontier.GetComponent<AmountOfPotionsGetter>().enabled = true;
			this.Trackingtong.TrySinglePlayOnObjtOrSecond(base.gameObject, this.CharacterSounds[3].Clip);
		}
	}

	/// <summary>
	/// Run step to the right, called once per frame while input is held. It is skipped while Lefty
	/// is set, so whichever direction was pressed first wins until NoLeftGroundInput clears Lefty.
	/// </summary>
	public void GroundMovementMethodRight()
	{
		bool flag = !this.Lefty;
		if (flag)
		{
			this.Animatrix.Play(this.Anims[19].Text);
			bool flag2 = !this.WaterBottom;
			if (flag2)
			{
				// Starting from rest gives an initial velocity of Movement_Speed/4 ×
				// StartMoveMult. The cap is applied before the acceleration step, so after the add
				// x can sit one step above Movement_Speed. Example: Movement_Speed 8,
				// StartMoveMult 1 and MoveFracAddMult 20 give 2, then 2.4.
				bool flag3 = this.MovementVector.x == 0f;
				if (flag3)
				{
					this.MovementVector.x = this.Movement_Speed / 4f * this.StartMoveMult;
				}
				bool flag4 = this.MovementVector.x >= this.Movement_Speed;
				if (flag4)
				{
					this.MovementVector.x = this.Movement_Speed;
				}
				bool flag5 = this.MovementVector.x >= 0f;
				if (flag5)
				{
					this.MovementVector.x = this.MovementVector.x + this.Movement_Speed / this.MoveFracAddMult * 1f;
				}
				else
				{
					// When x is still negative (moving left while pressing right), the step is
					// scaled by RepiqueBooster so the turnaround can be faster or slower than
					// normal acceleration.
					this.MovementVector.x = this.MovementVector.x + this.Movement_Speed / this.MoveFracAddMult * this.RepiqueBooster;
				}
				this.SpawnDustersM(Explore_Movement.Dusters.LeftDust, true);
			}
			// On the water bottom the top speed is Movement_Speed/2 and the step shrinks to
			// Movement_Speed/(MoveFracAddMult+5). The start value uses half of StartMoveMult.
			bool flag6 = this.WaterBottom;
			if (flag6)
			{
				bool flag7 = this.MovementVector.x == 0f;
				if (flag7)
				{
					this.MovementVector.x = this.Movement_Speed / 4f * (this.StartMoveMult / 2f);
				}
				bool flag8 = this.MovementVector.x >= this.Movement_Speed / 4f * 2f;
				if (flag8)
				{
					this.MovementVector.x = this.Movement_Speed / 4f * 2f;
				}
				bool flag9 = this.MovementVector.x >= 0f;
				if (flag9)
				{
					this.MovementVector.x = this.MovementVector.x + this.Movement_Speed / (this.MoveFracAddMult + 5f) * 1f;
				}
				else
				{
					this.MovementVector.x = this.MovementVector.x + this.Movement_Speed / (this.MoveFracAddMult + 5f) * this.RepiqueBooster;
				}
				this.SpawnDustersM(Explore_Movement.Dusters.LeftDust, true);
			}
			// right/left set the facing that MakeIdle uses, and Righty blocks
			// GroundMovementMethodLeft until NoRightGroundInput clears it.
			this.right = true;
			this.left = false;
			this.Righty = true;
		}
	}

	/// <summary>
	/// Walking version of the right run. Start value, cap and normal step are scaled by Values[76],
	/// the reversal step is not, and no dust spawns.
	/// </summary>
	private void GroundMovementMethodWalkRight()
	{
		bool flag = !this.Lefty;
		if (flag)
		{
			this.Animatrix.Play(this.Anims[107].Text);
			bool flag2 = !this.WaterBottom;
			if (flag2)
			{
				bool flag3 = this.MovementVector.x == 0f;
				if (flag3)
				{
					this.MovementVector.x = this.Movement_Speed / 4f * this.StartMoveMult * this.Values[76].ParamValue;
				}
				bool flag4 = this.MovementVector.x >= this.Movement_Speed * this.Values[76].ParamValue;
				// On ice, going over the walking cap does not clamp x; it subtracts IceBraker once
				// per call, so the speed decays toward the cap instead of snapping to it.
				if (flag4)
				{
					bool flag5 = !this.OnIce;
					if (flag5)
					{
						this.MovementVector.x = this.Movement_Speed * this.Values[76].ParamValue;
					}
					else
					{
						this.MovementVector.x = this.MovementVector.x - this.IceBraker;
					}
				}
				bool flag6 = this.MovementVector.x >= 0f;
				if (flag6)
				{
					this.MovementVector.x = this.MovementVector.x + this.Movement_Speed / this.MoveFracAddMult * 1f * this.Values[76].ParamValue;
				}
				else
				{
					this.MovementVector.x = this.MovementVector.x + this.Movement_Speed / this.MoveFracAddMult * this.RepiqueBooster;
				}
			}
			bool flag7 = this.WaterBottom;
			if (flag7)
			{
				bool flag8 = this.MovementVector.x == 0f;
				if (flag8)
				{
					this.MovementVector.x = this.Movement_Speed / 4f * (this.StartMoveMult / 2f) * this.Values[76].ParamValue;
				}
				bool flag9 = this.MovementVector.x >= this.Movement_Speed / 4f * 2f * this.Values[76].ParamValue;
				if (flag9)
				{
					this.MovementVector.x = this.Movement_Speed / 4f * 2f * this.Values[76].ParamValue;
				}
				bool flag10 = this.MovementVector.x >= 0f;
				if (flag10)
				{
					this.MovementVector.x = this.MovementVector.x + this.Movement_Speed / (this.MoveFracAddMult + 5f) * 1f * this.Values[76].ParamValue;
				}
				else
				{
					this.MovementVector.x = this.MovementVector.x + this.Movement_Speed / (this.MoveFracAddMult + 5f) * this.RepiqueBooster;
				}
			}
			this.right = true;
			this.left = false;
			this.Righty = true;
		}
	}

	/// <summary>
	/// Walking to the left, the mirror of the walk-right method. Signs are flipped, so the cap test
	/// is x &lt;= -cap and the ice correction adds IceBraker.
	/// </summary>
	private void GroundMovementMethodWalkLeft()
	{
		bool flag = !this.Righty;
		if (flag)
		{
			this.Animatrix.Play(this.Anims[106].Text);
			bool flag2 = !this.WaterBottom;
			if (flag2)
			{
				bool flag3 = this.MovementVector.x == 0f;
				if (flag3)
				{
					this.MovementVector.x = -(this.Movement_Speed / 4f * this.StartMoveMult * this.Values[76].ParamValue);
				}
				bool flag4 = this.MovementVector.x <= -this.Movement_Speed * this.Values[76].ParamValue;
				if (flag4)
				{
					bool flag5 = !this.OnIce;
					if (flag5)
					{
						this.MovementVector.x = -this.Movement_Speed * this.Values[76].ParamValue;
					}
					else
					{
						this.MovementVector.x = this.MovementVector.x + this.IceBraker;
					}
				}
				bool flag6 = this.MovementVector.x <= 0f;
				if (flag6)
				{
					this.MovementVector.x = this.MovementVector.x - this.Movement_Speed / this.MoveFracAddMult * 1f * this.Values[76].ParamValue;
				}
				else
				{
					this.MovementVector.x = this.MovementVector.x - this.Movement_Speed / this.MoveFracAddMult * this.RepiqueBooster;
				}
			}
			bool flag7 = this.WaterBottom;
			if (flag7)
			{
				bool flag8 = this.MovementVector.x == 0f;
				if (flag8)
				{
					this.MovementVector.x = -(this.Movement_Speed / 4f * (this.StartMoveMult / 2f)) * this.Values[76].ParamValue;
				}
				bool flag9 = this.MovementVector.x <= this.Movement_Speed / 4f * -2f * this.Values[76].ParamValue;
				if (flag9)
				{
					this.MovementVector.x = this.Movement_Speed / 4f * -2f * this.Values[76].ParamValue;
				}
				bool flag10 = this.MovementVector.x <= 0f;
				if (flag10)
				{
					this.MovementVector.x = this.MovementVector.x - this.Movement_Speed / (this.MoveFracAddMult + 5f) * 1f * this.Values[76].ParamValue;
				}
				else
				{
					this.MovementVector.x = this.MovementVector.x - this.Movement_Speed / (this.MoveFracAddMult + 5f) * this.RepiqueBooster;
				}
			}
			this.left = true;
			this.right = false;
			this.Lefty = true;
		}
	}

	/// <summary>
	/// Running to the left, the mirror of GroundMovementMethodRight. Dust spawns on the right side,
	/// and it is skipped while Righty is set.
	/// </summary>
	private void GroundMovementMethodLeft()
	{
		bool flag = !this.Righty;
		if (flag)
		{
			this.Animatrix.Play(this.Anims[18].Text);
			bool flag2 = !this.WaterBottom;
			if (flag2)
			{
				bool flag3 = this.MovementVector.x == 0f;
				if (flag3)
				{
					this.MovementVector.x = -(this.Movement_Speed / 4f * this.StartMoveMult);
				}
				bool flag4 = this.MovementVector.x <= -this.Movement_Speed;
				if (flag4)
				{
					this.MovementVector.x = -this.Movement_Speed;
				}
				bool flag5 = this.MovementVector.x <= 0f;
				if (flag5)
				{
					this.MovementVector.x = this.MovementVector.x - this.Movement_Speed / this.MoveFracAddMult * 1f;
				}
				else
				{
					this.MovementVector.x = this.MovementVector.x - this.Movement_Speed / this.MoveFracAddMult * this.RepiqueBooster;
				}
				this.SpawnDustersM(Explore_Movement.Dusters.RightDust, true);
			}
			bool flag6 = this.WaterBottom;
			if (flag6)
			{
				bool flag7 = this.MovementVector.x == 0f;
				if (flag7)
				{
					this.MovementVector.x = -(this.Movement_Speed / 4f * (this.StartMoveMult / 2f));
				}
				bool flag8 = this.MovementVector.x <= this.Movement_Speed / 4f * -2f;
				if (flag8)
				{
					this.MovementVector.x = this.Movement_Speed / 4f * -2f;
				}
				bool flag9 = this.MovementVector.x <= 0f;
				if (flag9)
				{
					this.MovementVector.x = this.MovementVector.x - this.Movement_Speed / (this.MoveFracAddMult + 5f) * 1f;
				}
				else
				{
					this.MovementVector.x = this.MovementVector.x - this.Movement_Speed / (this.MoveFracAddMult + 5f) * this.RepiqueBooster;
				}
				this.SpawnDustersM(Explore_Movement.Dusters.RightDust, true);
			}
			this.left = true;
			this.right = false;
			this.Lefty = true;
		}
	}

	/// <summary>
	/// Runs only while Grounded. It picks the idle animation and brakes x toward zero. Neither
	/// animation plays when right and left are equal.
	/// </summary>
	private void MakeIdle()
	{
		bool flag = this.Exp_State == Explore_Movement.Exploring_States.Grounded;
		if (flag)
		{
			// MaxHealth/4 uses integer division: MaxHealth 10 gives 2, so the low-health idle
			// animations (96/97) appear only at 1 health or less.
			bool flag2 = this.Lifer.CurrentHealth < this.Lifer.MaxHealth / 4 * 1;
			if (flag2)
			{
				bool flag3 = this.right && !this.left;
				if (flag3)
				{
					this.Animatrix.Play(this.Anims[97].Text);
					// Each idle branch stops AuSource1 and leaves it non-looping with clip 0
					// loaded.
					this.AuSource1.loop = false;
					this.AuSource1.clip = this.CharacterSounds[0].Clip;
					this.AuSource1.Stop();
				}
				bool flag4 = !this.right && this.left;
				if (flag4)
				{
					this.Animatrix.Play(this.Anims[96].Text);
					this.AuSource1.loop = false;
					this.AuSource1.clip = this.CharacterSounds[0].Clip;
					this.AuSource1.Stop();
				}
			}
			else
			{
				bool flag5 = this.right && !this.left;
				if (flag5)
				{
					this.Animatrix.Play(this.Anims[1].Text);
					this.AuSource1.loop = false;
					this.AuSource1.clip = this.CharacterSounds[0].Clip;
					this.AuSource1.Stop();
				}
				bool flag6 = !this.right && this.left;
				if (flag6)
				{
					this.Animatrix.Play(this.Anims[0].Text);
					this.AuSource1.loop = false;
					this.AuSource1.clip = this.CharacterSounds[0].Clip;
					this.AuSource1.Stop();
				}
			}
			// Ice brakes by IceBraker and ground by GroundBrakes. Speeds within the offset of zero
			// are snapped to 0. Example: GroundBrakes 0.5 and offset 0.3 take x from 1.0 to 0.5 to
			// 0.0, then hold it at 0.
			bool flag7 = this.OnIce;
			if (flag7)
			{
				bool flag8 = this.MovementVector.x > 0f + this.IceOffset;
				if (flag8)
				{
					this.MovementVector.x = this.MovementVector.x - this.IceBraker;
				}
				else
				{
					bool flag9 = this.MovementVector.x < 0f - this.IceOffset;
					if (flag9)
					{
						this.MovementVector.x = this.MovementVector.x + this.IceBraker;
					}
					else
					{
						this.MovementVector.x = 0f;
					}
				}
			}
			else
			{
				bool flag10 = this.MovementVector.x > 0f + this.GroundZeroBrakeOffset;
				if (flag10)
				{
					this.MovementVector.x = this.MovementVector.x - this.GroundBrakes;
				}
				else
				{
					bool flag11 = this.MovementVector.x < 0f - this.GroundZeroBrakeOffset;
					if (flag11)
					{
						this.MovementVector.x = this.MovementVector.x + this.GroundBrakes;
					}
					else
					{
						this.MovementVector.x = 0f;
					}
				}
			}
		}
	}

	/// <summary>
	/// Releasing left clears Lefty, which lets the right-movement methods run again.
	/// </summary>
	private void NoLeftGroundInput()
	{
		this.Lefty = false;
	}

	private void NoRightGroundInput()
	{
		this.Righty = false;
	}

	/// <summary>
	/// Dropping through a platform is allowed only when neither Righty nor Lefty is held. Platforms
	/// tagged "BackPlatform" are never dropped through.
	/// </summary>
	private void PlatformDroppingMethod()
	{
		bool flag = !this.Righty && !this.Lefty;
		if (flag)
		{
			bool flag2 = this.OnPlatform && this.TouchedPlatform.tag != "BackPlatform";
			if (flag2)
			{
				bool flag3 = !this.InWater;
				if (flag3)
				{
					// The platform's script and collider are disabled and PlatformRestore is
					// handed the platform to bring it back. Out of water the player becomes
					// Airborne; in water the player switches to swimming and starts descending.
					this.TouchedPlatform.GetComponent<PlatformScript>().enabled = false;
					base.StartCoroutine(this.PlatformRestore(this.TouchedPlatform));
					this.TouchedPlatform.collider.enabled = false;
					this.Exp_State = Explore_Movement.Exploring_States.Airborne;
					this.Jumped = false;
				}
				else
				{
					bool flag4 = this.InWater;
					if (flag4)
					{
						this.TouchedPlatform.GetComponent<PlatformScript>().enabled = false;
						base.StartCoroutine(this.PlatformRestore(this.TouchedPlatform));
						this.TouchedPlatform.collider.enabled = false;
						this.Exp_State = Explore_Movement.Exploring_States.Swinming;
						this.WaterBottom = false;
						this.WaterDescend = true;
						this.Jumped = false;
					}
				}
			}
			// DroppedPlatform is set whenever there is no horizontal input, even when no platform
			// was dropped.
			this.DroppedPlatform = true;
		}
	}

	/// <summary>
	/// Horizontal control while sinking in water. It starts at Movement_Speed × 0.3, is capped at
	/// Movement_Speed/2 and steps by Movement_Speed/44.
	/// </summary>
	private void WaterDescendMovementRight()
	{
		bool flag = !this.Lefty;
		if (flag)
		{
			bool flag2 = this.MovementVector.x == 0f;
			if (flag2)
			{
				this.MovementVector.x = this.Movement_Speed / 4f * 1.2f;
			}
			bool flag3 = this.MovementVector.x >= this.Movement_Speed / 4f * 2f;
			if (flag3)
			{
				this.MovementVector.x = this.Movement_Speed / 4f * 2f;
			}
			// A non-positive x (stopped or moving left) gets the step scaled by AirPiqueBooster.
			// The zero case cannot reach here from rest, because the start value above has already
			// made x positive.
			bool flag4 = this.MovementVector.x <= 0f;
			if (flag4)
			{
				this.MovementVector.x = this.MovementVector.x + this.Movement_Speed / 44f * this.AirPiqueBooster;
			}
			else
			{
				this.MovementVector.x = this.MovementVector.x + this.Movement_Speed / 44f * 1f;
			}
			this.right = true;
			this.left = false;
			this.Righty = true;
		}
	}

	/// <summary>
	/// Mirror of the descending right move. It is blocked while Righty is set, caps at
	/// -Movement_Speed/2 and uses AirPiqueBooster when x is non-negative.
	/// </summary>
	private void WaterDescendMovementLeft()
	{
		bool flag = !this.Righty;
		if (flag)
		{
			bool flag2 = this.MovementVector.x == 0f;
			if (flag2)
			{
				this.MovementVector.x = -(this.Movement_Speed / 4f * 1.2f);
			}
			bool flag3 = this.MovementVector.x <= -(this.Movement_Speed / 4f) * 2f;
			if (flag3)
			{
				this.MovementVector.x = -(this.Movement_Speed / 4f) * 2f;
			}
			bool flag4 = this.MovementVector.x >= 0f;
			if (flag4)
			{
				this.MovementVector.x = this.MovementVector.x - this.Movement_Speed / 44f * this.AirPiqueBooster;
			}
			else
			{
				this.MovementVector.x = this.MovementVector.x - this.Movement_Speed / 44f * 1f;
			}
			this.left = true;
			this.right = false;
			this.Lefty = true;
		}
	}

	/// <summary>
	/// Rising through water uses exactly the same numbers as the descending right move, so both
	/// phases feel identical horizontally.
	/// </summary>
	private void WaterAscendMovementRight()
	{
		bool flag = !this.Lefty;
		if (flag)
		{
			bool flag2 = this.MovementVector.x == 0f;
			if (flag2)
			{
				this.MovementVector.x = this.Movement_Speed / 4f * 1.2f;
			}
			bool flag3 = this.MovementVector.x >= this.Movement_Speed / 4f * 2f;
			if (flag3)
			{
				this.MovementVector.x = this.Movement_Speed / 4f * 2f;
			}
			bool flag4 = this.MovementVector.x <= 0f;
			if (flag4)
			{
				this.MovementVector.x = this.MovementVector.x + this.Movement_Speed / 44f * this.AirPiqueBooster;
			}
			else
			{
				this.MovementVector.x = this.MovementVector.x + this.Movement_Speed / 44f * 1f;
			}
			this.right = true;
			this.left = false;
			this.Righty = true;
		}
	}

	/// <summary>
	/// Rising to the left matches the descending left move step for step, including the Righty
	/// block and the AirPiqueBooster reversal step.
	/// </summary>
	private void WaterAscendMovementLeft()
	{
		bool flag = !this.Righty;
		if (flag)
		{
			bool flag2 = this.MovementVector.x == 0f;
			if (flag2)
			{
				this.MovementVector.x = -(this.Movement_Speed / 4f * 1.2f);
			}
			bool flag3 = this.MovementVector.x <= -(this.Movement_Speed / 4f) * 2f;
			if (flag3)
			{
				this.MovementVector.x = -(this.Movement_Speed / 4f) * 2f;
			}
			bool flag4 = this.MovementVector.x >= 0f;
			if (flag4)
			{
				this.MovementVector.x = this.MovementVector.x - this.Movement_Speed / 44f * this.AirPiqueBooster;
			}
			else
			{
				this.MovementVector.x = this.MovementVector.x - this.Movement_Speed / 44f * 1f;
			}
			this.left = true;
			this.right = false;
			this.Lefty = true;
		}
	}
}
