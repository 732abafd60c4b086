/*
 * Lets the player shake a tree until a chilli drops. A key press while grounded nearby locks the
 * player and plays a hit clip that faces the tree. Each time that clip reaches frame 2, one shake
 * is counted and a timed sideways wobble starts, shaped by ShakeCurve. When the wobble ends, the
 * clip is replayed until Shakes hits are counted. Then the chilli's collider and gravity are
 * turned on, the player goes back to exploring and the tree goes Inactive.
 */
using UnityEngine;

public class ChilliTreeScr : MonoBehaviour
{
    [SerializeField]
    GameObject Chilli;
    GameObject Player;
    Explore_Movement Explorer;
    tk2dSpriteAnimator PlayerMinator;
   public enum TreeStates{Idle,Inactive,Using};
   [SerializeField]
   TreeStates CurrState;
    bool PlayerHere;
    [SerializeField]
    string PlayerAnimName;
    [SerializeField]
    int Shakes;
    int ShakesCounter;

    /// <summary>
    /// The tree's resting x, taken in Start. The wobble is an offset from it, and the tree is put
    /// back to it after each shake.
    /// </summary>
    float BaseX;

    [SerializeField]
    float ShakeOffset;
    [SerializeField]
    float ShakeTime;
    float StartTime;
    float MaxTime;
    [SerializeField]
    AnimationCurve ShakeCurve;
    public GameObject Icon;
    public AudioClip HitSound;
    /// <summary>
    /// Latch that lets the hit on frame 2 count only once while the clip stays on that frame. It is
    /// flipped back before the clip is replayed.
    /// </summary>
    bool LimitAug;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject == Player)
        {
        PlayerHere = true;
        }
    }

    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject == Player)
        {
            PlayerHere = false;
        }
    }


    void Start()
    {
        BaseX = transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }
    void UberM() 
    {
         if(Player == null)
        {
            // Nothing else runs until the player is found.
            Player = Trackingtong.PlayerFindingMethod(Player);
        }
        
        else
        {
             if (Explorer == null)
             {
                 // The animator and movement components are fetched once, on the first frame after
                 // the player is found.
                 PlayerMinator = Player.GetComponent<tk2dSpriteAnimator>();
                 Explorer = Player.GetComponent<Explore_Movement>();
             }
             switch (CurrState)
             {
                 case TreeStates.Idle:
                     IdleM();
                     Trackingtong.ActionIconEnabler(Icon, PlayerHere);
                     break;
                 case TreeStates.Using:
                     UsingM();
                     Trackingtong.ActionIconEnabler(Icon, false);
                     break;
                 case TreeStates.Inactive:
                     break;
             }
        }
    }
    void UsingM() 
    {

        // While the player's hit clip (with an R or L prefix) is playing, the code only waits for
        // the impact frame.
        if (PlayerMinator.CurrentClip.name == "R " + PlayerAnimName || PlayerMinator.CurrentClip.name == "L " + PlayerAnimName)
        {
            if (PlayerMinator.CurrentFrame == 2)
            {
                if (StartTime < Time.time && !LimitAug)
                {
                    StartTime = Time.time;
                    MaxTime = StartTime + ShakeTime;
                    ShakesCounter++;
                    LimitAug = true;
                    Trackingtong.PlayOneShotOnSecondary(HitSound);
                }
            }
        }
        else
        {
            // This branch runs once the current clip is no longer the hit clip.
            if (Time.time <= MaxTime)
            {
                // InverseLerp turns the elapsed time into 0..1. For example, with StartTime 10 and
                // ShakeTime 0.5, at time 10.25 it gives 0.5, so x is BaseX plus ShakeOffset times
                // the curve value at 0.5.
                transform.position = new Vector3(BaseX + (ShakeOffset * ShakeCurve.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, (float)Time.time))), transform.position.y, transform.position.z);
            }
            else
            {
                transform.position = new Vector3(BaseX, transform.position.y, transform.position.z);
                // With Shakes set to 3, the chilli drops after the wobble that follows the third
                // counted hit.
                if (ShakesCounter >= Shakes)
                {
                    Chilli.collider.enabled = true;
                    Chilli.rigidbody.useGravity = true;
                    Explorer.Over_State = Explore_Movement.Player_States.Exploring;
                    CurrState = TreeStates.Inactive;
                }
                else
                {
                    LimitAug = !LimitAug;
                    // The R clip plays when the player is left of the tree, so the player faces
                    // it.
                    if (Player.transform.position.x < transform.position.x)
                    {
                        PlayerMinator.Play("R " + PlayerAnimName);
                    }
                    else
                    {
                        PlayerMinator.Play("L " + PlayerAnimName);
                    }
                }
             
            }
        
        }

    }
    void IdleM()
    {
        // If the chilli is already gone, the tree goes Inactive and never offers the prompt again.
        if (!Chilli.activeInHierarchy)
        {
            CurrState = TreeStates.Inactive;
        }
        else
        {

            if (PlayerHere)
            {
                // Either key works whatever the input mode. The player is set to Other and their
                // motion is zeroed so they stand still while shaking.
                if ((Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 2")) && Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                {
                    Explorer.Over_State = Explore_Movement.Player_States.Other;
                    Explorer.MovementVector = Vector3.zero;
                    Player.rigidbody.velocity = Vector3.zero;
                    if (Player.transform.position.x < transform.position.x)
                    {
                        PlayerMinator.Play("R " + PlayerAnimName);
                    }
                    else
                    {
                        PlayerMinator.Play("L " + PlayerAnimName);
                    }
                    CurrState = TreeStates.Using;
                }

            }
        }
    }
}
