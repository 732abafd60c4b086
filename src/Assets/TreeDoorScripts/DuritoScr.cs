/*
 * Runs a pooled enemy that hops to a point beside the player, waits there, then throws itself at
 * the player at one of three heights. Update stores Time.time in Values[2] and dispatches on
 * CurrState, with most tunables and timers held in Values by index. A throw that meets the player
 * in a catchable battle state grabs on until attacks or state changes drain Values[15]; a throw
 * that passes the player adds stamina instead. Both paths end when the ground ray hits, spawning
 * exploding rocks and returning the object to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class DuritoScr : MonoBehaviour {

	//--------------------FancyShit_Start--------------------

	public enum Staters
	{
		GoingToOffset,
		AtOffset,
		Launched,
		OverShot,
		Grabbed,
		Killed
	}
	
    public enum Directions
    {
        GoingLeft,
        GoingRight
    }

	public Staters CurrState;

    public Directions Going;

	public enum LaunchedPooser
	{
		ToLow,
		ToMid,
		ToHigh
	}
	
	public LaunchedPooser TargetHeigh;
		
	//--------------------FancyShit_End--------------------

	public List<StringsBuilder> Anims = new List<StringsBuilder>(); 
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();//Numeric values…
	
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	
	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Minator;
	
	private bool Jumped;
	
	public bool Missed;
	
	public LayerMask RayMask;
	
	public Vector3 LowLaunchVect;
	public Vector3 MidLaunchVect;
	public Vector3 TopLaunchVect;
	
	public Vector3 KilledVect;
	
	private Vector3 GrabbedVect;

	public Component ExplodingRocksFab;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	/// <summary>
	/// A hit only grabs when the player's battle state fails to dodge the chosen height. Ducking
	/// avoids mid and high throws, jumping avoids low and mid ones, and a high throw catches only
	/// an airborne player.
	/// </summary>
	void OnTriggerEnter(Collider Detektor)
	{
		if(CurrState == Staters.Launched)
		{
            #region Switch
            switch (TargetHeigh)
            {
                case LaunchedPooser.ToLow: 
                    {
                        if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Damaged)
                        {
                            if (Detektor.gameObject.tag == "Player")
                            {
                                GrabHimM();
                            }
                        }

                        break;
                    }

                case LaunchedPooser.ToMid:
                    {
                        if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting || Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Damaged)
                        {
                            if (Detektor.gameObject.tag == "Player")
                            {
                                GrabHimM();
                            }
                        }

                        break;
                    }

                case LaunchedPooser.ToHigh:
                    {
                        if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Airborne)
                        {
                            if (Detektor.gameObject.tag == "Player")
                            {
                                GrabHimM();
                            }
                        }

                        break;
                    }
            }
            #endregion           
        }
	}

	/// <summary>
	/// GrabbedVect keeps the offset from the player at the moment of contact, so GrabbedM can hold
	/// Durito at that same relative position.
	/// </summary>
	private void GrabHimM()//This stops the Durito and Sets the grabbed anim.
    {
        Minator.Play(Anims[1].Text);

        GrabbedVect = transform.position - PlayerS.transform.position;

        CurrState = Staters.Grabbed;
    }

	/// <summary>
	/// Runs on every pool spawn. The Explorer null check limits lookups and pool creation to the
	/// first enable, while facing, random stats and state reset each time.
	/// </summary>
	void OnEnable()
	{
        #region Initializations Block
        Missed = false;

		if(Explorer == null)
		{
			PlayerS = GameObject.FindWithTag("Player");
			Spritter = gameObject.GetComponent<tk2dSprite>();
            Minator = gameObject.GetComponent<tk2dSpriteAnimator>();

			ObjectPool.CreatePool(ExplodingRocksFab);
		    
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}

		// A player left of Durito gives GoingLeft with an unflipped sprite.
		if(PlayerS.transform.position.x < transform.position.x)
		{
			Going = Directions.GoingLeft;
			
			Spritter.FlipX = false; 
		}

		else
		{
			Going = Directions.GoingRight;
			Spritter.FlipX = true; 
		}
		
		// Float Random.Range includes both ends, so the drain amount Values[15], approach speed
		// Values[4] and jump impulse Values[5] each land anywhere between their min and max
		// entries.
		Values[15].ParamValue = Random.Range(Values[16].ParamValue, Values[17].ParamValue);

		Values[4].ParamValue = Random.Range(Values[6].ParamValue, Values[7].ParamValue);
		Values[5].ParamValue = Random.Range(Values[8].ParamValue, Values[9].ParamValue);

		Minator.Play(Anims[0].Text);
		
		Jumped = false;
		
		CurrState = Staters.GoingToOffset;

        #endregion
    }

	void Update()
	{
		Values[2].ParamValue = Time.time;
		
		switch(CurrState)
		{
			case Staters.GoingToOffset: 
				{
					BouncyM();//JUMP OF DURITO
					GoingToOffsetM();

					break;
				}
				
			case Staters.AtOffset: 
				{

					AtOffsetM();

					break;
				}
			
			case Staters.Launched: 
				{
					LaunchedM();

					break;
				}
			
			// OverShot and Killed share this handler, so both wait for the ground ray before
			// exploding.
			case Staters.OverShot: 
				{

					KilledM();

					break;
				}
			
			case Staters.Grabbed: 
				{
					GrabbedM();

					break;
				}
			
			case Staters.Killed: 
				{
					KilledM();

					break;
				}
		}
	}

	/// <summary>
	/// Casts a line of length Values[3] straight down against RayMask. On a hit, rocks spawn and
	/// Durito is recycled; nothing happens while it is airborne.
	/// </summary>
	void KilledM()
	{
		//-------------------------
		///LifeSaver
		
		if(Physics.Linecast(transform.position, transform.position + Vector3.down * Values[3].ParamValue, out Rey, RayMask.value))//Ray to the ground
        {
			ObjectPool.Spawn(ExplodingRocksFab, transform.position);
			ObjectPool.Recycle(transform);
		}

		//-------------------------
	}

	/// <summary>
	/// Latches after one reduction, so a single attack or state change only subtracts once. It is
	/// cleared in the Selecting branch on a frame where the battle state did not change.
	/// </summary>
	private bool Reduced;

	private Explore_Movement.PlayerBattleStates PrevPlayerState;

	private RaycastHit Rey;
	
	private void GrabbedM()
	{
		rigidbody.velocity = Vector3.zero;

		// Weapon hits (anything but the slingshot while IsAttacking) subtract 3 per latch. For
		// example, a Values[15] of 7 goes to 4, then 1, and dies on the third hit.
		if(Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking)//Durito is hurt while the player is attacking with his weapon.
        {
			if(Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Slingshot && Explorer.IsAttacking == true)
			{
				if(Reduced == false)
				{
					Values[15].ParamValue -= 3;
					Reduced = true;
				}

				if(Values[15].ParamValue <= 0)
				{
					KillM();
				}
			}
		}

        else if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)//This is for the main state methods.
        {
            #region Switch
            // While the player is selecting, each change of battle state subtracts 0.75, but only
            // if an unchanged frame has cleared Reduced since the last subtraction. Starting from
            // 3, four such changes reach 0 and call KillM.
            if (Explorer.CurrBattleState != PrevPlayerState)
            {
                if (Reduced == false)
                {
                    Values[15].ParamValue -= 0.75f;
                    Reduced = true;
                }

                if (Values[15].ParamValue <= 0)
                {
                    KillM();
                }

                PrevPlayerState = Explorer.CurrBattleState;
            }
			
			else
			{
				transform.position = PlayerS.transform.position + GrabbedVect;
				
				if(Reduced == true)
				{
					Reduced = false;
				}

				// While stuck to an airborne player, Values[14] is taken from the player's
				// vertical movement each frame.
				if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Airborne)
				{
					Explorer.MovementVector.y -= Values[14].ParamValue;
				}
            }
            #endregion
        }

		else//For dialog. dash and electrocute.
		{
			transform.position = PlayerS.transform.position + GrabbedVect;
		}
	}

	/// <summary>
	/// Pushes Durito with KilledVect scaled by a random factor between Values[18] and Values[19].
	/// The x component is mirrored for GoingRight, so the two approach sides get opposite
	/// horizontal pushes.
	/// </summary>
	private void KillM()//Damaged durito is sent to the air.
	{
		Minator.Play(Anims[1].Text);
		
		Vector3 AppliedForce = KilledVect;
		
		switch(Going)
		{
			case Directions.GoingLeft: 
				{
			
					break;
				}
			
			case Directions.GoingRight: 
				{
					AppliedForce = new Vector3(-AppliedForce.x,AppliedForce.y,AppliedForce.z);
					
					break;
				}
		}
		
		rigidbody.AddForce(AppliedForce * Random.Range(Values[18].ParamValue, Values[19].ParamValue), ForceMode.Impulse);
		
		CurrState = Staters.Killed;
	}

	/// <summary>
	/// Once Durito's x passes the player's x in its travel direction, the player gets Values[22]
	/// stamina and the state moves to OverShot.
	/// </summary>
	void LaunchedM()//Projectile is fired towards the player! and then this detects if the projectile has passed it with no effect.
    {
		switch(Going)
		{
			case Directions.GoingLeft: 
				{
					if(transform.position.x < PlayerS.transform.position.x)
					{
						PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(Values[22].ParamValue);
						
						CurrState = Staters.OverShot;
					}

					break;
				}
			
			case Directions.GoingRight: 
				{
					if(transform.position.x > PlayerS.transform.position.x)
					{
						PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(Values[22].ParamValue);
						
						CurrState = Staters.OverShot;
					}

					break;
				}
		}
	}
	
	private void AtOffsetM()//This is a state where durito is immobile and detects if it's over the ground and then it launches itself towards the player's direction…
	{
		// Until Values[2] passes the deadline set by GoToOffsetM, Durito keeps bouncing in place.
		// After that, it launches only on a frame when the ground ray hits.
		if(Values[2].ParamValue > Values[0].ParamValue)
		{
			if(Physics.Linecast(transform.position, transform.position + Vector3.down * Values[3].ParamValue, out Rey, RayMask.value))
			{
				int RandCase = Trackingtong.RandomizerMethod(3,0,6000,0);
				
				Vector3 VecToUse = new Vector3();

				switch(RandCase)
				{
					case 0: 
						{
							VecToUse = LowLaunchVect;
							TargetHeigh = LaunchedPooser.ToLow;

							break;
						}
						
					case 1: 
						{
							VecToUse = MidLaunchVect;
							TargetHeigh = LaunchedPooser.ToMid;

							break;
						}	

					case 2: 
						{
							VecToUse = TopLaunchVect;
							TargetHeigh = LaunchedPooser.ToHigh;

							break;
						}
				}
				
				// Launch vectors are mirrored for GoingLeft, the opposite of KillM, then get a
				// random vertical addition between Values[20] and Values[21].
				if(Going == Directions.GoingLeft)
				{
					VecToUse = new Vector3(-VecToUse.x,VecToUse.y,VecToUse.z);
				}
		
				VecToUse = new Vector3(VecToUse.x, VecToUse.y + Random.Range(Values[20].ParamValue, Values[21].ParamValue),VecToUse.z);

				// Velocity is zeroed first so bounce momentum does not add to the
				// Values[13]-scaled impulse.
				rigidbody.velocity = Vector3.zero;
				rigidbody.AddForce(VecToUse * Values[13].ParamValue, ForceMode.Impulse);

				CurrState = Staters.Launched;
			}
		}
		
		else
		{
			BouncyM(); 
		}
	}
	
	/// <summary>
	/// The offset is added when going left and subtracted when going right, so with a positive
	/// Values[12] the target stays on the side Durito started from.
	/// </summary>
	void GoingToOffsetM()
	{
        #region Switch
        switch(Going)
		{
			case Directions.GoingLeft: 
				{
					GoToOffsetM(Values[12].ParamValue, Values[4].ParamValue, Vector3.left);

					break;
				}
			
			case Directions.GoingRight: 
				{
					GoToOffsetM(-Values[12].ParamValue, Values[4].ParamValue, Vector3.right);

					break;
				}
		}
        #endregion
	}

	/// <summary>
	/// Moves by the smaller of Velocity*deltaTime and the remaining distance. For example, speed 4
	/// at 0.02 s gives a 0.08 step, but with 0.05 left it moves 0.05 and lands inside the ±0.005
	/// arrival band.
	/// </summary>
	void GoToOffsetM(float Offset, float Velocity, Vector3 MoveVect)
	{
		Vector3 TargPos = new Vector3(PlayerS.transform.position.x + Offset, transform.position.y,transform.position.z);
		
		if(transform.position.x <= TargPos.x + 0.005f && transform.position.x >= TargPos.x - 0.005f)
		{
			rigidbody.velocity = new Vector3(0,rigidbody.velocity.y,rigidbody.velocity.z);
			
			// Records the arrival time in Values[1] and sets the launch deadline Values[0] a
			// random Values[10] to Values[11] seconds later.
			Values[1].ParamValue = Values[2].ParamValue;
			
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[10].ParamValue, Values[11].ParamValue);
			
			CurrState = Staters.AtOffset;
		}
		
		else
		{
			rigidbody.transform.Translate(MoveVect * Mathf.Min(Velocity * Time.deltaTime, Mathf.Abs(TargPos.x - transform.position.x)));	
		}
	}
	
	/// <summary>
	/// Applies the Values[5] upward impulse once per landing, because Jumped is only re-armed after
	/// the ground ray misses.
	/// </summary>
	void BouncyM()//Jumps like a loony tune humour way (bit hiperbolic maybe)!
	{
		if(Physics.Linecast(transform.position, transform.position + Vector3.down * Values[3].ParamValue, out Rey, RayMask.value))
        {
			if(Jumped == false)
			{
				rigidbody.velocity = Vector3.zero;
				rigidbody.AddForce(Vector3.up * Values[5].ParamValue, ForceMode.Impulse);
				
				Jumped = true;
			}
		}
		
		else
		{
			if(Jumped == true)
			{
				Jumped = false;
			}
		}
	}
}
