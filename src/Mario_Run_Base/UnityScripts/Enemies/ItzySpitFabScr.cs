/*
 * Pooled enemy projectile that aims at the player on each enable, flies at Speed and expires after
 * LifeTime. If it hits the player while the player is in one of the HitAreas battle states, it
 * deals Damage and applies a poison or web effect. If the player is countering, the shot is
 * instead redirected at the enemy the player touched, and from then on it damages enemies or
 * shields. A shot that passes the player without hitting grants a one-time stamina bonus.
 * KillTheProjectileM hides the shot, optionally spawns the impact particle and returns it to
 * ObjectPool.
 */
using UnityEngine;

public class ItzySpitFabScr : MonoBehaviour
{
	public float Speed;
	public int Damage;
	public float PoisonChance;
	public float StaminaRecovery;

	/// <summary>
	/// Makes the stamina bonus a once-per-launch event; it is reset in OnEnable.
	/// </summary>
	private bool FeededPlayer;
	public float LifeTime;
	public float ImpactTime;
	/// <summary>
	/// Absolute Time.time deadline. It is set at launch and set again on deflection, so a deflected
	/// shot gets a fresh LifeTime.
	/// </summary>
	private float TimeHolder;

	public Component ImpactParticler;

	private GameObject PlayerS;
	private Explore_Movement Explorer;
	public Explore_Movement.PlayerBattleStates[] HitAreas;

	/// <summary>
	/// Keeps a deflected shot from damaging more than one enemy or shield, since the trigger enter
	/// and stay handlers can both fire. It is reset in OnEnable.
	/// </summary>
	public bool ItzyHitted;

	public enum Typers
	{
		Poison,
		Web
	}

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public Typers FabType;

	public enum Staters
	{
		Starting,
		Shooted,
		Impacted
	}
	
	public Staters CurrState;

	public enum Directions
	{
		GoingLeft,
		GoingRight
	}

	public Directions GoingDir;

	public enum HittingForms
	{
		HittingPlayer,
		HittingEnemy
	}
	
	public HittingForms Hitting;
	
	/// <summary>
	/// While aimed at the player, any contact with the player object counts. After deflection, only
	/// colliders tagged Enemy or Shield matter.
	/// </summary>
	void OnTriggerEnter(Collider CollDetekt)
	{
		switch (Hitting) 
		{
		case HittingForms.HittingPlayer:
			if (CollDetekt.gameObject == PlayerS) 
			{
				PlayerDamagerM();
			}
			break;
		case HittingForms.HittingEnemy:
			if (CollDetekt.gameObject.tag == "Enemy")
			{
				if (!ItzyHitted) 
				{
					// An Enemy-tagged collider without the health script still consumes the
					// projectile; it just takes no damage.
					if (CollDetekt.gameObject.GetComponent<EnemyHealthPointsScript>()) 
					{
						Explorer.DeflectedItzyProjectileDamagerM(CollDetekt.gameObject,
						                                         Damage, FabType, transform.position);
					}
					
					KillTheProjectileM(true);
					
					ItzyHitted = true;
				}
			}
			else if (CollDetekt.gameObject.tag == "Shield") 
			{
				if (!ItzyHitted) 
				{
					if (CollDetekt.gameObject.GetComponent<ShieldScript>()) 
					{
						CollDetekt.gameObject.GetComponent<ShieldScript>().Hp -= Damage;
					}
					
					KillTheProjectileM(true);
					
					ItzyHitted = true;
				}

			}
			break;
		}
	}

	void OnCollisionEnter(Collision CollDetekt)
	{
		switch (Hitting) 
		{
		case HittingForms.HittingPlayer:
			if (CollDetekt.gameObject == PlayerS) 
			{
				PlayerDamagerM();
			}
			break;
		case HittingForms.HittingEnemy:
			if (CollDetekt.gameObject.tag == "Enemy")
			{
				KillTheProjectileM(true);
			}
			break;
		}
	}

