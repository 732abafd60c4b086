/*
 * Runs a boss enemy that waits, walks, fights and finally tires, driven each frame by Update
 * through OverControlMethod. OverControlMethod first finds the player and its Explore_Movement; it
 * then checks for death, toggles the rideable platform and the colliders, and dispatches on
 * CurrGregState. Touching the player starts a timed coroutine that leads to Slashing if the player
 * is in front, or to HoldingSlash after a turn if the player is behind. Walking has its own
 * sub-state: a slash callback returns both states to Walking. Anims, Values and AuClips are
 * inspector lists read by fixed index, so each must hold every index used here.
 */
using UnityEngine;
using System.Collections;
public class ZombGregFightScript : MonoBehaviour
{
  /// <summary>
  /// Sprite frame names during which walking speed is forced to zero; read by WalkExceptFor.
  /// </summary>
  public string[] StopingPrits;
  public enum ZombieGregStates
  {
    Waiting,
    Walking,
    Slashing,
    InCombat, Idle, Tired,
    HoldingSlash

  };
  private string TempCAnim;
  public GameObject PlatformObject;
  private GregBladePlatSetter LancePlat;
  public GameObject ExclamationSign;
  /// <summary>
  /// Latch that makes the reaction to an occupied platform fire once per occupation instead of
  /// every frame.
  /// </summary>
  private bool AngryLance;
  public GameObject[] DustObjects;
  private tk2dSpriteAnimator[] DustAmminators;
  public enum WalkStates
  {
    Walking,
    Stopped,
    Angry
  }
  ;
  private BossHealthPointsScript BossHealth;
  private tk2dSprite Spritter;
  private tk2dSpriteAnimator Amminator;
  /// <summary>
  /// Used both to locate the player object and to play one-shot sounds on this object's audio
  /// source.
  /// </summary>
  PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
  private GameObject PlayerS;
  private Explore_Movement Explorer;
  private CapsuleCollider CapCaps;
  private BoxCollider BoxerBox;
  /// <summary>
  /// The "Swing 2" frame stays current for several Update calls, so this flag limits each slash to
  /// one hit. It is reset to false before every new attack.
  /// </summary>
  private bool Attacked;
  public ZombieGregStates CurrGregState;
  public WalkStates CurrWalkState;
  /// <summary>
  /// Only x is used; FixedUpdate copies it into the rigidbody velocity.
  /// </summary>
  private Vector3 MovingVector;
  /// <summary>
  /// Indices 0 to 6 are read. Entry 6 is also compared against TempCAnim in CombatMethod, where it
  /// marks a fight that began with the player behind.
  /// </summary>
  public System.Collections.Generic.List <StringsBuilder> Anims = new System.Collections.Generic.List<StringsBuilder>();
  /// <summary>
  /// Indices by use: 0 walk speed, 1 turn delay, 2 and 6 front and back combat waits, 3 damage, 4
  /// and 5 push forces (normal and against a wall), 7 reach, 8 to 10 dust offsets, 11 and 12
  /// delays. Index 13 is overwritten at runtime with a Time.time deadline.
  /// </summary>
  public System.Collections.Generic.List <FloatsBuilder> Values = new System.Collections.Generic.List<FloatsBuilder>();
  /// <summary>
  /// Time.time deadline after which SlowSpriteFlipMethod lets the turn happen.
  /// </summary>
  private float MaxTimer;
  private bool StartedFlip;
  public System.Collections.Generic.List <AudioClipsBuilder> AuClips = new System.Collections.Generic.List<AudioClipsBuilder>();
  /// <summary>
  /// Keeps the coroutine started by AngryLanceMethod so that this exact one can be stopped later.
  /// </summary>
  IEnumerator Temper;
  /// <summary>
  /// Remembers the last sprite frame handled, so dust spawns once per frame change.
  /// </summary>
  private string LastDustSprite;
  /// <summary>
  /// StopAllCoroutines cancels any pending combat wait, so each new touch restarts the timer. With
  /// FlipX false the boss faces left, so a player at x=3 against a boss at x=5 is in front and
  /// FrontCombatWait starts. A player at x=7 is behind, and BackCombatWait starts instead. Touching
  /// "ForestLeaves" turns the boss away when the contact point is on its facing side.
  /// </summary>
  void OnCollisionEnter(Collision Detektor)
  {
    const bool IsFlipped = true;
    if (Detektor.gameObject == PlayerS)
    {
      StopAllCoroutines();
      if (Spritter.FlipX == false)
      {
       
        if (PlayerS.transform.position.x < transform.position.x)
        {
          StartCoroutine(FrontCombatWait(Values[2].ParamValue));
          CurrGregState = ZombieGregStates.InCombat;
          Attacked = false;
          MakeAnimPlay(Anims[0].Text);
          TempCAnim = Anims[0].Text;
        }
        else
        {
          StartCoroutine(BackCombatWait(Values[6].ParamValue));
          CurrGregState = ZombieGregStates.InCombat;
          Attacked = false;
          MakeAnimPlay(Anims[0].Text);
          // Anims[0] is played, but TempCAnim is given Anims[6]. CombatMethod reads that value to
          // allow the damage reaction, and DamageAnimDeleg returns to it.
          TempCAnim = Anims[6].Text;
        }
      }
      else if (Spritter.FlipX == IsFlipped)
      {

        if (PlayerS.transform.position.x > transform.position.x)
        {
          StartCoroutine(FrontCombatWait(Values[2].ParamValue));
          CurrGregState = ZombieGregStates.InCombat;
          Attacked = false;
          MakeAnimPlay(Anims[0].Text);
          TempCAnim = Anims[0].Text;
        }
        else
        {
          
          StartCoroutine(BackCombatWait(Values[6].ParamValue));
          CurrGregState = ZombieGregStates.InCombat;
          Attacked = false;
          MakeAnimPlay(Anims[0].Text);
          TempCAnim = Anims[6].Text;
        }
      }
    }
    else if (Detektor.gameObject.tag == "ForestLeaves")
    {
      StopAllCoroutines();
      if (Spritter.FlipX == false)
      {
       
        if (Detektor.contacts[0].point.x < transform.position.x)
        {
          Spritter.FlipX = true;
        }
      }
      else if (Spritter.FlipX == IsFlipped)
      {

        if (Detektor.contacts[0].point.x > transform.position.x)
        {
          Spritter.FlipX = false;
        }
      }
    }
  }

