/*
 * A pooled projectile fired at the player's position at a random speed when enabled. It grows from
 * zero scale, then pulses its size along IdleWoomCurve, while always facing the camera and rolling
 * in one random direction. Touching any trigger makes it crash: the collider turns off, drag is
 * added and it shrinks, then plays particles, stays hidden for 4 seconds and returns to the pool.
 * Leaving the ±14 cube while idling makes it shrink and return to the pool at once, without
 * particles.
 */
using UnityEngine;

public class PuzzleShotFabScr : MonoBehaviour {

	GameObject PlayerS; 

	public int Damage; 
	public float PushForce; 

	public Vector3 Sizer; 
	Vector3 Syzter; 
	
	public float MinSpeed; 
	public float MaxSpeed; 

	public float GrowSpeed; 
	public float ShrinkSpeed; 

	public float RottingSpeed; 
	float RottHolder; 

	public float IdleResizer; 
	public float CurveTime; 

	float StartTimeHolder; 
	float MaxTimeHolder; 

	public AnimationCurve IdleWoomCurve; 

	public enum Staters
	{
		Growing, 
		Idling, 
		Shrinking, 
		Invisible
	}

	public enum Rotters
	{
		ToLeft, 
		ToRight
	}
	public Staters CurrState; 
	public Rotters Rotter; 

	Transform CameraMan; 

	PlayerTrackingFunctions Trackintong = new PlayerTrackingFunctions(); 

	bool SafeGuard; 
	bool Damaged; 

	Transform Former; 

	/// <summary>
	/// Any trigger contact makes it crash; only the player takes damage, pushed away from the
	/// shot's centre.
	/// </summary>
	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player" && !Damaged)
		{
			Vector3 Direct = Detektor.gameObject.transform.position - transform.position; 
			Trackintong.PlayerDamageAndToss(Detektor.gameObject, Damage, Direct.normalized, PushForce); 
			Damaged = true; 
		}
		CrashingM(); 
	}

	void OnEnable ()
	{
		collider.enabled = true; 
		Damaged = false; 

		SafeGuard = false; 

		particleSystem.Stop(); 
		particleSystem.Clear(); 

		if (CameraMan == null)
		{
			CameraMan = GameObject.FindWithTag("MainCamera").transform; 
		}

		// Starting at zero scale gives Growing something to lerp up from.
		transform.localScale = Vector3.zero; 
		GetComponent<tk2dSpriteAnimator>().Play();

		CurrState = Staters.Growing; 

		// Random.Range(0, 1000) gives 0–999, so ToLeft wins 501 times in 1000.
		if (Random.Range(0, 1000) <= 500)
		{
			Rotter = Rotters.ToLeft; 
		}
		else 
		{
			Rotter = Rotters.ToRight; 
		}

		if (PlayerS == null)
		{
			PlayerS = GameObject.FindWithTag("Player"); 
		}

			rigidbody.drag = 0; 
		// Velocity is set only here, so the shot flies straight at where the player was.
		rigidbody.velocity = (PlayerS.transform.position - transform.position).normalized * Random.Range(MinSpeed, MaxSpeed); 
	}
	
	void Update () 
	{
		SizerM(); 
		RottingM(); 

		switch(CurrState)
		{
		case Staters.Growing:
			GrowingM(); 
			break; 
		case Staters.Idling:
			IdlingM();
			break; 
		case Staters.Shrinking:
			ShrinkingM(); 
			break; 
		case Staters.Invisible:
			InvisibleM(); 
			break; 
		}
	}

	void CrashingM()
	{
		collider.enabled = false; 
		rigidbody.drag = 8; 
		CurrState = Staters.Shrinking; 
	}

	void InvisibleM()
	{
		if (Time.time > MaxTimeHolder)
		{
			ObjectPool.Recycle(transform); 
		}
	}

	void ShrinkingM()
	{
		// While shrinking the target is zero, so this fires once the X scale falls to 0.05 or
		// less.
		if (transform.localScale.x <= Syzter.x + 0.05f)
		{
			rigidbody.velocity = Vector3.zero; 
			if (!SafeGuard)
			{
				// SafeGuard tells a boundary exit (recycle now) apart from a crash (particles,
				// then a 4-second wait).
				MaxTimeHolder = Time.time + 4; 
				particleSystem.Play(); 
				CurrState = Staters.Invisible; 
			}
			else 
			{
				ObjectPool.Recycle(transform); 
			}
		}
	}

	void IdlingM()
	{ 
		float Timer = Time.time; 

		// A new pulse cycle of CurveTime seconds starts whenever the last one ends, including at
		// once on entering Idling with an old end time.
		if (Timer > MaxTimeHolder)
		{
			StartTimeHolder = Timer; 
			MaxTimeHolder = StartTimeHolder + CurveTime; 
		}

		SafeGuardM(); 
	}

	void SafeGuardM()
	{
		Vector3 Posser = transform.position; 

		if (Posser.x >= 14 || Posser.x <= -14 || Posser.y >= 14 || Posser.y <= -14 || Posser.z >= 14 || Posser.z <= -14)
		{
			SafeGuard = true; 
			CurrState = Staters.Shrinking; 
		}
	}

	void GrowingM()
	{
		// The lerp only nears its target, so growth ends 0.25 below it.
		if (transform.localScale.x >= Syzter.x - 0.25f )
		{
			CurrState = Staters.Idling; 
		}
	}

	void RottingM()
	{
		// Former is the same Transform, so LookAt turns the shot itself; the next line keeps that
		// X and Y and adds RottHolder to the Z roll.
		Former = transform; 
		Former.LookAt(CameraMan); 

		transform.localRotation = Quaternion.Euler(Former.localRotation.eulerAngles.x,Former.localRotation.eulerAngles.y ,transform.localRotation.eulerAngles.z + RottHolder);

		switch(Rotter)
		{
		case Rotters.ToLeft:
			RottHolder -= RottingSpeed * Time.deltaTime; 
			break; 
		case Rotters.ToRight:
			RottHolder += RottingSpeed * Time.deltaTime; 
			break; 
		}
	}

	/// <summary>
	/// Example: Sizer (1,1,1), IdleResizer 0.2 and a curve value of 0.5 give a target of 1.1 on
	/// each axis.
	/// </summary>
	void SizerM()
	{ 
		if (CurrState != Staters.Shrinking && CurrState != Staters.Invisible)
		{
			Syzter = Sizer; 
 
			if (CurrState == Staters.Idling)
			{
				float Timer = Time.time; 

				if (Timer >= StartTimeHolder)
				{
					// InverseLerp maps the time into the cycle as 0 to 1, clamped.
					float Lerper = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Timer); 

					Syzter += (new Vector3(IdleResizer, IdleResizer, IdleResizer)*IdleWoomCurve.Evaluate(Lerper)); 
				}
			}
		}
		else 
		{
			Syzter = Vector3.zero;
		}
		SizeLerperM(Syzter); 
	}

	/// <summary>
	/// Per-frame lerp factor: GrowSpeed while growing, ShrinkSpeed in every other state, including
	/// the idle pulse.
	/// </summary>
	void SizeLerperM(Vector3 FeedVect)
	{
		Vector3 SizerHolder = transform.localScale; 

		if (SizerHolder != FeedVect)
		{
			if (CurrState == Staters.Growing)
			{ 
				SizerHolder = Vector3.Lerp(SizerHolder, FeedVect, GrowSpeed); 
			}
			else 
			{
				SizerHolder = Vector3.Lerp(SizerHolder, FeedVect, ShrinkSpeed); 

			}

			transform.localScale = SizerHolder; 
		}
	}
}