	/// <summary>
	/// Repeats the enemy and shield handling every frame of overlap, so a target already touching
	/// the shot when it turns toward enemies is still hit without a new enter event.
	/// </summary>
	void OnTriggerStay(Collider CollDetekt)
	{
		switch (Hitting) 
		{
		case  HittingForms.HittingPlayer:
			break;
		case HittingForms.HittingEnemy:
			if (CollDetekt.gameObject.tag == "Enemy")
			{
				if (!ItzyHitted) 
				{
					if (CollDetekt.gameObject.GetComponent<EnemyHealthPointsScript>()) 
					{
						Explorer.DeflectedItzyProjectileDamagerM(CollDetekt.gameObject,
						                                         Damage, FabType, transform.position);
					}

					KillTheProjectileM(true);
					
					ItzyHitted = true;
				}
			}
			else if (CollDetekt.gameObject.tag == "Shield") 
			{
				if (!ItzyHitted) 
				{
					if (CollDetekt.gameObject.GetComponent<ShieldScript>()) 
					{
						CollDetekt.gameObject.GetComponent<ShieldScript>().Hp -= Damage;
					}
					
					KillTheProjectileM(true);
					
					ItzyHitted = true;
				}
			}
			break;
		}
	}

	void OnEnable()
	{
		ItzyHitted = false;

		// The pool creation and player lookup run only on the first enable. Later reuses from the
		// pool keep the cached PlayerS and Explorer.
		if (Explorer == null) 
		{
			ObjectPool.CreatePool<Component>(ImpactParticler);

			Trackingtong.PlayerFindingMethod2(ref PlayerS);

			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}

		FeededPlayer = false;

		CurrState = Staters.Starting;

		rigidbody.velocity = Vector3.zero;

		collider.enabled = true;

		renderer.enabled = true;

		GetComponent<tk2dSpriteAnimator>().Play();

		// The travel direction recorded here is what StaminaFeederM uses to tell when the shot has
		// passed the player.
		if (transform.position.x >= PlayerS.transform.position.x)
		{
			GoingDir = Directions.GoingLeft;
		} 
		else 
		{
			GoingDir = Directions.GoingRight;
		}
		
		float FuckedX = PlayerS.transform.position.x - transform.position.x;
		
		float FuckedY = PlayerS.transform.position.y - transform.position.y;
		
		// Converts the direction to the player into degrees, shifts negatives into 0 to 360, then
		// adds 90 to orient the sprite. Example: a player straight below gives -90, which becomes
		// 270 and then 360, the same as no rotation.
		float FuckedAngle = Mathf.Atan2(FuckedY,FuckedX) * Mathf.Rad2Deg;
		
		if(FuckedAngle < 0)FuckedAngle +=360;
		
		FuckedAngle += 90;
		
		transform.rotation = Quaternion.Euler(0, 0, FuckedAngle);

		particleSystem.Play ();

		TimeHolder = Time.time + LifeTime;

	    // The velocity is aimed at the player's position at launch only; the shot does not follow
	    // the player afterwards.
	    rigidbody.velocity = (PlayerS.transform.position - transform.position).normalized * Speed;

		Hitting = HittingForms.HittingPlayer;
		
		CurrState = Staters.Shooted;
	}
	
	void Update () 
	{
		switch (CurrState)
		{
		case Staters.Shooted:
			if (Time.time > TimeHolder) 
			{
				KillTheProjectileM(false);
			}
			else 
			{
				// Only a shot still aimed at the player can grant stamina; a deflected shot gives
				// none.
				if (Hitting == HittingForms.HittingPlayer) 
				{
					StaminaFeederM();
				}
			}
			break;
		case Staters.Impacted:
			if (Time.time > TimeHolder) 
			{
				ObjectPool.Recycle(transform);
			}
			break;
		}
	}

	/// <summary>
	/// Counts as a miss once the shot has crossed the player's current x on the far side of its
	/// travel. Example: launched from x 10 toward a player at x 4 (GoingLeft), it fires once the
	/// shot's x drops below the player's x.
	/// </summary>
	void StaminaFeederM()
	{
		if (!FeededPlayer) 
		{
			bool Fsistt = false;
			
			switch (GoingDir)
			{
			case Directions.GoingLeft:
				if (transform.position.x < PlayerS.transform.position.x)
				{
					Fsistt = true;
				}
				break;
			case Directions.GoingRight:
				if (transform.position.x > PlayerS.transform.position.x)
				{
					Fsistt = true;
				}
				break;
			}
			
			if (Fsistt) 
			{
				AttackMissPlayerStaminaRegenM();
				
				FeededPlayer = true;
			}
		}
	}

