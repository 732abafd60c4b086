/*
 * A lever the player works by pressing Return, or joystick button 2 on a controller, while
 * standing in its trigger, grounded and exploring. Using it reverses every BlueYellowBlockerScr
 * under GatesParent between hiding and unhiding, and shakes the camera. It also flips this sprite
 * between the yellow and blue names and copies the resulting name onto every tk2dSprite under the
 * lever's parent. The player is held in Interacting until ShakeTime + 1 seconds have passed.
 * Trigger callbacks cache the player's Explore_Movement and track PlayerHere, which Update's
 * Idle/Using state machine reads.
 */
using UnityEngine;
using System.Collections.Generic;

public class BandY_LeversScr : MonoBehaviour
{
    /// <summary>
    /// Filled in IniM from GatesParent's children.
    /// </summary>
    BlueYellowBlockerScr[] Blockers;

    
    
    public GameObject GatesParent;
    tk2dSprite Spritter;
    
    public GameObject Icon; 
    bool PlayerHere=false;

    public string YellowSprite;
    public string BlueSprite;

    GameObject PlayerS;
    Explore_Movement Explorer;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public float ShakeOffset;
    public float ShakeTime;
    public AnimationCurve ShakeCurve;

    public enum Staters
    {
        Idle,
        Using,
    }
    public Staters CurrState;

    /// <summary>
    /// Picks the starting sprite: yellow when true, blue otherwise.
    /// </summary>
    public bool Different;

    /// <summary>
    /// Time at which the Using state ends and the player is released.
    /// </summary>
    float Maxtime;

    private List<BandY_LeversScr> Levers = new List<BandY_LeversScr>();
    /// <summary>
    /// Every tk2dSprite under this lever's parent, including this lever's own sprite.
    /// </summary>
    private List<tk2dSprite> OtherSpritters = new List<tk2dSprite>();

    /// <summary>
    /// Explorer is cached on first contact, before PlayerHere is set. So whenever PlayerHere is
    /// true, Explorer has been assigned.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            PlayerHere = true;
        }
    }
    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }
    void Start()
    {
        IniM();
        Spritter = GetComponent<tk2dSprite>();
        if (Different)
        {
            Spritter.SetSprite(YellowSprite);
        }
        else
        {
            Spritter.SetSprite(BlueSprite);
        }
    }

    void Update()
    {
        UberM();
    }

    /// <summary>
    /// The action icon shows only while Idle and the player is in range. It is hidden during Using.
    /// </summary>
    void UberM()
    {
        switch (CurrState)
        {
            case(Staters.Idle):
                Trackingtong.ActionIconEnabler(Icon, PlayerHere);
                IdleM();
                break;
            case(Staters.Using):
                Trackingtong.ActionIconEnabler(Icon, false);
                UsingM();
                break;
        }
    }

    void UsingM()
    {
        if (Time.time > Maxtime)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            CurrState = Staters.Idle;
        }
    }

    void IdleM()
    {
        // Input is accepted only when the player is inside the trigger, in the Exploring state and
        // grounded.
        if (PlayerHere && Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
        {
            switch (Explorer.CurrentInput)
            {
                case (Explore_Movement.InputType.MouseAndKey):
                    if (Input.GetKeyDown(KeyCode.Return))
                    {
                        EnterPressM();
                    }
                    break;
                case (Explore_Movement.InputType.PcController):
                    if (Input.GetButtonDown("joystick button 2"))
                    {
                        EnterPressM();
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Example: ShakeTime 0.5 pressed at time 10 gives a Maxtime of 11.5. The sprite is toggled by
    /// name. If it matches neither name it stays unchanged, and that name is still copied to the
    /// other sprites.
    /// </summary>
    void EnterPressM()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Maxtime = ShakeTime + 1 + Time.time;
        CurrState = Staters.Using;
        BlockersSetterM();
        Trackingtong.ShakeTheCamM(ShakeOffset, ShakeTime, ShakeCurve);
        if (Spritter.CurrentSprite.name == YellowSprite)
        {
            Spritter.SetSprite(BlueSprite);
        }
        else if (Spritter.CurrentSprite.name == BlueSprite)
        {
            Spritter.SetSprite(YellowSprite);
        }
        MakeLeversSpritters(Spritter.CurrentSprite.name);
    }

    void MakeLeversSpritters(string Spritter)
    {
        for (int i = 0; i < OtherSpritters.Count; i++)
        {
            OtherSpritters[i].SetSprite(Spritter);
        }
    }

    void BlockersSetterM()
    {
        // Hidden and Hidding go to UnHidding, while Outside and UnHidding go to Hidding, so a
        // blocker caught mid-transition reverses. States not listed are left alone.
        for (int i = 0; i < Blockers.Length; i++)
        {
            switch (Blockers[i].CurrState)
            {
                case(BlueYellowBlockerScr.Staters.Hidden):
                   Blockers[i].MakeState(BlueYellowBlockerScr.Staters.UnHidding);
                    break;
                case(BlueYellowBlockerScr.Staters.Hidding):
                    Blockers[i].MakeState(BlueYellowBlockerScr.Staters.UnHidding);
                    break;
                case(BlueYellowBlockerScr.Staters.Outside):
                    Blockers[i].MakeState(BlueYellowBlockerScr.Staters.Hidding);
                    break;
                case(BlueYellowBlockerScr.Staters.UnHidding):
                    Blockers[i].MakeState(BlueYellowBlockerScr.Staters.Hidding);
                    break;
            }
        }
    }

    void IniM()
    {
        Blockers = GatesParent.GetComponentsInChildren<BlueYellowBlockerScr>();
        // GetComponentsInChildren on the parent also returns the parent itself and this lever, so
        // this lever appears in both lists. A parent transform is required.
        Transform[] Holders = transform.parent.GetComponentsInChildren<Transform>();
        for (int i = 0; i < Holders.Length; i++)
        {
            if (Holders[i].GetComponent<BandY_LeversScr>())
            {
                Levers.Add(Holders[i].GetComponent<BandY_LeversScr>());
            }
            if (Holders[i].GetComponent<tk2dSprite>())
            {
                OtherSpritters.Add(Holders[i].GetComponent<tk2dSprite>());
            }

            
        }
    }

}
