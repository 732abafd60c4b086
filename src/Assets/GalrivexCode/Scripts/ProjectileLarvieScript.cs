using UnityEngine;
using System.Collections;

/// <summary>
/// Pooled enemy projectile. OnEnable picks its lifetime, bounce count and aim. It explodes on
/// touching the player, on hitting the floor with no bounces left, or when DeathTime passes. It is
/// recycled DisappTime after an animation completes.
/// </summary>
public class ProjectileLarvieScript : MonoBehaviour {

	// MothManager
	MoothQueenFightManager MothManager;
	// death timers
	public float DeathTime;
	public float MinLifeTime;
	public float MaxLifeTime;
	// Explosion values 
	public float ExplosionRadio;
	public float ExplosionPrower;
	public float ExplosionUpLift;
	// how long it takes to blpw uo after projectile dies
	public float ExplosionDelay;
	// disappear time after explodes to player
	public float DisappTime;
	// speed
	public float Speed;
	// offests for stuff
	public float OffsetX;
	public float OffsetY;
	// how does this move around
	public MissileType ProjectileType;
	// Player hp taker awayer
	public int ExplosionDamage;
	// bounce values
	public int BouncesLeft;
	public int MinBounces;
	public int MaxBounces;
	// How many bounces.. phase 2=1/25
	public int BounceFraction;
	// animation
	tk2dSpriteAnimator Animals;
	// explosion Sound
	public AudioClip ExplosionSound;
	/// <summary>
	/// Makes damage, sound and the boom animation happen once per life. OnEnable resets it.
	/// </summary>
	bool MasterExploder;

	//shot VEctor
	Vector3 ShotVector;

	IEnumerator PlayerRestore(GameObject Player)
	{
		// wait 0.3 seconds
		yield return new WaitForSeconds(0.3f);
		// restore movment
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
	}

	void OnCollisionEnter(Collision Triggertor)
	{
		// go boom if we hit player
		if (Triggertor.gameObject.tag == "Player")
		{ ExplodeM();}
		// do a bounce if on floor
		if (Triggertor.gameObject.tag == "Floor" || Triggertor.gameObject.tag == "Platform")
		{
			// check for bounces
			if (BouncesLeft <=0)
			{ ExplodeM();}
			else // do a bounce
			{ BounceM(Triggertor.contacts[0]);}
		}
	}

	/// <summary>
	/// Returns true only when a player was tossed. Velocity and ShotVector are cleared on every
	/// call, even after the first explosion, so Update stops adding force.
	/// </summary>
	bool ExplodeM()
	{

		bool WasTossed = false;
		// stop movement
		rigidbody.velocity = Vector3.zero;
		// shot vector
		ShotVector = Vector3.zero;
		if (MasterExploder == false)
		{
			// get objects in radius
			Collider[] Boomer = Physics.OverlapSphere(this.transform.position, ExplosionRadio);
			
			// Stops at the first collider tagged Player, so the player is damaged once even with
			// several colliders in range.
			for (int i = 0; i< Boomer.Length;i++)
			{
				// check if on is a player
				if (Boomer[i].tag == "Player")
				{
					// get reference of player
					GameObject Player = Boomer[i].gameObject;

					// damage player
					Player.gameObject.GetComponent<PlayerHeatlhScript>().CurrentHealth = Player.gameObject.GetComponent<PlayerHeatlhScript>().CurrentHealth - ExplosionDamage;

					// make sure text is not on
					if (Player.gameObject.GetComponent<DialogScript>().enabled== true)
					{ 
						Player.gameObject.GetComponent<DialogIconScript>().enabled= false;
						Player.gameObject.GetComponent<DialogBoxScript>().enabled= false;
						Player.gameObject.GetComponent<DialogScript>().enabled = false;
					}
					
					// cap off player from movement
					Player.gameObject.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
					// get that player tossedm get tossed , get tossed.
					Player.rigidbody.AddExplosionForce(ExplosionPrower, this.transform.position, ExplosionRadio, ExplosionUpLift, ForceMode.Impulse);

					// restore movement
					StartCoroutine(PlayerRestore(Player.gameObject));
					WasTossed = true;
					// exit loop
					break;
					
				}
			}

			// play explosion animamtion
			audio.PlayOneShot(ExplosionSound);
			Animals.Play("Larvie Boom");
			MasterExploder = true;
			
		}
	 
		return WasTossed;
	}

