/*
 * Runs one piece of a boss fight as a per-frame state machine with four behaviours: an idle drift,
 * a dive attack built from repeated track-then-drop cycles, a sweeping spin between two corners,
 * and a Vulnerable phase in which the player can hit it. A manager object found by name in Start
 * does the animation, collider switching, movement and player damage, and this component decides
 * which of those to call and when. Outside callers start attacks through MakeStingerMeth or
 * MakeSpinMethod, which set CurrState and CurrAttaState, and Update then dispatches on those each
 * frame. Trigger and collision callbacks move the dive forward or end it, and they flag contact
 * with the player. Tuning numbers are read from Values by index, and several of those slots are
 * overwritten at run time as timers and random picks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GranGregLance : MonoBehaviour {

//Physical Properties
	public GameObject Ballon;
	/// <summary>
	/// Has two uses. In Diving it makes the downward velocity get applied only once. In Spining it
	/// allows only one hit on the player until SpinTargetPosM clears it again.
	/// </summary>
	bool Lancing;
	public bool InCombat;//when set to true, will only listen to player stuff, will set to false when the player has been knocked off enemy
	bool Vulner;

//Position ADn Tracking
	public Vector3 TargetPos, PrePos;

//Audio stuff
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

//Sting stuff
	public Component Sparks;
	public List<StringsBuilder> Anims = new List<StringsBuilder>();//0 idle, 1 moving on, 2 coming down, 3 getting punched
	/// <summary>
	/// Slots 0, 17, 21, 22, 23, 24 and 31 are written at run time as timers and random picks, so
	/// any value set for them in the inspector only seeds the first use.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();/*0-RandomSpeedHolder, 1-RandomMin, 2-RandomMax, 3-ChargeSpeed, 4-MinDives, 5-MaxDives, 6-YToShootFromPlayer, 7 Damage per hit,
	8-TimeOnVuln,
	9-RightSide X, 10-LeftSide X, 11-lowestPoint Y, 12-highestPoint Y,
	13-TimeBetweenSpins
	14- spinning player damage
	15- time to first ballon throw
	16- time for all subsequent balloon throws
	17- SpinTime20, 18-minSpinTimes20, 19-maxSpinTimes20,
	20-max times kigu touches badguy to bounceback
	21-NewIdleTimeStart
	22-NewIdletimeEnd
	23- trackidletime
	24- IdlePositionSwitchOverPoint
	25- MinIdleTransPoint
		26- MaxIdleTrans  Point
		27- MinIdleTime
		28- MaxIdleTime
		29- MinIdlePosSwitchLimit
		30- MaxIdlePosSwitchLimit
		31-RandomNewPosIdleDiveTargetHeight
		*/
	private int Counter, Maxer;

//TImings
	private float StartSpinT,HalfSpinT,EndSpinT;

//states
	public  GrandGregFightScript.PieceStates CurrState;
	/// <summary>
	/// Makes sure one dive adds at most one to TouchesCounter, however many trigger entries the
	/// player causes during it; DiveTrackingMethod clears it before each drop.
	/// </summary>
	private bool AddedTouch;
	public  AttackStates CurrAttaState;

//Objs
	public SphereCollider SpinPhere;
	public CapsuleCollider StingCaps, TiredCaps;
	public BoxCollider TiredBox;

//renderered crap
	tk2dSprite Spritter;
	tk2dSpriteAnimator Amminator;

//Scripts
	GrandGregFightScript GrandGreg;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

//Player Stuff
	public GameObject PlayerS;

	public Explore_Movement Explorer;
	PlayerHeatlhScript PlayerLife;

