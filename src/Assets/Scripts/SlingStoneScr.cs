using UnityEngine;

/// <summary>
/// Pooled projectile. OnEnable resets it on every spawn, and ObjectPool.Recycle returns it instead
/// of destroying it.
/// </summary>
public class SlingStoneScr : MonoBehaviour
{
	public float Speed;				//Speed of this stone, taken from Explore_Movement (SlingStoneSpeed)
	public float LifeTime;			//How long the stone will stay active if doesn't hit anything else
	public float GravityTime;		//Time in seconds after which gravity will effect stone;
	private float BirthTime;		//Time the stone was activated at
	public float MissOffset;		//How far away of the enemy the stone must land to count as miss
	private bool CanMiss;			//To prevent multiple miss showings
	public Vector3 MoveVector;		//Where is the stone moving; set up in Explore_Movement, when throwing
	public AudioClip EnemyImpactSound;	//Grab from main controller
	public AudioClip ShieldImpactSound;	//Grab from main controller
	public AudioClip WorldImpactSound;	//Grab from main controller
	private GameObject PlayerS;										//Created to not do FindWithTag everywhere
	private Explore_Movement Explorer;	//For assigning values for calculations of Stone special behaviour
	public enum EnemyAts							//Where is Enemy relative to Player when throwing?
	{
		EnemyAtLeft,
		EnemyAtRight,
		None
	}
	
	// Special options begin here
	
