/*
 * Runs one pooled bomb from spawn to explosion as a state machine. OnEnable resets it, picks at
 * random which laser points fire and which falling clip plays, and starts a timed wait. Then the
 * bomb falls, rolls along x toward the player after it hits the floor, and stops near the player's
 * x. It waits a random time, spinning when the player attacks, then fires its chosen points and
 * explodes once they finish. A PolaDroid enemy the player touched is told when the bomb drops,
 * while a laser sees the player, and after the explosion; Values holds the timers and tuning
 * numbers by index.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoladroidBombFabScr : MonoBehaviour 
{
	#region Variables

	/// <summary>
	/// Index 0 is the start clip, indices 1 to 5 follow the bomb type, and the last entry is the
	/// explosion.
	/// </summary>
	public List<StringsBuilder> BaseAnims = new List<StringsBuilder>();
	/// <summary>
	/// By index: 0 deadline of the current wait, 1 wait start, 2 current time, 3 start delay, 4
	/// arrival half-width on x, 5 roll speed, 7 and 8 wait range, 9 and 10 sword spin range, 11 and
	/// 12 spin range for other attacks.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	EnemyHealthPointsScript EnemScr;

	tk2dSpriteAnimator Minator;

	#region Player Refs

	GameObject PlayerS;
	Explore_Movement Explorer;

	#endregion

	#region Laser Points

	public GameObject[] ShootingPoints;
	PoladroidBombLaserPointScr[] LaserPoints;

	#endregion

	string BombAnim;

	bool[] ActivePoints;

	#region States/Types
	public Staters CurrState;
	public BombTypes TypeOfBomb;

	public Directions Going;
	#endregion

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	/// <summary>
	/// Armed while the player is selecting, and used up by one spin per attack.
	/// </summary>
	bool CanRott;

	#endregion

	#region Methods

	#region Void Methods

	#region Major

	void OnCollisionEnter(Collision Detektor)
	{
		// The collider stays off until StartingM finishes, so a landing can only happen after the
		// drop begins.
		if(Detektor.gameObject.tag == "Floor")
		{
			LandItM();
		}
	}

	void LandItM()
	{
		rigidbody.velocity = Vector3.zero;
		CurrState = Staters.Rolling;
	}
	#endregion

	#region Minor

	void OnEnable()
	{
		// A null Explorer marks the first enable; the cached lookups stay on the component across
		// pool reuse.
		if(Explorer == null)
		{
			Minator = gameObject.GetComponent<tk2dSpriteAnimator>();

			// WhichShootersM writes indices 0 to 3, so ShootingPoints needs at least four entries.
			ActivePoints = new bool[ShootingPoints.Length];
			LaserPoints = new PoladroidBombLaserPointScr[ShootingPoints.Length];

			for(int i = 0; i < ShootingPoints.Length; i++)
			{
				LaserPoints[i] = ShootingPoints[i].GetComponent
					<PoladroidBombLaserPointScr>();
			}

			PlayerS = GameObject.FindWithTag("Player");
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}

		// Read on every enable, so each drop reports to the enemy touched at that time.
		EnemScr = Explorer.TouchedEnemy.
			GetComponent<EnemyHealthPointsScript>();

		rigidbody.velocity = Vector3.zero;
		collider.enabled = false;
		rigidbody.useGravity = true;
		
		// Rolls toward the player: a bomb at or to the right of the player goes left.
		if(transform.position.x >= PlayerS.transform.position.x)
		{
			Going = Directions.GoingLeft;
		}

		else
		{
			Going = Directions.GoingRight;
		}

		transform.rotation = Quaternion.Euler
			(0, 0, Random.Range(0f,360f));
		
		// The switch handles results 0 to 4, and the same number plus one selects the falling clip
		// from BaseAnims.
		int SelectorIndediRandir = Trackingtong.RandomizerMethod(5,0,25000,0);
		
		switch(SelectorIndediRandir)
		{
		case 0:
			
			WhichShootersM(true, false, false, false);
			TypeOfBomb = BombTypes.Top;
			break;
			
		case 1:
			
			WhichShootersM(true, true, false, false);
			TypeOfBomb = BombTypes.TopRight;
			break;
			
		case 2:
			
			WhichShootersM(true, false, true, false);
			TypeOfBomb = BombTypes.TopBottom;
			break;
			
		case 3:
			
			WhichShootersM(true, true, true, false);
			TypeOfBomb = BombTypes.AlmostFull;
			break;
			
		case 4:
			
			WhichShootersM(true, true, true, true);
			TypeOfBomb = BombTypes.Full;
			break;
		}

		BombAnim = BaseAnims[(SelectorIndediRandir + 1)].Text;

		Values[2].ParamValue = Time.time;
		Values[1].ParamValue = Values[2].ParamValue;
		// Start-delay deadline is now plus Values[3]; for example 10 s plus 1.5 gives 11.5.
		Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;

		Trackingtong.MakeAnimPlay(Minator, BaseAnims[0].Text);

		CurrState = Staters.Starting;
	}

	void WhichShootersM(bool Oner, bool Twor, bool Theer, bool Fourer)
	{
		ActivePoints[0] = Oner;
		ActivePoints[1] = Twor;
		ActivePoints[2] = Theer;
		ActivePoints[3] = Fourer;
	}

	void Update()
	{
		switch(CurrState)
		{
		case Staters.Starting:

			StartingM();
			break;

		case Staters.Falling:
			break;

		case Staters.Rolling:

			RollingM();
			break;

		case Staters.Arrived:

			ArrivedM();
			break;

		case Staters.Shooting:

			ShootingM();
			break;

		case Staters.Exploding:

			ExplodingM();
			break;
		}
	}

	void ExplodingM()
	{
		// Assigns the completion callback rather than adding it, so setting it every frame still
		// leaves a single handler.
		Minator.AnimationCompleted = ExplodingDelgator;
	}

	void ExplodingDelgator(tk2dSpriteAnimator Anminator, tk2dSpriteAnimationClip Clipper)
	{
		if(EnemScr != null)
		{
			if(EnemScr.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PolaDroid)
			{
				EnemScr.Charging = true;
			}
		}

		// Returns the bomb to the pool; the next OnEnable sets it up again.
		ObjectPool.Recycle(transform);
	}

	/// <summary>
	/// Only points that are neither Done nor Non_Active count as running. While any run, a running
	/// point with the player in range notifies the enemy each frame. Once none run, or there are no
	/// points, the bomb turns off its collider, plays the last clip upright and explodes.
	/// </summary>
	void ShootingM()
	{
		bool Done = true;
		bool PlayerDetector = false;

		for(int i = 0; i < LaserPoints.Length; i++)
		{
			if(LaserPoints[i].CurrState != 
				PoladroidBombLaserPointScr.Staters.Done 
					&& LaserPoints[i].CurrState != 
						PoladroidBombLaserPointScr.Staters.Non_Active)
			{
				if(LaserPoints[i].PlayerInRange == true)
				{
					PlayerDetector = true;
				}

				Done = false;
			}
		}

		if(Done == true)
		{
			collider.enabled = false;
			Trackingtong.MakeAnimPlay(Minator, 
				BaseAnims[(BaseAnims.Count - 1)].Text);
			transform.rotation = Quaternion.Euler(Vector3.zero);
			CurrState = Staters.Exploding;
		}

		else if(PlayerDetector == true)
		{
			if(EnemScr != null)
			{
				if(EnemScr.TypeOfEnemy == 
					EnemyHealthPointsScript.TypesOfEnemies.PolaDroid)
				{
					EnemScr.PoladroidLaserDetectedM();
				}
			}
		}
	}

	/// <summary>
	/// Waits for the deadline set in RollingM, then starts only the points chosen at enable time.
	/// </summary>
	void ArrivedM()
	{
		Values[2].ParamValue = Time.time;

		if(Values[2].ParamValue >= Values[0].ParamValue)
		{
			for(int i = 0; i < LaserPoints.Length; i++)
			{
				if(ActivePoints[i] == true)
				{
					LaserPoints[i].ActivateMeM();
				}
			}

			CurrState = Staters.Shooting;
		}

		else
		{
			RottMeIfAttackM();
		}
	}

	/// <summary>
	/// Spins the bomb once per attack: selecting re-arms it, and an active attack other than the
	/// slingshot adds a random z turn. The range is Values 9 to 10 for the sword and 11 to 12
	/// otherwise, negated when going left. Example: range 20 to 40, going left, from z 90 ends
	/// between 50 and 70.
	/// </summary>
	void RottMeIfAttackM()
	{
		if(Explorer.Fight_States == 
			Explore_Movement.Fighting_States.Selecting)
		{
			CanRott = true;
		}

		else if(Explorer.Fight_States == 
			Explore_Movement.Fighting_States.Attacking 
				&& Explorer.Attack_HUD_Select != 
					Explore_Movement.Attack_HUD_Objects.Slingshot
					&& Explorer.IsAttacking == true)
		{
			if(Explorer.Attack_HUD_Select == 
				Explore_Movement.Attack_HUD_Objects.Sword)
			{
				if(CanRott == true)
				{
					Vector3 Rotter = transform.rotation.eulerAngles;
					
					Rotter = new Vector3(Rotter.x, Rotter.y, Rotter.z + 
						(Random.Range(Values[9].ParamValue, 
							Values[10].ParamValue) * ((Going == 
								Directions.GoingLeft)?-1:1)));
					
					transform.rotation = Quaternion.Euler(Rotter);
					CanRott = false;
				}
			}

			else
			{
				if(CanRott == true)
				{
					Vector3 Rotter = transform.rotation.eulerAngles;
					
					Rotter = new Vector3(Rotter.x, Rotter.y, Rotter.z + 
						(Random.Range(Values[11].ParamValue, 
							Values[12].ParamValue) * ((Going == 
								Directions.GoingLeft)?-1:1)));
					
					transform.rotation = Quaternion.Euler(Rotter);
					CanRott = false;
				}
			}
		}
	}

	/// <summary>
	/// Stops once its x is within Values[4] of the player's; for example 0.5 around x 3 means 2.5
	/// to 3.5. Gravity and motion are then cut so it hangs in place, and the wait deadline is drawn
	/// between Values 7 and 8.
	/// </summary>
	void RollingM()
	{
		float Thisiner = transform.position.x;
		float Playeriner = PlayerS.transform.position.x;

		if(Thisiner >= Playeriner - Values[4].ParamValue 
				&& Thisiner <= Playeriner + Values[4].ParamValue)
		{
			rigidbody.useGravity = false;
			rigidbody.velocity = Vector3.zero;
			rigidbody.angularVelocity = Vector3.zero;

			Values[1].ParamValue = Time.time;
			Values[0].ParamValue = Values[1].ParamValue +
				Random.Range(Values[7].ParamValue, Values[8].ParamValue);

			CurrState = Staters.Arrived;
		}

		else
		{
			// Keeps the vertical speed and zeroes z so the roll stays on x. The spin rate scales
			// with the same roll speed and sign.
			rigidbody.velocity = new Vector3(Values[5].ParamValue * ((Going == 
				Directions.GoingLeft)?-1:1), rigidbody.velocity
					.y, 0);

			transform.Rotate(Values[5].ParamValue * ((Going == 
				Directions.GoingLeft)?-1:1) * 
					transform.forward * Time.deltaTime);
		}
	}

	/// <summary>
	/// After the start delay it tells a PolaDroid enemy to await the bomb, turns on the collider so
	/// the floor can be hit, and plays the chosen falling clip.
	/// </summary>
	void StartingM()
	{
		Values[2].ParamValue = Time.time;

		if(Values[2].ParamValue >= Values[0].ParamValue)
		{
			if(EnemScr != null)
			{
				if(EnemScr.TypeOfEnemy == 
					EnemyHealthPointsScript.TypesOfEnemies.PolaDroid)
				{
					EnemScr.MakePoladroidAwaitBombM();
				}
			}

			collider.enabled = true;
			Trackingtong.MakeAnimPlay(Minator, BombAnim);
			CurrState = Staters.Falling;
		}
	}
	#endregion

	#endregion

	#endregion

	#region Enums

	public enum Staters
	{
		Starting,
		Falling,
		Rolling,
		Arrived,
		Shooting,
		Exploding
	}

	public enum BombTypes
	{
		Top,
		TopRight,
		TopBottom,
		AlmostFull,
		Full
	}

	public enum Directions
	{
		GoingLeft,
		GoingRight
	}

	#endregion
}
