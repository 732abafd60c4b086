using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pooled bomb. It falls while growing to a random size and hurts the player on fall contact. On
/// the floor it freezes and plays its landing animation. After a random ground time a colored
/// sphere expands, damages the player at most once, holds, shrinks, and the bomb is recycled.
/// </summary>
public class PuzzleBombScr : MonoBehaviour {

	// collider or tigger sothat player cant bump it
	// oncollision with player
	//uses sprites and spritwe sratotis on different faces

	// sprite reference
	tk2dSprite Spritter;


	// damage on exploding
	public int ExplosionDamage;
	public float ExplosionPushForce;
	/// <summary>
	/// Limits sphere damage to one hit per life. OnEnable resets it.
	/// </summary>
	bool Exploded = false;

	// don't be stoopid, damage the player in the case that the player falls on it
	public int FallDamage;
	public float FallPushForce;

	// spawn values
	public float MinLaunchSpeed;
	public float MaxLaunchSpeed;
	public float MinGroundTime;
	public float MaxGroundTime;
	float MaxTimeHolder;

	// growing values
	public float GrowSpeed;
	// The many different sizes
	public float MinSizer;
	public float MaxSizer;
	float SizeHolder;
	// lerp the distance from player
	public float RadiusLerper;


	// explosion values
		public float StartSpeed;
		public float ShrinkSpeed;
		public float ExplosionRadious;
		public float HoldTime;

	public float BlinkTime;
	// sphere values
		// sphere animations
		tk2dSpriteAnimator Minator;
		// camera for sprite to look at camera cus it is double sided
		Transform CameraObjt;

		// spheres 
		public Transform SphereTrans;
		public Color[] SphereColors;

	// animations
	public List<StringsBuilder> Anims = new List<StringsBuilder>();

	// sates
	public	enum Staters {Falling,Fell,Exploding,Holding,Receding};
	public Staters CurrState ;

	// trackig functions
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	// blinker timer
	float BlinkerTimer;


	void OnCollisionEnter(Collision Detektor)
	// falling circle to hurt player
	{

		// Contact damage and landing apply only while Falling. Later floor hits are ignored.
		if (CurrState == Staters.Falling)
		{
			// hurt player when first falling
				if (Detektor.gameObject.tag == "Player")
				{
					// player guy
					Trackingtong.PlayerDamageAndToss(Detektor.gameObject, FallDamage, (Detektor.gameObject.transform.position - this.transform.position).normalized,FallPushForce );
				}	

				// check for floor hit.. fell
				if (Detektor.gameObject.tag == "Floor")
				{ FallSwitcherM();}
		}
	}
	
	void OnEnable()
	// NOTE: this is called when putting this object back into play.
	{

		// get sprite reference
		if (Spritter == null)
		{ Spritter = this.GetComponent<tk2dSprite>();}
		// make sure color is white.
		Color StarterColor = Color.white;
		StarterColor.a = 1;
		// ExplodingM fades alpha to 0, so reuse needs it back at 1.
		Spritter.color = StarterColor;

		// start as bounce
		collider.isTrigger = false;
		// reset shere
		SphereTrans.localScale = Vector3.zero;
		// manage bulb
		// getref for ani
		if (Minator == null ){ Minator = this.GetComponent<tk2dSpriteAnimator>();}
		// start animation
		Minator.Play (Anims[0].Text);
		// check for explosion
		Exploded = false;
		// check for renderer
		this.renderer.enabled = true;
		// getting random sixe
		 SizeHolder = Random.Range(MinSizer,MaxSizer);
		// make the object launch forward
		this.transform.localScale = new Vector3 (0.05f,0.05f,0.05f);
			// change state
		CurrState = Staters.Falling;
		// set random rotation
			this.transform.rotation = Quaternion.Euler(Random.Range(0f,360f),Random.Range(0f,360f),Random.Range(0f,360f));
		// attempt to halt physics
		rigidbody.velocity = Vector3.zero;
		// ROTATION
		rigidbody.constraints = RigidbodyConstraints.FreezeRotation;

		// fall down
		rigidbody.AddForce(Vector3.down * Random.Range(MinLaunchSpeed,MaxLaunchSpeed),ForceMode.Impulse);
	}


	/// <summary>
	/// Adds one extra Physics.gravity * 0.02 per physics step. 0.02 matches Unity's default fixed
	/// timestep; another timestep changes the added pull.
	/// </summary>
	void FixedUpdate()
	// physics calls
	{
		// try for gravity
		rigidbody.velocity = rigidbody.velocity + Physics.gravity * 0.02f;
	}

	// Update is called once per frame
	void Update () {

		// run my big thing
		UberM();
	}

	void UberM()
	// regualar state manager  and functions done on the update tick
	{
		// look at camera manager
		LookAtCameraM();
 
		// state switcher
		switch (CurrState)
		{
			case Staters.Falling:
				// call grow method
				GrowM();
			break;
			case Staters.Fell:
				// run fell mehto
				FellM();
			break;
			case Staters.Exploding:
				// run exploding state for all animatiosn and methods
				// RUn dammage field for player
				ExplodingM ();
				break;
		case Staters.Holding:
			HoldingM ();
				break;
		case Staters.Receding:
				RecedingM();
				break;

		}
	}

	void RecedingM()
	// shrink the sphere and recycle when gone
	{
		// run damaging
		DamagingM();

		// run  color change
		ColorChangingM ();

		Vector3 RadiusHolder = SphereTrans.transform.localScale;

		// Shrinks by GrowSpeed per frame, so speed follows frame rate. For example, 0.3 with step
		// 0.2 goes 0.1, then -0.1, then recycles.
		if (RadiusHolder.x > 0)
		{
			// make the radius shorter
			RadiusHolder -=new Vector3(GrowSpeed,GrowSpeed,GrowSpeed);
			SphereTrans.localScale = RadiusHolder;

		}
		else 
		{
			// RECYCLE EFFECT
			ObjectPool.Recycle<Transform>(this.transform);
		}
	}