	public EnemyAts EnemAt;					//To check the option
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	
	void OnTriggerEnter(Collider CollDetekt)
	{
	  	if (CollDetekt.gameObject.tag == "Enemy")
		{
			// Uses Unity's implicit Object-to-bool conversion, which is false for a missing or
			// destroyed component.
			if (CollDetekt.gameObject.GetComponent<EnemyHealthPointsScript>() == true)
			{
				EnemyHealthPointsScript EnemyHealtho = CollDetekt.gameObject.GetComponent<EnemyHealthPointsScript>();
				if (EnemyHealtho.InCombat == true) //Needed to fix trigger overlap mess, since Enemy TOPS layer collider intersects with it
				{
					// A Monkan hit always damages. In MovingIn, MovingOut or Attacking it also
					// makes the Monkan fall.
					if (EnemyHealtho.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Monkan)
					{
						if (EnemyHealtho.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingIn ||
							EnemyHealtho.CurrCombatState == EnemyHealthPointsScript.CombatStates.MovingOut ||
							EnemyHealtho.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking)
						{
							CanMiss = false;
							Explorer.SlingStoneDamagerM(CollDetekt.gameObject, transform.position);
							EnemyHealtho.MakeMonkanFallM();
							ObjectPool.Recycle(this);
						}
						else
						{
							CanMiss = false;
							Explorer.SlingStoneDamagerM(CollDetekt.gameObject, transform.position);
							ObjectPool.Recycle(this);
						}
					}
					else if (EnemyHealtho.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos)
					{
						// Zompos never takes damage. The first touch reports one miss and turns
						// the stone into a trigger so it passes through. Velocity is saved and
						// restored around the isTrigger change to keep the flight going.
						if (CanMiss == true)
						{
							CanMiss = false;
							Explorer.MissShowingM();
							Vector3 TempVel = rigidbody.velocity;
							collider.isTrigger = true;
							rigidbody.velocity = TempVel;
						}
					}
					else if (EnemyHealtho.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
					{
						collider.isTrigger = true;
						if (EnemyHealtho.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking)
						{
							// CanMiss is cleared before Recycle, so the Stunned/miss check below
							// cannot also report a miss on this frame.
							CanMiss = false;
							EnemyHealtho.MakeBlowieMunchM();
							ObjectPool.Recycle(this);
						}
						if (EnemyHealtho.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned)
						{
							CanMiss = false;
							Explorer.SlingStoneDamagerM(CollDetekt.gameObject, transform.position);
							ObjectPool.Recycle(this);
						}
						else if (CanMiss == true)
						{
							CanMiss = false;
							Explorer.MissShowingM();
							Vector3 TempVel = rigidbody.velocity;
							collider.isTrigger = true;
							rigidbody.velocity = TempVel;
						}
					}
					else
					{
						CanMiss = false;
						Explorer.SlingStoneDamagerM(CollDetekt.gameObject, transform.position);
						ObjectPool.Recycle(this);
					}
				}
			}
			else if (CollDetekt.gameObject.GetComponent<BossHealthPointsScript>()==true)
			{
				CanMiss = false;
				Explorer.BossStoneDamagerM(CollDetekt.gameObject, transform.position);
				ObjectPool.Recycle(this);
			}
		}
		// Shields are checked by tag separately from enemies. A hit damages the shield and
		// recycles the stone.
		if (CollDetekt.gameObject.tag == "Shield")
		{
		  	Explorer.NewSlingStoneShieldDamagerM(CollDetekt.gameObject, transform.position);
		  	ObjectPool.Recycle(this);
		}
	}
	
	/// <summary>
	/// Solid contacts report damage at contacts[0].point rather than at the stone's position.
	/// </summary>
	void OnCollisionEnter(Collision CollDetekt)
	{
		if (CollDetekt.gameObject.tag == "Enemy")
		{
			if (CollDetekt.gameObject.GetComponent<EnemyHealthPointsScript>() == true)
			{
				EnemyHealthPointsScript EnemyHealtho = CollDetekt.gameObject.GetComponent<EnemyHealthPointsScript>();
				if (EnemyHealtho.InCombat == true) //Needed to fix trigger overlap mess, since Enemy TOPS layer collider intersects with it
				{
					if (EnemyHealtho.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
					{
						collider.isTrigger = true;
						if (EnemyHealtho.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking)
						{
							CanMiss = false;
							EnemyHealtho.MakeBlowieMunchM();
							ObjectPool.Recycle(this);
						}
						if (EnemyHealtho.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned)
						{
							CanMiss = false;
							Explorer.SlingStoneDamagerM(CollDetekt.gameObject, transform.position);
							ObjectPool.Recycle(this);
						}
						else if (CanMiss == true)
						{
							CanMiss = false;
							Explorer.MissShowingM();
							Vector3 TempVel = rigidbody.velocity;
							collider.isTrigger = true;
							rigidbody.velocity = TempVel;
						}
					}
					else if (EnemyHealtho.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Volcanoid)
					{
						// Volcanoid is only damaged in its secondary states. Otherwise each
						// collision reports a miss without clearing CanMiss, and the stone stays
						// solid and alive.
						if (EnemyHealtho.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle ||
							EnemyHealtho.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondMoveIn ||
							EnemyHealtho.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondMoveOut ||
							EnemyHealtho.CurrCombatState == EnemyHealthPointsScript.CombatStates.OtherAttacking)
						{
							CanMiss = false;
							Explorer.SlingStoneDamagerM(CollDetekt.gameObject, CollDetekt.contacts[0].point);
							ObjectPool.Recycle(this);
						}
						else
						{
							Explorer.MissShowingM();
						}
					}
					else if (EnemyHealtho.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ElDuro)
					{
						// ElDuro is only damaged in SecondaryIdle. Any other state reports a miss
						// and keeps the stone.
						if (EnemyHealtho.CurrCombatState == EnemyHealthPointsScript.CombatStates.SecondaryIdle)
						{
							CanMiss = false;
							Explorer.SlingStoneDamagerM(CollDetekt.gameObject, CollDetekt.contacts[0].point);
							ObjectPool.Recycle(this);
						}
						else
						{
							Explorer.MissShowingM();
						}
					}
					else if (EnemyHealtho.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos)
					{
						if (CanMiss == true)
						{
							CanMiss = false;
							Explorer.MissShowingM();
							Vector3 TempVel = rigidbody.velocity;
							collider.isTrigger = true;
							rigidbody.velocity = TempVel;
						}
					}
					else if (CollDetekt.gameObject.GetComponent<EnemyHealthPointsScript>().InCombat==true)
					{
						CanMiss = false;
						Explorer.SlingStoneDamagerM(CollDetekt.gameObject, CollDetekt.contacts[0].point);
						ObjectPool.Recycle(this);
					}
				}
			}
			else if (CollDetekt.gameObject.GetComponent<BossHealthPointsScript>()==true)
			{
				CanMiss = false;
				Explorer.BossStoneDamagerM(CollDetekt.gameObject, CollDetekt.contacts[0].point);
				ObjectPool.Recycle(this);
			}
			else if (CollDetekt.gameObject.GetComponent<ElDuroEyeBallScr>()==true)
			{
				CanMiss = false;
				CollDetekt.gameObject.GetComponent<ElDuroEyeBallScr>().MakeElDuroFallM();
				ObjectPool.Recycle(this);
			}
			else if (CollDetekt.gameObject.GetComponent<VolcarillaAssTriggerScr>()==true)
			{
				CanMiss=false;
				CollDetekt.gameObject.GetComponent<VolcarillaAssTriggerScr>().MakeVolcarillaTurnM();
				ObjectPool.Recycle(this);
			}
		}
	}
	
	
	void OnEnable() //Whenever recycled, sets up back properties for momo
	{
		CanMiss = true;
		collider.isTrigger = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.useGravity = false;
		MoveVector = Vector3.zero;
		// Momentum is cleared before the impulse below, so a recycled stone only carries the new
		// launch.
		rigidbody.velocity = Vector3.zero; //To make sure old momentum is deleted
		rigidbody.drag = 0;
		// Needs the player to exist at spawn time; the lookup runs once and is then cached.
		if (Explorer == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		if (Explorer.TouchedEnemy != null)
		{
			// A tie in x counts as the enemy being on the right.
			if (PlayerS.transform.position.x <= Explorer.TouchedEnemy.transform.position.x)
			{
				EnemAt = EnemyAts.EnemyAtRight;
			}
			else
			{
				EnemAt = EnemyAts.EnemyAtLeft;
			}
		}
		else
		{
			EnemAt = EnemyAts.None;
		}
		// The launch vector is read from the player at spawn. For example, Speed 5 with a vector
		// of (1,0.2,0) gives an impulse of (5,1,0).
		MoveVector = Explorer.StoneLaunchVect;
		BirthTime = Time.time;
		rigidbody.AddForce(Speed*MoveVector, ForceMode.Impulse);
	}
	
	void Update() //Normal uberer task
	{
		SlingStoneM();
		MissDetectM();
	}
	/// <summary>
	/// A miss is counted once the stone's bounds have fully passed the enemy's far edge plus
	/// MissOffset. For example, enemy max.x 10 with offset 0.5 means a miss once the stone's min.x
	/// exceeds 10.5. EnemAt is then set to None so the miss shows once.
	/// </summary>
	void MissDetectM()	//Detects if stone missed enemy in MissOffset distance, used when target enemy exists
	{
		if (CanMiss == true)
		{
			switch(EnemAt)
			{	
			case EnemyAts.None:
				break;
			case EnemyAts.EnemyAtRight:
				// Clears EnemAt if the enemy is gone, which is why EnemAt is re-checked before
				// TouchedEnemy is dereferenced.
				DetectIfEnemNullM();
				if (EnemAt != EnemyAts.None &&
				    collider.bounds.min.x > Explorer.TouchedEnemy.collider.bounds.max.x + MissOffset)
				{
					Explorer.MissShowingM();
					EnemAt = EnemyAts.None;
				}
				break;
				
			case EnemyAts.EnemyAtLeft:
				DetectIfEnemNullM();
				if (EnemAt != EnemyAts.None &&
				    collider.bounds.max.x < Explorer.TouchedEnemy.collider.bounds.min.x - MissOffset)
				{
					Explorer.MissShowingM();
					EnemAt = EnemyAts.None;
				}
				break;
			}
		}
	}
	
	void DetectIfEnemNullM()	//Check if TouchedEnemy is not yet destroyed
	{
		if (Explorer.TouchedEnemy == null)
		{
			EnemAt = EnemyAts.None;
		}
	}
	
	void SlingStoneM()	//General mechanic of SlingStone, for update
	{
		// Both timers count from BirthTime. For example, birth at 3 with GravityTime 0.5 and
		// LifeTime 2 turns gravity on after 3.5 and recycles after 5.
		if (BirthTime + GravityTime < Time.time && rigidbody.useGravity == false)
		{
			rigidbody.useGravity = true;
		}
		if (BirthTime + LifeTime < Time.time)
		{
		  ObjectPool.Recycle(this);
		}
	}
}
