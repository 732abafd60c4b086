using UnityEngine;
using System.Collections;

public partial class Character_Follow : MonoBehaviour 
{
	public bool NonStatic;
	public bool IgnoreClampers; //Used for the Fight follower
	public bool FollowInteracting;
	public float OtherDistance;
	public float Explore_Distance = 1f;
	public float Combat_Distance = 0.52f;
	public float Heigh_for_Explore = 0.8f;
	public float Heigh_for_Combat = 0.30f;
	/// <summary>
	/// Used as the Lerp factor in GoToFollowposM; Lerp clamps it to 1, so 40 snaps the camera onto
	/// its target each frame until LockOnTime swaps in spped.
	/// </summary>
	float sspeed = 40;
	public float ZoomSpeed; //how fast the camera will zoom
	public float FightZoomSpeed;
	float MaxDowner = -0.5f;
	public float MoveReduxOffset; //this and the one below are offsets meant, so the camera doesnt move a bit when the playerchar is moving REALLY slow because of colliding
	public float ZoomReduxOffset;
	public float MinX,MaxX,MinY, MaxY;
	public bool HoldType;
	float HeighHolder, SideHolder;
	public float ExploreJump;
	public float DownSpeed;
	public float TempHeigh;
	public float HeighForOther;
	public float ChuteHeighMult;
	float HeighHolder2;
	public GameObject Character_Pos;
	public tk2dSpriteAnimator PlayerMator;
	public GameObject PlayerObject;
	bool StaticPlayer; //meant for knowing if timer should start so the camera will quickly move down
	public Explore_Movement Deeper;
	public GameObject OtherToFollow;
	
	public System.Collections.Generic.List<CameraValuesHolder> EnemiesCameraVals = new System.Collections.Generic.List<CameraValuesHolder>();
	public System.Collections.Generic.List<CameraValuesHolder2> BossCameraVals = new System.Collections.Generic.List<CameraValuesHolder2>();
	Vector3 CombatPlayerPos;
	
	//Enumerators and the like
	public CameraStates CurrentStates;
	public float spped;
	public FightCameraModes CurrFightMode;
	Vector3 OffsetHolder;
	
	public enum CameraStates
	{
		FollowingPlayer,
		CutScene,
		FollowingOther,
	}
	
	public enum FightCameraModes
	{
		InBetween,
		OffsetBased,
	}
	
	//Gui colorizer and the like
	public int GuiLayer;
	float ScreensSize;
	float UpperScreenY, LowerScreenY;
	public float ScreensSpeed;
	public Texture2D BlackScreensText;
	public AnimationCurve BounceCurve;
	float StartTime;
	public float MaxTime; //Used for determining when the shakingtime ends
	public float ShakeTime;
	public float ShakeOffset;
	public AnimationCurve DialogCurveX, DialogCurveY;
	public float DialogShakeTime;
	public float DialogShakeOffset;
	public bool SpecialShake; //this is incase we want to know if the camera is shaking slowly (for dialogs AND for other stuffs)
	
	//OtherHelper bools
	bool SettedFightVals;
	bool BossFightSetted; //SAme as the above, BUT for Bosses
	bool Unlimited; //Used for making the gameplay play, can be overwritten
	
	//DE backups
	public AnimationCurve NormalCurve;
	public float NormalOffset;
	float DIalogShakeHolder;
	
	
	
	#region FIGHT CAMERA
	void MakeFightSetterM(bool ToMake)
	{
		// Only a change is written, so IgnoreClampers set by a shake is kept while SettedFightVals
		// already matches.
		if(SettedFightVals != ToMake)
		{
			IgnoreClampers = ToMake;
			SettedFightVals = ToMake;
		}
	}
	
	
	
	
	#endregion
	
	IEnumerator LockOnTime()
	{
		yield return new WaitForSeconds(0.6f);
		// Only started when NonStatic; otherwise sspeed stays 40 and the follow keeps snapping.
		sspeed = spped;
	}
	
	
	
	
	
	void Awake()
	{
		
		
	}
	// Use this for initialization
	void Start () 
	{
		// The follow and zoom lerps use fixed per-frame factors, so their real speed depends on
		// this frame rate.
		Application.targetFrameRate = (60);
		if(NonStatic)
		{
			StartCoroutine(LockOnTime());
		}
		HeighHolder = Heigh_for_Explore;
		HeighHolder2 = HeighForOther;
		SideHolder = 0;
		
		BossFightSetted = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		// CutScene has no case, so the camera is left alone in that state.
		switch(CurrentStates)
		{
		case CameraStates.FollowingPlayer:
			// One missing reference is looked up per frame; following starts only once all three
			// are set.
			if(Deeper == null)
			{
				Deeper = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
			}
			else if(PlayerMator == null)
			{
				PlayerMator = GameObject.Find("Main Character(Clone)").GetComponent<tk2dSpriteAnimator>();
			}
			else if(Character_Pos == null)
			{
				Character_Pos = GameObject.Find("Main Character(Clone)");
			}
			else
			{
				PlayerRigidbodyDetectionMethod();
				ShakingM(true);
				FollowingPlayerMethod();
			}
		break;
		case CameraStates.FollowingOther:
			ShakingM(true);
			FollowingOtherMethod();
		break;
		}
		
		
	}
	
	
	
	
	public void MakeShakeM() //this is the version that will make camera shake based from stuffs from the curves above, BUT will ignore clampers, fyi, you shouldnt use this during Dialogs, since that would ruin it, since it can go beyond bounds
	{
		// Does nothing until the player's Explore_Movement has been found.
		if(Deeper == null)
		{
		}
		else
		{
		IgnoreClampers = true;
		Unlimited = true; //Unlimited means that this shake can only be overwritten, basically making it the main mover during 'explore state'
		if(SpecialShake == true) //Technically this is here because its been used by the dialogs meaning its likely gonna get overwritten if a spooky shake above or below 0 for some reason
		{
			SpecialShake = false;
		}
		// A call during a running shake only sets the flags above; the base height and timer are
		// kept.
		if(MaxTime < Time.time) //means the shake has been executed already
		{
			if(CurrentStates == CameraStates.FollowingPlayer)
			{
				if(Deeper.Over_State == Explore_Movement.Player_States.Exploring)
				{
					TempHeigh = Heigh_for_Explore;
				}
				else if(Deeper.Over_State == Explore_Movement.Player_States.Fighting)
				{
					TempHeigh = Heigh_for_Combat;
				}
				else
				{
					TempHeigh = HeighForOther;
				}
			}
			else
			{
				TempHeigh = HeighForOther;
			}
			StartTime = Time.time;
			MaxTime = StartTime + ShakeTime;
		}
		}
	}
	