	void HoldingM()
	// checks for when the effect is over and moves to recycle
	{

		// run damaging
		DamagingM();

		// run  color change
		ColorChangingM ();

		// check for time
		if (Time.time > MaxTimeHolder)
		{CurrState = Staters.Receding;}

	}

	void ExplodingM ()
	// NOTE: when exploding all other radiusss must continue
	// Expands radius to wrk in explosion
	{

		// run damaging
		DamagingM();

		// run  color change
		ColorChangingM ();

		// holder
		Vector3 RadiusHolder = SphereTrans.transform.localScale;
		Color ColorHolder = Spritter.color;
		// set
		ColorHolder.a = Mathf.Lerp(1,0,Mathf.InverseLerp(0,ExplosionRadious,RadiusHolder.x));
		Spritter.color = ColorHolder;

		// expad until over
		if (RadiusHolder.x < ExplosionRadious)
		{RadiusHolder +=new Vector3(GrowSpeed,GrowSpeed,GrowSpeed);
			// set
			SphereTrans.localScale = RadiusHolder;
			
		}
		else
		{
			// stop rendering the parent object
			this.renderer.enabled = false;
			// set holdtimer
			MaxTimeHolder = Time.time + HoldTime;
			// change to hold time
			CurrState = Staters.Holding;
		}
	}

	void ColorChangingM()
	// manages color changing in the sphere by giving a random color while exploding
	{
					// change color
				float Timer = Time.time;

				if (Timer >BlinkerTimer)
				{

					int ColorNumber = Trackingtong.RandomizerMethod(SphereColors.Length,0,SphereColors.Length*100,0);
			 
					// check if different, to keep from changing it when it already has that color
					if (SphereTrans.renderer.material.color != SphereColors[ColorNumber])
					{	
						// change color
						SphereTrans.renderer.material.color = SphereColors[ColorNumber];
					// set next blink time
					BlinkerTimer = Timer + BlinkTime;
					 
						
					}
					 
				}
	}

	void DamagingM()
	// manages collisions with players while inside  a sphere
	{

		if (Exploded == false)
		{
		// damage field reference
			// take the lerp value for radius
			float Radiosity = ExplosionRadious+this.transform.localScale.x;
			Radiosity = Radiosity * RadiusLerper;
		
			// get objects in radius
			Collider[] Boomer = Physics.OverlapSphere(this.transform.position, Radiosity);
			
			for (int i = 0; i< Boomer.Length;i++)
			{
				// check if on is a player
				if (Boomer[i].tag == "Player")
				{
					// damage player
					Trackingtong.PlayerDamageAndToss(Boomer[i].gameObject, ExplosionDamage, (Boomer[i].gameObject.transform.position - this.transform.position).normalized,ExplosionPushForce );
					// stop damage
					Exploded = true;
					// exit loop
					break;
					
				}
			}
			
		}
	}

	/// <summary>
	/// The callback makes the landing clip hand over to looping Anims[2]. Exploding starts only
	/// once Anims[2] plays and the ground time is over.
	/// </summary>
	void FellM()
	// manages falling object
	{
		// point aniamositon
		Minator.AnimationCompleted = LandingAnimDelgator;

		// either start cycle back or move on
 
		if (Minator.IsPlaying(Anims[2].Text))
		{
			// when falling animation is over, move on to exploding
			if (Time.time > MaxTimeHolder)
			{
				// switch to explosion
				CurrState = Staters.Exploding;
			}
		}
		
	}
	void LandingAnimDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	// Forcess falling aniamtion to cycle while falling
	{
		Minator.Play(Anims[2].Text);
	}

	void LookAtCameraM ()
	// make the quad based sprite loook at the camers
	{
		// The first call only caches the camera; facing starts next frame.
		if (CameraObjt == null)
		{ CameraObjt = GameObject.FindGameObjectWithTag("MainCamera").transform;}
		else {this.transform.LookAt(CameraObjt.position); 
			// Keeps only yaw so the quad stays upright while facing the camera.
			this.transform.rotation = Quaternion.Euler(0 , this.transform.rotation.eulerAngles.y, 0);
		}

	}

	void FallSwitcherM ()
	// check and change state  to completions
	{
				// grab a hold
				rigidbody.constraints = (RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation);

				// start falling animation
				Minator.Play(Anims[1].Text);

				// disable slip
				collider.material = null;
				// try for one more time to stop forces
				rigidbody.velocity = Vector3.zero;
				// Overrides the constraints set above. The bomb stays fully frozen until OnEnable.
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;

				// stos movement.. lets make this easy as.. it contracts 
				MaxTimeHolder = Time.time + Random.Range(MinGroundTime, MaxGroundTime);
				// change state
				CurrState = Staters.Fell;
	}

	void GrowM ()
	// make object ingrow or to maximum
	{
		Vector3 SizerObjt = new Vector3(SizeHolder,SizeHolder,SizeHolder);
		// Moves StartSpeed of the remaining gap per frame and snaps once within 0.01. For example,
		// 0.05 toward 1 with 0.1 gives 0.145.
		if (this.transform.localScale.x < (SizerObjt.x - 0.01f)) // round off random
		{ this.transform.localScale = Vector3.Lerp(this.transform.localScale, SizerObjt, StartSpeed);}
		else
		{ this.transform.localScale = SizerObjt;} 
	}
}