	void PlayerDamagerM()
	{
		// A countering player reflects the shot instead of taking damage.
		if (Explorer.Countering)
		{
			DeflectItM();
		} 
		else
		{
			// Damage lands only when the player's battle state matches an entry in HitAreas;
			// otherwise the shot keeps flying.
			foreach (Explore_Movement.PlayerBattleStates Worker in HitAreas)
			{
				if (Explorer.CurrBattleState == Worker)
				{
					PlayerHeatlhScript Worker2 = PlayerS.GetComponent<PlayerHeatlhScript>();

					Worker2.CurrentHealth -= Damage;
					
					switch (FabType)
					{
					case Typers.Poison:
						if (!Explorer.Defending)
						{
							// PoisonChance acts as a percentage: a roll from 0 to 1000 is compared
							// against PoisonChance times 10, so a value of 25 poisons about 25
							// percent of the time. An already poisoned player is not poisoned
							// again.
							if (Random.Range(0f, 1000f) < PoisonChance*10f && 
							    Worker2.CurrStatus != PlayerHeatlhScript.Statuses.Poisoned)
							{
								Worker2.CurrStatus = PlayerHeatlhScript.Statuses.Poisoned;
							}
							
							if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
							{
								Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
								
								Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
							}
						}
						else 
						{
							// ShieldDamagingM recycles the projectile itself, so the return skips
							// the KillTheProjectileM call below.
							ShieldDamagingM(Damage);

							return;
						}
						break;
					case Typers.Web:
						Explorer.MakeWebStuckM();
						break;
					}

					KillTheProjectileM(true);
				}
			}
		}
	}

	void ShieldCounterPartsM()
	{
		PlayerShieldScr ShieldScr = Explorer.PlayerShield.GetComponent<PlayerShieldScr>();

		ShieldScr.MakeCounterEffects();
	}

	/// <summary>
	/// Redirects the shot toward Explorer.TouchedEnemy using the same angle math as OnEnable, and
	/// switches Hitting so the collision handlers target enemies and shields. With no touched
	/// enemy, the shot is removed with an impact effect.
	/// </summary>
	void DeflectItM()
	{
		if (Explorer.TouchedEnemy != null) 
		{
			ShieldCounterPartsM();

			Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[11].Clip);

			float FuckedX = Explorer.TouchedEnemy.transform.position.x - transform.position.x;
			
			float FuckedY = Explorer.TouchedEnemy.transform.position.y - transform.position.y;
			
			float FuckedAngle = Mathf.Atan2(FuckedY, FuckedX) * Mathf.Rad2Deg;
			
			if(FuckedAngle < 0)FuckedAngle +=360;
			
			FuckedAngle += 90;
			
			transform.rotation = Quaternion.Euler(0, 0, FuckedAngle);

			Hitting = HittingForms.HittingEnemy;

			rigidbody.velocity = Vector3.zero;

			rigidbody.velocity = (Explorer.TouchedEnemy.transform.position - transform.position).normalized * Speed;

			TimeHolder = Time.time + LifeTime;
		} 
		else 
		{
			KillTheProjectileM(true);
		}
	}

	void ShieldDamagingM(int Damager)
	{
		PlayerShieldScr Shieldier = PlayerS.GetComponentInChildren<PlayerShieldScr>();
		
		Shieldier.ShieldDuability -= Damager;

		Trackingtong.PlayOneShotOnSecondary(PlayerS.GetComponent<Explore_Movement>().CharacterSounds[8].Clip);
		
		if (FabType == Typers.Web)
		{
			Explorer.MakeWebStuckM();
		}
		
		KillTheProjectileM(true);
	}

	/// <summary>
	/// Disables the collider and renderer before recycling so the pooled object sits inert;
	/// OnEnable turns both back on.
	/// </summary>
	void KillTheProjectileM(bool Impacted)
	{
		collider.enabled = false;
		
		rigidbody.velocity = Vector3.zero;

		renderer.enabled = false;

		particleSystem.Stop();

		if (Impacted) 
		{
			ObjectPool.Spawn(ImpactParticler, transform.position);
		}

		ObjectPool.Recycle(transform);
	}

	void AttackMissPlayerStaminaRegenM()
	{
		PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRecovery);
	}

}