//standing positions
	public enum StandingPosters {AtTopLeft, AtTopRight, AtBottomLeft, AtBottomRight}
	/// <summary>
	/// Picks the corner the spin starts from and so the direction of the sweep; this class reads it
	/// but never assigns it.
	/// </summary>
	public StandingPosters StandPos;
	/// <summary>
	/// Counts the dives that struck the player in the current dive attack; MakeStingerMeth sets it
	/// back to zero.
	/// </summary>
	private int TouchesCounter;

	public enum AttackStates {Null,DiveTracking,Diving,Spining,MovingTo,HoldingSaw}

	void OnTriggerEnter(Collider Detektor)
	{
		if (CurrState == GrandGregFightScript.PieceStates.Attacking)
		{
			switch(CurrAttaState)
			{
			// The player is knocked to whichever side of the piece they are on, using damage
			// Values[7].
			case AttackStates.Diving:
				if (Detektor.gameObject == PlayerS)
				{
					if (PlayerS.transform.position.x >= transform.position.x)
					{
						GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[7].ParamValue),new Vector3(1,.4f,0),1.8f);
					}
					else
					{
						GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[7].ParamValue),new Vector3(-1,.4f,0),1.8f);
					}
					if (!AddedTouch)
					{
						TouchesCounter++;
						AddedTouch = true;
					}
				}

				// A floor hit ends the current drop. The piece is stopped, sparks spawn at the
				// bottom of the sting capsule, and the landing sound plays.
				if (Detektor.gameObject.tag == "Floor")
				{
					GetComponent<Rigidbody>().velocity = Vector3.zero;
					ObjectPool.Spawn(Sparks , new Vector3(transform.position.x, StingCaps.bounds.min.y,transform.position.z - 0.021f));

					Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[4].Clip);

					// Counter starts at 0 and is checked before it is incremented, so the attack
					// makes Maxer + 1 dives. For example, with Maxer 2 the landings at Counter 0
					// and 1 each start another tracking phase, and the third landing ends the
					// attack.
					if (Counter < Maxer)//if hes not done 
					{
						Counter ++;
						PrePos = transform.position;//reset pioint
						ResetStingTrackingVals();
						CurrAttaState = AttackStates.DiveTracking;
					}
					else
					{
						// If the player was struck more often than the Values[20] limit, the piece
						// goes straight back to Idle and skips the Vulnerable window; otherwise it
						// stays hittable until WaitToIdleTimer ends.
						if (TouchesCounter > Mathf.RoundToInt(Values[20].ParamValue))
						{
							CurrState = GrandGregFightScript.PieceStates.Idle;
						}
						else
						{
							
							CurrState = GrandGregFightScript.PieceStates.Vulnerable;
							StartCoroutine(WaitToIdleTimer());
						}
					}
				}
				break;

			// Knocks the player straight away from the piece's centre, using spin damage
			// Values[14].
			case AttackStates.Spining:
				if (Detektor.gameObject == PlayerS && !Lancing)//do stuff to player
				{
					GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[14].ParamValue),new Vector3(PlayerS.transform.position.x - transform.position.x,PlayerS.transform.position.y - transform.position.y,0).normalized,2);
					Lancing = true;
				}
				break;

			}//end swit
		}//end if state stuff

	}//end end

	void OnTriggerStay(Collider Detektor)
	{
		// A second entry point for spin hits, for a player who is already inside the sphere when
		// Lancing clears. A player in the Tossed state is skipped, so the same toss is not applied
		// again. Unlike OnTriggerEnter, this does not check CurrState.
		if (CurrAttaState == AttackStates.Spining)
		{
			if (Detektor.gameObject == PlayerS &&  Explorer.Over_State != Explore_Movement.Player_States.Tossed  && !Lancing)//do stuff to player
			{
				GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[14].ParamValue),new Vector3(PlayerS.transform.position.x - transform.position.x,PlayerS.transform.position.y - transform.position.y,0).normalized,2);
				Lancing = true;
			}
		}
	}

	/// <summary>
	/// Touching the player while Vulnerable sets InCombat. That switches VulnerableMethod to its
	/// hittable branch and makes WaitToIdleTimer hand the player back to Exploring. Only
	/// MakeStingerMeth clears it.
	/// </summary>
	void OnCollisionEnter(Collision Detektor)
	{
		if (CurrState == GrandGregFightScript.PieceStates.Vulnerable)
		{
			if (Detektor.gameObject  == PlayerS)
			{
				InCombat = true;
			}
		}
	}

	void OnCollisionStay(Collision Detektor)
	{
		if (CurrState == GrandGregFightScript.PieceStates.Vulnerable )
		{
			if (Detektor.gameObject == PlayerS && !InCombat)
			{
				InCombat = true;
			}
		}
	}

