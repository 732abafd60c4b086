/*
 * A pooled rock projectile: OnEnable resets its physics, then picks a random sprite, size and
 * launch vector from PossibleVects, and fires it toward the player with force and spin. Each frame
 * it turns on gravity after GravityTime, returns to the pool after LifeTime, and gives the player
 * stamina once if it flies past them. A trigger hit on the player has three outcomes. A countering
 * player sends the rock back as a projectile that hurts enemies and shields. A defending player
 * takes shield damage. Otherwise the player is damaged only if their battle state is listed in
 * HitAreas.
 */
using UnityEngine;

public class AntRoverRockScr : MonoBehaviour 
{
	public int Damage;
	public float StaminaRecovery;
	tk2dSprite Spritter;
	public string SpriteName1, SpriteName2;
	public float Speed, LifeTime, GravityTime, MinTorquer, MaxTorquer;
	float BirthTime;
	public Vector3 MoveVector;
	public Vector3[] PossibleVects;
	public Vector3 MinSizer, MaxSizer;
	public AudioClip ImpactSound, DeflectingSound;
	GameObject PlayerS;
	Explore_Movement Explorer;

	public enum Agressions
	{
		HittingPlayer,
		HittingEnemy,
	}

	public Agressions Hitting;
	public Explore_Movement.PlayerBattleStates[] HitAreas;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	/// <summary>
	/// Particle prefab that KillTheRockM spawns through ObjectPool. Its pool is created on the
	/// first enable.
	/// </summary>
	public Component BreakingParticler;
	public enum Directions
	{
		GoingLeft,
		GoingRight,
	}
	
	public Directions GoingWhere;
	bool FeededPlayer;
		int VectChooser;


	void OnTriggerEnter(Collider CollDetekt)
	{
		// Hitting decides which targets count: a rock starts each launch aimed at the player and
		// switches to HittingEnemy only after it is countered.
		switch(Hitting)
		{
		case Agressions.HittingPlayer:
			if(CollDetekt.gameObject == PlayerS)
			{
				PlayerDamagerM();
			}
			break;
		case Agressions.HittingEnemy:
			if(CollDetekt.gameObject.tag == "Enemy")
			{
				if(CollDetekt.gameObject.GetComponent<EnemyHealthPointsScript>())
				{
					Explorer.DeflectedProjectileDamagerM(CollDetekt.gameObject, Damage, transform.position);
				}
				KillTheRockM();
			}
			if(CollDetekt.gameObject.tag == "Shield")
			{
				if(CollDetekt.gameObject.GetComponent<ShieldScript>())
				{
					CollDetekt.gameObject.GetComponent<ShieldScript>().Hp -= Damage;
				}
				KillTheRockM();
			}
			break;
		}
	}

