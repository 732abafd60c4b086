/*
 * Drives one arm of a boss fight as a state machine that runs each frame over CurrState (Idle,
 * Attacking, Vulnerable) and, while attacking, over CurrAttaMode. Public calls to MakeTackle1,
 * MakeTackle2 or MakePunchMethod start an attack. Movement, animation, collider and balloon work
 * is handed to the shared GrandGregFightScript found in Start. An attack moves through stages: it
 * first moves or stalks toward a target, then an animation-completed callback or a timer launches
 * the next stage, and coroutines return the arm to Idle after delays read from Values. Physics
 * callbacks damage the player and set Incombat, which decides how the Vulnerable state behaves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GranGregArm : MonoBehaviour
{
	public GameObject Ballon;
	/// <summary>
	/// Vulner is set true when a punch starts and cleared when that punch's trigger reaches the
	/// player, so it picks Idle or Vulnerable once the punch animation ends. Incombat records body
	/// contact with the player and changes the Vulnerable branch.
	/// </summary>
	public bool Flip,Incombat,Vulner;
	public Vector3 TargetPos, PrePos;
	/// <summary>
	/// Animation entries are read by index: 0 for idle and moving, 2 and 4 for the two wind-ups, 6
	/// for tackling, 8 for punching, 10 and 12 for vulnerable and damaged, and Anims[10].Text and
	/// Anims[11].Text are played directly after damage.
	/// </summary>
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	/// <summary>
	/// Tuning numbers are read by index, so the list needs at least 15 entries. Index 0 is the
	/// follower value, re-rolled between 1 and 2. Then come 3, the tackle velocity; 4, the tackle
	/// length in seconds; 5 and 10, the tackle and punch amounts; 6 and 7, the Tackle2 lift
	/// distance and tilt; 8, the stalking offset; 9 and 11, the stalk and vulnerable delays; 12 and
	/// 13, the balloon arguments; and 14, the MovingTo follower value.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public string[] BallonCallSpritesOpt1,BallonCallSpritesOpt2;
	public CapsuleCollider TackleCaps, TiredCaps; public BoxCollider TiredBox;
	public GrandGregFightScript.PieceStates CurrState;
	//Spriteful Things
	tk2dSprite Spritter;
	//Animful Things
	tk2dSpriteAnimator Amminator;
	GrandGregFightScript GrandGreg;
	public GameObject PlayerS;
	public Explore_Movement Explorer;
	PlayerHeatlhScript PlayerLife;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public enum TypeOfAttacks {MovingTo,Tackle1,Tackle2,Punch,Stalking,PreTackle1,PreTackle2}
	/// <summary>
	/// StandByMode holds the stage that CurrAttaMode switches to when MovingTo arrives or when the
	/// stalk timer fires.
	/// </summary>
	public TypeOfAttacks CurrAttaMode,StandByMode;
	public enum BallonCaller {None,One,Two}
	public enum StandingPos {AtLeft,AtRight}
	/// <summary>
	/// HoldPos is the side of the player the arm attacks from. An AtLeft arm tackles toward +x, and
	/// an AtRight arm tackles toward -x.
	/// </summary>
	public StandingPos HoldPos;
	/// <summary>
	/// Clips by index: 0 is the idle loop (null stops the audio), 1 the tackle loop, 2 the arrival
	/// one-shot, 3 the punch one-shot, 4 the vulnerable loop.
	/// </summary>
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
	void OnTriggerEnter (Collider Detektor)
	{
		bool TrueChoose = true;
		if (Detektor.gameObject == PlayerS)
		{
			if (CurrAttaMode == TypeOfAttacks.Tackle1 || CurrAttaMode == TypeOfAttacks.Tackle2)
			{
				// The tackle knockback follows the arm's own velocity. For example, a velocity of
				// (8,0,0) gives direction (1,0,0) and a last argument of 4.
				GrandGreg.PlayerDamageAndToss (PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[5].ParamValue), rigidbody.velocity.normalized, rigidbody.velocity.x * 0.5f);
			} else if (CurrAttaMode == TypeOfAttacks.Punch)
			{
				bool FlipHolder = Flip;
				// The punch direction comes from Flip, which TrackWhileStalking sets from HoldPos.
				// AtLeft sets Flip true, so the player is pushed along (1,0.4,0).
				if (FlipHolder == false)
				{ GrandGreg.PlayerDamageAndToss (PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[10].ParamValue), new Vector3(-1, 0.4f, 0), 1); 
				} else if(FlipHolder == TrueChoose)
				{ GrandGreg.PlayerDamageAndToss (PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[10].ParamValue), new Vector3(1, 0.4f, 0), 1); }
				// Clearing Vulner makes PunchDelegatorMethod send the arm to Idle instead of
				// Vulnerable.
				Vulner = false;
			}
		}
	}
	void OnTriggerStay (Collider Detektor)
	{
		bool TrueChoose = true;
		// This hits on every physics step the player overlaps the trigger while Exploring,
		// whatever the attack mode, always with the punch amount and Flip direction.
		if (Detektor.gameObject == PlayerS && Explorer.Over_State == Explore_Movement.Player_States.Exploring)
		{
			bool FlipHolder = Flip;
			if (FlipHolder == false)
			{ GrandGreg.PlayerDamageAndToss (PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[10].ParamValue), new Vector3(-1, 0.4f, 0), 1); 
			} else if(FlipHolder == TrueChoose)
			{ GrandGreg.PlayerDamageAndToss (PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[10].ParamValue), new Vector3(1, 0.4f, 0), 1); }
		}
	}
	void OnCollisionEnter (Collision Detektor)
	{
		// Contact counts only while the player is Exploring on first touch. The Stay handler below
		// catches contact that began in another player state.
		if (Detektor.gameObject == PlayerS && Explorer.Over_State == Explore_Movement.Player_States.Exploring)
		{
			Incombat = true;
		}
	}
	void OnCollisionStay (Collision Detektor)
	{
		if (Detektor.gameObject == PlayerS && Incombat == false)
		{
			Incombat = true;
		}
	}
	// Use this for initialization
	void Start ()
	{
		// The manager is looked up by object name. If no such object exists, the GetComponent call
		// throws.
		GrandGreg = GameObject.Find ("Super Gregory Manager").GetComponent<GrandGregFightScript> ();
		Spritter = GetComponent<tk2dSprite>();
		Amminator = GetComponent<tk2dSpriteAnimator>();
		CurrState = GrandGregFightScript.PieceStates.Idle;
		PrePos = transform.position;
		// The follower value is rolled in the range Values[1] to Values[2]. For example, 1 and 3
		// yield a float from 1 to 3.
		Values[0].ParamValue = Random.Range(Values[1].ParamValue,Values[2].ParamValue);
		Incombat = false;
	}
	// Update is called once per frame
	void Update ()
	{
		// Each frame advances at most one setup step: first find the player, then on a later frame
		// read its components, and only after both exist run the state machine.
		if (PlayerS == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod3();
		}
		else if (Explorer == null)
		{
			PlayerLife = PlayerS.GetComponent<PlayerHeatlhScript>();
			Explorer = PlayerS.GetComponent<Explore_Movement> ();
		} else
		{
			OverMethod ();
		}
	}
	void OverMethod ()
	{
		// Spin from collisions is cancelled every frame, so only explicit rotation assignments
		// tilt the arm.
		if (rigidbody.angularVelocity != Vector3.zero)
		{
			rigidbody.angularVelocity = Vector3.zero;	
		}
		//Functions
		BallonerM ();
		//Conditions
		switch (CurrState)
		{
		// Idle resets the three colliders through the manager every frame before drifting.
		case GrandGregFightScript.PieceStates.Idle: 
			GrandGreg.CollsManagerMethod (TackleCaps,true,false);
			GrandGreg.CollsManagerMethod (TiredCaps,true,false);GrandGreg.CollsManagerMethod (TiredBox,true,false);
			GotoIdleMethod (); 
			break;
		case GrandGregFightScript.PieceStates.Attacking: 
			switch (CurrAttaMode)
			{
			case TypeOfAttacks.MovingTo: MovingToMethod (); break;
			case TypeOfAttacks.PreTackle1: PreTackle1Method (); break;
			case TypeOfAttacks.Tackle1: FullTacle1Method (); break;
			case TypeOfAttacks.PreTackle2: PreTackle2Method (); break;
			case TypeOfAttacks.Tackle2: FullTacle2Method (); break;
			case TypeOfAttacks.Stalking: PunchStalkingMethod (); break;
			case TypeOfAttacks.Punch: PunchMethod (); break;
			} break;
		case GrandGregFightScript.PieceStates.Vulnerable: VulnerableMethod (); break;  
		}
	}
	void BallonerM ()
	{
		// The balloon manager is called every frame in every state with the arm and player
		// positions.
		GrandGreg.TiredBallonManagerMethod (Ballon, transform.position, PlayerS.transform.position, CurrState, Values[12].ParamValue, Values[13].ParamValue);
	}
	void VulnerableMethod ()
	{
		bool TrueChoose = true;
		// A vulnerable arm is held still and unrotatable until GotoIdleMethod releases the
		// rotation.
		rigidbody.velocity = Vector3.zero;
		rigidbody.freezeRotation = true;
		Trackingtong.PlayLoopedOnSpecific (audio,AuClips[4].Clip);
		if (Incombat == false)
		{
			GrandGreg.CollsManagerMethod (TackleCaps,true,false);
			GrandGreg.CollsManagerMethod (TiredCaps,false,true);GrandGreg.CollsManagerMethod (TiredBox,false,true);
			GrandGreg.ChooseAnimAndPlay(Spritter,Amminator,10,Anims);
		} else if (Incombat == TrueChoose)
		{
			GrandGreg.CollsManagerMethod (TackleCaps,true,false);
			GrandGreg.CollsManagerMethod (TiredCaps,false,true);GrandGreg.CollsManagerMethod (TiredBox,false,false);
			// Only non-slingshot player attacks in the Attacking fight state trigger the damage
			// animation.
			if (Explorer.IsAttacking == true && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking 
			    && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Slingshot)
			{
				MakeDamageM();
			}
			// Plain assignment replaces the callback each frame instead of stacking handlers.
			Amminator.AnimationCompleted = DamageDelgator;
		}
	}
	public void MakeDamageM ()
	{
		GrandGreg.ChooseAnimAndPlay(Spritter,Amminator,12,Anims);
	}
	void GotoIdleMethod ()
	{
		if (AuClips[0].Clip != null)
		{
			Trackingtong.PlayLoopedOnSpecific (audio,AuClips[0].Clip);
		} else { Trackingtong.AuSourceStopper(audio); }
		// The Vector3 compare is exact, so any tilt left from a tackle is reset.
		if (transform.rotation != Quaternion.Euler (new Vector3(0,0,0)))
		{
			transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		}
		// The follower returning true starts a new drift leg: PrePos is reset and a fresh value is
		// rolled.
		if (GrandGreg.GregPartFollowerMethod2 (transform.position,TargetPos,PrePos, Values[0].ParamValue,
		                                       Spritter,GrandGreg.IdleFlip,0.0002f,rigidbody,false))
		{ PrePos = transform.position;
			Values[0].ParamValue = Random.Range(Values[1].ParamValue,Values[2].ParamValue); }
		GrandGreg.ChooseAnimAndPlay(Spritter,Amminator,0,Anims);
		// Releases the rotation freeze set in VulnerableMethod.
		rigidbody.freezeRotation = false;
	}
	void PunchMethod ()
	{
		if (transform.rotation != Quaternion.Euler (new Vector3(0,0,0)))
		{
			transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		}
		GrandGreg.ChooseAnimAndPlay(Spritter,Amminator,8,Anims);
		Trackingtong.PlayOneShotOnSpecific (audio,AuClips[3].Clip);
		GrandGreg.CollsManagerMethod(TackleCaps,true,true);
		// When the punch animation ends, PunchDelegatorMethod picks the next state.
		Amminator.AnimationCompleted = PunchDelegatorMethod;
	}
	void PunchDelegatorMethod (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if (Vulner == false)
		{
			CurrState = GrandGregFightScript.PieceStates.Idle;
		} else {
			StartCoroutine(WaitToIdleTimer());
			CurrState = GrandGregFightScript.PieceStates.Vulnerable;
		}
	}
	IEnumerator WaitToIdleTimer ()
	{
		// The arm stays Vulnerable for Values[11] seconds. If the player had touched it, the
		// player is returned to Exploring.
		yield return new WaitForSeconds(Values[11].ParamValue);
		PrePos = transform.position;
		CurrState = GrandGregFightScript.PieceStates.Idle;
		if (Incombat == true)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		}
	}
	void PunchStalkingMethod ()
	{
		if (transform.rotation != Quaternion.Euler (new Vector3(0,0,0)))
		{
			transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0));
		}
		TrackWhileStalking ();
		// The follower is invoked twice per frame, and the second call sees the PrePos that the
		// first may have just reset.
		if (GrandGreg.GregPartFollowerMethod2 (transform.position,TargetPos,PrePos, Values[0].ParamValue,
		                                       Spritter,Flip,0.0002f,rigidbody,false))
		{ PrePos = transform.position; }
		if (GrandGreg.GregPartFollowerMethod2 (transform.position,TargetPos,PrePos, Values[0].ParamValue,
		                                       Spritter,Flip,0.0002f,rigidbody,false))
		{ PrePos = transform.position; }
		GrandGreg.ChooseAnimAndPlay(Spritter,Amminator,0,Anims);
	}
	void TrackWhileStalking ()
	{
		switch (HoldPos)
		{
		case StandingPos.AtLeft:
			// The target sits beside the player on the HoldPos side at the arm's own depth. For
			// example, player x 5 with Values[8] 2 gives target x 3 when AtLeft.
			TargetPos = new Vector3 (PlayerS.transform.position.x - Values[8].ParamValue,PlayerS.transform.position.y,transform.position.z);
			Flip = true; break;
		case StandingPos.AtRight:
			TargetPos = new Vector3 (PlayerS.transform.position.x + Values[8].ParamValue,PlayerS.transform.position.y,transform.position.z);
			Flip = false; break;
		}
	}
	public void MakePunchMethod ()
	{
		PrePos = transform.position;
		Incombat = false;
		Vulner = true;
		CurrAttaMode = TypeOfAttacks.Stalking;
		StandByMode = TypeOfAttacks.Punch;
		CurrState = GrandGregFightScript.PieceStates.Attacking;
		StartCoroutine(PunchStalkTimer());
		// Attacks use the top of the idle random range as the follower value.
		Values[0].ParamValue = Values[2].ParamValue;
	}
	IEnumerator PunchStalkTimer ()
	{
		yield return new WaitForSeconds(Values[9].ParamValue);
		// After Values[9] seconds of stalking, the arm switches to the punch stage.
		CurrAttaMode = StandByMode; 
	}
	void TrackWhileSigning ()
	{
		// During the wind-up, only the target's height tracks the player; x and z stay where
		// MovingTo left them.
		BallonSpriteDetectionM (); TargetPos = new Vector3 (TargetPos.x, PlayerS.transform.position.y, TargetPos.z);
	}
	void BallonSpriteDetectionM ()
	{
		BallonCaller Choice = BallonCaller.None;
		// List 1 wins when a sprite name is in both lists. No match hides the balloons.
		if (CheckSPriteList(BallonCallSpritesOpt1) == true)
		{
			Choice = BallonCaller.One;
		} else if (CheckSPriteList(BallonCallSpritesOpt2) == true)
		{
			Choice = BallonCaller.Two;
		}
		bool Flipper = transform.position.x <= PlayerS.transform.position.x ? true : false;
		switch (Choice)
		{
		case BallonCaller.None:
			GrandGreg.DeactivateBallonsM ();
			break;
		case BallonCaller.One:
			GrandGreg.ArmsBallongCallingM (transform.position, 0,false);
			break;
		case BallonCaller.Two:
			GrandGreg.ArmsBallongCallingM (transform.position, 1,false);
			break;
		}
	}
	bool CheckSPriteList (string[] Checks)
	{
		bool WOT = false;
		// An empty list returns false. A null array throws on Length.
		if (Checks.Length > 0)
		{
			for (int i = 0; i < Checks.Length; i++)
			{
				if (Spritter.CurrentSprite.name == Checks[i])
				{
					WOT = true; break;
				}
			}
		}
		return WOT;
	}
	IEnumerator TackleEnderTimer ()
	{
		// The tackle lasts Values[4] seconds from launch, then the arm idles from its current spot
		// with the tilt cleared.
		yield return new WaitForSeconds(Values[4].ParamValue);
		PrePos = transform.position;
		CurrState = GrandGregFightScript.PieceStates.Idle; 
		if (transform.rotation.eulerAngles != Vector3.zero)
		{
			transform.rotation = Quaternion.Euler (Vector3.zero);
		}
	}
	void FullTacle2Method ()
	{
		Trackingtong.PlayLoopedOnSpecific(audio,AuClips[1].Clip);
		GrandGreg.CollsManagerMethod(TackleCaps,true, true);
		switch (HoldPos)
		{
		case StandingPos.AtLeft:
			Spritter.FlipX = true;
			// The arm lifts near the player. For example, AtLeft with player x 10, Values[6] 3 and
			// Values[3] 8 gives velocity (8,4,0) and tilt Values[7] while x is above 7, and
			// (8,0,0) otherwise.
			if (transform.position.x > PlayerS.transform.position.x - Values[6].ParamValue)
			{
				MomentRotterMethod(Values[7].ParamValue);
				rigidbody.velocity = new Vector3(1 * Values[3].ParamValue, 0.5f * Values[3].ParamValue, 0);
			} else
			{
				rigidbody.velocity = new Vector3 (1 * Values[3].ParamValue, 0, 0);
			}
			break;
		case StandingPos.AtRight:
			Spritter.FlipX = false;
			if (transform.position.x < PlayerS.transform.position.x + Values[6].ParamValue)
			{
				MomentRotterMethod(-Values[7].ParamValue);
				rigidbody.velocity = new Vector3(1 * -Values[3].ParamValue,0.5f * Values[3].ParamValue,0);
			} else
			{
				rigidbody.velocity = new Vector3(1 * -Values[3].ParamValue,0,0);
			}
			break;
		}
		GrandGreg.ChooseAnimAndPlay(Spritter,Amminator,6,Anims);
	}
	void MomentRotterMethod (float RottOffset)
	{
		// The tilt is reassigned only when the Euler angles differ from the requested z offset.
		if (transform.rotation.eulerAngles != new Vector3(0, 0, 0 + RottOffset))
		{
			transform.rotation = Quaternion.Euler (new Vector3 (0, 0, 0 + RottOffset));
		}
	}
	void PreTackle2Method ()
	{
		TrackWhileSigning ();
		if (GrandGreg.GregPartFollowerMethod2 (transform.position,TargetPos,PrePos, Values[0].ParamValue,
		                                       Spritter,Flip,0.0002f,rigidbody,false))
		{ PrePos = transform.position;TargetPos = new Vector3 (TargetPos.x, PlayerS.transform.position.y, TargetPos.z); }
		GrandGreg.ChooseAnimAndPlay(Spritter,Amminator,4,Anims);
		// When the wind-up animation ends, Tackle2Gator launches the charge.
		Amminator.AnimationCompleted = Tackle2Gator;
	}
	void Tackle2Gator (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		switch (HoldPos)
		{
		case StandingPos.AtLeft:
			Spritter.FlipX = true;
			rigidbody.velocity = new Vector3 (1 * Values[3].ParamValue, 0, 0);
			break;
		case StandingPos.AtRight:
			Spritter.FlipX = false;
			rigidbody.velocity = new Vector3(1 * -Values[3].ParamValue,0,0);
			break;
		}
		// Launching sets the velocity at once, starts the end timer and hides balloons before the
		// mode switch.
		StartCoroutine(TackleEnderTimer());
		GrandGreg.DeactivateBallonsM();
		CurrAttaMode = TypeOfAttacks.Tackle2;
	}
	public void MakeTackle2 ()
	{
		PrePos = transform.position;
		// The tackle begins with a MovingTo leg toward TargetPos, and PreTackle2 follows on
		// arrival.
		CurrAttaMode = TypeOfAttacks.MovingTo; StandByMode = TypeOfAttacks.PreTackle2;
		CurrState = GrandGregFightScript.PieceStates.Attacking;
		Values[0].ParamValue = Values[2].ParamValue;
	}
	void FullTacle1Method ()
	{
		Trackingtong.PlayLoopedOnSpecific(audio,AuClips[1].Clip);
		GrandGreg.CollsManagerMethod(TackleCaps,true, true);
		switch (HoldPos)
		{
		case StandingPos.AtLeft:
			Spritter.FlipX = true;
			rigidbody.velocity = new Vector3 (1 * Values[3].ParamValue, 0, 0);
			break;
		case StandingPos.AtRight:
			Spritter.FlipX = false;
			rigidbody.velocity = new Vector3(1 * -Values[3].ParamValue,0,0);
			break;
		}
		GrandGreg.ChooseAnimAndPlay(Spritter,Amminator,6,Anims);
	}
	void PreTackle1Method ()
	{
		TrackWhileSigning ();
		if (GrandGreg.GregPartFollowerMethod2 (transform.position,TargetPos,PrePos, Values[0].ParamValue,
		                                       Spritter,Flip,0.0002f,rigidbody,false))
		{ PrePos = transform.position;TargetPos = new Vector3 (TargetPos.x, PlayerS.transform.position.y, TargetPos.z); }
		GrandGreg.ChooseAnimAndPlay(Spritter,Amminator,2,Anims);
		Amminator.AnimationCompleted = Tackle1Gator;
	}
	void Tackle1Gator (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		switch (HoldPos)
		{
		case StandingPos.AtLeft:
			Spritter.FlipX = true;
			rigidbody.velocity = new Vector3 (1 * Values[3].ParamValue, 0, 0);
			break;
		case StandingPos.AtRight:
			Spritter.FlipX = false;
			rigidbody.velocity = new Vector3(1 * -Values[3].ParamValue,0,0);
			break;
		}
		StartCoroutine(TackleEnderTimer());
		GrandGreg.DeactivateBallonsM();
		CurrAttaMode = TypeOfAttacks.Tackle1;
	}
	public void MakeTackle1 ()
	{
		PrePos = transform.position;
		CurrAttaMode = TypeOfAttacks.MovingTo; StandByMode = TypeOfAttacks.PreTackle1;
		CurrState = GrandGregFightScript.PieceStates.Attacking;
		Values[0].ParamValue = Values[2].ParamValue;
	}
	void MovingToMethod ()
	{
		switch (HoldPos)
		{
		// While moving into place, the sprite faces the opposite way from the tackle that follows.
		case StandingPos.AtLeft : 
			Spritter.FlipX = false;
			break;
		case StandingPos.AtRight:
			Spritter.FlipX = true;
			break;
		}
		// This leg uses Values[14] and a larger fixed argument than the 0.0002f of the other
		// follower calls.
		if (GrandGreg.GregPartFollowerMethod2 (transform.position,TargetPos,PrePos, Values[14].ParamValue,
		                                       Spritter,Flip,0.02f,rigidbody,false))
		{ rigidbody.velocity = Vector3.zero;PrePos = new Vector3 (TargetPos.x, PlayerS.transform.position.y, TargetPos.z);
			TargetPos = new Vector3 (TargetPos.x, PlayerS.transform.position.y, TargetPos.z); CurrAttaMode = StandByMode; 
			Trackingtong.PlayOneShotOnSpecific(audio,AuClips[2].Clip);}
		GrandGreg.ChooseAnimAndPlay(Spritter,Amminator,0,Anims);
	}
	void DamageDelgator (tk2dSpriteAnimator Minatorm, tk2dSpriteAnimationClip Clipper)
	{
		// After a damage clip ends, the clip named by Anims[10] or Anims[11] is chosen by the
		// sprite's facing.
		if (Spritter.FlipX == false)
		{
			Amminator.Play(Anims[10].Text);
		} else
		{
			Amminator.Play(Anims[11].Text);
		}
	}
	public void AllStopper ()
	{
		// This cancels every pending timer, so the arm keeps its current state and mode instead of
		// returning to Idle or switching to Punch.
		StopAllCoroutines ();
	}
}
