using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Takes care of the player's learning of to pull the lava down in the Main Lab set's first room
/// </summary>
public class MainLavaSwitchScr : MonoBehaviour
{
    /// <summary>
    /// PlayerPref key to be used in extra usage.
    /// </summary>
    public string LavaPref;

    /// <summary>
    /// Reference to this obj's tk2dSprite
    /// </summary>
    private tk2dSprite Spritter;

    /// <summary>
    /// Used to shake the lava sprite handler durign the yank down
    /// </summary>
    [SerializeField]
    private AnimationCurve ShakeCurve;

    /// <summary>
    /// Reference to the larger BoxCollider (The one). This is invalidated once the switch has been hit
    /// </summary>
    private BoxCollider BigColl;

    /// <summary>
    /// Reference to the smaller BoxCollider. This is Validated once the switch has been hit
    /// </summary>
    private BoxCollider SmallColl;

    /// <summary>
    /// Holds the current time the camera shake started
    /// </summary>
    private float StartTime;

    /// <summary>
    /// Holds the shake time that will be reached at the current camera shake.
    /// Measures said time against ShakeTime cycles until ShakeTime is reached
    /// </summary>
    private float MaxTime;

    /// <summary>
    /// Actual speed of a single shake.
    /// </summary>
    private float PerShakeTime = 0.35f;

    /// <summary>
    /// Shake in a tokeit, yank in a tokey. These bools are used to controll the shaking activities.
    /// </summary>
    private bool Shaker;

    /// <summary>
    /// FLoat values for other vars
    /// </summary>
    public List<FloatsBuilder> Vals = new List<FloatsBuilder>();

    /// <summary>
    /// Contains player based functions
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void OnCollisionEnter(Collision Detektor)
    {
        // The sprite name doubles as the "not yet pulled" flag. After the switch shows "Main lava
        // switch 2", every further contact is ignored.
        if(Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == "Main lava switch 1")
        {
            Explore_Movement Mover = Detektor.gameObject.GetComponent<Explore_Movement>();
            // The player's bottom plus a ninth of the capsule height must clear the switch's top.
            // For example, a 1.8 tall capsule gives a 0.2 margin, so only a player standing on top
            // counts.
            if ((Detektor.collider.bounds.min.y + Detektor.collider.GetComponent<CapsuleCollider>().height / 9) > collider.bounds.max.y)
            {
                if (Detektor.contacts[0].point.y >= collider.bounds.max.y && Mover.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    // Only a falling or grounded player triggers it, not one still rising through
                    // a jump.
                    if((Mover.Exp_State == Explore_Movement.Exploring_States.Airborne && Mover.Falling) || Mover.Exp_State == Explore_Movement.Exploring_States.Grounded)
                    {
                        Mover.Over_State = Explore_Movement.Player_States.Interacting;
                        Spritter.SetSprite("Main lava switch 2");
                        BigColl.enabled = false;
                        SmallColl.enabled = true;
                        StartCoroutine(WaiterR(Mover));
                        Trackingtong.DialogShakeTheCam(false);
                        MaxTime = Time.time + PerShakeTime;
                        // 0 records the switch as pulled, and Start treats any non-zero value as
                        // unpulled. PlayerPrefs.GetInt returns 0 for a missing key, so with no
                        // saved key the switch starts pulled.
                        PlayerPrefs.SetInt(LavaPref, 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same trigger as OnCollisionEnter, for a player already touching the switch when the
    /// conditions become true.
    /// </summary>
    private void OnCollisionStay(Collision Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == "Main lava switch 1")
        {
            Explore_Movement Mover = Detektor.gameObject.GetComponent<Explore_Movement>();
            if ((Detektor.collider.bounds.min.y + Detektor.collider.GetComponent<CapsuleCollider>().height/9) > collider.bounds.max.y)            
            {
                if (Detektor.contacts[0].point.y >= collider.bounds.max.y && Mover.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    if ((Mover.Exp_State == Explore_Movement.Exploring_States.Airborne && Mover.Falling) || Mover.Exp_State == Explore_Movement.Exploring_States.Grounded)
                    {
                        Mover.Over_State = Explore_Movement.Player_States.Interacting;
                        Spritter.SetSprite("Main lava switch 2");
                        BigColl.enabled = false;
                        SmallColl.enabled = true;
                        StartCoroutine(WaiterR(Mover));
                        Trackingtong.ShakeTheCamM();
                        PlayerPrefs.SetInt(LavaPref, 0);
                    }
                }
            }
        }
    }

    // Use this for initialization
    private void Start ()
    {
        Spritter = GetComponent<tk2dSprite>();
        // This relies on component order: the first BoxCollider is the big one and the second the
        // small one. Fewer than two will throw.
        BoxCollider[] tempColls = GetComponents<BoxCollider>();
        BigColl = tempColls[0];
        SmallColl = tempColls[1];
        int TempInt = PlayerPrefs.GetInt(LavaPref);
        if (TempInt != 0)
        {
            Spritter.SetSprite("Main lava switch 1");
            SmallColl.enabled = false;
        }
        else
        {
            Spritter.SetSprite("Main lava switch 2");
            BigColl.enabled = false;
        }
    }

    /// <summary>
    /// Coroutine that yanks the lava down after the player has bonked their head on the switch
    /// </summary>
    private IEnumerator WaiterR(Explore_Movement Exper)
    {
        // After Vals[0] seconds the repeated shaking starts, and it lasts Vals[2] seconds before
        // the player regains control.
        yield return new WaitForSeconds(Vals[0].ParamValue);
        Shaker = true;
        StartCoroutine(FinalWaitR(Exper, Vals[2].ParamValue));
    }

    private IEnumerator FinalWaitR(Explore_Movement Expt, float Timer)
    {
        yield return new WaitForSeconds(Timer);
        Shaker = false;
        Trackingtong.PlayEureka();
        Expt.Over_State = Explore_Movement.Player_States.Exploring;
    }

    private void Update()
    {
        // While Shaker is set, the camera shakes again every PerShakeTime. Over 2 s at 0.35 s that
        // is about 5 to 6 shakes.
        if(Shaker == true && Time.time > MaxTime)
        {
            Trackingtong.DialogShakeTheCam(false);
            MaxTime = Time.time + PerShakeTime;
        }
    }
}