  /// <summary>
  /// Repeats OnCollisionEnter's player branch, but only while Walking. A player still touching the
  /// boss after a slash returns it to Walking restarts combat without a new collision.
  /// </summary>
  void OnCollisionStay(Collision Detektor)
  {
    const bool IsFlipped = true;
    if (Detektor.gameObject == PlayerS && CurrGregState == ZombieGregStates.Walking)
    {
      StopAllCoroutines();
      if (Spritter.FlipX == false)
      {

        if (PlayerS.transform.position.x < transform.position.x)
        {
          StartCoroutine(FrontCombatWait(Values[2].ParamValue));
          CurrGregState = ZombieGregStates.InCombat;
          Attacked = false;
          MakeAnimPlay(Anims[0].Text);
          TempCAnim = Anims[0].Text;
        }
        else
        {

          StartCoroutine(BackCombatWait(Values[6].ParamValue));
          CurrGregState = ZombieGregStates.InCombat;
          Attacked = false;
           MakeAnimPlay(Anims[0].Text);
          TempCAnim = Anims[6].Text;
        }
      }
      else if (Spritter.FlipX == IsFlipped)
      {

        if (PlayerS.transform.position.x > transform.position.x)
        {
          StartCoroutine(FrontCombatWait(Values[2].ParamValue));
          CurrGregState = ZombieGregStates.InCombat;
          Attacked = false;
          MakeAnimPlay(Anims[0].Text);
          TempCAnim = Anims[0].Text;
        }
        else
        {

          StartCoroutine(BackCombatWait(Values[6].ParamValue));
          CurrGregState = ZombieGregStates.InCombat;
          Attacked = false;
          MakeAnimPlay(Anims[0].Text);
          TempCAnim = Anims[6].Text;
        }
      }

    }
  }
	void Start ()
  {
    BossHealth = GetComponent<BossHealthPointsScript>();
    Spritter = GetComponent<tk2dSprite>();
    Amminator = GetComponent<tk2dSpriteAnimator>();
    CurrGregState = ZombieGregStates.Waiting;
    MovingVector.x = 0;
    StartedFlip = false;	
    AngryLance = false;
    LancePlat = PlatformObject.GetComponent <GregBladePlatSetter > ();
    CapCaps = GetComponent<CapsuleCollider>();
    BoxerBox = GetComponent<BoxCollider>();
    // DustAmminators is parallel to DustObjects, so DustPlayerMethod's indices 0 and 1 need at
    // least two dust objects.
    DustAmminators = new tk2dSpriteAnimator[DustObjects.Length];
    for(int I = 0; I < DustObjects.Length;I++)
    {
      DustAmminators[I]= DustObjects[I].GetComponent<tk2dSpriteAnimator>();
    }
	}
  void FixedUpdate()
  {
    // Keeps the physics-driven vertical velocity, sets x from MovingVector and pins z at zero.
    rigidbody.velocity = new Vector3(MovingVector.x, rigidbody.velocity.y, 0);
  }
	void Update ()
  {

    OverControlMethod();

	}