//STarts
	void Start()
	{

		// The manager has to exist under this exact name when Start runs, because every state
		// method calls into it.
		GrandGreg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
		Spritter = GetComponent<tk2dSprite>();
		Amminator = GetComponent<tk2dSpriteAnimator>();

		CurrState = GrandGregFightScript.PieceStates.Idle;
		PrePos = transform.position;
		// Picks the first idle move speed; GotoIdleMethod picks again each time it arrives.
		Values[0].ParamValue = Random.Range(Values[1].ParamValue,Values[2].ParamValue);
		// The pool is created here so that the Spawn call on floor hits has something to draw
		// from.
		ObjectPool.CreatePool(Sparks);


	}

//Updates
	void Update()
	{
		// The player is resolved across several frames: first the object, then its components on a
		// later frame. Only after that does OverMethod run, so no state method sees a null PlayerS
		// or Explorer.
		if (PlayerS == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod3();
		}
		else if (Explorer == null)
		{
			PlayerLife = PlayerS.GetComponent<PlayerHeatlhScript>();
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		else
		{
			OverMethod();
		}



	}//end update

	void OverMethod()
	{
		// Any spin the physics has picked up is cancelled each frame, so the rotations set by the
		// state methods stay fixed.
		if (GetComponent<Rigidbody>().angularVelocity != Vector3.zero)
		{
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		}

		// The balloon manager is called every frame in every state and is handed the current state
		// to decide from.
		BallonerM();

		switch(CurrState)
		{
		case GrandGregFightScript.PieceStates.Idle:
				GotoIdleMethod();
			break;

		case GrandGregFightScript.PieceStates.Attacking:
			switch(CurrAttaState)
			{
			case AttackStates.DiveTracking:
				DiveTrackingMethod();
				break;

			case AttackStates.Diving:
				DivingMethod();
				break;


			case AttackStates.MovingTo:
				MovingToSpinMethod();
				break;

			case AttackStates.HoldingSaw:
				SpinHoldingMehtod();
				break;

			case AttackStates.Spining:
				SpinningAttackMethod();
				break;
			}
			break;

		case GrandGregFightScript.PieceStates.Vulnerable:
				VulnerableMethod();
			break;

		}//end swtich
	}//end ooer


//recurring shit

	void BallonerM()
	{
		GrandGreg.TiredBallonManagerMethod(Ballon,transform.position,PlayerS.transform.position,CurrState,Values[15].ParamValue,Values[16].ParamValue);
	}


	void SpinningAttackMethod()
	{
		if (transform.rotation != Quaternion.Euler(0,0,0))
		{
			transform.rotation = Quaternion.Euler(0,0,0);
		}

		GrandGreg.MakeAnimPlay(Amminator,Anims[2].Text);

		

		if (AuClips[3].Clip != null)
		{
			Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),AuClips[3].Clip);
		}
		else
		{
			Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
		}
		
		GrandGreg.CollsManagerMethod(SpinPhere, true, true);//colz!



		SpinTargetPosM();

		GetComponent<Rigidbody>().velocity = Vector3.zero;
		
	

		transform.position = TargetPos;//non physics based movement so we dont accidentally go audi

		// When the sweep time is up the piece returns to Idle, where GotoIdleMethod switches the
		// spin colliders back.
		if (Time.time > EndSpinT)
		{

			CurrState = GrandGregFightScript.PieceStates.Idle;
			CurrAttaState = AttackStates.Null;

		}
	}//end menthod

	void SpinTargetPosM()
	{
		// Values[9] and Values[10] are the two ends of the sweep, and Values[11] and Values[12]
		// the two heights; the differences let one end be reached from the other by adding or
		// subtracting a fraction.
		float RightMinLeftDist = Values[10].ParamValue - Values[9].ParamValue;
		float TopMinBottomDist = Values[12].ParamValue - Values[11].ParamValue;
		// The height change takes a window of one twentieth of the spin on each side of the
		// midpoint. For example, Values[13] = 4 gives HalfSpinT = start + 2 and a window from 1.8
		// to 2.2 seconds into the spin.
		float TopbotLerpVal = Values[13].ParamValue/2/10;


		// Each corner moves x to the far end over the first half and back over the second half.
		// For example, AtTopLeft goes from Values[9] to Values[10] and back. Y is carried over
		// from TargetPos, which TargetPosMaker set to the corner's height.
		switch (StandPos)
		{
		case StandingPosters.AtTopLeft:
			if (Time.time <= HalfSpinT)
			{
				TargetPos = new Vector3(Values[9].ParamValue + RightMinLeftDist
				                        * Mathf.InverseLerp(StartSpinT,HalfSpinT,Time.time
				                                            ), TargetPos.y, PlayerS.transform.position.z);
			}
			else if (Time.time > HalfSpinT)
			{
				TargetPos = new Vector3(Values[10].ParamValue - RightMinLeftDist 
				                        * Mathf.InverseLerp(HalfSpinT,EndSpinT,Time.time
				                                            ), TargetPos.y, PlayerS.transform.position.z);
			}
			break;

		case StandingPosters.AtTopRight:
			if (Time.time <= HalfSpinT)
			{
				TargetPos = new Vector3(Values[10].ParamValue - RightMinLeftDist 
				                        * Mathf.InverseLerp(StartSpinT,HalfSpinT,Time.time
				                                            ), TargetPos.y, PlayerS.transform.position.z);
			}
			else if (Time.time > HalfSpinT)
			{
				TargetPos = new Vector3(Values[9].ParamValue + RightMinLeftDist
				                        * Mathf.InverseLerp(HalfSpinT,EndSpinT,Time.time
				                                            ), TargetPos.y, PlayerS.transform.position.z);
			}
			break		;

		case StandingPosters.AtBottomLeft:
			if (Time.time <= HalfSpinT)
			{
				TargetPos = new Vector3(Values[9].ParamValue + RightMinLeftDist 
				                        * Mathf.InverseLerp(StartSpinT,HalfSpinT,Time.time
				                                      ), TargetPos.y, PlayerS.transform.position.z);
			}
			else if (Time.time > HalfSpinT)
			{
				TargetPos = new Vector3(Values[10].ParamValue - RightMinLeftDist 
				                        * Mathf.InverseLerp(HalfSpinT,EndSpinT,Time.time
				                      ), TargetPos.y, PlayerS.transform.position.z);
			}
			break		;

		case StandingPosters.AtBottomRight:

			if (Time.time <= HalfSpinT)
			{
				TargetPos = new Vector3(Values[10].ParamValue - RightMinLeftDist 
				                        * Mathf.InverseLerp(StartSpinT,HalfSpinT,Time.time
				                                            ), TargetPos.y, PlayerS.transform.position.z);
			}
			else if (Time.time > HalfSpinT)
			{
				TargetPos = new Vector3(Values[9].ParamValue + RightMinLeftDist 
				                        * Mathf.InverseLerp(HalfSpinT,EndSpinT,Time.time
				                                            ), TargetPos.y, PlayerS.transform.position.z);
			}
			break;
		}


		// Inside the window around the midpoint, y slides from the starting height to the other
		// one, so the return pass runs along the opposite edge.
		if (Time.time >= HalfSpinT - TopbotLerpVal  && Time.time <= HalfSpinT + TopbotLerpVal)
		{

			float BelMinAboHightL = TopMinBottomDist * Mathf.InverseLerp(HalfSpinT - TopbotLerpVal, HalfSpinT + TopbotLerpVal,Time.time);


			if (StandPos == StandingPosters.AtBottomLeft || StandPos == StandingPosters.AtBottomRight)
			{
				TargetPos = new Vector3( TargetPos.x, Values[11].ParamValue + BelMinAboHightL ,TargetPos.z);
			}
			else if (StandPos == StandingPosters.AtTopLeft ||StandPos == StandingPosters.AtTopRight )
			{
				TargetPos = new Vector3( TargetPos.x, Values[12].ParamValue - BelMinAboHightL ,TargetPos.z);
			}

			// Clearing Lancing just after the midpoint lets one more spin hit land on the return
			// pass.
			if (Time.time > HalfSpinT + TopbotLerpVal/2 && Lancing)
			{
				Lancing = false;
			}
		}

	}

	void SpinHoldingMehtod()
	{
		// Values[17] holds an absolute time that MovingToSpinMethod set. Until it passes, the
		// piece waits in place with the spin animation and sound.
		if (Time.time > Values[17].ParamValue)
		{

			PrePos = transform.position;//reset point
			StartSpinT = Time.time;
			// The half and end marks are fixed here from Values[13], and SpinTargetPosM
			// interpolates between them.
			HalfSpinT = StartSpinT + Values[13].ParamValue/2;
			EndSpinT = StartSpinT + Values[13].ParamValue;
			CurrAttaState = AttackStates.Spining;
		}
		else
		{
			if (transform.rotation != Quaternion.Euler(0,0,0))
			{
				transform.rotation = Quaternion.Euler(0,0,0);
			}
			
			GrandGreg.MakeAnimPlay(Amminator,Anims[2].Text);
			
			

			if (AuClips[3].Clip != null)
			{
				Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),AuClips[3].Clip);
			}
			else
			{
				Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
			}
			
			GrandGreg.CollsManagerMethod(SpinPhere, true, true);//colz!

			GetComponent<Rigidbody>().velocity = Vector3.zero;

		}

	}

	void MovingToSpinMethod()
	{


		if (transform.rotation != Quaternion.Euler(0,0,90))
		{
			transform.rotation = Quaternion.Euler(0,0,90);
		}
		
		GrandGreg.MakeAnimPlay(Amminator,Anims[1].Text);
		
		TargetPosMaker();

		if (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue,Spritter,GrandGreg.IdleFlip,0.04f,GetComponent<Rigidbody>(),false) )
		{
			// Arrival at the corner is taken from the follower's return value; the hold then lasts
			// a random Values[18] to Values[19] seconds.
			Values[17].ParamValue =  Time.time + Random.Range(Values[18].ParamValue,Values[19].ParamValue);
			CurrAttaState = AttackStates.HoldingSaw;
		}
	}

	void TargetPosMaker()
	{
		switch (StandPos)
		{
		case StandingPosters.AtTopLeft:
			TargetPos = new Vector3(Values[9].ParamValue, Values[12].ParamValue, PlayerS.transform.position.z);
			break;

		case StandingPosters.AtTopRight:
			TargetPos = new Vector3(Values[10].ParamValue, Values[12].ParamValue, PlayerS.transform.position.z);
			break;

		case StandingPosters.AtBottomLeft:
			TargetPos = new Vector3(Values[9].ParamValue, Values[11].ParamValue, PlayerS.transform.position.z);
			break;

		case StandingPosters.AtBottomRight:
			TargetPos = new Vector3(Values[10].ParamValue, Values[11].ParamValue, PlayerS.transform.position.z);
			break;
		}
	}

