/*
 * Runs one leg of a two-legged boss as a per-frame state machine. Update first waits until the
 * player and its components are found, then OverMethod branches on CurrState (Idle, Attacking,
 * Vulnerable) and, while attacking, on CurrAttaMode. Outside callers start an attack through
 * MakeStompMethod or MakeWalkerMethod. The stomp hovers over the player until a timer switches it
 * to a drop, and the landing leads to Idle or Vulnerable. The walk steps both legs in turn,
 * coordinated through SisterLeg's public Tracked, Passed and CurrAttaMode fields, while the
 * manager object does the animation, collider, movement and balloon work.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GranGregLeg : MonoBehaviour
{
	/// <summary>
	/// Side of the arena this leg stands on; it sets facing, the direction of each walk step and
	/// which x limit ends the walk.
	/// </summary>
	public enum StandingPost
	{
		AtLeft,
		AtRight,
	}
	
	/// <summary>
	/// Sub-modes read only while CurrState is Attacking.
	/// </summary>
	public enum TypeOfAttacks
	{
		SingleStomp,
		PowerWalk,
		StompTracking,
		GoingToPos,
		StandingWalk,
	}
	
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	/// <summary>
	/// Tunables read by index, so the list needs at least 17 entries (indices 0 to 16 are read).
	/// Entry 0 is rewritten at runtime and passed to GregPartFollowerMethod2; entries 1 and 2 bound
	/// its random idle value.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
	public GameObject Ballon;
	
	public bool FlipX;
	public bool Passed;
	/// <summary>
	/// Set by MakeStompMethod and cleared when SingleStomp hits the player, so a stomp that lands
	/// on the player ends in Idle instead of a Vulnerable window.
	/// </summary>
	private bool Vulner;
	/// <summary>
	/// Set when the player touches the leg while Vulnerable; it switches VulnerableMethod to its
	/// damage branch and makes VulnerableTimer return the player to Exploring.
	/// </summary>
	private bool InCombat;
	
	public Vector3 TargetPos;
	public Vector3 PrePos;
	
	public GrandGregFightScript.PieceStates CurrState;
	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Amminator;
	
	private GrandGregFightScript GrandGreg;
	
	public GameObject PlayerS;
	public Explore_Movement Explorer;
	private PlayerHeatlhScript PlayerLife;

	public tk2dSpriteAnimator[] Dusters;	
	public Component Duster;
	public Component StompEffectFabs;
	public BoxCollider StompBox;
	public CapsuleCollider TiredCaps;
	public BoxCollider TiredBox;
	
	public GranGregLeg SisterLeg;
	    
    public TypeOfAttacks CurrAttaMode;
    public StandingPost StandPos;
    
    /// <summary>
    /// In the walk, marks the leading leg: StandingByMethod sets it, and GoingToPosMethod uses it
    /// to send that leg straight to PowerWalk while the other waits in StandingWalk.
    /// </summary>
    private bool Tracked;
    
    
    /// <summary>
    /// Acts only while Attacking in SingleStomp or PowerWalk. The player is tossed away from the
    /// leg's x, and equal x counts as the right side.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
    	switch (CurrState)
    	{
	    	case (GrandGregFightScript.PieceStates.Attacking):
	    	switch (CurrAttaMode)
	    	{
				case (TypeOfAttacks.SingleStomp):
				if (Detektor.gameObject == PlayerS)
				{
					if (PlayerS.transform.position.x >= this.transform.position.x)
					{
						GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[7].ParamValue), new Vector3 (1, 0.4f, 0), 2.2f);
					}
					else
					{
						GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[7].ParamValue), new Vector3 (-1, 0.4f, 0), 2.2f);
					}		
						Vulner = false;
				}
				if (Detektor.gameObject.tag == "Floor")
				{
					if (!Vulner)
					{GrandGreg.CollsManagerMethod(StompBox, true, false); CurrState = (GrandGregFightScript.PieceStates.Idle);
					MakeDusterPlay();
					} else
					{
						// Landing after a miss: the leg stops and turns Vulnerable, and
						// VulnerableTimer returns it to Idle after Values[6] seconds.
						this.rigidbody.velocity = Vector3.zero;
						CurrState = (GrandGregFightScript.PieceStates.Vulnerable);
						MakeStompEffectPlay();
						StartCoroutine(VulnerableTimer());
					}
					// Stops the looped clip so the landing clip (index 1) is heard alone.
					Trackingtong.AuSourceStopper(this.audio);
					Trackingtong.PlayOneShotOnSpecific(this.audio, AuClips[1].Clip);
				}	
				break;

				case (TypeOfAttacks.PowerWalk):
				if (Detektor.gameObject == PlayerS)
				{
					if (PlayerS.transform.position.x >= this.transform.position.x)
					{
						GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[7].ParamValue), new Vector3 (1, 0.4f, 0), 1.8f);
					}
					else
					{
						GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[7].ParamValue), new Vector3 (-1, 0.4f, 0), 1.8f);
					}
				}
				// Each landing in the walk sets the next step target. An AtLeft leg at x=2 with
				// Values[10]=3 and Values[11]=4 gets (5, y+4); an AtRight leg would get (-1, y+4).
				if (Detektor.gameObject.tag == "Floor")
				{
					this.rigidbody.velocity = Vector3.zero;
					MakeDusterPlay();
					Trackingtong.AuSourceStopper(this.audio);
					Trackingtong.PlayOneShotOnSpecific(this.audio, AuClips[1].Clip);
					switch (StandPos)
					{
						case (StandingPost.AtLeft): 
						TargetPos = new Vector3 (this.transform.position.x + Values[10].ParamValue, this.transform.position.y + Values[11].ParamValue, PlayerS.transform.position.z);	
						break;
						
						case (StandingPost.AtRight):
						TargetPos = new Vector3 (this.transform.position.x - Values[10].ParamValue, this.transform.position.y + Values[11].ParamValue, PlayerS.transform.position.z);
						break;
					}
					PrePos = this.transform.position;
					CurrAttaMode = (TypeOfAttacks.GoingToPos);
					// Only when this leg leads and the sister is still untracked does the sister
					// get pushed into PowerWalk and marked Tracked. After that both are Tracked,
					// so each later arrival in GoingToPosMethod goes straight to PowerWalk.
					if(Tracked && !SisterLeg.Tracked)
					{
						SisterLeg.CurrAttaMode = (TypeOfAttacks.PowerWalk);
						SisterLeg.Tracked = true;
					}
				}
				break;
	    	}
	    break;
	    }
    }
    
    /// <summary>
    /// Non-trigger contact with the player while Vulnerable starts the combat branch;
    /// OnCollisionStay catches a player already touching when the state began.
    /// </summary>
    void OnCollisionEnter(Collision Detektor)
    {
    	switch (CurrState)
    	{
	    	case (GrandGregFightScript.PieceStates.Vulnerable):
	    	if (Detektor.gameObject == PlayerS)
    		{
    			InCombat = true;
    		}
	    	break;
	    }
    }
    
    void OnCollisionStay(Collision Detektor)
    {
    	switch (CurrState)
    	{
	    	case (GrandGregFightScript.PieceStates.Vulnerable):
	    	if (Detektor.gameObject == PlayerS && !InCombat)
    		{
    			InCombat = true;
    		}
	    	break;
	    }
    }

	// Use this for initialization
	void Start ()
	{
		// Needs an object with exactly this name that carries GrandGregFightScript, or the
		// GetComponent call throws.
		GrandGreg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
		Spritter = this.GetComponent<tk2dSprite>();
		Amminator = this.GetComponent<tk2dSpriteAnimator>();
		CurrState = (GrandGregFightScript.PieceStates.Idle);
		PrePos = this.transform.position;
		// Float Random.Range, so the first value lies between Values[1] and Values[2] inclusive.
		Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);
		// The dust prefab is optional, but the stomp effect is always pooled, so it must be
		// assigned.
		if (Duster != null)
		{
			ObjectPool.CreatePool(Duster);
		}
		ObjectPool.CreatePool(StompEffectFabs);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// It takes separate frames to find the player and then to fetch its components, so
		// OverMethod never runs with PlayerS or Explorer still null.
		if (PlayerS == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod3();
		}else
		if (Explorer == null)
		{
			PlayerLife = PlayerS.GetComponent<PlayerHeatlhScript>();
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		} else

		{
			OverMethod();
		}
	}
	
	void OverMethod()
	{
		// Cancels any spin picked up from collisions each frame.
		if (this.rigidbody.angularVelocity != Vector3.zero)
		{
			this.rigidbody.angularVelocity = Vector3.zero;
		}
		BallonerM();
		switch(CurrState)
		{
			case (GrandGregFightScript.PieceStates.Idle):
			GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 0, Anims);
			GotoIdleMethod();
			break;
			
			case (GrandGregFightScript.PieceStates.Attacking):
    		switch (CurrAttaMode)
    		{
    			case (TypeOfAttacks.StompTracking):
    			StompTrackingMethod();
    			break;
    			
    			case (TypeOfAttacks.SingleStomp):
    			SingleStompMethod();
    			break;
    			
    			case (TypeOfAttacks.GoingToPos):
    			GoingToPosMethod(Tracked);
    			break;
    			
    			case (TypeOfAttacks.StandingWalk):
    			StandingByMethod();
    			break;
    			
    			// The end check runs first, so even on the frame the walk ends PowerWalkingMethod
    			// still sets the falling velocity once.
    			case (TypeOfAttacks.PowerWalk):
    			CheckingForDoneMethod();
    			PowerWalkingMethod();
    			break;
    		}
			break;
    		
    		
    		case (GrandGregFightScript.PieceStates.Vulnerable):
    		VulnerableMethod();
    		break;
		}
	}
	
	void BallonerM()
	{
		GrandGreg.TiredBallonManagerMethod(Ballon, this.transform.position, PlayerS.transform.position, CurrState, Values[12].ParamValue, Values[13].ParamValue);
	}
	
	/// <summary>
	/// An AtLeft leg finishes past x=Values[9] and an AtRight leg below Values[8]. Passed means the
	/// player is more than Values[15] behind the leg: with the AtLeft leg at x=10 and Values[15]=2,
	/// a player at 7.5 counts. Once both legs report Passed, each returns to Idle on its own
	/// update.
	/// </summary>
	void CheckingForDoneMethod()
	{
		switch (StandPos)
		{
			case (StandingPost.AtLeft):
			if (this.transform.position.x > Values[9].ParamValue)
			{
				PrePos = this.transform.position;
				CurrState = (GrandGregFightScript.PieceStates.Idle);
			}

			if (PlayerS.transform.position.x < this.transform.position.x - Values[15].ParamValue)
			{
				Passed = true;
			}else
			{
				Passed = false;
			}
			break;
			
			case (StandingPost.AtRight):
			if (this.transform.position.x < Values[8].ParamValue)
			{
				PrePos = this.transform.position;
				CurrState = (GrandGregFightScript.PieceStates.Idle);
			}

			if (PlayerS.transform.position.x > this.transform.position.x + Values[15].ParamValue)
			{
				Passed = true;
			}else
			{
				Passed = false;
			}
			break;
		}
		
		if (Passed && SisterLeg.Passed)
		{
			PrePos = this.transform.position;
			CurrState = (GrandGregFightScript.PieceStates.Idle);
		}
	}
	
	void PowerWalkingMethod()
	{
		if (AuClips[0].Clip != null)
		{
			Trackingtong.PlayLoopedOnSpecific(this.audio, AuClips[0].Clip);
		}else
		{
			Trackingtong.AuSourceStopper(this.audio);
		}
		GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 2, Anims);
		GrandGreg.CollsManagerMethod(StompBox, true, true);
		this.rigidbody.velocity = new Vector3 (0, -1 * Values[5].ParamValue, 0);
		
		// The walk value stays in entry 0, so Idle follows at walk speed until its next random
		// pick.
		Values[0].ParamValue = Values[14].ParamValue;
	}
	
	void StandingByMethod()
	{
		// The first leg to reach StandingWalk, while the sister is neither there nor Tracked,
		// becomes the leader. Once the sister also stands, this leg moves on to PowerWalk.
		if(!Tracked  && SisterLeg.CurrAttaMode != (TypeOfAttacks.StandingWalk) && !SisterLeg.Tracked)
		{
			Tracked = true;
		}
		
		if (SisterLeg.CurrAttaMode == (TypeOfAttacks.StandingWalk))
		{
			CurrAttaMode = (TypeOfAttacks.PowerWalk);
		}
	}
	
	void GoingToPosMethod(bool First)
	{
		switch (StandPos)
		{
			case (StandingPost.AtLeft):
			// Both legs face inward: AtLeft sets FlipX and AtRight clears it.
			if (!FlipX)
			{
				FlipX = true;
			}
			break;
			
			case (StandingPost.AtRight):
			if (FlipX)
			{
				FlipX = false;
			}
			break;
		}
		GrandGreg.CollsManagerMethod(StompBox, true, false);
		GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 0, Anims);
		if (GrandGreg.GregPartFollowerMethod2(this.transform.position, TargetPos, PrePos, Values[14].ParamValue, Spritter, FlipX,  0.03f, this.rigidbody, false))
		{
			// When the follower returns true, the untracked leg waits in StandingWalk for its
			// sister and the tracked one steps down at once.
			if (!First)
			{
				CurrAttaMode = (TypeOfAttacks.StandingWalk);
			}else
			{
				CurrAttaMode = (TypeOfAttacks.PowerWalk);
			}
		}
	}
	
	/// <summary>
	/// Starts the walk. It clears the shared Tracked and Passed flags, which the sister reads, and
	/// it takes the current spot as PrePos for the first move.
	/// </summary>
	public void MakeWalkerMethod()
	{
		Tracked = false;
		Passed = false;
		CurrState = (GrandGregFightScript.PieceStates.Attacking);
		CurrAttaMode = (TypeOfAttacks.GoingToPos);
		Values[0].ParamValue = Values[14].ParamValue;
		PrePos = this.transform.position;
	}

	void VulnerableMethod()
	{
		if (AuClips[2].Clip != null)
		{
			Trackingtong.PlayLoopedOnSpecific(this.audio, AuClips[2].Clip);
		}else
		{
			Trackingtong.AuSourceStopper(this.audio);
		}
		this.rigidbody.velocity = Vector3.zero;
		this.rigidbody.freezeRotation = true;
		GrandGreg.CollsManagerMethod(TiredCaps, false, true);
		
		if (!InCombat)
		{
			GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 4, Anims);
			GrandGreg.CollsManagerMethod(TiredBox, false, true);
		} else
		{
			GrandGreg.CollsManagerMethod(TiredBox, false, true);
			// Only non-slingshot attacks, made while the player is in the Attacking fight state,
			// play the hurt animation (index 6).
			if (Explorer.IsAttacking && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Slingshot)
			{
				MakeDamageM();
			}
			// The callback is reassigned every frame in combat; when any clip ends, DamageDelgator
			// plays the flip-matched tired animation.
			Amminator.AnimationCompleted = DamageDelgator;
		}
	}
	
	public void MakeDamageM()
	{
		GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 6, Anims);
	}
	
	IEnumerator VulnerableTimer()
	{
		// StopAllCoroutines in AllStopper cancels this wait, and then the leg stays Vulnerable.
		yield return new WaitForSeconds(Values[6].ParamValue);
		PrePos = this.transform.position;
		CurrState = (GrandGregFightScript.PieceStates.Idle);
		if (InCombat == true)
		{
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		}
	}
	
	void DamageDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if (FlipX == false)
    	{
    		// Anims 4 and 5 are the unflipped and flipped tired clips, picked by FlipX.
    		Amminator.Play(Anims[4].Text);
    	}else
    	if (FlipX == true)
    	{
    		Amminator.Play(Anims[5].Text);
    	}
	}
	
	void SingleStompMethod()
	{
		GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 2, Anims);
		GrandGreg.CollsManagerMethod(StompBox, true, true);
		this.rigidbody.velocity = new Vector3 (0, -1 * Values[5].ParamValue, 0);
	}
	
	void StompTrackingMethod()
	{
		if (AuClips[0].Clip != null)
		{
			Trackingtong.PlayLoopedOnSpecific(this.audio, AuClips[0].Clip);
		}else
		{
			Trackingtong.AuSourceStopper(this.audio);
		}
		GrandGreg.ChooseAnimAndPlay(Spritter, Amminator, 0, Anims);
		switch (StandPos)
		{
			case (StandingPost.AtLeft):
			if (!FlipX)
			{
				FlipX = true;
			}
			break;
			
			case (StandingPost.AtRight):
			if (FlipX)
			{
				FlipX = false;
			}
			break;
		}
		
		// The target is kept Values[3] above the player every frame. The two follower calls use
		// tolerances 0.1 and 0.03, and the first one resets PrePos when it returns true.
		TrackingVectorUpdate();
		if (!Tracked)
		{
			if (GrandGreg.GregPartFollowerMethod2(this.transform.position, TargetPos, PrePos, Values[0].ParamValue, Spritter, FlipX,  0.1f, this.rigidbody, false))
			{
				PrePos = this.transform.position;
			}

			if (GrandGreg.GregPartFollowerMethod2(this.transform.position, TargetPos, PrePos, Values[0].ParamValue, Spritter, FlipX,  0.03f, this.rigidbody, false))
			{
			}
		}else
		{
			// A tracked leg skips the follower and snaps over the player.
			this.rigidbody.velocity = Vector3.zero;
			this.transform.position = new Vector3 (PlayerS.transform.position.x, PlayerS.transform.position.y + Values[3].ParamValue, PlayerS.transform.position.z);
		}
	}
	
	void TrackingVectorUpdate()
	{
		TargetPos = new Vector3 (PlayerS.transform.position.x, PlayerS.transform.position.y + Values[3].ParamValue, PlayerS.transform.position.z);
	}
	
	IEnumerator StompTrackingTimer()
	{
		yield return new WaitForSeconds(Values[4].ParamValue);
		// This changes only the attack mode; whether the drop runs depends on CurrState still
		// being Attacking.
		CurrAttaMode = (TypeOfAttacks.SingleStomp);
	}
	
	public void MakeStompMethod()
	{
		InCombat = false;
		Tracked = false;
		Vulner = true;
		CurrState = (GrandGregFightScript.PieceStates.Attacking);
		CurrAttaMode = (TypeOfAttacks.StompTracking);
		// Tracking follows faster than idle: with Values[2]=5 the value is 6.5.
		Values[0].ParamValue = Values[2].ParamValue * 1.3f;
		PrePos = this.transform.position;
		StartCoroutine(StompTrackingTimer());
	}
	
	void GotoIdleMethod()
	{
		if (AuClips[0].Clip != null)
		{
			Trackingtong.PlayLoopedOnSpecific(this.audio, AuClips[0].Clip);
		}else
		{
			Trackingtong.AuSourceStopper(this.audio);
		}
		// Uses the manager's shared IdleFlip and a tight 0.0002 tolerance; each time the call
		// returns true it picks a new random value in the Values[1] to Values[2] range.
		if(GrandGreg.GregPartFollowerMethod2(this.transform.position, TargetPos, PrePos, Values[0].ParamValue, Spritter, GrandGreg.IdleFlip,  0.0002f, this.rigidbody, false))
		{
			PrePos = this.transform.position;
			Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);
		}		
		// Gives all three colliders the same (true, false) setting, undoing what the attack and
		// vulnerable branches switched on.
		GrandGreg.CollsManagerMethod(StompBox, true, false);
		GrandGreg.CollsManagerMethod(TiredBox, true, false);
		GrandGreg.CollsManagerMethod(TiredCaps, true, false);
	}
	
	void MakeDusterPlay()
	{	
		// The dust sits Values[16] above the bottom of the stomp box and 0.0001 lower in z than
		// the leg.
		ObjectPool.Spawn(Duster, new Vector3(this.transform.position.x, StompBox.bounds.min.y + Values[16].ParamValue, this.transform.position.z - 0.0001f));
	}
	
	void MakeStompEffectPlay()
	{	
		// Placed at the player's depth instead of the leg's.
		ObjectPool.Spawn(StompEffectFabs, new Vector3(this.transform.position.x, StompBox.bounds.min.y + Values[16].ParamValue, PlayerS.transform.position.z));
	}
	
	/// <summary>
	/// Cancels both timers, so a pending stomp drop or the return from Vulnerable will not fire.
	/// </summary>
	public void AllStopper()
	{
		this.StopAllCoroutines();
	}
}