	public void MakeShakeM(bool IgnoreClamps) //this is the version that will make camera shake based from stuffs from the curves above, BUT is gonna allow the PLAYERS decision in regards to ignoring clampers or not. Or you want to ignore the camera while DIALOGS are happening. FYI, you shouldnt use this during Dialogs, since that would ruin it, since it can go beyond bounds
	{
		
		IgnoreClampers = IgnoreClamps;
		Unlimited = true; //Unlimited means that this shake can only be overwritten, basically making it the main mover during 'explore state'
		if(SpecialShake == true) //Technically this is here because its been used by the DIALOGS, meaning its likely gonna get overwritten if a spooky shake above or below 0 for some reason
		{
			SpecialShake = false;
		}
		if(MaxTime < Time.time) //means the shake has been executed already
		{
			if(CurrentStates == CameraStates.FollowingPlayer)
			{
				if(Deeper.Over_State == Explore_Movement.Player_States.Exploring)
				{
					TempHeigh = Heigh_for_Explore;
				}
				else if(Deeper.Over_State == Explore_Movement.Player_States.Fighting)
				{
					TempHeigh = Heigh_for_Combat;
				}
				else
				{
					TempHeigh = HeighForOther;
				}
			}
			else
			{
				TempHeigh = HeighForOther;
			}
			StartTime = Time.time;
			MaxTime = StartTime + ShakeTime;
		}
	}
	
	public void MakeShakeM(float CustomOffset, float CustomTime, AnimationCurve Curver) //this is the version that will make camera shake based on whatever we inputted on this
	{
		IgnoreClampers = true;
		Unlimited = true; //Unlimited means that this shake can only be overwritten, basically making it the main mover during 'explore state'
		if(SpecialShake == true) //Technically this is here because its been used by the dialogs, meaning its likely gonna get overwritten if a spooky shake above or below 0 for some reason
		{
			SpecialShake = false;
		}
		if(MaxTime < Time.time) //means the shake has been executed already
		{
			// Keeps the current curve and offset so ShakingM can put them back when this shake
			// ends.
			NormalCurve = BounceCurve;
			NormalOffset = ShakeOffset;
			BounceCurve = Curver;
			ShakeOffset = CustomOffset;
			StartTime = Time.time;
			MaxTime = StartTime + CustomTime;
		}
	}
	
	public void MakeShakeM(float CustomTime) //this is the version that will make camera shake based on whatever we inputted on this //THIS ONE allows for customTiming stuffs
	{
		IgnoreClampers = true;
		Unlimited = true; //Unlimited means that this shake can only be overwritten, basically making it the main mover during 'explore state'
		if(SpecialShake == true) //Technically this is here because its been used by the dialogs, meaning its likely gonna get overwritten if a spooky shake above or below 0 for some reason
		{
			SpecialShake = false;
		}
		if(MaxTime < Time.time) //means the shake has been executed already
		{
			if(CurrentStates == CameraStates.FollowingPlayer)
			{
				if(Deeper.Over_State == Explore_Movement.Player_States.Exploring)
				{
					TempHeigh = Heigh_for_Explore;
				}
				else if(Deeper.Over_State == Explore_Movement.Player_States.Fighting)
				{
					TempHeigh = Heigh_for_Combat;
				}
				else
				{
					TempHeigh = HeighForOther;
				}
			}
			else
			{
				TempHeigh = HeighForOther;
			}
			StartTime = Time.time;
			MaxTime = StartTime + CustomTime;
		}
	}
	
	public void MakeShakeM(bool IgnoreClamps, float CustomOffset, float CustomTime, AnimationCurve Curver) //this is the version that will make camera shake based on whatever had been set BUT, again, will also make it possible to ignore clampers.
	{
		IgnoreClampers = IgnoreClamps;
		Unlimited = true; //Unlimited means that this shake can only be overwritten, basically making it the main mover during 'explore state', fyi, even CUTSCENES could be recognized during Explore State tho, but i suggest that it follows a pattern or a rhythm so thereb e no problem with the cutscenes
		if(SpecialShake == true) //Technically this is here because its been used by the dialogs, meaning its likely gonna get overwritten if a spooky shake above or below 0 for some reason
		{
			SpecialShake = false;
		}
		if(MaxTime < Time.time) //means the shake has been executed already
		{
			NormalCurve = BounceCurve;
			NormalOffset = ShakeOffset;
			BounceCurve = Curver;
			ShakeOffset = CustomOffset;
			StartTime = Time.time;
			MaxTime = StartTime + CustomTime;
		}
	}
	