//external ccommands
	public void MakeSpinMethod()
	{
		Lancing = false;
		CurrAttaState = AttackStates.MovingTo;
		PrePos = transform.position;
		CurrState = GrandGregFightScript.PieceStates.Attacking;
		Spritter.FlipX = false;



	}

//external
	void VulnerableMethod()
	{



		if (AuClips[2].Clip != null)
		{
			Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),AuClips[2].Clip);
		}
		else
		{
			Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
		}


		if (transform.rotation != Quaternion.Euler(0,0,90))
		{
			transform.rotation = Quaternion.Euler(0,0,90);
		}

		if (CurrAttaState != AttackStates.Null)
		{
			CurrAttaState = AttackStates.Null;
		}
	
		GrandGreg.CollsManagerMethod(SpinPhere, true, false);
		GrandGreg.CollsManagerMethod(StingCaps,true,false);
		GetComponent<Rigidbody>().velocity = Vector3.zero;
		GetComponent<Rigidbody>().freezeRotation = true;

		// Until the player touches it, the piece only shows the tired animation. Once InCombat is
		// set, a melee attack that is not the slingshot plays the hit animation.
		if (!InCombat)
		{
			GrandGreg.MakeAnimPlay(Amminator,Anims[1].Text);
			GrandGreg.CollsManagerMethod(TiredCaps,false,true);
			GrandGreg.CollsManagerMethod(TiredBox,false,true);
		}
		else
		{
			if (Explorer.IsAttacking && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Slingshot )
			{
				MakeDamageM();
			}
			GrandGreg.CollsManagerMethod(TiredCaps,false,false);
			GrandGreg.CollsManagerMethod(TiredBox,false,true);//2nd param switch for pogoablity
			// This is assigned with = and not +=, so setting it every frame replaces the handler
			// instead of stacking copies; each finished hit animation falls back to Anims[1].
			Amminator.AnimationCompleted = DamageDelgator;
		}
	}//end menthods

	public void MakeDamageM()
	{
		GrandGreg.MakeAnimPlay(Amminator,Anims[3].Text);
	}


	void DamageDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		GrandGreg.MakeAnimPlay(Amminator, Anims[1].Text);
	}
	

	/// <summary>
	/// Ends the Vulnerable phase after Values[8] seconds. AllStopper cancels it, and that leaves
	/// the piece Vulnerable until something else sets a state.
	/// </summary>
	IEnumerator WaitToIdleTimer()
	{

		
		
		yield return new WaitForSeconds(Values[8].ParamValue);

		PrePos = transform.position;//reset point
		CurrState = GrandGregFightScript.PieceStates.Idle;
		GetComponent<Rigidbody>().freezeRotation = false;
		transform.rotation = Quaternion.Euler(0,0,0);
		
		// A player who fought the piece during the Vulnerable phase is put back into the Exploring
		// state.
		if (InCombat)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		}
	}//end wait idle

	void DivingMethod()
	{




		if (AuClips[1].Clip != null)
		{
			Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),AuClips[1].Clip);
		}
		else
		{
			Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
		}

		if (transform.rotation != Quaternion.Euler(0,0,90))
		{
			transform.rotation = Quaternion.Euler(0,0,90);
		}



		GrandGreg.CollsManagerMethod(StingCaps,true,true);

		// The downward velocity is applied only on the first frame of the drop, so it is not set
		// again every frame. DiveTrackingMethod has just cleared Lancing for this.
		if (!Lancing)
		{
			GetComponent<Rigidbody>().velocity = new Vector3(0,-1 * Values[3].ParamValue,0);
			Lancing = true;
		}
	}//end method

	void DiveTrackingMethod()
	{
		

		// Values[23] is the clock of the tracking window, and both the end check below and
		// NewTargetPosUpdater read it.
		Values[23].ParamValue = Time.time;

		if (transform.rotation != Quaternion.Euler(0,0,90))
		{
			transform.rotation = Quaternion.Euler(0,0,90);
		}

		GrandGreg.MakeAnimPlay(Amminator,Anims[1].Text);


		if (AuClips[0].Clip != null)
		{
			Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),AuClips[0].Clip);
		}
		else
		{
			Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
		}

		GrandGreg.CollsManagerMethod(StingCaps,true,false);

		NewTargetPosUpdater();

		GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[2].ParamValue,Spritter,Spritter.FlipX,0.1f,GetComponent<Rigidbody>(),false);



		// Values[22] is the window end set in ResetStingTrackingVals; once the clock passes it the
		// piece stops following and drops.
		if (Values[23].ParamValue > Values[22].ParamValue)//if over
		{
			Lancing = false;
			AddedTouch = false;
			CurrAttaState = AttackStates.Diving;
		}
	}

	void NewTargetPosUpdater()
	{
		// TimeyLerpVal is the 0-to-1 progress through the tracking window. Before the switch-over
		// fraction Values[24] the target sits Values[6] above the player.
		float TimeyLerpVal = Mathf.InverseLerp(Values[21].ParamValue,Values[22].ParamValue,Values[23].ParamValue);
		float IdlePosMod = 0;

		if (TimeyLerpVal < Values[24].ParamValue)
		{
			IdlePosMod = 0;
		}
		else
		{
			// After the switch-over the extra height rises linearly to Values[31] at the window
			// end. For example, with a window from 10 to 12 s and Values[24] = 0.5, the ramp
			// starts at 11 s; at 11.5 s IdlePosMod is 0.5 × Values[31].
			IdlePosMod = Mathf.InverseLerp(Mathf.Lerp(Values[21].ParamValue,Values[22].ParamValue,Values[24].ParamValue),Values[22].ParamValue,Values[23].ParamValue);
		}

		IdlePosMod *= Values[31].ParamValue;

		TargetPos = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y + Values[6].ParamValue
		 + IdlePosMod
		                        , PlayerS.transform.position.z);

	
	}

	void TargetPosUpdater()
	{
		TargetPos = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y + Values[6].ParamValue
		                        , PlayerS.transform.position.z);

	}//end method

	/// <summary>
	/// Starts the dive attack. ResetStingTrackingVals has to run before DiveTracking is entered so
	/// that the tracking window is set, and CurrState is set last to start the per-frame dispatch.
	/// </summary>
	public void MakeStingerMeth()
	{
		Counter = 0;
		TouchesCounter = 0;
		Vulner = true;
		// The dive count is a random float rounded to an int, so each bound is about half as
		// likely as the values between them.
		Maxer = Mathf.RoundToInt(Random.Range(Values[4].ParamValue,Values[5].ParamValue));
		InCombat = false;
		Lancing = false;
		transform.rotation = Quaternion.Euler(0,0,90);
		ResetStingTrackingVals();
		CurrAttaState = AttackStates.DiveTracking;
		PrePos = transform.position;
		Spritter.FlipX = false;
		CurrState = GrandGregFightScript.PieceStates.Attacking;//to initiate FSM

	}//end method


	/// <summary>
	/// Draws a new switch-over fraction, a new extra height, and a tracking window that starts now
	/// and lasts a random Values[27] to Values[28] seconds.
	/// </summary>
	void ResetStingTrackingVals()
	{


		Values[24].ParamValue = Random.Range(Values[25].ParamValue,Values[26].ParamValue);

		Values[31].ParamValue =  Random.Range(Values[29].ParamValue,Values[30].ParamValue);

		Values[23].ParamValue = Time.time;
		Values[21].ParamValue =	Values[23].ParamValue;
		Values[22].ParamValue = Values[23].ParamValue + Random.Range(Values[27].ParamValue,Values[28].ParamValue);
	}//end  method

	void GotoIdleMethod()
	{

		if (AuClips[0].Clip != null)
		{
			Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),AuClips[0].Clip);
		}
		else
		{
			Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
		}

		if (transform.rotation != Quaternion.Euler(0,0,0))
		{
			transform.rotation = Quaternion.Euler(0,0,0);
		}

		GrandGreg.MakeAnimPlay(Amminator,Anims[0].Text);

		GrandGreg.CollsManagerMethod(SpinPhere, true, false);
		GrandGreg.CollsManagerMethod(StingCaps,true,false);
		GrandGreg.CollsManagerMethod(TiredCaps,true,false);
		GrandGreg.CollsManagerMethod(TiredBox,true,false);


		if (transform.rotation != Quaternion.Euler(Vector3.zero))
		{
			transform.rotation = Quaternion.Euler(Vector3.zero);
		}

		// TargetPos is not set here, so idle movement heads for whatever was last written to it.
		// On each arrival the start point is saved and a new speed from Values[1] to Values[2] is
		// drawn.
		if (GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue,Spritter,GrandGreg.IdleFlip,0.0002f,GetComponent<Rigidbody>(),false))
		{
			PrePos = transform.position;
			Values[0].ParamValue = Random.Range(Values[1].ParamValue,Values[2].ParamValue);
		}


	}

	public void AllStopper()
	{
		StopAllCoroutines();
	}//end method

}//end script
