/*
 * Runs a scripted sequence in which a mob halts the player, talks, walks over, lifts the player
 * onto an anchor point and carries them off to the left. Update lazily finds the player, their
 * movement component and their animator, then runs one state. Holding starts the first dialog
 * after a delay once the player is grounded. Theathing waits for that dialog to close. MovingTo
 * walks right. PickingUp jumps the player onto the anchor and opens the second dialog. Leaving
 * walks left after that dialog closes. A dialog counts as finished when DialogScript.enabled turns
 * false.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class AngryMobManager : MonoBehaviour
{
    #region Objts
    public GameObject AnchorMobber;

    private tk2dSprite[] Spritters;
    private tk2dSpriteAnimator[] Amminators;

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private tk2dSpriteAnimator Amminator;
    public bool TestMobF;


    private bool Picked;
    private DialogScript Dialogger;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public AngryMobManager.StatesKidn CurrState;
    /// <summary>
    /// Read by index: [0] stop x for the anchor, [1] grab half-width, [2] carry height above the
    /// anchor, [3] walk speed, [4] jump speed, [5] dialog start time, [6] dialog delay.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    
    #endregion
    #region BaseFunctions
    private void Start()
    {
        // The child sprites are gathered once so LeavingM can flip all of them together.
        Spritters = GetComponentsInChildren<tk2dSprite>();
        Amminators = GetComponentsInChildren<tk2dSpriteAnimator>();
        Dialogger = GetComponent<DialogScript>();
        Picked = false;
    }
    private void Update()
    {
        UberM();
    }
    #endregion
    #region ModifierFunctions
    private void UberM()
    {
        if (PlayerS == null)
        {
            // Until the player is found, no state runs.
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            if (Explorer == null)
            {
                Explorer = Trackingtong.ExploreFiller(Explorer);
            }
            if(Amminator == null)
            {
                Amminator = PlayerS.GetComponent<tk2dSpriteAnimator>();
                
            }
            

            switch(CurrState)
            {
                case StatesKidn.Holding:
                    WaitingM();
                    break;
                case StatesKidn.Theathing:
                    MakePlayerOtherM();
                    TheathinM();
                    break;
                case StatesKidn.MovingTo:
                    MakePlayerOtherM();
                    // PlayerPickingM also runs while walking, so a player inside the grab range
                    // already starts jumping toward the anchor before PickingUp.
                    PlayerPickingM();
                    MovingToM();
                    break;
                case StatesKidn.PickingUp:
                    MakePlayerOtherM();
                    PlayerPickingM2();
                    break;
                case StatesKidn.Leaving:
                    MakePlayerOtherM();
                    PlayerPickingM();
                    LeavingM();
                    break;
            }
        }
    }

    private void MakePlayerOtherM()
    {
        if(Explorer.Over_State != Explore_Movement.Player_States.Interacting || Explorer.Over_State != Explore_Movement.Player_States.Other)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Other;
        }
    }

    private void LeavingM()
    {
        Trackingtong.PlayLoopedOnSpecific(audio, AuClips[0].Clip);
        if(!Dialogger.enabled)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Other;
            // Only the last sprite is checked, and the whole set is flipped together, so the flip
            // happens once.
            if(Spritters[Spritters.Length-1].FlipX == false)
            {
                for (int i = 0; i < Spritters.Length; i++)
                {
                    Spritters[i].FlipX = true;
                }
            }
            // Keeping Picked true keeps PlayerPickingM in its pinned branch, so the player moves
            // with the anchor as the mob walks away.
            Picked = true;
            // The mob moves at Values[3] units per second to the left.
            transform.Translate(Vector3.left * Values[3].ParamValue * Time.deltaTime);
        }
    }

    private void MovingToM()
    {
        Trackingtong.PlayLoopedOnSpecific(audio, AuClips[0].Clip);
            // The mob moves right until AnchorMobber's x is at or past Values[0].
            if (AnchorMobber.transform.position.x < Values[0].ParamValue)
            {
                transform.Translate(Vector3.right * Values[3].ParamValue * Time.deltaTime);
            }
            else
            {
                // The player is handed to PickingUp in the locked Other state.
                Explorer.Over_State = Explore_Movement.Player_States.Other;
                CurrState = StatesKidn.PickingUp;
            }
    }

    private void PlayerPickingM2()
    {
        // The walking loop is silenced while the player is being lifted.
        Trackingtong.AuSourceStopper(audio);
        // The target is the anchor's x, the anchor's y plus [2], and the player's own z, so the
        // player's depth is unchanged.
        Vector3 TheVector = new Vector3(AnchorMobber.transform.position.x, AnchorMobber.transform.position.y + Values[2].ParamValue, PlayerS.transform.position.z);
        if (Picked == false)
        {
            // The jump only happens within ±[1] of the anchor's x. With [1]=0.5 and the anchor at
            // 3, that is 2.5 to 3.5.
            if (PlayerS.transform.position.x <= AnchorMobber.transform.position.x + Values[1].ParamValue && PlayerS.transform.position.x >= AnchorMobber.transform.position.x - Values[1].ParamValue)
            {
                Amminator.Play("L Jump D");
                // A normalized direction gives a constant speed of Values[4] per second toward the
                // target, with no easing.
                PlayerS.transform.Translate((TheVector - PlayerS.transform.position).normalized * Values[4].ParamValue * Time.deltaTime);
            }
            // Arrival means being within 0.04 on both x and y. It starts the second dialog and
            // switches to Leaving.
            if (PlayerS.transform.position.x >= TheVector.x - 0.04f && PlayerS.transform.position.x <= TheVector.x + 0.04f && PlayerS.transform.position.y >= TheVector.y - 0.04f && PlayerS.transform.position.y <= TheVector.y + 0.04f)
            {
                Picked = true;
                Dialogger.Dialogs = Dialogs[1].Dialogs;
                Dialogger.enabled = true;
                CurrState = StatesKidn.Leaving;
            }
        }
        else
        {
            Amminator.Play("Planting");
            if(PlayerS.GetComponent<tk2dSprite>().FlipX == false)
            {
                PlayerS.GetComponent<tk2dSprite>().FlipX = true;
            }
            // Once picked, the player is set onto the target every frame and faces flipped.
            PlayerS.transform.position = TheVector;
        }
    }

    /// <summary>
    /// This works like PlayerPickingM2 but leaves the audio playing and changes neither the dialog
    /// nor the state, so it can run during MovingTo and Leaving.
    /// </summary>
    private void PlayerPickingM()
    {
        Vector3 TheVector = new Vector3(AnchorMobber.transform.position.x, AnchorMobber.transform.position.y + Values[2].ParamValue, PlayerS.transform.position.z);
        if (Picked == false)
        {
            if (PlayerS.transform.position.x <= AnchorMobber.transform.position.x + Values[1].ParamValue && PlayerS.transform.position.x >= AnchorMobber.transform.position.x - Values[1].ParamValue)
            {
                Amminator.Play("L Jump D");
                PlayerS.transform.Translate((TheVector - PlayerS.transform.position).normalized * Values[4].ParamValue * Time.deltaTime);
            }
            if (PlayerS.transform.position.x >= TheVector.x - 0.04f && PlayerS.transform.position.x <= TheVector.x + 0.04f && PlayerS.transform.position.y >= TheVector.y - 0.04f && PlayerS.transform.position.y <= TheVector.y + 0.04f)
            {
                Picked = true;
            }
        }
        else
        {
            Amminator.Play("Planting");
            if (PlayerS.GetComponent<tk2dSprite>().FlipX == false)
            {
                PlayerS.GetComponent<tk2dSprite>().FlipX = true;
            }
            PlayerS.transform.position = TheVector;
        }
    }

    private void TheathinM()
    {
        if (!Dialogger.enabled)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Other;
            Amminator.Play("L Idle");
            // With TestMobF set, the main camera switches to following the anchor.
            if (TestMobF == true)
            {
                Character_Follow CamF = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
                CamF.OtherToFollow = AnchorMobber;
                CamF.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            }
            CurrState = StatesKidn.MovingTo;
        }
    }

    private void WaitingM()
    {
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Over_State == Explore_Movement.Player_States.Other)
        {
            // The player is stopped at once, but the dialog setup waits until they are grounded.
            Explorer.Movement_Speed = 0;
            if(Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
            {
                Explorer.Over_State = Explore_Movement.Player_States.Other;
                // The reference check makes this block run on only the first grounded frame. For
                // example, at time 5 with [6]=1.5, the dialog opens after 6.5.
                if (Dialogger.Dialogs != Dialogs[0].Dialogs)
                {
                    Amminator.Play("L Idle");
                    // Gravity is turned off so the player does not fall while being carried.
                    PlayerS.rigidbody.useGravity = false;
                    Dialogger.Dialogs = Dialogs[0].Dialogs;
                    Values[5].ParamValue = Time.time + Values[6].ParamValue;
                }
                if (Time.time > Values[5].ParamValue)
                {
                    Dialogger.enabled = true;
                    CurrState = StatesKidn.Theathing;
                }
            }
        }
    }
    #endregion
    #region Enums
    public enum StatesKidn
    {
        Holding,
        Theathing,
        MovingTo,
        PickingUp,
        Leaving
    }
    #endregion
}