  /// <summary>
  /// No state logic runs until two earlier frames have set PlayerS and then Explorer. MakeEnder
  /// runs first so that a death switches to Tired before this frame's dispatch.
  /// </summary>
  private void OverControlMethod()
  {
    if(PlayerS == null)
    {
      PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
    }
    else if (Explorer == null)
    {
      Explorer = PlayerS.GetComponent<Explore_Movement>();
    }
    else
    {

      MakeEnder();
      PlatformObjectAblerMethod();
      CollsManagerMethod();
      switch (CurrGregState)
      {
        case ZombieGregStates.Waiting:
          // Waiting faces the player at once, unlike Walking, which turns only after a delay.
          InstantSpriteFlip();
          MakeAnimPlay(Anims[0].Text );
          break;
        case ZombieGregStates.Walking:
          SlowSpriteFlipMethod();
                OverWalkerM();
          break;
        case ZombieGregStates.InCombat:
          CombatMethod();
          break;
        case ZombieGregStates.Slashing:
          SlashingMethod();
          break;
        case ZombieGregStates.HoldingSlash:
          SlashingMethod2();
          break;
        case ZombieGregStates.Tired:
          TiredMethod();
          break;
      }
    }
  }

  void OverWalkerM()
  {
    switch(CurrWalkState)
    {
      case WalkStates.Walking:
        NewWalkingMethod();
        break;
      case WalkStates.Stopped:
        WalkStopM();
        break;
      case WalkStates.Angry:
        AngrySlashingM();
        break;
    }
  }

