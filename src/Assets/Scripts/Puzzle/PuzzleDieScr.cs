using UnityEngine;

/// <summary>
/// Pooled die. It falls with random spin and hurts the player while Falling if moving fast enough.
/// It settles once nearly still, then shrinks and is recycled.
/// </summary>
public class PuzzleDieScr : MonoBehaviour {


	// oncollision with player
	// if thrown higher 

	// damage on collide
	public int Damage;
	public float PushForce;
	// damage thrershhold
	public float DamageThresh;

	// physics material for when thrown
	public PhysicMaterial StartMat;



	// spawn values
	public float MinLaunchSpeed;
	public float MaxLaunchSpeed;
	public float GrowSpeed;
	// The many different sizes
	public float MinSizer;
	public float MaxSizer;
	float SizeHolder;
	public float MinGroundTime;
	public float MaxGroundTime;
	float MaxTimeHolder;
	// fade value
	public float MinFadeSpeed;
	public float MaxFadeSpeed;
	float FadeSpeed;


	// torque values
	public float MinTorqueSpeed;
	public float MaxTorqueSpeed;

	// sates
	public	enum Staters {Falling,Fell,Disappearing};
	public Staters CurrState ;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnCollisionEnter(Collision Detektor)
	// falling circle to hurt player
	{
		
		if (CurrState == Staters.Falling)
		{
			// hurt player when first falling
			if (Detektor.gameObject.tag == "Player")
			{
				// check velocity
				if ( rigidbody.velocity.magnitude >= DamageThresh/2 || rigidbody.angularVelocity.magnitude>= DamageThresh)
				{
					// player damage
					Trackingtong.PlayerDamageAndToss(Detektor.gameObject, Damage, (Detektor.gameObject.transform.position - this.transform.position).normalized,PushForce );

				}
			}	
		}
	}
	
	void OnEnable()
	// used to start stomething back up after going dormant
	{

		// reset physics material
		collider.material = StartMat;

		// making the fading speed
		FadeSpeed = Random.Range(MinFadeSpeed,MaxFadeSpeed);
		// reset switcher
		CurrState = Staters.Falling;
		// getting random size
		SizeHolder = Random.Range(MinSizer,MaxSizer);
		// make the object launch forward
		this.transform.localScale = new Vector3 (0.05f,0.05f,0.05f);

		// RANDOM TORQUE
		float TorqueSpeed = Random.Range(MinTorqueSpeed,MaxTorqueSpeed);
		// Each axis is drawn in -1..1 without normalizing, so the torque size varies up to about
		// 1.73 * TorqueSpeed.
		Vector3 TorqueVector = new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f),Random.Range(-1f,1f));

		// random rotation
		this.transform.rotation = Quaternion.Euler(Random.Range(0f,360f),Random.Range(0f,360f),Random.Range(0f,360f));
		// attempt to halt physics
		rigidbody.velocity = Vector3.zero;
		// halt rotation
		rigidbody.angularVelocity = Vector3.zero;
		// ROTATION
		rigidbody.constraints = (RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ);

		// random rotation
		rigidbody.AddTorque(TorqueVector * TorqueSpeed,ForceMode.Impulse);
		// fall down
		rigidbody.AddForce(Vector3.down * Random.Range(MinLaunchSpeed,MaxLaunchSpeed),ForceMode.Impulse);
	}

	void FixedUpdate()
	// physics calls
	{
		// try for gravity
		rigidbody.velocity = rigidbody.velocity + Physics.gravity * 0.02f;
	}

	// Update is called once per frame
	void Update () {

		// call uberM
		UberM ();
	}
	void UberM()
	// My state machine for managing the effects
	{
		// state switcher
		switch (CurrState)
		{
			case Staters.Falling:
				// call grow method
				GrowM();
				// call fell switch
				FallSwitcherM();
			break;
			case Staters.Fell:
				// check ground method
				GroundM();
			break;
			case Staters.Disappearing:
				// disperse and die
				DisperM ();
			break;


		}
	}

	void DisperM()
	// shrink into whateevr
	{
		// object shrinkage
		Vector3 NextSize = this.transform.localScale;
	
		// Shrinks FadeSpeed per frame down to 0.05, the same size it spawns at.
		if (NextSize.x > 0.05f)
		{
			// raandomly choose fade speed
			NextSize = NextSize -new Vector3(FadeSpeed,FadeSpeed,FadeSpeed);
			this.transform.localScale = NextSize;
		}
		else 
		{
			// RECYCLE EFFECT
			ObjectPool.Recycle<Transform>(this.transform);
		}
	}

	void GroundM()
	// after fell, manage return or switch states
	{
		// after certain time, disappear
		if (Time.time > MaxTimeHolder)
		{CurrState = Staters.Disappearing;}

	}
	
	void FallSwitcherM ()
	// check and change state  to completions
	{
		// Both linear and angular speed must be at most 0.1 before it counts as landed.
		if ( rigidbody.velocity.magnitude <= 0.1f)
		{
			if (rigidbody.angularVelocity.magnitude<= 0.1f)
			{
				// disable slip
				collider.material = null;
				// stop rotation
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;

				// stos movement.. lets make this easy as.. it contracts 
				MaxTimeHolder = Time.time + Random.Range(MinGroundTime, MaxGroundTime);
				// change state
				CurrState = Staters.Fell;
			}
		}
	}

	void GrowM ()
	// make object ingrow or to maximum
	{
		Vector3 SizerObjt = new Vector3(SizeHolder,SizeHolder,SizeHolder);
		if (this.transform.localScale.x < (SizerObjt.x - 0.01f)) // round off random
		{ this.transform.localScale = Vector3.Lerp(this.transform.localScale, SizerObjt, GrowSpeed);}
		else
		{ this.transform.localScale = SizerObjt;} 
	}
}