	public void DialogShakeM() //this is the version that will make camera shake based on DialogShakeOffsets BUt will NOT ignore clampers, since might cause some problems for the users. //Pass on having an overloaded version of this
	{
		//this is meant for DIALOG PURPOSES ONLY
		Unlimited = true; //Unlimited means that this shake can only be overwritten, basically making it the main mover during 'explore state', fyi, even CUTSCENES could be recognized during Explore State tho, but i suggest that it follows a pattern or a rhythm so thereb e no problem with the cutscenes
		// SpecialShake switches ShakingM to the dialog X and Y curves; any other MakeShakeM
		// overload or InteractingFollowM clears it again.
		if(SpecialShake == false) //Technically this is here because its been used by the dialogs, meaning its likely gonna get overwritten if a spooky shake above or below 0 for some reason
		{
			SpecialShake = !SpecialShake;
		}
		if(MaxTime < Time.time) //means the shake has been executed already
		{
			// The height ShakingM holds while Interacting once this shake has ended.
			DIalogShakeHolder = Heigh_for_Explore; //load
			StartTime = Time.time;
			MaxTime = StartTime + DialogShakeTime;
		}
	}
	
	
	//these two, are meant for the Coroutines of dialogues, which can only run during Main Character(Clone) pressence
	public float ReturnDialogShakeX()
	{
		float DialogShakeValX = 0;
		if(Time.time <= MaxTime)
		{
			// Returns 0 outside the shake window; with DialogShakeTime 0, InverseLerp gets equal
			// ends and also returns 0.
			DialogShakeValX = DialogCurveX.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, Time.time));
		}
		return DialogShakeValX;
	}
	
	public float ReturnDialogShakeY()
	{
		float DialogShakeValY = 0;
		if(Time.time <= MaxTime)
		{
			DialogShakeValY = DialogCurveY.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, Time.time));
		}
		return DialogShakeValY;
	}
	
	private void ShakingM(bool CanShake)
	{
		if(Deeper == null)
		{
		}
		else
		{
		switch(CanShake)
		{
		case false:
			Heigh_for_Explore = HeighHolder;
		break;
		case true:
			//shaking
			if(Time.time < MaxTime)
			{
				// Shake progress 0..1: StartTime 10, MaxTime 12, now 11 gives 0.5; the curve value
				// there times ShakeOffset is added to the base height.
				float TempOffer = Mathf.InverseLerp(StartTime, MaxTime, Time.time);
				if(SpecialShake == false)
				{
					TempOffer = ShakeOffset * BounceCurve.Evaluate(TempOffer);
					if(CurrentStates == CameraStates.FollowingPlayer)
					{
						if(Deeper.Over_State == Explore_Movement.Player_States.Fighting)
						{
							TempHeigh = Heigh_for_Combat + TempOffer;
						}
						else
						{
							TempHeigh = Heigh_for_Explore + TempOffer;
						}
					}
					else
					{
						//anything
						TempHeigh = HeighForOther + TempOffer;
					}
				}
				else
				{
					float TempOfferY = DialogShakeOffset * DialogCurveY.Evaluate(TempOffer);
					float TempOfferX = DialogShakeOffset * DialogCurveX.Evaluate(TempOffer);
					if(CurrentStates == CameraStates.FollowingPlayer)
					{
						if(Deeper.Over_State == Explore_Movement.Player_States.Fighting)
						{
							TempHeigh = Heigh_for_Combat + TempOfferY;
						}
						else if(TempHeigh - TempOfferY >= TempHeigh - ShakeOffset && TempHeigh + TempOfferY <= TempHeigh + ShakeOffset)
						{
							TempHeigh = Heigh_for_Explore + TempOfferY;
						}
					}
					else
					{
						if(TempHeigh - TempOfferY >= TempHeigh - ShakeOffset && TempHeigh + TempOfferY <= TempHeigh + ShakeOffset)
						{
							TempHeigh = HeighHolder2 + TempOfferY;
						}
					}
					SideHolder = TempOfferX;
				}
			}
			else
			{
				// In a fight IgnoreClampers is left as is and forced true below; it is only
				// cleared once a shake ends outside Fighting.
				if(Unlimited && Deeper.Over_State != Explore_Movement.Player_States.Fighting)
				{
					IgnoreClampers = false;
					Unlimited = false;
				}
				// Restores what the custom-curve overloads saved; while NormalOffset is 0 the
				// restore is skipped and the custom curve stays.
				if(BounceCurve != NormalCurve && NormalOffset != 0)
				{
					ShakeOffset = NormalOffset;
					BounceCurve = NormalCurve;
				}
				if(CurrentStates == CameraStates.FollowingPlayer)
				{
					if(Deeper.Over_State == Explore_Movement.Player_States.Fighting)
					{
						TempHeigh = Heigh_for_Combat;
						SideHolder = 0;
					}
					else if(Deeper.Over_State == Explore_Movement.Player_States.Interacting)
					{
						TempHeigh = DIalogShakeHolder;
						SideHolder = 0;
					}
					else
					{
						// Heights are reloaded from their holders whenever no shake runs, so
						// lasting changes must go through MakeHeighHolder1 or MakeHeighHolder2.
						Heigh_for_Explore = HeighHolder; //load
						HeighForOther = HeighHolder2;
						SideHolder = 0;
						OverLookDownMethod();
					}
				}
				else
				{
					Heigh_for_Explore = HeighHolder; //load
					HeighForOther = HeighHolder2;
					TempHeigh = HeighForOther;
					SideHolder = 0;
				}
				if(Deeper.Over_State == Explore_Movement.Player_States.Fighting)
				{
					IgnoreClampers = true;
				}
			}
		break;
		}
		}
	}
	
	public void StopTheShakeM()
	{
		if(BounceCurve != NormalCurve && NormalOffset != 0) //just in case
		{
			ShakeOffset = NormalOffset;
			BounceCurve = NormalCurve;
		}
		if(CurrentStates == CameraStates.FollowingPlayer)
		{
			if(Deeper.Over_State == Explore_Movement.Player_States.Fighting)
			{
				TempHeigh = Heigh_for_Combat;
			}
			else
			{
				Heigh_for_Explore = HeighHolder; //load
				HeighForOther = HeighHolder2;
			}
		}
		else
		{
			Heigh_for_Explore = HeighHolder; //load
			HeighForOther = HeighHolder2;
		}
		// Time.time holds for the whole frame and the MakeShakeM checks use a strict <, so a new
		// shake can start from the next frame, not this one.
		MaxTime = Time.time; //so that next time we wanna shake, itll execute well
	}
	
	private void OverLookDownMethod()
	{
		bool Start = true;
		if(MaxTime < Time.time) 
		{
			bool Hell_Arch = HoldType;
			if(Hell_Arch == false)
			{
				// With HoldType off the camera only drops to ExploreJump while a jump-down
				// animation plays.
				if((PlayerMator.IsPlaying("R Jump D")) || (PlayerMator.IsPlaying("L Jump D"))) //its jumping down
				{
					TempHeigh = ExploreJump;
				}
				else
				{
					TempHeigh = Heigh_for_Explore;
				}
			}
			else if(Hell_Arch == Start)
			{
				// Start is always true here, so this branch is HoldType on: holding down or up
				// slides TempHeigh by DownSpeed each frame.
				switch(Deeper.CurrentInput)
				{
				case Explore_Movement.InputType.MouseAndKey:
					if(Deeper.Over_State == Explore_Movement.Player_States.Exploring && Character_Pos.GetComponent<GameOverPlayerScript>().enabled == false)
					{
						if((Input.GetKey(KeyCode.DownArrow) == false) && (Input.GetKey(KeyCode.UpArrow) == false))
						{
							TempHeigh = Heigh_for_Explore;
						}
						if(StaticPlayer == true && Time.time > MaxTime && Deeper.Exp_State == Explore_Movement.Exploring_States.Grounded) //works if the player keeps on pressing a direction, but will not work if the player has changed direction, and AAsssuming that he's not walking
						{
							// Also skipped whenever the explore zoom is 1.3 or more.
							if((Input.GetKey(KeyCode.DownArrow) == true) && (Input.GetKey(KeyCode.UpArrow) == false) && (Explore_Distance < 1.3f)) //You're pressing down
							{
								// The floor is ExploreJump itself; the last step snaps onto it.
								if(TempHeigh > ExploreJump)
								{
									TempHeigh = TempHeigh - DownSpeed;
								}
								else
								{
									TempHeigh = ExploreJump;
								}
							}
							if((Input.GetKey(KeyCode.UpArrow) == true) && (Input.GetKey(KeyCode.DownArrow) == false) && (Explore_Distance < 1.3f))
							{
								// Upper limit is Heigh_for_Explore - ExploreJump / 0.6: with 0.8
								// and -0.3 it is 0.8 + 0.5 = 1.3.
								if(TempHeigh < Heigh_for_Explore + ExploreJump * -1 / 0.6f)
								{
									TempHeigh = TempHeigh + DownSpeed;
								}
								else
								{
									TempHeigh = Heigh_for_Explore + ExploreJump * -1 / 0.6f;
								}
							}
							
						}
						else
						{
							TempHeigh = Heigh_for_Explore;
						}
					}
					else if(Deeper.Over_State == Explore_Movement.Player_States.Climbing && Character_Pos.GetComponent<GameOverPlayerScript>().enabled == false)
					{
						TempHeigh = Heigh_for_Explore;
					}
				break;
				case Explore_Movement.InputType.PcController:
					if(Deeper.Over_State == Explore_Movement.Player_States.Exploring && Character_Pos.GetComponent<GameOverPlayerScript>().enabled == false)
					{
						// Stick dead zone of ±0.5; inside it the height resets every frame.
						if((Input.GetAxis("Y axis") >= -0.5f) && (Input.GetAxis("Y axis") <= 0.5f))
						{
							TempHeigh = Heigh_for_Explore;
						}
						if(StaticPlayer == true && Time.time > MaxTime && Deeper.Exp_State == Explore_Movement.Exploring_States.Grounded) //works if the player keeps on pressing a direction, but will not work if the player has changed direction, and AAsssuming that he's not walking
						{
							if((Input.GetAxis("Y axis") < -0.5f) && (Explore_Distance < 1.3f)) //You're pressing down
							{
								if(TempHeigh > ExploreJump)
								{
									TempHeigh = TempHeigh - DownSpeed;
								}
								else
								{
									TempHeigh = ExploreJump;
								}
							}
							if((Input.GetAxis("Y axis") > 0.5f) && (Explore_Distance < 1.3f))
							{
								if(TempHeigh < Heigh_for_Explore + ExploreJump * -1 / 0.6f)
								{
									TempHeigh = TempHeigh + DownSpeed;
								}
								else
								{
									TempHeigh = Heigh_for_Explore + ExploreJump * -1 / 0.6f;
								}
							}
							
						}
						else
						{
							TempHeigh = Heigh_for_Explore;
						}
					}
					else if(Deeper.Over_State == Explore_Movement.Player_States.Climbing && Character_Pos.GetComponent<GameOverPlayerScript>().enabled == false)
					{
						TempHeigh = Heigh_for_Explore;
					}
				break;
				
				}
				
				
			}
		}
	}
	
	private void FollowingPlayerMethod()
	{
		// Without NonStatic the camera snaps to the clamped player position every frame with no
		// easing.
		if(NonStatic == false) //this is in case we will not start off as statis
		{
			transform.position = new Vector3(Mathf.Clamp(Character_Pos.transform.position.x, MinX, MaxX), Mathf.Clamp(Character_Pos.transform.position.y + TempHeigh, MinY, MaxY), -10);
		}
		if(NonStatic == true)
		{
			switch(Deeper.Over_State)
			{
				case Explore_Movement.Player_States.Exploring:
					NormalFollowM();
				break;
				
				case Explore_Movement.Player_States.Fighting:
					FightFollowM();
				break;
				
				case Explore_Movement.Player_States.Climbing:
					NormalFollowM();
				break;
				
				case Explore_Movement.Player_States.Dead:
					NormalFollowM();
				break;
				
				case Explore_Movement.Player_States.FacePlanting:
					NormalFollowM();
				break;
				
				case Explore_Movement.Player_States.Interacting:
					InteractingFollowM();
				break;
				
				case Explore_Movement.Player_States.LavaBoarding:
					LavaboardingFollowM();
				break;
				
				case Explore_Movement.Player_States.LavaBoardingDamage:
					LavaboardingFollowM();
				break;
				
				case Explore_Movement.Player_States.LooseLess:
					NormalFollowM();
				break;
				
				case Explore_Movement.Player_States.Other:
					NormalFollowM();
				break;
				
				case Explore_Movement.Player_States.Paused:
					//the level can only be paused during full goverage and explorestates, so that i could just use Interaction's nature
					InteractingFollowM();
				break;
				
				case Explore_Movement.Player_States.Spawning:
					NormalFollowM();
				break;
				
				case Explore_Movement.Player_States.Teleporting:
					NormalFollowM();
				break;
				
				case Explore_Movement.Player_States.Tossed:
					NormalFollowM();
				break;
				
			}
		}
		FollowResizerM();
		
	}
	
	private void FollowResizerM()
	{
		float HeightTemp = camera.orthographicSize;
		switch(Deeper.Over_State)
		{
			case Explore_Movement.Player_States.Exploring:
				// Eases by a fixed fraction per frame: size 1 toward 0.52 at 0.1 gives 0.952.
				// States not listed keep their current size.
				HeightTemp = Mathf.Lerp(HeightTemp, Explore_Distance, ZoomSpeed);
			break;
			case Explore_Movement.Player_States.Fighting:
				HeightTemp = Mathf.Lerp(HeightTemp, Combat_Distance, FightZoomSpeed);
			break;
			case Explore_Movement.Player_States.LavaBoarding:
				HeightTemp = Mathf.Lerp(HeightTemp, Explore_Distance, ZoomSpeed);
			break;
		}
		camera.orthographicSize = HeightTemp;
	}
	
	private void LavaboardingFollowM()
	{
		// Clearing SettedFightVals here makes the next fight read the camera table again.
		MakeFightSetterM(false);
		// Keyboard look-ahead going right: right only gives 0.4, left only -0.56, neither or both
		// -0.26; going left these are -0.4, 0.56 and 0.26. Vertically up keeps the signed 0.4,
		// down flips it, neither or both gives 0.
		float HoriOffsetMod = 0.4f, VertOffsetMod = 0.4f;
		if(Deeper.SkateDirection == Explore_Movement.SkatingDirections.GoingLeft)
		{
			HoriOffsetMod = HoriOffsetMod * -1;
			VertOffsetMod = VertOffsetMod * -1;
		}
		switch(Deeper.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
			switch(Deeper.SkateDirection)
			{
				case Explore_Movement.SkatingDirections.GoingLeft:
					if(Input.GetKey(KeyCode.RightArrow) && (!Input.GetKey(KeyCode.LeftArrow)))
					{
						HoriOffsetMod = HoriOffsetMod * 1f;
					}
					else if(!Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.LeftArrow))
					{
						HoriOffsetMod = HoriOffsetMod * -1.4f;
					}
					else if((!Input.GetKey(KeyCode.RightArrow) && !Input.GetKey(KeyCode.LeftArrow)) || (Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.LeftArrow)))
					{
						HoriOffsetMod = HoriOffsetMod * -0.65f;
					}
					if(Input.GetKey(KeyCode.UpArrow) && (!Input.GetKey(KeyCode.DownArrow)))
					{
					}
					else if(!Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.DownArrow))
					{
						VertOffsetMod = VertOffsetMod * -1;
					}
					else if((!Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.DownArrow)) || (Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.DownArrow)))
					{
						VertOffsetMod = 0;
					}
				break;
				case Explore_Movement.SkatingDirections.GoingRight:
					if(Input.GetKey(KeyCode.RightArrow) && (!Input.GetKey(KeyCode.LeftArrow)))
					{
						HoriOffsetMod = HoriOffsetMod * 1f;
					}
					else if(!Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.LeftArrow))
					{
						HoriOffsetMod = HoriOffsetMod * -1.4f;
					}
					else if((!Input.GetKey(KeyCode.RightArrow) && !Input.GetKey(KeyCode.LeftArrow)) || (Input.GetKey(KeyCode.RightArrow) && Input.GetKey(KeyCode.LeftArrow)))
					{
						HoriOffsetMod = HoriOffsetMod * -0.65f;
					}
					if(Input.GetKey(KeyCode.UpArrow) && (!Input.GetKey(KeyCode.DownArrow)))
					{
					}
					else if(!Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.DownArrow))
					{
						VertOffsetMod = VertOffsetMod * -1;
					}
					else if((!Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.DownArrow)) || (Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.DownArrow)))
					{
						VertOffsetMod = 0;
					}
				break;
			}
			break;
			case Explore_Movement.InputType.PcController:
			switch(Deeper.SkateDirection)
			{
				case Explore_Movement.SkatingDirections.GoingLeft:
					// Going left, x -1 gives -0.4 × -1.4 = 0.56 and x 0 gives 0.16; going right, x
					// 0 gives 0.16 and x 1 gives 0.56.
					HoriOffsetMod = HoriOffsetMod * Mathf.Clamp((Input.GetAxis("X axis") - 0.4f), -1.4f, 0.2f);
					VertOffsetMod = VertOffsetMod * (Input.GetAxis("Y axis"));
				break;
				case Explore_Movement.SkatingDirections.GoingRight:
					HoriOffsetMod = HoriOffsetMod * Mathf.Clamp((Input.GetAxis("X axis") + 0.4f), -0.2f, 1.4f);
					VertOffsetMod = VertOffsetMod * (Input.GetAxis("Y axis"));
				break;
			}
			break;
		}
		// rotation.z is the quaternion's z component, sin(angle/2), not an angle. The second line
		// uses the already updated VertOffsetMod, so the order matters.
		if(Deeper.transform.rotation.z != 0)
		{
		VertOffsetMod += (HoriOffsetMod * Mathf.Atan(Deeper.transform.rotation.z) * 2);
		HoriOffsetMod += (VertOffsetMod * Mathf.Atan(Deeper.transform.rotation.z) * 2);
		}
		if(transform.position != new Vector3(Mathf.Clamp(Character_Pos.transform.position.x + HoriOffsetMod, MinX, MaxX), Mathf.Clamp(Character_Pos.transform.position.y + TempHeigh + VertOffsetMod, MinY, MaxY), -10))
		{
			// Moves sspeed × deltaTime of the remaining gap: sspeed 40 at 60 fps is about two
			// thirds per frame; a factor above 1 overshoots.
			transform.Translate((new Vector3(Mathf.Clamp(Character_Pos.transform.position.x + HoriOffsetMod, MinX, MaxX), Mathf.Clamp(Character_Pos.transform.position.y + TempHeigh + VertOffsetMod, MinY, MaxY), -10) - transform.position) * sspeed * Time.deltaTime, Space.World);
		}
	}
	
	private void InteractingFollowM()
	{
		MakeFightSetterM(false);
		if(FollowInteracting == false)
		{
			// During a normal shake the camera eases only while its y differs from the clamped
			// Heigh_for_Combat height; a dialog shake uses the main follower.
			if(Time.time <= MaxTime)
			{
				if(SpecialShake == false)
				{
					if(transform.position.y < Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, MinY, MaxY))
					{
						GoToFollowpos2M(Character_Pos.transform.position);
					}
					else if(transform.position.y > Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, MinY, MaxY))
					{
						GoToFollowpos2M(Character_Pos.transform.position);
					}
				}
				else
				{
					GoToFollowposM(Character_Pos.transform.position);
				}
			}
			else
			{
				if(SpecialShake == true)
				{
					// SpecialShake is cleared only once the camera y exactly equals that clamped
					// height.
					if(transform.position.y < Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, MinY, MaxY))
					{
						GoToFollowpos2M(Character_Pos.transform.position);
					}
					else if(transform.position.y > Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, MinY, MaxY))
					{
						GoToFollowpos2M(Character_Pos.transform.position);
					}
					else
					{
						SpecialShake = false;
					}
				}
				else if(Deeper.InteractState != Explore_Movement.InteractingStates.TalkingToLiza)
				{
					// The excluded interact state leaves the camera where it is.
					GoToFollowposM(Character_Pos.transform.position);
				}
			}
		}
		else
		{
			if(SpecialShake == true)
			{
				if(transform.position.y < Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, MinY, MaxY))
				{
					GoToFollowpos2M(Character_Pos.transform.position);
				}
				else if(transform.position.y > Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, MinY, MaxY))
				{
					GoToFollowpos2M(Character_Pos.transform.position);
				}
				else
				{
					SpecialShake = false;
				}
			}
			else if(Deeper.InteractState != Explore_Movement.InteractingStates.TalkingToLiza)
			{
				GoToFollowposM(Character_Pos.transform.position);
			}
		}
		
	}
	
	private void NormalFollowM()
	{
		MakeFightSetterM(false);
		// Any state routed here pulls CurrentStates back to FollowingPlayer.
		if(CurrentStates != CameraStates.FollowingPlayer)
		{
			CurrentStates = CameraStates.FollowingPlayer;
		}
		GoToFollowposM(Character_Pos.transform.position);
	}
	
	private void FightFollowM()
	{
		// With no touched enemy the camera holds where it is.
		if(Deeper.TouchedEnemy != null)
		{
			Vector3 NonStaticMaker = new Vector3();
			// An enemy health component is checked first; the boss one is used only without it.
			if(Deeper.TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
			{
				EnemyHealthPointsScript EnemMind = Deeper.TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
				FightModeAndValsMakerM(EnemMind);
			}
			else if(Deeper.TouchedEnemy.GetComponent<BossHealthPointsScript>())
			{
				BossHealthPointsScript EnemMind = Deeper.TouchedEnemy.GetComponent<BossHealthPointsScript>();
				FightModeAndValsMakerM(EnemMind);
			}
			switch(CurrFightMode)
			{
				case FightCameraModes.InBetween:
					NonStaticMaker = InBettweenMakerM(Deeper.TouchedEnemy);
				break;
				case FightCameraModes.OffsetBased:
					NonStaticMaker = OffsetFightMakerM();
				break;
			}
			GoToFollowposM(NonStaticMaker);
		}
	}
	
	private void FightModeAndValsMakerM(EnemyHealthPointsScript EnemHealth) //this is meant for the Common Enemies and their CLasses shit
	{
		// Runs every fight frame until a table entry matches; if none matches the enemy type, the
		// scan repeats each frame.
		if(SettedFightVals == false)
		{
			if(GetComponent<CombatStarterEffectScr>())
			{
				if(GetComponent<CombatStarterEffectScr>().enabled == false)
				{
					GetComponent<CombatStarterEffectScr>().enabled = true;
				}
			}
			
			if(GetComponent<CombatDamageHighlighterSCr>())
			{
				if(GetComponent<CombatDamageHighlighterSCr>().enabled == false)
				{
					GetComponent<CombatDamageHighlighterSCr>().enabled = true;
				}
				else if(GetComponent<CombatDamageHighlighterSCr>().CurrState == CombatDamageHighlighterSCr.Staters.Done)
				{
					GetComponent<CombatDamageHighlighterSCr>().CurrState = CombatDamageHighlighterSCr.Staters.Hidding;
				}
			}
			
			// No break: if several entries match, the last one's values win.
			for(int i = 0; i < EnemiesCameraVals.Count; i++)
			{
				if(EnemHealth.TypeOfEnemy == EnemiesCameraVals[i].EnemyType)
				{
					Combat_Distance = EnemiesCameraVals[i].CameraSizer;
					Heigh_for_Combat = EnemiesCameraVals[i].CameraHeighter;
					CurrFightMode = EnemiesCameraVals[i].FightMode;
					OffsetHolder = EnemiesCameraVals[i].PlayerOffset;
					MakeFightSetterM(true);
				}
			}
		}
	}
	
	private void FightModeAndValsMakerM(BossHealthPointsScript EnemHealth) //this is meant for the Bosses
	{
		if(SettedFightVals == false)
		{
			// BossFightSetted is only reset in Start, so this enables the starter effect for at
			// most one boss fight per camera.
			if((GetComponent<CombatStarterEffectScr>()) && (BossFightSetted == false))
			{
				if(GetComponent<CombatStarterEffectScr>().enabled == false)
				{
					GetComponent<CombatStarterEffectScr>().enabled = true;
					BossFightSetted = true;
				}
			}
			
			if(GetComponent<CombatDamageHighlighterSCr>())
			{
				if(GetComponent<CombatDamageHighlighterSCr>().enabled == false)
				{
					GetComponent<CombatDamageHighlighterSCr>().enabled = true;
				}
				else if(GetComponent<CombatDamageHighlighterSCr>().CurrState == CombatDamageHighlighterSCr.Staters.Done)
				{
					GetComponent<CombatDamageHighlighterSCr>().CurrState = CombatDamageHighlighterSCr.Staters.Hidding;
				}
			}
			for(int i = 0; i < BossCameraVals.Count; i++)
			{
				if(EnemHealth.Boss == BossCameraVals[i].BossType)
				{
					Combat_Distance = BossCameraVals[i].CameraSizer;
					Heigh_for_Combat = BossCameraVals[i].CameraHeighter;
					CurrFightMode = BossCameraVals[i].FightMode;
					OffsetHolder = BossCameraVals[i].PlayerOffset;
					MakeFightSetterM(true);
				}
			}
		}
	}
	
	private void GoToFollowposM(Vector3 TargetPoooser) //main follower
	{
		if(CurrentStates == CameraStates.FollowingPlayer)
		{
			if(Deeper.Over_State == Explore_Movement.Player_States.Exploring)
			{
				tk2dSpriteAnimator DeepAnim = Deeper.GetComponent<tk2dSpriteAnimator>();
				if((Deeper.Exp_State == Explore_Movement.Exploring_States.Airborne) && (Deeper.ChuteRelease == true) && (Deeper.IsHero == false))
				{
					// The drop applies only while the animation at Anims[86] or Anims[87] plays
					// during an airborne chute release.
					if((DeepAnim.IsPlaying(Deeper.Anims[86].Text) == true) || (DeepAnim.IsPlaying(Deeper.Anims[87].Text) == true))
					{
						float TempInLie = -(TempHeigh * ChuteHeighMult);
						// Only a small drop is used: with MaxDowner -0.5, TempHeigh 0.8 and
						// ChuteHeighMult 0.5 give -0.4, which applies; a mult of 1 gives -0.8 and
						// falls back to TempHeigh.
						if(TempInLie <= 0 && TempInLie > MaxDowner)
						{
							TargetClamperM(ref TargetPoooser, TempInLie);
						}
						else
						{
							TargetClamperM(ref TargetPoooser, TempHeigh);
						}
					}
					else
					{
						TargetClamperM(ref TargetPoooser, TempHeigh);
					}
				}
				else
				{
					TargetClamperM(ref TargetPoooser, TempHeigh);
				}
			}
			else
			{
				TargetClamperM(ref TargetPoooser, TempHeigh);
			}
		}
		else
		{
			TargetClamperM(ref TargetPoooser, TempHeigh); //this part of these 6 beeps here is meant for the clampers, where it makes the two null-vectors which will be used below, and are based from two values which will then be clamped
		}
		
		// Square dead zone of half-width MoveReduxOffset on x and y; z is not checked.
		if((transform.position.x >= TargetPoooser.x - MoveReduxOffset && transform.position.x <= TargetPoooser.x + MoveReduxOffset) && (transform.position.y >= TargetPoooser.y - MoveReduxOffset && transform.position.y <= TargetPoooser.y + MoveReduxOffset))
		{
		}
		else
		{
			// sspeed is a per-frame fraction, not scaled by deltaTime: 0.2 closes a fifth of the
			// gap each frame, and 1 or more jumps straight to the target.
			transform.position = Vector3.Lerp(transform.position, TargetPoooser, sspeed);
		}
	}
	
	//THIS ONE IS MEANT FOR THE INTERACTING STUFFS, where the shaking will be directly overwritten
	private void GoToFollowpos2M(Vector3 TargetPoooser) //main follower
	{
		if(CurrentStates == CameraStates.FollowingPlayer)
		{
			if(Deeper.Over_State == Explore_Movement.Player_States.Exploring)
			{
				tk2dSpriteAnimator DeepAnim = Deeper.GetComponent<tk2dSpriteAnimator>();
				if((Deeper.Exp_State == Explore_Movement.Exploring_States.Airborne) && (Deeper.ChuteRelease == true) && (Deeper.IsHero == false))
				{
					if((DeepAnim.IsPlaying(Deeper.Anims[86].Text) == true) || (DeepAnim.IsPlaying(Deeper.Anims[87].Text) == true))
					{
						float TempInLie = -(TempHeigh * ChuteHeighMult);
						if(TempInLie <= 0 && TempInLie > MaxDowner)
						{
							TargetClamperM(ref TargetPoooser, TempInLie);
						}
						else
						{
							TargetClamperM(ref TargetPoooser, TempHeigh);
						}
					}
					else
					{
						TargetClamperM(ref TargetPoooser, TempHeigh);
					}
				}
				else
				{
					TargetClamperM(ref TargetPoooser, TempHeigh);
				}
			}
			else
			{
				TargetClamperM(ref TargetPoooser, TempHeigh);
			}
		}
		else
		{
			TargetClamperM(ref TargetPoooser, TempHeigh);
		}
		
		if((transform.position.x >= TargetPoooser.x - MoveReduxOffset && transform.position.x <= TargetPoooser.x + MoveReduxOffset) && (transform.position.y >= TargetPoooser.y - MoveReduxOffset && transform.position.y <= TargetPoooser.y + MoveReduxOffset))
		{
		}
		else
		{
			// Fixed 0.1 per frame, independent of sspeed, so this path never snaps.
			transform.position = Vector3.Lerp(transform.position, TargetPoooser, 0.1f);
		}
		
	}
	
	
	private Vector3 OffsetFightMakerM()
	{
		Vector3 TargetOffset = Character_Pos.transform.position + OffsetHolder;
		TargetOffset = new Vector3(TargetOffset.x, TargetOffset.y, -10);
		return TargetOffset;
	}
	
	private Vector3 InBettweenMakerM(GameObject Enemier)
	{
		if((Deeper.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded) || (Deeper.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking) || (Deeper.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting))
		{
			// Sampled only while grounded, ducking or bursting, so jumps don't shift the midpoint;
			// before any sample it is the zero vector.
			CombatPlayerPos = Character_Pos.transform.position;
		}
		Vector3 TargetOffset = Vector3.Lerp(CombatPlayerPos, Enemier.transform.position, 0.5f);
		TargetOffset = new Vector3(TargetOffset.x, TargetOffset.y, -10);
		return TargetOffset;
	}
	
	private void CenterPlayerOnFightM()
	{
		// The camera holds while the player is airborne or damaged.
		if((Deeper.CurrBattleState == Explore_Movement.PlayerBattleStates.Airborne) || (Deeper.CurrBattleState == Explore_Movement.PlayerBattleStates.Damaged))
		{
		}
		else if(transform.position != new Vector3(Mathf.Clamp(Character_Pos.transform.position.x, MinX, MaxX), Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, MinY, MaxY), -10))
		{
			transform.Translate((new Vector3(Mathf.Clamp(Character_Pos.transform.position.x, MinX, MaxX), Mathf.Clamp(Character_Pos.transform.position.y + Heigh_for_Combat, MinY, MaxY), -10) - transform.position) * sspeed * Time.deltaTime, Space.World);
		}
	}
	
	private void MoveInVectM(Vector3 MoveVect, bool NormaliZe) //this one is pretty much for moving the camera as a whole, according to an outer source, and the choice of the player on whether to Normalize this or not
	{
		// false leaves the camera untouched; true eases toward MoveVect by spped × deltaTime per
		// frame.
		switch(NormaliZe)
		{
			case false:
			break;
			case true:
				transform.position = Vector3.Lerp(transform.position, MoveVect, (spped * Time.deltaTime));
			break;
		}
	}
	
	private void FollowingOtherMethod()
	{
		camera.orthographicSize = Mathf.Lerp(camera.orthographicSize, OtherDistance, ZoomSpeed);
		if(NonStatic == false)
		{
			// Without NonStatic the other object is followed exactly, with no clamp or height.
			transform.position = new Vector3(OtherToFollow.transform.position.x, OtherToFollow.transform.position.y, -10);
		}
		if(NonStatic == true)
		{
			Vector3 TargetPoooser = OtherToFollow.transform.position;
			// The target gets HeighForOther here and TempHeigh again inside GoToFollowposM, so
			// both heights add up, each step clamped.
			TargetClamperM(ref TargetPoooser, HeighForOther);
			GoToFollowposM(TargetPoooser);
		}
	}
	
	void OnGUI()
	{
	}
	
	private void ScreensSizerMethod()
	{
		// Bars grow toward Screen.height / 5.2, 1080 giving about 207.7 px; each step of
		// ScreensSpeed can overshoot that by up to one step.
		ScreensSize = Screen.height / 5.2f;
		if(Deeper.Over_State == Explore_Movement.Player_States.Fighting)
		{
			if(UpperScreenY < ScreensSize)
			{
				UpperScreenY += ScreensSpeed;
			}
			if(LowerScreenY > -ScreensSize)
			{
				LowerScreenY -= ScreensSpeed;
			}
		}
		else
		{
			if(UpperScreenY > 0)
			{
				UpperScreenY -= ScreensSpeed;
			}
			if(LowerScreenY < 0)
			{
				LowerScreenY += ScreensSpeed;
			}
		}
	}
	
	private void PlayerRigidbodyDetectionMethod()
	{
		
		if(PlayerObject == null)
		{
			PlayerObject = GameObject.Find("Main Character(Clone)");
		}
		// Exact zero x velocity only; y is ignored, so falling straight down counts as static.
		if(PlayerObject.rigidbody.velocity.x == 0)
		{
			if(StaticPlayer == false)
			{
				//not moving already
				StaticPlayer = true;
			}
		}
		else
		{
			if(StaticPlayer == true)
			{
				//already moving
				StaticPlayer = false;
			}
		}
		
	}
	
	/// <summary>
	/// HeighHolder is what Heigh_for_Explore is reset to after each shake.
	/// </summary>
	public void MakeHeighHolder1(float ValToMake)
	{
		HeighHolder = ValToMake;
	}
	
	public void MakeHeighHolder2(float ValToMake)
	{
		HeighHolder2 = ValToMake;
	}
	
}