  /// <summary>
  /// OnThis is cleared so that NewAngryLanceMethod does not trigger again on the frame after
  /// SlashDelegator returns to Walking.
  /// </summary>
  void AngrySlashingM()
  {
    const bool IsFlipped = true;
    MakeAnimPlay(Anims[5].Text);
    if (LancePlat.OnThis)
    {
      LancePlat.OnThis = false;
    }
    if(Spritter.CurrentSprite.name == "Varon Von Gregory Swing 2" && Attacked == false)
    {
      Trackingtong.PlayOneShotOnSpecific(audio , AuClips[1].Clip );
      Attacked = true;
      if (Spritter.FlipX == false)
      {
        // Facing left, the hit zone is everything right of a point Values[7] in front. With boss
        // x=10 and Values[7]=2, a player at 8.5 is hit and one at 7.5 is not. A wall behind the
        // player, found by CheckPlayerWalls, changes the push to a mostly upward toss using
        // Values[5].
        if (PlayerS.transform.position.x > transform.position.x - Values[7].ParamValue )
        {
          if (CheckPlayerWalls() == false )
          {
            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1, 0.5f, 0), Values[4].ParamValue);
          }
          else if (CheckPlayerWalls() == IsFlipped)
          {
            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(0.2f, 2, 0), Values[5].ParamValue);
          }
        }
      }
      else if (Spritter.FlipX == IsFlipped)
      {
        if (PlayerS.transform.position.x < transform.position.x + Values[7].ParamValue )
        {
          if (CheckPlayerWalls() == false)
          {
            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1, 0.5f, 0), Values[4].ParamValue);
          }
          else if (CheckPlayerWalls() == IsFlipped)
          {
            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-0.2f, 2, 0), Values[5].ParamValue);
          }
        }
      }
    }
    // The assignment replaces any previous callback, so the callback last set decides what happens
    // when a clip completes.
    Amminator.AnimationCompleted = SlashDelegator;
  }

  private void ExclamateM()
  {
    ExclamationSign.SetActive(true);
  }
  /// <summary>
  /// Waits for the deadline in Values[13] that NewAngryLanceMethod set. If the platform is then
  /// empty, walking resumes only once the player is past the platform's edge on the side the boss
  /// faces. If something is still on it, the boss goes Angry with Attacked reset.
  /// </summary>
  void WalkStopM()
  {
    const bool WasActive = true;
    MakeAnimPlay(Anims[0].Text);
    if (MovingVector.x != 0)
    {
      MovingVector.x = 0;
    }
    if (LancePlat.OnThis == false)
    {
      if (Time.time > Values[13].ParamValue)
      {
        bool ShouldTurn = false;
        if (Spritter.FlipX == true)
        {
          if (PlayerS.transform.position.x > PlatformObject.collider.bounds.max.x )
          {
            ShouldTurn = true;
          }

        }
        else if (Spritter.FlipX == false)
        {
          if (PlayerS.transform.position.x < PlatformObject.collider.bounds.min.x)
          {
            ShouldTurn = true;
          }


        }
        if (ShouldTurn)
        {
          CurrWalkState = WalkStates.Walking;
          AngryLance = false;
        }
      }

    }
    else if (LancePlat.OnThis == WasActive)
    {
      if (Time.time > Values[13].ParamValue)
      {
        Attacked = false;
        CurrWalkState = WalkStates.Angry;
      }
      AngryLance = false;
    }
  }

  /// <summary>
  /// FlipX false means facing left, so the walk speed is negated; stop frames in StopingPrits still
  /// zero it.
  /// </summary>
  void NewWalkingMethod()
  {
    const bool IsFlipped = true;
    MakeAnimPlay(Anims[1].Text);
    DustPlayerMethod("Varon Von Gregory Walk 3", "Varon Von Gregory Walk 7");
    NewAngryLanceMethod();
    if (Spritter.FlipX == false)
    {

      WalkExceptFor(-Values[0].ParamValue, StopingPrits);
    }
    else if (Spritter.FlipX == IsFlipped)
    {

          WalkExceptFor(Values[0].ParamValue, StopingPrits);
    }
  }

  /// <summary>
  /// On the first occupied frame it sets the deadline, shows the exclamation and stops. For
  /// example, at Time.time 20 with Values[12]=1.5, Values[13] becomes 21.5.
  /// </summary>
  void NewAngryLanceMethod()
  {
    const bool WasActive = true;
    if (LancePlat.OnThis == false)
    {
      if (AngryLance == true)
      {
        AngryLance = false;

      }

    }
      else if (LancePlat.OnThis == WasActive)
      {
        if (AngryLance == false)
        {
          Values[13].ParamValue = Time.time + Values[12].ParamValue;
          ExclamateM();
          CurrWalkState = WalkStates.Stopped;
          AngryLance = true;
        }
      }
    

  }

  /// <summary>
  /// Runs every frame once Tired: it freezes all movement, disables both colliders and hides the
  /// platform.
  /// </summary>
  void TiredMethod()
  {
    if(Explorer.IsAttacking == true)
    {
      MakeAnimPlay(Anims[4].Text);
    }
    rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
    CapCaps.enabled = false; BoxerBox.enabled = false;
    PlatformObject.SetActive(false);
  }
  /// <summary>
  /// Keeps the boss still while the combat wait coroutine runs. The damage clip plays only for a
  /// fight begun from behind and only during a non-slingshot attack by the player.
  /// </summary>
  void CombatMethod() 
  {
    MovingVector.x = 0;
    if (Explorer.IsAttacking == true && TempCAnim == Anims[6].Text && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Slingshot)
    {
      DamageMaker();
    }




    // After the damage clip, or any clip that completes while this callback is set, the animation
    // returned to is the one TempCAnim holds.
    Amminator.AnimationCompleted = DamageAnimDeleg;
  }
  public void DamageMaker()
  {
    MakeAnimPlay(Anims[3].Text );
  }

  void DamageAnimDeleg(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
  {
    MakeAnimPlay(TempCAnim);
  }
  /// <summary>
  /// HoldingSlash version of the slash, reached from BackCombatWait; its hit and push rules match
  /// AngrySlashingM.
  /// </summary>
  void SlashingMethod2()
  {
    const bool IsFlipped = true;
    MakeAnimPlay(Anims[5].Text);
    if (Spritter.CurrentSprite.name == "Varon Von Gregory Swing 2" && Attacked == false)
    {
      Trackingtong.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
      Attacked = true;
      if (Spritter.FlipX == false)
      {
        if (PlayerS.transform.position.x > transform.position.x - Values[7].ParamValue)
        {
          if (CheckPlayerWalls() == false)
          {
            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1, 0.5f, 0), Values[4].ParamValue);
          }
          else if (CheckPlayerWalls() == IsFlipped)
          {
            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(0.2f, 2, 0), Values[5].ParamValue);
          }
        }
      }
      else if (Spritter.FlipX == IsFlipped)
      {
        if (PlayerS.transform.position.x < transform.position.x + Values[7].ParamValue)
        {
          if (CheckPlayerWalls() == false)
          {
            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1, 0.5f, 0), Values[4].ParamValue);
          }
          else if (CheckPlayerWalls() == IsFlipped)
          {
            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-0.2f, 2, 0), Values[5].ParamValue);
          }
        }
      }
    }
    Amminator.AnimationCompleted = SlashDelegator;
  }
  /// <summary>
  /// Front slash reached from FrontCombatWait. On the hit frame it also shuts off the platform's
  /// mover script before damaging.
  /// </summary>
  void SlashingMethod()
  {
    const bool IsFlipped = true;
    MakeAnimPlay(Anims[2].Text);
    if(Spritter.CurrentSprite.name == "Varon Von Gregory Swing 2" && Attacked == false)
    {
      Trackingtong.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
      DeactivateMoverScriptOnPlat();
      Attacked = true;
      if (Spritter.FlipX == false)
      {
        if (PlayerS.transform.position.x > transform.position.x - Values[7].ParamValue )
        {
          if (CheckPlayerWalls() == false )
          {
            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-1, 0.5f, 0), Values[4].ParamValue);
          }
          else if (CheckPlayerWalls() == IsFlipped)
          {
            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(0.2f, 2, 0), Values[5].ParamValue);
          }
        }
      }
      else if (Spritter.FlipX == IsFlipped)
      {
        if (PlayerS.transform.position.x < transform.position.x + Values[7].ParamValue )
        {
          if (CheckPlayerWalls() == false)
          {
            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(1, 0.5f, 0), Values[4].ParamValue);
          }
          else if (CheckPlayerWalls() == IsFlipped)
          {
            PlayerDamageAndToss(PlayerS, Explorer, PlayerS.GetComponent<PlayerHeatlhScript>(), Mathf.RoundToInt(Values[3].ParamValue), new Vector3(-0.2f, 2, 0), Values[5].ParamValue);
          }
        }
      }
    }
    Amminator.AnimationCompleted = SlashDelegator;
  }

  /// <summary>
  /// Removes the X freeze that BackCombatWait set and puts both state machines back to Walking.
  /// </summary>
  void SlashDelegator(tk2dSpriteAnimator Minator , tk2dSpriteAnimationClip Clipper)
  {
    rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
    CurrWalkState = WalkStates.Walking;
    CurrGregState = ZombieGregStates.Walking;

  }

  /// <summary>
  /// Casts 0.3 units from the player in the direction the boss faces, which is the direction of the
  /// normal push. It returns true only when the ray hits a "ForestLeaves" collider.
  /// </summary>
  bool CheckPlayerWalls()
  {
    const bool IsFlipped = true;
    bool Check = false;
    RaycastHit Knuckles;
    if(Spritter.FlipX == false)
    {
      if (Physics.Raycast(PlayerS.transform.position, Vector3.left, out Knuckles, 0.3f) && Knuckles.collider.tag == "ForestLeaves")
      {
        Check = true;
      }
    }
    else if ( Spritter.FlipX == IsFlipped)
    {
      if (Physics.Raycast(PlayerS.transform.position, Vector3.right, out Knuckles, 0.3f) && Knuckles.collider.tag == "ForestLeaves")
      {
        Check = true;
      }
    }
    return Check;
  }
	/// <summary>
	/// Walking variant that plays no walk clip and uses AngryLanceMethod. An occupied platform then
	/// leads to Slashing after Values[11] seconds instead of a stop.
	/// </summary>
	void WalkingMethod ()
  {
    const bool IsFlipped = true;
    DustPlayerMethod("Varon Von Gregory Walk 3", "Varon Von Gregory Walk 7");
    AngryLanceMethod();
    if (Spritter.FlipX == false)
    {

      WalkExceptFor(-Values[0].ParamValue, StopingPrits);
    }
    else if(Spritter.FlipX == IsFlipped)
    {

      WalkExceptFor(Values[0].ParamValue, StopingPrits);
    }
	}

  /// <summary>
  /// When the current sprite matches any entry, the speed becomes zero and the loop ends; otherwise
  /// the speed becomes Xpeed. With an empty array the loop never runs and MovingVector keeps its
  /// old value.
  /// </summary>
  void WalkExceptFor(float Xpeed , string [] StopSprites)
  {
    for (int I = 0; I < StopSprites.Length; I++)
    {
      if (Spritter.CurrentSprite.name == StopSprites[I])
      {
        if (MovingVector.x != 0)
        {
          MovingVector.x = 0;
        }
        break;
      }
      else
      {
        if (MovingVector.x != Xpeed)
        {
          MovingVector.x = Xpeed ;
        }
      }
    }
  }
  /// <summary>
  /// The check keeps a clip that is already playing from restarting every frame.
  /// </summary>
  void MakeAnimPlay(string Anim)
  {
    if(Amminator.IsPlaying(Anim) == false)
    {
      Amminator.Play(Anim);
    }
  }
  /// <summary>
  /// FlipX true means facing right. When the player and the boss share the same x, the boss faces
  /// left.
  /// </summary>
  void InstantSpriteFlip()
  {
    if(PlayerS.transform.position.x > transform.position.x)
    {
      if (Spritter.FlipX == false)
      {
        Spritter.FlipX = true;
      }
    }
    else
    {

      if (Spritter.FlipX == true)
      {
        Spritter.FlipX = false;
      }
    }
  }
  /// <summary>
  /// When the player is behind, the first frame sets the deadline to Time.time plus Values[1]. Each
  /// later frame asks WalkFlipMeM whether the deadline has passed.
  /// </summary>
  void SlowSpriteFlipMethod()
  {
    const bool BeenFlipped = true;
    if (Spritter.FlipX == false)
    {
      if (PlayerS.transform.position.x > transform.position.x )
      {
        if (StartedFlip == false)
        {
          MaxTimer = Time.time + Values[1].ParamValue ;
          StartedFlip = true;
        }
        else
        {
          WalkFlipMeM();
        }

      }
    }
    else if(Spritter.FlipX == BeenFlipped)
    {
      if (PlayerS.transform.position.x < transform.position.x )
      {

        if (StartedFlip == false)
        {
          MaxTimer = Time.time + Values[1].ParamValue;
          StartedFlip = true;
        }
        else
        {
          WalkFlipMeM();
        }
      }
    }
  }

  /// <summary>
  /// After turning it leaves Stopped or Angry for Walking and hides the exclamation sign, then
  /// clears StartedFlip for the next turn.
  /// </summary>
  void WalkFlipMeM()
  {
    if(MaxTimer < Time.time)
    {
      Spritter.FlipX = !Spritter.FlipX;
      if(CurrWalkState != WalkStates.Walking)
      {
        if (ExclamationSign.activeInHierarchy == true)
        {
          ExclamationSign.SetActive(false);
        }
        CurrWalkState = WalkStates.Walking;
      }
      if (StartedFlip == true)
      {
        StartedFlip = false;
      }
    }
  }

  
  IEnumerator WaitToTurn(float WaitTime)
  {
    yield return new WaitForSeconds(WaitTime);
    Spritter.FlipX = !Spritter.FlipX;
    if (StartedFlip == true)
    {
      StartedFlip = false;
    }
  }

  /// <summary>
  /// The platform is active in Idle or Waiting while the player is exploring, and in Walking unless
  /// Angry; in all other cases it is inactive. Each branch toggles only when the state differs.
  /// </summary>
  void PlatformObjectAblerMethod()
  {
    if((CurrGregState == ZombieGregStates.Idle || CurrGregState == ZombieGregStates.Waiting) && Explorer.Over_State == Explore_Movement.Player_States.Exploring)
    {
      if (PlatformObject.activeInHierarchy == false)
      {
        ThePlatABlingM(true);
      }
    }
    else if(CurrGregState == ZombieGregStates.Walking)
    {
      if (CurrWalkState != WalkStates.Angry)
      {
        if (PlatformObject.activeInHierarchy == false)
        {
          ThePlatABlingM(true);
        }
      }
      else
      {
        if (PlatformObject.activeInHierarchy == true)
        {
          ThePlatABlingM(false);
        }
      }
    }
    else
    {
      if(PlatformObject.activeInHierarchy == true)
      {
        ThePlatABlingM(false);
      }
    }
  }

  /// <summary>
  /// When disabling, PlayerOnThis is cleared before the object is deactivated so that the platform
  /// drops its rider state.
  /// </summary>
  void ThePlatABlingM(bool ToMake)
  {
    PlatformObject.GetComponent<PlatformScript>().enabled = ToMake;
    if(ToMake == false)
    {
      PlatformObject.GetComponent<PlatformScript>().PlayerOnThis = false;
    }
    PlatformObject.SetActive(ToMake);
  }

  /// <summary>
  /// The box collider is off in InCombat, HoldingSlash and Slashing, and on again otherwise. Tired
  /// also turns off the capsule collider.
  /// </summary>
  void CollsManagerMethod()
  {
    if (CurrGregState == ZombieGregStates.InCombat || CurrGregState == ZombieGregStates.HoldingSlash ||CurrGregState == ZombieGregStates.Slashing)
    {
      if (BoxerBox.enabled == true)
      {
        BoxerBox.enabled = false;
      }
    }
    else if (CurrGregState == ZombieGregStates.Tired)
    {
      BoxerBox.enabled = false;
      CapCaps.enabled = false;
    }
    else
    {
      if (BoxerBox.enabled == false)
      {
        BoxerBox.enabled = true;
      }
    }
  }

  IEnumerator FrontCombatWait(float Timer)
  {
    yield return new WaitForSeconds(Timer);
    CurrGregState = ZombieGregStates.Slashing;
  }
  /// <summary>
  /// Turns to face the player behind, freezes X so that the slash happens in place, and returns the
  /// player to Exploring before HoldingSlash.
  /// </summary>
  IEnumerator BackCombatWait(float Timer)
  {
    yield return new WaitForSeconds(Timer);
    Spritter.FlipX = !Spritter.FlipX;
    rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
    Explorer.Over_State = Explore_Movement.Player_States.Exploring;
    CurrGregState = ZombieGregStates.HoldingSlash;
  }
  /// <summary>
  /// Velocity is zeroed first so that every push starts alike. For example, PushVector (-1, 0.5, 0)
  /// with force 10 gives an impulse of (-10, 5, 0). The reset runs on Explorer, so the
  /// StopAllCoroutines calls on this object cannot cancel it.
  /// </summary>
  void PlayerDamageAndToss(GameObject Player, Explore_Movement Explorer , PlayerHeatlhScript Health , int Damage , Vector3 PushVector , float PushForce)
  {
    Player.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
    Player.rigidbody.velocity = Vector3.zero;
    Health.CurrentHealth -= Damage;
    Explorer.Over_State = Explore_Movement.Player_States.Tossed;
    Player.rigidbody.AddForce(PushVector * PushForce , ForceMode.Impulse);
    Explorer.StartCoroutine(PlayerResetter(Explorer));
  }
  /// <summary>
  /// The player is reset only if still Tossed, so a state that another script set in the meantime
  /// is kept.
  /// </summary>
  IEnumerator PlayerResetter(Explore_Movement PlayerStater)
  {
    yield return new WaitForSeconds(0.35f);
    if (PlayerStater.Over_State == Explore_Movement.Player_States.Tossed)
      PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
  }
  /// <summary>
  /// Triggers when CurrentHp goes below zero, not when it is exactly zero, and only once, because
  /// Tired is excluded. The player is put in Interacting.
  /// </summary>
  void MakeEnder()
  {
    if (BossHealth.CurrentHp < 0)
    {
      if (CurrGregState != ZombieGregStates.Tired)
      {
        StopAllCoroutines();
        MovingVector.x = 0;
        if (Explorer.IsAttacking == true)
        {
          MakeAnimPlay(Anims[3].Text);
        }
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        CurrGregState = ZombieGregStates.Tired;
      }

    }

  }

  /// <summary>
  /// Only on a new sprite frame, the two dust objects are placed Values[8] either side of a point
  /// Values[9] or Values[10] ahead of the boss. For example, facing left at x=10 with offsets 1 and
  /// 0.5, they go to 8.5 and 9.5.
  /// </summary>
  void DustPlayerMethod(string Sprite1, string Sprite2)
  {
    const bool IsFlipped = true;
    if (Spritter.CurrentSprite.name == LastDustSprite)
    {
      return;
    }
    LastDustSprite = Spritter.CurrentSprite.name;
    if (Spritter.CurrentSprite.name == Sprite1)
    {
      if (Spritter.FlipX == false)
      {
        DustObjects[0].transform.position = new Vector3(transform.position.x - Values[9].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
        DustObjects[1].transform.position = new Vector3(transform.position.x - Values[9].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
      }
      else if(Spritter.FlipX == IsFlipped)
      {
        DustObjects[0].transform.position = new Vector3(transform.position.x + Values[9].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
        DustObjects[1].transform.position = new Vector3(transform.position.x + Values[9].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
      }
      DustAmminators[0].Play();
      DustAmminators[1].Play();
      Trackingtong.PlayOneShotOnSpecific(audio, AuClips[0].Clip);
    }
    else   if (Spritter.CurrentSprite.name == Sprite2)
    {
      if (Spritter.FlipX == false)
      {
        DustObjects[0].transform.position = new Vector3(transform.position.x - Values[10].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
        DustObjects[1].transform.position = new Vector3(transform.position.x - Values[10].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
      }
      else if(Spritter.FlipX == IsFlipped)
      {
        DustObjects[0].transform.position = new Vector3(transform.position.x + Values[10].ParamValue - Values[8].ParamValue, DustObjects[0].transform.position.y, DustObjects[0].transform.position.z);
        DustObjects[1].transform.position = new Vector3(transform.position.x + Values[10].ParamValue + Values[8].ParamValue, DustObjects[1].transform.position.y, DustObjects[1].transform.position.z);
      }
      DustAmminators[0].Play();
      DustAmminators[1].Play();
      Trackingtong.PlayOneShotOnSpecific(audio, AuClips[0].Clip);
    }
  }

 

  /// <summary>
  /// When the platform empties it stops the pending Temper coroutine. When the platform is first
  /// occupied it starts a Values[11] wait that ends in Slashing.
  /// </summary>
  void AngryLanceMethod()
  {
    const bool WasActive = true;
    if(LancePlat.OnThis == false)
    {
      if (AngryLance == true)
      {
        StopCoroutine(Temper);
        AngryLance = false;
      }
      
    }
    else if(LancePlat.OnThis == WasActive)
    {
      if(AngryLance == false)
      {
        Temper = FrontCombatWait(Values[11].ParamValue);
        Attacked = false;
        StartCoroutine(Temper);
        AngryLance = true;
      }
    }
  }

  /// <summary>
  /// Acts only while MovingPlatformScript is enabled, then disables it and clears OnThis.
  /// </summary>
  void DeactivateMoverScriptOnPlat()
  {
    if(PlatformObject.GetComponent<MovingPlatformScript>().enabled==true)
    {
      LancePlat.OnThis = false;
      PlatformObject.GetComponent<MovingPlatformScript>().enabled = false;
    }
  }
}