	/// <summary>
	/// A solid, non-trigger contact with the player takes health with no counter, defence or
	/// HitAreas check, and recycles the rock without particles or sound.
	/// </summary>
	void OnCollisionEnter(Collision CollDetekt)
	{
		if(CollDetekt.gameObject == PlayerS)
		{
			PlayerHeatlhScript PlayerHealth = PlayerS.GetComponent<PlayerHeatlhScript>();
			PlayerHealth.CurrentHealth -= Damage;
			Explore_Movement PlayerExplorer = PlayerS.GetComponent<Explore_Movement>();
			// Hurt state is set only if the player is not already Damaged.
			if(PlayerExplorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
			{
				PlayerExplorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
				PlayerExplorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
			}
				ObjectPool.Recycle<AntRoverRockScr>(this);
		}
	}

	void OnEnable()
	{
		// Pooled objects keep their field and rigidbody values between uses, so every launch first
		// resets motion, drag and gravity.
		Hitting = Agressions.HittingPlayer;
		rigidbody.velocity = Vector3.zero;
		rigidbody.useGravity = false;
		MoveVector = Vector3.zero;
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.drag = 0.0f;
		// Explorer stays null only before the first enable, so the component and player lookups
		// and the pool creation run once per instance.
		if(Explorer == null)
		{
			ObjectPool.CreatePool<Component>(BreakingParticler);
			Spritter = GetComponent<tk2dSprite>();
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		// Integer Random.Range excludes 1000, so each sprite has an equal 500 in 1000 chance.
		if(Random.Range(0, 1000) < 500)
		{
			Spritter.SetSprite(SpriteName1);
		}
		else
		{
			Spritter.SetSprite(SpriteName2);
		}
		transform.localScale = new Vector3(Random.Range(MinSizer.x, MaxSizer.x), Random.Range(MinSizer.y, MaxSizer.y), Random.Range(MinSizer.z, MaxSizer.z));
		 // Integer Random.Range excludes its maximum, so the index runs from 0 to
		 // PossibleVects.Length - 2.
		 VectChooser = Random.Range(0, PossibleVects.Length -1);
		HitAreas = new Explore_Movement.PlayerBattleStates[2];
		// Index 0 or 2 can hit a ducking or grounded player, and every other index can hit an
		// airborne or grounded one.
		if(VectChooser == 0 || VectChooser == 2)
		{
			HitAreas[0] = Explore_Movement.PlayerBattleStates.Ducking;
			HitAreas[1] = Explore_Movement.PlayerBattleStates.Grounded;
		}
		else if(VectChooser  == 1 || VectChooser == 4)
		{
			HitAreas[0] = Explore_Movement.PlayerBattleStates.Airborne;
			HitAreas[1] = Explore_Movement.PlayerBattleStates.Grounded;
		}
		else
		{
			HitAreas[0] = Explore_Movement.PlayerBattleStates.Airborne;
			HitAreas[1] = Explore_Movement.PlayerBattleStates.Grounded;
		}
		// When the rock spawns to the right of the player, x is negated so that it always heads
		// toward the player. For example, a stored x of 3 becomes -3.
		MoveVector = new Vector3((transform.position.x > PlayerS.transform.position.x) ? - PossibleVects[VectChooser].x : PossibleVects[VectChooser].x,
		                         PossibleVects[VectChooser].y, PossibleVects[VectChooser].z);
		if(MoveVector.x > 0.0f)
		{
			GoingWhere = Directions.GoingRight;
		}
		else
		{
			GoingWhere = Directions.GoingLeft;
		}
		FeededPlayer = false;
		BirthTime = Time.time;
		// The spin direction also depends on which side of the player the rock spawned.
		rigidbody.AddTorque(Random.Range(MinTorquer, MaxTorquer) *  new Vector3(0.0f, 0.0f, (transform.position.x > PlayerS.transform.position.x) ? 1.0f : -1.0f), ForceMode.Acceleration);
		// ForceMode.Acceleration ignores the rigidbody's mass, so Speed scales the launch vector
		// directly.
		rigidbody.AddForce(Speed * MoveVector, ForceMode.Acceleration);
	}

	// Update is called once per frame
	void Update () 
	{
		SlingStoneM();
		StaminaFeederM();
	}

	/// <summary>
	/// A launch counts as a miss once the rock's x passes the player's x in its direction of
	/// travel. FeededPlayer limits the stamina reward to one per launch.
	/// </summary>
	void StaminaFeederM()
	{
		if(!FeededPlayer)
		{
			bool Feeder = false;
			if(GoingWhere == Directions.GoingLeft)
			{
				if(transform.position.x < PlayerS.transform.position.x)
				{
					Feeder = true;
				}
			}
			else
			{
				if(transform.position.x > PlayerS.transform.position.x)
				{
					Feeder = true;
				}
			}
			if(Feeder)
			{
				AttackMissPlayerStaminaRegenM();
				FeededPlayer = true;
			}
		}
	}

	void SlingStoneM()
	{
		// Both timers count from BirthTime, which a counter resets, so a deflected rock gets a
		// fresh gravity delay and lifetime.
		if(BirthTime + GravityTime < Time.time && !rigidbody.useGravity)
		{
			rigidbody.useGravity = true;
		}
		if(BirthTime + LifeTime < Time.time)
		{
			ObjectPool.Recycle<AntRoverRockScr>(this);
		}
	}

	void PlayerDamagerM()
	{

		// On a counter, the x sign is the reverse of OnEnable, so the rock flies away from the
		// player. The spin is also reversed.
		if(Explorer.Countering)
		{
			Hitting = Agressions.HittingEnemy;
			rigidbody.velocity = Vector3.zero;
			rigidbody.useGravity = false;
			MoveVector = Vector3.zero;
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;
			rigidbody.drag = 0.0f;
			MoveVector = new Vector3((transform.position.x > PlayerS.transform.position.x) ? PossibleVects[VectChooser].x : -PossibleVects[VectChooser].x,
			                         PossibleVects[VectChooser].y, PossibleVects[VectChooser].z);
			BirthTime = Time.time;
			rigidbody.AddTorque(Random.Range(MinTorquer, MaxTorquer) *  new Vector3(0.0f, 0.0f, (transform.position.x > PlayerS.transform.position.x) ? -1.0f : 1.0f), ForceMode.Acceleration);
			rigidbody.AddForce(Speed * MoveVector, ForceMode.Acceleration);
			Trackingtong.PlayOneShotOnSecondary(DeflectingSound);
		}
		else if(!Explorer.Defending)
		{
			// The player is hit only while their CurrBattleState matches one of the two HitAreas
			// chosen at launch.
			foreach(Explore_Movement.PlayerBattleStates Arear in HitAreas)
			{
				if(Explorer.CurrBattleState == Arear)
				{
					PlayerHeatlhScript PlayerHealth = PlayerS.GetComponent<PlayerHeatlhScript>();
					PlayerHealth.CurrentHealth -= Damage;
					if(Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
					{
						Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
						Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
					}
					KillTheRockM();
				}
			}
		}
		else
		{
			ShieldDamagingM(Damage);
		}
	}

	void ShieldDamagingM(int Damager)
	{
		// The shield loses the full rock Damage and the rock breaks, so the player's health is not
		// touched.
		PlayerShieldScr PlayerShield = PlayerS.GetComponentInChildren<PlayerShieldScr>();
		PlayerShield.ShieldDuability -= Damager;
		Trackingtong.PlayOneShotOnSecondary(PlayerS.GetComponent<Explore_Movement>().CharacterSounds[8].Clip);
		KillTheRockM();
	}

	void KillTheRockM()
	{
		// The particle spawn and impact sound come before the rock returns to the pool.
		ObjectPool.Spawn(BreakingParticler, transform.position, transform.rotation);
		Trackingtong.PlayOneShotOnSecondary(ImpactSound);
		ObjectPool.Recycle<AntRoverRockScr>(this);
	}

	void AttackMissPlayerStaminaRegenM()
	{
		PlayerStaminaManagerScr StaminaManager = PlayerS.GetComponent<PlayerStaminaManagerScr>();
		// Adds StaminaRecovery to the player through the stamina manager attached to the player
		// object.
		StaminaManager.MakeChunkAddingM(StaminaRecovery);
	}
}
