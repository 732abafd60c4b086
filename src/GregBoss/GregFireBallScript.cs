/*
 * A pooled fireball is launched on enable, either upward at a random angle or straight down at the
 * player's depth. Hitting a platform or enemy makes it burst. Hitting the floor leaves it burning
 * in place (Litting) when its spawn roll is within FireChance, and bursts it otherwise. A burning
 * fireball hurts the player on solid contact, and when the player enters its trigger it calls the
 * "Mr Handy" object over to relight a candle. MaxTime sets its life and is extended on landing;
 * once the time passes, the object is recycled.
 */
using UnityEngine;
using System.Collections;

public class GregFireBallScript : MonoBehaviour {
	
	public enum Modes{Upping, Falling, Litting}
	
	public float[] Speeds;
	public int Damage;
	public float[] VectorXs;
	public float DispTime;
	public float GroundTime;
	private float MaxTime;
	public float FireChance;
	private float Chancer;
	
	public SphereCollider FireColl;
	public SphereCollider HandyColl;
	
	private PlayerTrackingFunctions Trackingong = new PlayerTrackingFunctions();
	private GameObject MrHandyMan;
	private bool Litting;
	
	public ParticleSystem SecParts;
	
	public AudioClip ImpactSound;
	public AudioClip StaySound;
	
	public Modes FireMode;
	
	private bool Bom;
	/// <summary>
	/// Landing overwrites FireMode with Litting, so the inspector mode is saved here and restored
	/// on each enable.
	/// </summary>
	private Modes StartMode;
	
