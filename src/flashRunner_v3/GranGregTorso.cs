/*
 * Runs one piece of a boss fight: it drifts around a target while idle, and once
 * MakeSlammingMethod arms it, it aims, launches at the player, skids to a stop, stays vulnerable
 * for a timed spell and then goes back to idle. Update first finds the player and its components,
 * then OverMethod dispatches every frame on CurrState and CurrAttaState. Trigger callbacks end the
 * launch on the player, "ForestLeaves" or "Floor" objects, and collision callbacks record player
 * contact in InCombat. Tuning numbers, animation names and clips are read by fixed index, so
 * Values needs 17 entries and Anims and AuClips need 5 each.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GranGregTorso : MonoBehaviour {

	public GameObject Ballon;
	public Component LandingSparks;

	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

  /// <summary>
  /// Cleared when an attack is armed and set after the first landing spark, so sparks and the
  /// landing sound fire once per landing.
  /// </summary>
  private bool Sparked;

	public bool FlipX;
	private bool InCombat;
	private bool Landed;
	/// <summary>
	/// Set true when an attack is armed and cleared when the launch hits the player; a hit piece
	/// goes straight to Idle on leaves or floor, while a miss goes to Landing and then Vulnerable.
	/// </summary>
	private bool Vulner;

	public Vector3 TargetPos;
	public Vector3 PrePos;
	/// <summary>
	/// Unit direction toward the player captured at launch; every frame it is multiplied by
	/// Values[3] to give velocity, then bent, zeroed by triggers or decayed while landing.
	/// </summary>
	private Vector3 LaunchVector;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

  public GrandGregFightScript.PieceStates CurrState;

	public CapsuleCollider SlamCaps;
	public CapsuleCollider TiredCaps;
	public BoxCollider TiredBox;

	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Amminator;

	private GrandGregFightScript GrandGreg;

  public GameObject PlayerS;

	public Explore_Movement Explorer;

  private PlayerHeatlhScript PlayerLife;

  public AttackStates CurrAttaState;

  public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

  public StandingPosters StandPos;

  public enum AttackStates
  {
    Launching,
    Landing,
    Bypass,
    Prepping,
    Holding,
  }

  public enum StandingPosters
  {
    AtLeft,
    AtRight,
  }

  /// <summary>
  /// Acts only while Attacking; Bypass, Prepping and Holding have no case, so triggers are ignored
  /// then.
  /// </summary>
  void OnTriggerEnter(Collider Detektor)
  {
    if(CurrState == GrandGregFightScript.PieceStates.Attacking)
    {
      switch (CurrAttaState) 
      {
        case AttackStates.Launching:
          if(Detektor.gameObject == PlayerS)
          {
            // FlipX is set when velocity.x is positive, so the toss follows the travel direction
            // and the damage is Values[6] rounded to an int.
            if(Spritter.FlipX == true){ 
              GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[6].ParamValue), new Vector3(1.0f, 0.4f, 0), 1.8f); }
            else{ GrandGreg.PlayerDamageAndToss(PlayerS, Explorer, PlayerLife, Mathf.RoundToInt(Values[6].ParamValue), new Vector3(-1.0f, 0.4f, 0 ), 1.8f); }
            Vulner = false;
          }

          // Leaves stop horizontal motion and turn gravity on, while the floor only stops vertical
          // motion.
          if(Detektor.gameObject.tag == "ForestLeaves")
          {
            LaunchVector.x = 0;
            rigidbody.useGravity = true;
            if(Vulner == false)
            { CurrState = GrandGregFightScript.PieceStates.Idle;  }
            else if(Vulner == true)
            { CurrAttaState = AttackStates.Landing;  }

            Trackingtong.PlayOneShotOnSpecific(audio, AuClips[3].Clip);
          }

          if(Detektor.gameObject.tag == "Floor")
          {
            LaunchVector.y = 0;
            if(Vulner == false)
            { CurrState = GrandGregFightScript.PieceStates.Idle; }  
            else if(Vulner == true)
            { CurrAttaState = AttackStates.Landing;  }

            Trackingtong.PlayOneShotOnSpecific(audio, AuClips[3].Clip);
           
          }
        break;

        case AttackStates.Landing:

          // While landing, leaves zero x and the floor zeroes y and turns gravity off, so
          // LandingMethod's velocity stays zero on that axis.
          if(Detektor.gameObject.tag == "ForestLeaves")
          {
            LaunchVector.x = 0;
          }

          if(Detektor.gameObject.tag == "Floor")
          {
            LaunchVector.y = 0; 
            rigidbody.useGravity = false;
          }

          // Plays for any collider entering during Landing, tagged or not, the player included.
          Trackingtong.PlayOneShotOnSpecific(audio, AuClips[3].Clip);
        break;
      }
    }
  }

  /// <summary>
  /// Repeats the Landing zeroing every physics step while overlapping, so components that
  /// LandingMethod keeps turning into velocity stay at zero.
  /// </summary>
  void OnTriggerStay(Collider Detektor)
  {
    if(CurrState == GrandGregFightScript.PieceStates.Attacking)
    {
      switch (CurrAttaState) 
      {
        case AttackStates.Landing:
          if(Detektor.gameObject.tag == "ForestLeaves")
          {
            LaunchVector.x = 0;
          }

          if(Detektor.gameObject.tag == "Floor")
          {
            LaunchVector.y = 0; 
            rigidbody.useGravity = false;
          }
        break;
      }
    }
  }

	/// <summary>
	/// InCombat is only cleared by MakeSlammingMethod, so any player contact lasts until the next
	/// attack is armed.
	/// </summary>
	void OnCollisionEnter(Collision Detektor)
	{
		if(Detektor.gameObject == PlayerS)
		{ InCombat = true; }
	}

	void OnCollisionStay(Collision Detektor)
	{
		if(Detektor.gameObject == PlayerS)
		{
			if(InCombat == false)
			{ InCombat = true;	}
		}
	}

  void Start()
  {
    // Needs an object with this exact name in the scene, or Start throws.
    GrandGreg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
    
    Spritter = GetComponent<tk2dSprite>();
    Amminator = GetComponent<tk2dSpriteAnimator>();
    
    CurrState = GrandGregFightScript.PieceStates.Idle;

    PrePos = transform.position;

		// Values[0] is the follow parameter for GregPartFollowerMethod2, drawn between Values[1]
		// and Values[2] and drawn again each time an idle follow reports true.
		Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue);

    ObjectPool.CreatePool(LandingSparks);
  }

  void Update()
  {
    // Lookup is staged over frames: the player first, then its health and movement components, and
    // only after that does OverMethod run.
    if(PlayerS == null)
    {
      PlayerS = Trackingtong.PlayerFindingMethod3();
    }
    else {
      if(Explorer == null)
      {
        PlayerLife = PlayerS.GetComponent<PlayerHeatlhScript>();
        Explorer = PlayerS.GetComponent<Explore_Movement>();
      }
      else { OverMethod(); } 
    }
  }

  void OverMethod()
  {
    // Cancels any spin physics has added, every frame.
    if(rigidbody.angularVelocity != Vector3.zero)
    { rigidbody.angularVelocity = Vector3.zero; }

    BallonerM();

    switch (CurrState) 
    {
      case GrandGregFightScript.PieceStates.Idle:
       
        GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);
        GotoIdleMethod();
      break;

      case GrandGregFightScript.PieceStates.Vulnerable:
       
        VulnerableMethod();
      break;

      case GrandGregFightScript.PieceStates.Attacking:
       
        switch (CurrAttaState) 
        {
          case AttackStates.Prepping:
            HintingFollowing();
          break;

          case AttackStates.Holding:
            HintingFollowing();
          break;

          case AttackStates.Launching:
            LaunchMethod();
          break;

          case AttackStates.Landing:
            LandingMethod();
          break;
        }        
      break;
    }
  }

  /// <summary>
  /// Prepping and Holding share this step: the piece follows toward TargetPos until Time.time
  /// passes Values[11], then captures the direction to the player, records start and target, and
  /// launches. For Holding, TargetPos equals the start point.
  /// </summary>
  void HintingFollowing()
  {
    GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue, Spritter, GrandGreg.IdleFlip, 0.0002f, rigidbody, false);
   
    if(Time.time > Values[11].ParamValue)
    {
      LaunchVector = (PlayerS.transform.position - transform.position).normalized;
      PrePos = transform.position;
      TargetPos = PlayerS.transform.position;
      CurrAttaState = AttackStates.Launching;
    }
  }

  void BallonerM()
  {
    GrandGreg.TiredBallonManagerMethod(Ballon, transform.position, PlayerS.transform.position, CurrState, Values[9].ParamValue, Values[10].ParamValue);
 
  }

  /// <summary>
  /// Runs every frame while Vulnerable; forcing Bypass makes the trigger handlers ignore everything
  /// until the next attack.
  /// </summary>
  void VulnerableMethod()
  {
    if(AuClips[2].Clip != null){
      Trackingtong.PlayLoopedOnSpecific(audio, AuClips[2].Clip);
    }else{ Trackingtong.AuSourceStopper(audio); }

    if(CurrAttaState != AttackStates.Bypass){
      CurrAttaState = AttackStates.Bypass;
    }

    GrandGreg.CollsManagerMethod(SlamCaps, true, false);
    rigidbody.velocity = Vector3.zero;
    rigidbody.freezeRotation = true;

    // Without player contact the tired animation plays; with contact the box gets false as its
    // last argument instead of true, and a melee attack that is not the slingshot plays the damage
    // animation.
    if(InCombat == false)
    {
      GrandGreg.MakeAnimPlay(Amminator, Anims[3].Text);

      GrandGreg.CollsManagerMethod(TiredCaps, false, true);
      GrandGreg.CollsManagerMethod(TiredBox, false, true);
    }

    else { 
      GrandGreg.CollsManagerMethod(TiredCaps, false, true);
      GrandGreg.CollsManagerMethod(TiredBox, false, false);

      if(Explorer.IsAttacking == true && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking
        && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Slingshot)
      { MakeDamageM(); }
    
      // Assigned with = each frame, replacing any earlier handler such as LandingDelgator, so the
      // tired animation resumes after each damage clip.
      Amminator.AnimationCompleted = DamageDelgator;
    }
  }

  public void MakeDamageM()
  {
    GrandGreg.MakeAnimPlay(Amminator, Anims[4].Text);
  }

  void DamageDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
  {
    Amminator.Play(Anims[3].Text);
  }

  /// <summary>
  /// Skids the piece: x moves toward zero by Values[7] each frame and snaps to 0 within 0.05. With
  /// x = -0.5 and Values[7] = 0.1, x runs -0.4, -0.3, -0.2, -0.1, about 0, then 0.
  /// </summary>
  void LandingMethod()
  {
    GrandGreg.MakeAnimPlay(Amminator, Anims[2].Text);

    rigidbody.velocity = new Vector3(LaunchVector.x * Values[3].ParamValue, 
                LaunchVector.y * Values[3].ParamValue, 0);


    if(LaunchVector.x > 0.05f || LaunchVector.x < -0.05f)
    {
      if(LaunchVector.x < 0.0f)
      {
        LaunchVector.x += Values[7].ParamValue;
        
        // The first decay frame spawns sparks on the side the piece came from and delays
        // Values[11] by Values[12], overwriting the launch time.
        if(!Sparked)
        {
          ObjectPool.Spawn(LandingSparks, new Vector3(transform.position.x + 0.03f, transform.position.y - 0.038f, 
            transform.position.z - 0.1329f), Quaternion.Euler(-90f, 0.0f, 0.0f));

          Trackingtong.PlayOneShotOnSpecific(audio, AuClips[4].Clip);
          
          Values[11].ParamValue = Time.time + Values[12].ParamValue;
          Sparked = true;
        }
      }
      else 
      { 
        LaunchVector.x -= Values[7].ParamValue;

        if(!Sparked)
        {
          ObjectPool.Spawn(LandingSparks, 
            new Vector3(transform.position.x - 0.03f, 
            transform.position.y - 0.038f, 
            transform.position.z - 0.1329f), Quaternion.Euler(-90f, 0.0f, 0.0f));

          Trackingtong.PlayOneShotOnSpecific(audio, AuClips[4].Clip);

          Values[11].ParamValue = Time.time + Values[12].ParamValue;
          Sparked = true;
        }
      }

    }
    else
    { LaunchVector.x = 0; }

    // Vulnerability needs both axes at zero, with y zeroed only by a Floor trigger, and the
    // landing animation finished; the state change keeps the timer from starting again.
    if(LaunchVector.x == 0 && LaunchVector.y == 0)
    {
      if(Landed == true)
      {
        CurrState = GrandGregFightScript.PieceStates.Vulnerable;
        StartCoroutine(VulnerableTimer());
      }
    }

    Amminator.AnimationCompleted = LandingDelgator;
  }

  void LandingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
  {
    Landed = true;
  }

  /// <summary>
  /// After Values[8] seconds, resets PrePos so idle following starts at the landing spot, and
  /// returns the player to Exploring if it touched the piece.
  /// </summary>
  IEnumerator VulnerableTimer()
  {
    yield return new WaitForSeconds(Values[8].ParamValue);

    PrePos = transform.position;
    CurrState = GrandGregFightScript.PieceStates.Idle;
    if(InCombat == true)
    { Explorer.Over_State = Explore_Movement.Player_States.Exploring; }
  }

  void LaunchMethod()
  {
    // Flip uses the velocity left from the previous frame, before this frame's velocity is set.
    FlippingMethod();
    GrandGreg.MakeAnimPlay(Amminator, Anims[1].Text);
    
    if(AuClips[1].Clip != null){
      Trackingtong.PlayLoopedOnSpecific(audio, AuClips[1].Clip);
    }else{ Trackingtong.AuSourceStopper(audio); }

    GrandGreg.CollsManagerMethod(SlamCaps, true, true);

    LaunchVectorCorrecter();

    rigidbody.velocity = new Vector3(LaunchVector.x * Values[3].ParamValue, LaunchVector.y * Values[3].ParamValue, 0);
  }

  void FlippingMethod()
  {
    if(rigidbody.velocity.x >0.0f)
    { 
      if(Spritter.FlipX != true) 
      {   Spritter.FlipX = true;  } 
    }
    else{ if(Spritter.FlipX != false) 
          { Spritter.FlipX = false;  }   }
  }

  /// <summary>
  /// Bends the launch into an arc: until the piece passes TargetPos.x offset by Values[5], y drops
  /// each frame by Values[4] times the fraction of that distance covered. With PrePos.x 0,
  /// threshold 8 and x 4, y drops by 0.5 × Values[4], and the drops add up over frames.
  /// </summary>
  void LaunchVectorCorrecter()
  {
    switch (StandPos) 
    {
      case StandingPosters.AtLeft:
        if(transform.position.x < (TargetPos.x - Values[5].ParamValue))
        {
          if(PlayerS.transform.position.y <= transform.position.y)
          { 
            LaunchVector.y = LaunchVector.y - (Values[4].ParamValue * Mathf.InverseLerp(PrePos.x, (TargetPos.x - Values[5].ParamValue), transform.position.x)); 
          }

          else { LaunchVector.y = LaunchVector.y - (Values[4].ParamValue * Mathf.InverseLerp(PrePos.x, (TargetPos.x - Values[5].ParamValue), transform.position.x)); }
        }
      break;

      case StandingPosters.AtRight:
       if(transform.position.x > (TargetPos.x + Values[5].ParamValue))
        {
          if(PlayerS.transform.position.y <= transform.position.y)
          { 
            LaunchVector.y = LaunchVector.y - (Values[4].ParamValue * Mathf.InverseLerp(PrePos.x, (TargetPos.x + Values[5].ParamValue), transform.position.x)); 
          }

          else { LaunchVector.y = LaunchVector.y - (Values[4].ParamValue * Mathf.InverseLerp(PrePos.x, (TargetPos.x + Values[5].ParamValue), transform.position.x)); }
        }
      break;
    }
  }

  /// <summary>
  /// Arms an attack. Within Values[13] of TargetPos, the target moves Values[14] toward the side
  /// the head is on relative to the manager and the piece preps; otherwise it holds in place.
  /// Launch time falls randomly between Values[15] and Values[16] from now.
  /// </summary>
  public void MakeSlammingMethod()
  {
		InCombat = false;
		Landed = false;
		Vulner = true;

    Sparked = false;

    AttackStates CurrAttaState_Temp;

    if(Vector3.Distance(transform.position, TargetPos) <= Values[13].ParamValue)
    { 
      PrePos = transform.position; 
      TargetPos = TargetPos + new Vector3(Values[14].ParamValue * 
        (GrandGreg.Pieces.GregHeadObj.transform.position.x >= GrandGreg.transform.position.x ? 1.0f : -1.0f), 
        0.0f, 0.0f); 
      CurrAttaState_Temp = AttackStates.Prepping;
    }
    else 
    { PrePos = transform.position; TargetPos = transform.position; CurrAttaState_Temp = AttackStates.Holding;  }

    Values[11].ParamValue = Time.time + Random.Range(Values[15].ParamValue, Values[16].ParamValue);

    CurrAttaState = CurrAttaState_Temp;

    // State is set last, so the other fields are ready before OverMethod reads them next frame.
    CurrState = GrandGregFightScript.PieceStates.Attacking;
	}

  void GotoIdleMethod()
  {
    if(AuClips[0].Clip != null){
      Trackingtong.PlayLoopedOnSpecific(audio, AuClips[0].Clip);
    }else{ Trackingtong.AuSourceStopper(audio); }

    GrandGreg.CollsManagerMethod(SlamCaps, true, false);
    GrandGreg.CollsManagerMethod(TiredCaps, true, false);
    GrandGreg.CollsManagerMethod(TiredBox, true, false);
    
    // A true result starts the next follow from the current position with a newly drawn Values[0].
    if(GrandGreg.GregPartFollowerMethod2(transform.position, TargetPos, PrePos, Values[0].ParamValue, Spritter, GrandGreg.IdleFlip, 0.0002f, rigidbody, false))
    {
      PrePos = transform.position; 
      Values[0].ParamValue = Random.Range(Values[1].ParamValue, Values[2].ParamValue); 
    }

    GrandGreg.MakeAnimPlay(Amminator, Anims[0].Text);
  }

  /// <summary>
  /// Also stops VulnerableTimer, so a piece stopped while Vulnerable stays in that state until code
  /// outside this class changes it.
  /// </summary>
  public void AllStopper()
  {
    StopAllCoroutines();
  }
}