	/// <summary>
	/// Reflects the last shot vector about the floor normal and relaunches at Speed. For example,
	/// (1,-1,0) off normal (0,1,0) becomes (1,1,0). RandomMiss never sets ShotVector, so its
	/// reflection is zero and the bounce only stops it.
	/// </summary>
	void BounceM(ContactPoint Pointer)
	{
		// lower bounces
		BouncesLeft = BouncesLeft -1;


		// get vectors for bounces
		rigidbody.velocity = Vector3.zero;

		Vector3 IncomingVector = ShotVector;
		ShotVector = Vector3.zero;
		
		ShotVector = Vector3.Reflect(IncomingVector, Pointer.normal);

		// throw the larvie agian
		rigidbody.AddForce(ShotVector * Speed, ForceMode.VelocityChange);
	}

	 
	IEnumerator DispairerTime()
	{
		yield return new WaitForSeconds(DisappTime);
		// recycle 
		ObjectPool.Recycle<ProjectileLarvieScript>(this);
	}

	/// <summary>
	/// Runs whenever the animator reports a completed clip.
	/// </summary>
	void ExplosionAnimationCompleteDelegate( tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip )
	// delgator for aniamtion to go boom
	{

		// despear
		StartCoroutine (DispairerTime());
		 
	}

	void OnEnable()
	{
		MasterExploder = false;
		if (MothManager == null)
		{
			// get reference 
			MothManager = GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>();
		}

		if (Animals == null)
		{
			// get reference for animations
			Animals = this.GetComponent<tk2dSpriteAnimator>();
		}
		// set death timer
		DeathTime= Time.time + Random.Range(MinLifeTime, MaxLifeTime);

		// check if we bounce
		BossHealthPointsScript HealthBoss = MothManager.FlyingQueen.GetComponent<BossHealthPointsScript>();
		// Bounces start once the boss has lost MaxHp/BounceFraction. For example, MaxHp 100 and
		// BounceFraction 4 give bounces at CurrentHp <= 75. The int Random.Range excludes
		// MaxBounces.
		if (HealthBoss.CurrentHp <= HealthBoss.MaxHp- HealthBoss.MaxHp/BounceFraction)
		{BouncesLeft = Random.Range(MinBounces, MaxBounces);}
		else 
		{BouncesLeft = 0;}
		 

		// get shot vectors
		if (this.ProjectileType == MissileType.Directed)
		{
			// Depends on the player object carrying exactly this name.
			GameObject Player = GameObject.Find("Main Character(Clone)");
			Explore_Movement PlayerMove = Player.GetComponent<Explore_Movement>();
			// 50/50 chance
			if (Random.Range(0,10000) <=5000)
			{
				// get positions
				Vector3 Fire = Player.transform.position - transform.position;

				// pull diretion values from player
				float Xer = Mathf.InverseLerp(0,PlayerMove.Movement_Speed * ((PlayerMove.right==true) ? 1 : -1),PlayerMove.MovementVector.x ) * ((PlayerMove.right==true) ? 1 : -1) * OffsetX;
				// On the ground the range is 0..0, where InverseLerp returns 0, so no vertical
				// lead.
				float Yer = Mathf.InverseLerp(0,PlayerMove.Values[54].ParamValue * ((PlayerMove.GroundBelow == true) ? 0 : (PlayerMove.CurAir >= PlayerMove.PreAir) ? 1 : -1),PlayerMove.MovementVector.y ) * ((PlayerMove.CurAir >= PlayerMove.PreAir) ? 1 : -1) * OffsetY;

				Fire = new Vector3(Fire.x+Xer,Fire.y+Yer,Fire.z);
				
				// Not normalized: the distance scales the push in Update. For example, distance 4
				// with Speed 3 gives a velocity change of 12.
				ShotVector = Fire;
			}
			else
			{
				ShotVector = Player.transform.position - this.transform.position;
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
		// Re-pushes only while "Larvie Falling" plays and speed is below Speed, so a slowed
		// projectile is driven again each frame.
		if (this.ProjectileType == MissileType.Directed)
		{
			// push away pushers if need
			if (rigidbody.velocity.magnitude < Speed && Animals.CurrentClip.name == "Larvie Falling")
			{
				 rigidbody.AddForce(ShotVector * Speed, ForceMode.VelocityChange);
			}
		}
		// check for death
		if (Time.time > DeathTime)
		{
			// large esplosion!!!
			ExplodeM();
		}
		// look for animation completion
		Animals.AnimationCompleted = ExplosionAnimationCompleteDelegate;
	}


	public enum MissileType { Directed, RandomMiss }
}