	void Awake()
	{
		StartMode = FireMode;
	}
	
	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.tag == "Platform" || Detektor.tag == "Enemy")
		{
			if (FireMode != Modes.Litting)
			{
				MakePartsBoom();
			}
		}
		if (Detektor.tag == "Floor")
		{
			if (FireMode != Modes.Litting)
			{
				// Chancer is rolled from 0 to 100 on enable, so FireChance acts as a percentage:
				// at 30, roughly three in ten floor hits keep burning.
				if (Chancer <= FireChance)
				{
					rigidbody.velocity = Vector3.zero;
					FireMode = Modes.Litting;
					// GroundTime is added to the existing deadline rather than counted from the
					// moment of landing.
					MaxTime += GroundTime;
					Trackingong.PlayOneShotOnSpecific(audio, StaySound);
				}
				else
				{
					MakePartsBoom();
				}
			}
		}
		if (Detektor.tag == "Player")
		{
			if (FireMode == Modes.Litting)
			{
				HandyTurner();
			}
			else
			{
				GameObject PlayerObjt = Detektor.gameObject;
				Explore_Movement Explorer = PlayerObjt.GetComponent<Explore_Movement>();
				if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
				{
					if (PlayerObjt.transform.position.x >= transform.position.x)
					{
						PlayerDamageAndToss(PlayerObjt, Explorer, PlayerObjt.GetComponent<PlayerHeatlhScript>(), Damage, Vector3.right, 0.1f);
					}
					else
					{
						PlayerDamageAndToss(PlayerObjt, Explorer, PlayerObjt.GetComponent<PlayerHeatlhScript>(), Damage, Vector3.right, -0.1f);
					}
				}
				// This runs even when the player is not Exploring. The airborne fireball is not
				// burst; it only gets slower particles and 0.38 extra seconds.
				particleSystem.startSpeed = 0.14f;
				MaxTime += 0.38f;
			}
		}
	}
	void OnCollisionEnter(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Player" && FireMode == Modes.Litting)
		{
			GameObject PlayerObjt = Detektor.gameObject;
			Explore_Movement Explorer = PlayerObjt.GetComponent<Explore_Movement>();
			if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
			{
				if (PlayerObjt.transform.position.x >= transform.position.x)
				{
					PlayerDamageAndToss(PlayerObjt, Explorer, PlayerObjt.GetComponent<PlayerHeatlhScript>(), Damage, Vector3.right, 0.1f);
				}
				else
				{
					PlayerDamageAndToss(PlayerObjt, Explorer, PlayerObjt.GetComponent<PlayerHeatlhScript>(), Damage, Vector3.right, -0.1f);
				}
			}
			MakePartsBoom();
		}
	}
	
	void OnEnable () {
		Bom = false;
		if (FireMode == Modes.Litting)
		{
			FireMode = StartMode;
		}
		FireColl.isTrigger = true;
		FireColl.enabled = true;
		HandyColl.enabled = false;
		Vector3 UpVector;
		// Speeds and VectorXs each need at least two entries, which are read as the minimum and
		// maximum.
		float Speed = Random.Range(Speeds[0], Speeds[1]);
		switch (FireMode)
		{
		case Modes.Upping:
			UpVector = new Vector3(Random.Range(VectorXs[0], VectorXs[1]), 1.0f, 0.0f);
			rigidbody.velocity = new Vector3(UpVector.x * Speed, UpVector.y * Speed, 0.0f);
			break;
			
		case Modes.Falling:
			// Placed just in front of the player's Z so that it falls in the player's plane.
			transform.position = new Vector3(transform.position.x, transform.position.y, GameObject.FindWithTag("Player").transform.position.z - 0.0001f);
			UpVector = Vector3.down;
			rigidbody.velocity = new Vector3(UpVector.x * Speed, UpVector.y * Speed, 0.0f);
			break;
		}
		MaxTime = Time.time + DispTime;
		Litting = false;
		Chancer = Random.Range(0.0f, 100.0f);
	}
	void Update () {
		MaxTimerMethod();
		CollsManagerMethod();
		if (Litting)
		{
			BeingLitMethod();
		}
	}
	void CollsManagerMethod()
	{
		if (FireMode == Modes.Litting && !Bom)
		{
			if (!HandyColl.enabled)
			{
				// Runs once after landing, guarded by HandyColl.enabled. FireColl becomes solid so
				// player contact arrives through OnCollisionEnter, and HandyColl is switched on.
				FireColl.isTrigger = false;
				FireColl.enabled = true;
				HandyColl.enabled = true;
			}
		}
		else if (FireMode == Modes.Litting && Bom)
		{
			FireColl.enabled = false;
			HandyColl.enabled = false;
		}
	}
	void MaxTimerMethod()
	{
		if (Time.time > MaxTime)
		{
			// If the helper is still heading here, it is sent back to Following before recycling,
			// so it is not left with an old target.
			if (Litting)
			{
				MrHandyMan.GetComponent<MrHandyCharacterScript>().LittinVector = Vector3.zero;
				MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
				Litting = false;
			}
			ObjectPool.Recycle<GregFireBallScript>(this);
		}
	}
	void PlayerDamageAndToss(GameObject Player, Explore_Movement Explorer, PlayerHeatlhScript Health, int Damage, Vector3 PushVector, float PushForce)
	{
		// Zeroes the player's velocity and applies an impulse of ±0.1 along X. The player stays
		// Tossed until PlayerResetter restores Exploring 0.35 seconds later.
		Player.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		Player.rigidbody.velocity = Vector3.zero;
		Health.CurrentHealth -= Damage;
		Explorer.Over_State = Explore_Movement.Player_States.Tossed;
		Player.rigidbody.AddForce(PushVector * PushForce, ForceMode.Impulse);
		StartCoroutine(PlayerResetter(Explorer));
	}
	IEnumerator PlayerResetter(Explore_Movement PlayerStater)
	{
		yield return new WaitForSeconds(0.35f);
		PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
	}
	void HandyTurner()
	{
		MrHandyMan = GameObject.Find("Mr Handy");
		// The helper is sent only while it is Following and its CandleLifeTime is zero or below.
		if ((MrHandyMan != null) && (MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState == MrHandyCharacterScript.MrHandyStates.Following) &&
			(MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime <= 0 && MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime <= 0))
		{
			MrHandyMan.GetComponent<MrHandyCharacterScript>().LittinVector = 
				new Vector3(transform.position.x, transform.position.y, MrHandyMan.transform.position.z);
			MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.LittingCandles;
			Litting = true;
		}
	}
	void BeingLitMethod()
	{
		// Arrival means being within 0.05 units in the XY plane, because the target point uses the
		// helper's own Z. On arrival the candle is refilled to MaxCandleLife.
		if (Vector3.Magnitude(MrHandyMan.transform.position - 
			     new Vector3(transform.position.x, transform.position.y, MrHandyMan.transform.position.z)) <= 0.05f)
		{
			MrHandyMan.GetComponent<MrHandyCharacterScript>().LittinVector = Vector3.zero;
			MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime = MrHandyMan.GetComponent<MrHandyCharacterScript>().MaxCandleLife;
			MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
			Litting = false;
		}
	}
	void MakePartsBoom()
	{
		// Bom makes the burst happen once. Life is cut to the secondary particles' lifetime, so
		// they finish before recycling.
		if (!Bom)
		{
			rigidbody.velocity = Vector3.zero;
			particleSystem.Stop();
			Trackingong.PlayOneShotOnSpecific(audio, ImpactSound);
			FireColl.enabled = false;
			HandyColl.enabled = false;
			SecParts.Play();
			MaxTime = Time.time + SecParts.startLifetime;
			GetComponent<LightBackPositionerScript>().LightObject.GetComponent<AttackLightKiller2>().enabled = true;
			Bom = true;
		}
	}
}
