/*
 * Runs a booth character's dialog: when the player stands in its trigger and presses accept, a
 * dialog box bounces in, then the booth either asks the player to pay a tax or, once the tax is
 * paid, types out one of three random sets of gossip lines. Update drives a state machine on
 * BoothCurState. Each state first animates the box in until Bounced, then passes input to
 * PayPrinting with PayingSelector, or to GossipPrinerFuntion. MakeDebounceM and DebounceM slide
 * the box out and return control to the player. Typing coroutines fill the Gui line holders and
 * set Finished flags that the per-frame methods poll to chain lines, and OnGUI only draws the
 * holders.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
/// <summary>
/// Works beside a DialogScript on the same object. Whether a DialogIconScript is present picks one
/// of two animation paths: the icon and box positions stored in DialogScript, or the BoxY of a
/// SaveBoothBlackBox. That check is repeated in nearly every method.
/// </summary>
public class SaveBoothDialogManager : MonoBehaviour
{
    /// <summary>
    /// Top-level state read by Update every frame: Normal waits for the player's accept press,
    /// Paying runs the tax exchange, Talking prints gossip.
    /// </summary>
    public enum BoothStates
    {
        Normal,
        Paying,
        Talking
    }
 
    /// <summary>
    /// Paying sub-state: Typing while PayPrinting types lines, Choosing while PayingSelector reads
    /// the Yes/No input after the initial dialog's second line is done.
    /// </summary>
    public enum PayingStates
    {
        Typing,
        Choosing
    }
    /// <summary>
    /// Selects which pair of lines PayPrinting types. Only Intial leads on to Choosing; the other
    /// three end by setting FinishedTalking, and the next accept press starts the exit.
    /// </summary>
    public enum PayingDialogs
    {
        Intial,
        Succesful,
        Failed,
        Regreted
    }
    /// <summary>
    /// Current Yes/No cursor. OnGUI draws the arrow at ArrowYesX or ArrowNoX from it, and
    /// PayingSelector acts on it when accept is pressed.
    /// </summary>
    public enum ChoosingToPay
    {
        Yes,
        No
    }
    /// <summary>
    /// Helper used to play the closing sound and to fit the SaveBoothBlackBox matrix to the screen.
    /// </summary>
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Awake reads this preference only when a DialogIconScript is present; a stored 1 marks the
    /// tax as paid. PayingSelector writes 1 to it on payment, so the paid state carries over
    /// between sessions.
    /// </summary>
    public string BoothTaxPref;//Preference name, takes the tax into account the user already paid it during this playthroug
    /// <summary>
    /// Compared with the player's purse when Yes is chosen. With 50 here, a purse of 30 gives the
    /// Failed dialog and a purse of 80 is left at 30.
    /// </summary>
    public int TaxAmount;//Amount of money the tax costs
 
    public int BaseIconNumber;//Which icon your character should have on top of this text
 
    /// <summary>
    /// Read by IconSwitcherM. LetterPassedHolder counts letters since the last icon swap and is
    /// reset to 0 in OnEnable.
    /// </summary>
    public int PerLettersIcon;//How many letters before switching graphics, like if per 2, player would have 2 iterations of same icon and then the next icon;
    int LetterPassedHolder;
 
    /// <summary>
    /// Shown by OnTriggerEnter and hidden by OnTriggerExit when the tagged player enters or leaves
    /// the trigger.
    /// </summary>
    public GameObject TalkIcon;//Object that appears a few units over the player when hes close, 
    /// <summary>
    /// Decides in CheckIfPayed whether accept opens the paying dialog (false) or gossip (true).
    /// OnGUI shows the money only while this is false.
    /// </summary>
    public bool PayedTax;//Has the tax been payed before?
    bool PlayerHere;//Is the player in front of me?
    GameObject Player;//game object holding the player
    /// <summary>
    /// Set when an accept press is consumed and cleared in Update when Return or joystick button 0
    /// or 2 is released. The joystick button 0 checks need it false; Return presses are not gated
    /// by it.
    /// </summary>
    bool AcceptLimiter;//So you cant hold the button from one part to the other
    /// <summary>
    /// Set once a left/right choice is taken and cleared when the X axis returns between -0.5 and
    /// 0.5. A held stick therefore changes the selection once per push.
    /// </summary>
    bool LimitedStick;//Aviods you being able to press selecting something 50 times in one press, basically for the paying selection ^
   
 
    public bool FinishedTalking;//bool for when player can get out of the dialog
    public Texture ArrowCursor;//Texture to sign the selection of the player when checking for paying
 
    /// <summary>
    /// Two-frame arrow set loaded in Awake. Only its length is read, to wrap CurrNeo back to 0.
    /// </summary>
    Texture2D[] NeoArrows;
    /// <summary>
    /// Two-frame continue marker drawn at SquareRect, indexed by CurrNeo, which alternates 0 and 1
    /// every PerNeoTime.
    /// </summary>
    Texture2D[] NeoSquares;
 
    public int ArrowYesX;//X of Yes's cursor when selecting pay
    public int ArrowNoX;//X of No's cursor when selecting pay
    public int ArrowY;//Y cursor to all pay selections
    public int ArrowSizeX;
    public int ArrowSizeY;
    public int YesX;
    public int YesY;
    public int NoX;
    public int NoY;
    int CurrNeo;
 
 
    /// <summary>
    /// Set in Awake to 870,100 when a DialogIconScript is present and to 820,110 otherwise, both
    /// 40x40 in the 1024x768 reference space used by OnGUI.
    /// </summary>
    Rect SquareRect;//Rect to squares next to person talking
    public int Line1X;//X of the first line to be printed, also to the second line
    public int Line1Y;//Y of the first line
    public int Line2X;//X of the second line, not in use
    public int Line2Y;//Y of the second line

    public string PayingLine1;//First paying line, uses line is it has $$ as a substring
    string PayingGuiLine1;//Holder wher it keeps writing the line letter by letter
    bool StartedPayingLine1;//Stop from holder being right away started again in a loop
    bool FinishedPayingLine1;//So we move to second line when its finished
    public string PayingLine2;//Second paying line uses line, uses line is it has $$ as a substring
    string PayingGuiLine2;//Holder wher it keeps writing the line letter by letter
    bool StartedPayingLine2;//Stop from holder being right away started again in a loop
    bool FinishedPayingLine2;//So we move to first line when its finished
    public string SuccesfulLine1;//Succesful payment 1 line
    public string SuccesfulLine2;//Succesful payment 2 line
    public string FailedLine1;//Not enough money failed 1 line
    public string FailedLine2;//Not enough money failed 2 line
    public string RegretedLine1;//Didnt pay line 1
    public string RegretedLine2;//Didnt pay line 2

    public int Gossip1Y;//Y position for first gossip line
    public int Gossip2Y;//Y position for second gossip line
    public int Gossip3Y;//Y position for third gossip line
    public int Gossip4Y;//Y position for fourth gossip line
    public string GossipLine1;
    public string GossipGuiLine1;
    public bool StartedGossip1;
    public bool FinishedGossip1;
    public string GossipLine2;
    public string GossipGuiLine2;
    public bool StartedGossip2;
    public bool FinishedGossip2;
    public string GossipLine3;
    public string GossipGuiLine3;
    public bool StartedGossip3;
    public bool FinishedGossip3;
    public string GossipLine4;
    public string GossipGuiLine4;
    public bool StartedGossip4;
    public bool FinishedGossip4;

    /// <summary>
    /// Seconds between letters. Awake sets 0.04 (25 letters a second) when the DialogsLetterSpeed
    /// preference is 1, otherwise 0.06 (about 16.7 a second).
    /// </summary>
    public float LettersTime;//How much will it take for a letter to be printed, dynamicly taken from preferences

    AudioClip NextDialogSound;//Sound to be played in between lines
    AudioClip EndDialogsSound;//Sound to be playes when dialog is completly finished

    public BoothStates BoothCurState;//Keeps the booth on what state it is
    public PayingStates CurrentPayingState;//Keeps the paying mode on what state it is
    /// <summary>
    /// PayingSelector switches this to Succesful, Failed or Regreted. The Normal state resets it to
    /// Intial every frame.
    /// </summary>
    public PayingDialogs DialogChooser;//keeps track of the chosen  intialdialog ( I anticipate you wont want to do varations of the other ones)
    public ChoosingToPay PayingSelection;// keeps track of the chosen choosing in the menu

    public GUIStyle LettersStyle;//Font of the dialogs, but also used to print the money
    public int GuiDepth;//Gui depth as in to be over or under this or that
    int ScrWid;//Holder for width of screen 
    int ScreHei;//Hoder for heigh of screen
    /// <summary>
    /// Rebuilt every Update as a scale from 1024x768 to the current screen; OnGUI applies it, so
    /// every GUI rect in this class is in reference units.
    /// </summary>
    Matrix4x4 matrix;//Matrix that adjusts the screen size
 
    public AudioClip PayedSound;//Sound when succesfuly paying the tax

    public AudioClip NoCashSound;//sound when player tries to pay without enough money

 
    /// <summary>
    /// Resting Y for the SaveBoothBlackBox path. The bounce subtracts BoxOffsetY times the curve
    /// value from it, and the box snaps to it when the window ends.
    /// </summary>
    int TargetBoxY;//What is the Y to wish the booth is placed at
    public float BounceTime;//Duration of animation effect in seconds
    public AnimationCurve BounceCurve;// Curve that depicts the bouncing effect
    /// <summary>
    /// Start and end times of the SaveBoothBlackBox animation window. CheckIfPayed sets them for
    /// the entrance and MakeDebounceM for the exit.
    /// </summary>
    public float StartTime;//when the animation started
    public float MaxTime;//Maximum time this can be done
    /// <summary>
    /// The four flags move in a fixed order: Bounced when the entrance ends, StartDeBounce when the
    /// exit is requested, DeBounce when the exit animation ends. CheckIfPayed clears all three
    /// before a new conversation.
    /// </summary>
    public bool Bounced;//Checks if it has bounced out yet, player can only edges of the letters until happens
    public bool StartDeBounce;//Check when the funciton has been called
    public bool DeBounce;//Check if it has debounced already
    public int BoxOffsetY;//Base line offset


    DialogScript Dialogger;//Dialogscript new and better
    PlayerPurseScript MoneyGetter;//playerpurse script
 
    public Texture2D Coin1;//first coin variant, used so its easy to make 2D animation
    public Texture2D Coin2;//second coin variant
    public Texture2D Coin3;//third coin variant
    public Texture2D Coin4;//fourth coin variant
    /// <summary>
    /// The coin frame OnGUI draws; CoinSpinRoutine swaps it every 0.15 seconds.
    /// </summary>
    Texture2D DisplayCoin;//Coin to be dislayed at any given time, only one that changes
 
    public Rect CoinRect;//Rect that holds where the coin is rendered
    public Rect CashRect;//Rect that holds where the cash msg is displayed
    public GUISkin RegisterSkin;//Skin that holds the style for the money msg
 
    public AudioClip SelectSound;//OPtion selection  ssound
    public AudioClip AcceptSound;//accept sound on menus
    public AudioClip BackSound;//Back sound on menus
 
    /// <summary>
    /// At 0.1 seconds per frame, the two-frame continue marker completes a cycle every 0.2 seconds.
    /// </summary>
    float PerNeoTime = 0.1f;//Time before switchign to next sprite in the animation, uses cards, guis, and GUIstyles
    float NeoTimeHolder;//Stops the time from restarting eveyr frame, so then it would just freeze instead of animating
 
    //Piece of code used to set up gossip dialogs from homemade db
    public string Opt1Line1;    
    public string Opt1Line2;    
    public string Opt1Line3;    
    public string Opt1Line4;    
    
    public string Opt2Line1;    
    public string Opt2Line2;    
    public string Opt2Line3;    
    public string Opt2Line4;    
    
    public string Opt3Line1;    
    public string Opt3Line2;    
    public string Opt3Line3;    
    public string Opt3Line4;
 
    /// <summary>
    /// Replaced in Start by the list held on DialogScript; LetterSoundSelect searches it once for
    /// each typed letter.
    /// </summary>
    public List<AbcSoundArray> LetterSounds = new List<AbcSoundArray>();
 
    /// <summary>
    /// Keeps a reference to the tagged player. Most later methods read Player, so conversations can
    /// only begin while it is set.
    /// </summary>
    void OnTriggerEnter(Collider HeIsHere)//when player is close, player can be checked, gui on player is disabled etc.
    {
        if (HeIsHere.gameObject.tag == "Player")
        {
            Player = HeIsHere.gameObject;
            PlayerHere = true;
            TalkIcon.SetActive(true);
        }
    }
    /// <summary>
    /// Clears Player when the tagged player leaves. DebounceM falls back to a tag search because
    /// Player can be null by the time the dialog closes.
    /// </summary>
    void OnTriggerExit(Collider HeIsHere)
    {
        if (HeIsHere.gameObject.tag == "Player")
        {
            Player = null;
            PlayerHere = false;
            TalkIcon.SetActive(false);
        }
    }
    /// <summary>
    /// Picks the letter speed, loads sounds and marker textures, and places SquareRect. It takes
    /// the bounce curve and time from the tagged Item Database object. The tax preference is only
    /// consulted on booths with a DialogIconScript; a booth without one keeps the PayedTax value
    /// from the inspector. A stored paid tax also enables the Save Station collider right away.
    /// </summary>
    void Awake()
    {
 
 
 
        if (PlayerPrefs.GetInt("DialogsLetterSpeed") == 1)
        {
            LettersTime = 0.04f;
        }
        else
        {
            LettersTime = 0.06f;
        }
 
        NextDialogSound = Resources.Load<AudioClip>("Sounds/Otros/Menus/UH Next text");
        EndDialogsSound = Resources.Load<AudioClip>("Sounds/Otros/Menus/UH Close text");
        NeoArrows = new Texture2D[2];
 
        NeoArrows[0] = Resources.Load<Texture2D>("Character Icons/Next arrow 1");
        NeoArrows[1] = Resources.Load<Texture2D>("Character Icons/Next arrow 2");
 
        NeoSquares = new Texture2D[2];
        NeoSquares[0] = Resources.Load<Texture2D>("Character Icons/Next arrow 3");
        NeoSquares[1] = Resources.Load<Texture2D>("Character Icons/Next arrow 4");
        if (GetComponent<DialogIconScript>())
        {
            SquareRect = new Rect(870, 100, 40, 40);
            if (PlayerPrefs.GetInt(BoothTaxPref) == 1)
            {
                PayedTax = true;
                GameObject.Find("Save Station").GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                PayedTax = false;
            }
        }
        else
        {
            SquareRect = new Rect(820, 110, 40, 40);
        }
        DialogCurveHolder LookTable = GameObject.FindGameObjectWithTag("Item Database").GetComponent<DialogCurveHolder>();
        BounceCurve = LookTable.SecondaryCurve;
        BounceTime = LookTable.BounceTime;
 
        Dialogger = GetComponent<DialogScript>();
    }
    /// <summary>
    /// Runs after Awake has cached Dialogger, copies its letter sounds and starts the endless coin
    /// animation.
    /// </summary>
    void Start()
    {
        LetterSounds = GetComponent<DialogScript>().LetterSounds;
        StartCoroutine(CoinSpinRoutine());
    }
	/// <summary>
	/// Restarting the letter counter means the next typed line starts a fresh icon-swap count.
	/// </summary>
	void OnEnable()
	{
		LetterPassedHolder = 0;
	}
    /// <summary>
    /// Rebuilds the GUI scale, clears the accept limiter on release, then runs the current state.
    /// For a 1920x1080 screen the matrix scales x by 1.875 and y by 1.40625.
    /// </summary>
    void Update()
    {
        ScrWid = Screen.width;
        ScreHei = Screen.height;
 
        float RefX = 1024f;
        float RefY = 768f;
        matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3((float)Screen.width / RefX, (float)Screen.height / RefY, 1.0f));// this sets up the pixel accurate rendering  
 
        // Clearing on release is what lets the next joystick accept press through, so one held
        // press cannot both open and advance a dialog.
        if (Input.GetKeyUp(KeyCode.Return) ||
            Input.GetButtonUp("joystick button 0") ||
            Input.GetButtonUp("joystick button 2"))//Players status accept limiter' so only the keys start conversation
        {
            AcceptLimiter = false;
        }
 
        switch (BoothCurState)
        {
            // Each frame in Normal resets the paying sub-states, so every new conversation starts
            // typing the initial lines with Yes selected. It then checks for the accept press and
            // gives the player back their GUI.
            case BoothStates.Normal:
                CurrentPayingState = PayingStates.Typing;
                DialogChooser = PayingDialogs.Intial;
                PayingSelection = ChoosingToPay.Yes;
                CheckIfPayed(PlayerHere);// this checks of the player has payed or no
                if (Player != null)
                {
                    PlayerGuiAbler(Player, true);
                } //This controls wheter player is able to interact or not with the Gui
                break;
            case BoothStates.Paying:
                // Entrance animation runs until Bounced; no text is typed or drawn before then.
                if (!Bounced)
                {
                    if (GetComponent<DialogIconScript>())
                    {
                        //Multi icon Vertical Effect Animation
                        if (Time.time <= Dialogger.ObjectsYs[3])//checks if bounce time has been surpassed or no
                        {
                            //Aniamcion math
                            float HolderNormal = Mathf.InverseLerp(Dialogger.ObjectsYs[2], Dialogger.ObjectsYs[3], Time.time);
                            // ObjectsYs holds icon and box resting Y in [0] and [1], window start
                            // and end times in [2] and [3], and off-screen start Y in [5] and [6],
                            // all set in CheckIfPayed. In the first quarter of the window,
                            // HolderNormal times 4 maps 0–0.25 onto a full slide from off screen
                            // to rest. With a 1 second window, 0.1 seconds in gives HolderNormal
                            // 0.1, a slide 40 percent done.
                            if (HolderNormal < 0.25f)
                            {
                                Dialogger.Iconner.IconPosY = Mathf.Lerp(Dialogger.ObjectsYs[5], Dialogger.ObjectsYs[0], HolderNormal * 4); ;
                                Dialogger.Boxer.BoxPosY = Mathf.Lerp(Dialogger.ObjectsYs[6], Dialogger.ObjectsYs[1], HolderNormal * 4);
                            }
                            else
                            {
                                // In the last three quarters, time is renormalised from the 25
                                // percent mark to the end and BounceOffset times the curve value
                                // is added to the resting positions. With a window from 0 to 1, t
                                // = 0.625 gives InverseLerp(0.25, 1, 0.625) = 0.5 as the curve
                                // input.
                                float OvershootHolder = Mathf.InverseLerp(Mathf.Lerp(Dialogger.ObjectsYs[2], Dialogger.ObjectsYs[3], 0.25f), Dialogger.ObjectsYs[3], Time.time);
                                OvershootHolder = Dialogger.BounceOffset * BounceCurve.Evaluate(OvershootHolder);
                                Dialogger.Iconner.IconPosY = Dialogger.ObjectsYs[0] + OvershootHolder;
                                Dialogger.Boxer.BoxPosY = Dialogger.ObjectsYs[1] + OvershootHolder;
                            }
                        }
                        else
                        {
                            // Past the window end the animation stops and Bounced hands the frame
                            // over to typing from the next Update.
                            Bounced = true;
                        }
                    }
                    else
                    {
                        // Black-box path: BoxY = TargetBoxY − BoxOffsetY × curve(progress),
                        // rounded. For example, TargetBoxY 500, BoxOffsetY 100 and a curve value
                        // of 0.3 give 470; after MaxTime it snaps to TargetBoxY.
                        if (Time.time <= MaxTime)
                        {
                            GetComponent<SaveBoothBlackBox>().BoxY = Mathf.RoundToInt(TargetBoxY - (BoxOffsetY * BounceCurve.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, Time.time))));
                        }
                        else
                        {
                            GetComponent<SaveBoothBlackBox>().BoxY = Mathf.RoundToInt(TargetBoxY);
                            Bounced = true;
                        }
 
 
 
                    }
                }
                else if (Bounced)//Do once bounced
                {
                    if (!StartDeBounce)
                    {
                        // Typing and Choosing are never handled in the same frame: a sub-state
                        // change made here takes effect on the next Update.
                        switch (CurrentPayingState)
                        {
                            case PayingStates.Typing:
                                PayPrinting();
                                break;
                            case PayingStates.Choosing:
                                switch (PayingSelection)
                                {
                                    case ChoosingToPay.Yes:
                                        // Both arguments are the opposite of the current choice,
                                        // so either left or right input toggles between Yes and
                                        // No.
                                        PayingSelector(ChoosingToPay.No, ChoosingToPay.No);
                                        break;
                                    case ChoosingToPay.No:
                                        PayingSelector(ChoosingToPay.Yes, ChoosingToPay.Yes);
                                        break;
                                }
                                break;
                        }
                        // Hidden every frame while the dialog is up; the Normal state re-enables
                        // it.
                        if (Player != null)
                        {
                            PlayerGuiAbler(Player, false);
                        }
                    }
                    else if (StartDeBounce)
                    {
                        // Once an exit is requested, no more input is read for this dialog; only
                        // the slide-out runs.
                        DebounceM();
                    }
                }
                break;
            // Same entrance animation as Paying, after which GossipPrinerFuntion types lines and
            // reads input.
            case BoothStates.Talking:
                if (!Bounced)
                {
                    if (GetComponent<DialogIconScript>())
                    {
                        //Multi icon Vertical Effect Animation
                        if (Time.time <= Dialogger.ObjectsYs[3])//checks if bounce time has been surpassed or no
                        {
                            //Aniamcion math
                            float HolderNormal = Mathf.InverseLerp(Dialogger.ObjectsYs[2], Dialogger.ObjectsYs[3], Time.time);
                            if (HolderNormal < 0.25f)
                            {
                                Dialogger.Iconner.IconPosY = Mathf.Lerp(Dialogger.ObjectsYs[5], Dialogger.ObjectsYs[0], HolderNormal * 4); ;
                                Dialogger.Boxer.BoxPosY = Mathf.Lerp(Dialogger.ObjectsYs[6], Dialogger.ObjectsYs[1], HolderNormal * 4);
                            }
                            else
                            {
                                float OvershootHolder = Mathf.InverseLerp(Mathf.Lerp(Dialogger.ObjectsYs[2], Dialogger.ObjectsYs[3], 0.25f), Dialogger.ObjectsYs[3], Time.time);
                                OvershootHolder = Dialogger.BounceOffset * BounceCurve.Evaluate(OvershootHolder);
                                Dialogger.Iconner.IconPosY = Dialogger.ObjectsYs[0] + OvershootHolder;
                                Dialogger.Boxer.BoxPosY = Dialogger.ObjectsYs[1] + OvershootHolder;
                            }
                        }
                        else
                        {
                            Bounced = true;
                        }
                    }
                    else
                    {
                        if (Time.time <= MaxTime)
                        {
                            GetComponent<SaveBoothBlackBox>().BoxY = Mathf.RoundToInt(TargetBoxY - (BoxOffsetY * BounceCurve.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, Time.time))));
                        }
                        else
                        {
                            GetComponent<SaveBoothBlackBox>().BoxY = Mathf.RoundToInt(TargetBoxY);
                            Bounced = true;
                        }
 
                    }
                }
                else if (Bounced)//Do once bounced
                {
                    if (!StartDeBounce)
                    {
                        GossipPrinerFuntion();
                        if (Player != null)
                        {
                            PlayerGuiAbler(Player, false);
                        }
                    }
                    else if(StartDeBounce)
                    {
                        DebounceM();
                    }
                }
                break;
 
        }
 
 
 
    }
    /// <summary>
    /// Slides the dialog out, then returns control. On the icon path GoingNormal times 4 completes
    /// the slide in the first quarter of the window, and because Lerp clamps its factor, the rest
    /// of the window holds the off-screen position. On the black-box path InverseLerp runs from
    /// MaxTime to StartTime, so the curve is evaluated backwards from 1 to 0, and BoxY is only
    /// written when the new value is smaller than the current one.
    /// </summary>
    void DebounceM()//Starts debounce animation
    {
        if (!DeBounce)
        {
            if (GetComponent<DialogIconScript>())
            {
                if (Time.time <= Dialogger.ObjectsYs[3])
                {
                    float GoingNormal = Mathf.InverseLerp(Dialogger.ObjectsYs[2], Dialogger.ObjectsYs[3], Time.time);
                    Dialogger.Iconner.IconPosY = Mathf.Lerp(Dialogger.ObjectsYs[0], Dialogger.ObjectsYs[5], GoingNormal * 4);
                    Dialogger.Boxer.BoxPosY = Mathf.Lerp(Dialogger.ObjectsYs[1], Dialogger.ObjectsYs[6], GoingNormal * 4);
 
                }
                else
                {
                    // DeBounce lets the next call run the hand-back branch below instead of the
                    // animation.
                    DeBounce = true;
 
                }
            }
            else
            {
                if (Time.time <= MaxTime)
                {
                    if (GetComponent<SaveBoothBlackBox>().BoxY > Mathf.RoundToInt(TargetBoxY - (BoxOffsetY * BounceCurve.Evaluate(Mathf.InverseLerp(MaxTime, StartTime, Time.time)))))
                    {
                        GetComponent<SaveBoothBlackBox>().BoxY = Mathf.RoundToInt(TargetBoxY - (BoxOffsetY * BounceCurve.Evaluate(Mathf.InverseLerp(MaxTime, StartTime, Time.time))));
                    }
                }
                else
                {
                    DeBounce = true;
                }
            }
        }
        else
        {
            // To give back player control
            if (Player != null)
            {
                // Restores exploring so CheckIfPayed can accept a new conversation, sets Normal,
                // and disables the drawing components for whichever path this booth uses.
                Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
            }
            else
            {
                GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
            }
            BoothCurState = BoothStates.Normal;
            if (GetComponent<DialogIconScript>())
            {
                Dialogger.Iconner.enabled = false;
                Dialogger.Boxer.enabled = false;
            }
            else
            {
                GetComponent<SaveBoothBlackBox>().enabled = false;
            }
 
        }
 
 
 
 
    }
    /// <summary>
    /// Opens the exit window and plays the closing sound. The icon path reuses
    /// Dialogger.BounceTime; the black-box path lasts half of this component's BounceTime, for
    /// example 0.4 seconds for 0.8. Setting StartDeBounce makes Update route to DebounceM and makes
    /// OnGUI stop drawing text from the next frame.
    /// </summary>
    void MakeDebounceM()//Setter that do all the gets and sets for the Debounce method
    {
        if (GetComponent<DialogIconScript>())
        {
            Dialogger.ObjectsYs[2] = Time.time;
            Dialogger.ObjectsYs[3] = Dialogger.ObjectsYs[2] + Dialogger.BounceTime;
        }
        else
        {
            StartTime = Time.time;
            MaxTime = StartTime + (BounceTime / 2);
        }
        Trackingtong.PlayOneShotOnSecondary(EndDialogsSound);
        StartDeBounce = true;
    }
    /// <summary>
    /// Applies depth and the reference-space matrix on each GUI pass before drawing, so positions
    /// must be given in 1024x768 units.
    /// </summary>
    void OnGUI()
    {
        GUI.depth = GuiDepth;
        GUI.matrix = matrix;
 
        // The money display stays up for the whole unpaid Paying dialog, including the Failed and
        // Regreted lines, until the exit animation finishes.
        if (PayedTax == false && BoothCurState == BoothStates.Paying && Bounced && !DeBounce)
        {
            MoneyPrinterMethod();//it shows the visual indicatos of player money when paying
        }
        // Text and markers are drawn only between the end of the entrance and the start of the
        // exit.
        if (Bounced && !StartDeBounce)
        {
            switch (BoothCurState)
            {
                case BoothStates.Normal:
 
                    break;
                case BoothStates.Paying:
                    // The label rects are 1 by 1; LettersStyle determines how the text is laid out
                    // beyond them.
                    GUI.Label(new Rect(Line1X, Line1Y, 1, 1), PayingGuiLine1, LettersStyle);
                    GUI.Label(new Rect(Line1X, Line2Y, 1, 1), PayingGuiLine2, LettersStyle);
                    switch (CurrentPayingState)
                    {
                        case PayingStates.Typing:
                            break;
                        case PayingStates.Choosing:
                            GUI.Label(new Rect(YesX, YesY, 1, 1), "Yes", LettersStyle);
                            GUI.Label(new Rect(NoX, YesY, 1, 1), "No", LettersStyle);
                            switch (PayingSelection)
                            {
                                case ChoosingToPay.Yes:
                                    GUI.DrawTexture(new Rect(ArrowYesX, ArrowY, ArrowSizeX, ArrowSizeY), ArrowCursor);
                                    break;
                                case ChoosingToPay.No:
                                    GUI.DrawTexture(new Rect(ArrowNoX, ArrowY, ArrowSizeX, ArrowSizeY), ArrowCursor);
                                    break;
                            }
                            break;
 
                    }
                    // The continue square appears only on the result dialogs once their second
                    // line is typed; the initial dialog shows the Yes/No choice instead.
                    if (DialogChooser != PayingDialogs.Intial && FinishedPayingLine2)
                    {
                        GUI.DrawTexture(SquareRect, NeoSquares[CurrNeo]);
                    }
                    break;
                case BoothStates.Talking:
                    GUI.Label(new Rect(Line1X, Gossip1Y, 1, 1), GossipGuiLine1, LettersStyle);
                    GUI.Label(new Rect(Line1X, Gossip2Y, 1, 1), GossipGuiLine2, LettersStyle);
                    GUI.Label(new Rect(Line1X, Gossip3Y, 1, 1), GossipGuiLine3, LettersStyle);
                    GUI.Label(new Rect(Line1X, Gossip4Y, 1, 1), GossipGuiLine4, LettersStyle);
                    // GossipPrinerFuntion sets FinishedTalking once all four gossip lines are done
                    // or skipped.
                    if (FinishedTalking)
                    {
                        GUI.DrawTexture(SquareRect, NeoSquares[CurrNeo]);
                    }
                    break;
            }
        }
 
    }
    //Money visual indicator unit, yes its actually a money printer in your screen
    void MoneyPrinterMethod()
    {
        // The purse is fetched from Player on the first draw and then cached; later draws reuse it
        // even if Player has since been cleared.
        if (MoneyGetter == null)
        {
            MoneyGetter = Player.GetComponent<PlayerPurseScript>();
        }
        GUI.DrawTexture(CoinRect, DisplayCoin);
 
        // Amounts up to 9999 are printed as numbers; anything larger, such as 12000, shows the
        // fixed text instead.
        if (MoneyGetter.PlayerMoney <= 9999)
        {
            GUI.Label(CashRect, MoneyGetter.PlayerMoney.ToString(), RegisterSkin.GetStyle("Money Style"));
        }
        if (MoneyGetter.PlayerMoney > 9999)
        {
            GUI.Label(CashRect, "Just Save...", RegisterSkin.GetStyle("Money Style"));
        }
    }
 
   
    /// <summary>
    /// Cycles four frames at 0.15 seconds each, 0.6 seconds per loop, and restarts by starting a
    /// fresh copy of itself. StopAllCoroutines ends it too, which is why PayPrinting starts it
    /// again after skipping text.
    /// </summary>
    IEnumerator CoinSpinRoutine()//animation logic for a constantly spinning coin
    {
        DisplayCoin = Coin1;
        yield return new WaitForSeconds(0.15f);
        DisplayCoin = Coin2;
        yield return new WaitForSeconds(0.15f);
        DisplayCoin = Coin3;
        yield return new WaitForSeconds(0.15f);
        DisplayCoin = Coin4;
        yield return new WaitForSeconds(0.15f);
        StartCoroutine(CoinSpinRoutine());
 
    }
    /// <summary>
    /// Toggles all three character GUI components together; the player object must carry all three.
    /// </summary>
    void PlayerGuiAbler(GameObject Otter, bool Abler)//method that allows you to disable the player gui while talking 
    {
        switch (Abler)
        {
            case false:
                Otter.GetComponent<GuiCharacterElements>().enabled = false;
                Otter.GetComponent<GuiCharacterElements2>().enabled = false;
                Otter.GetComponent<GuiCharacterElements3>().enabled = false;
                break;
            case true:
                Otter.GetComponent<GuiCharacterElements>().enabled = true;
                Otter.GetComponent<GuiCharacterElements2>().enabled = true;
                Otter.GetComponent<GuiCharacterElements3>().enabled = true;
                break;
        }
    }
    /// <summary>
    /// Only called from the Normal state. It starts a conversation on a Return or joystick button 2
    /// press while the player is in the trigger and exploring. Switching the player to Interacting
    /// blocks a second start until DebounceM restores Exploring.
    /// </summary>
    void CheckIfPayed(bool Here)//checks id tax has been paid, if not depending if player is in front or no it lets him pay
    {
        if (Here)
        {
            if (Input.GetKeyDown(KeyCode.Return) ||
                Input.GetButtonDown("joystick button 2"))//Players status accept limiter' so only the keys start conversation
            {
                if (Player.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)
                {
                    AcceptLimiter = true;
                    Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
                    Bounced = false;
                    StartDeBounce = false;
                    DeBounce = false;
                    if (GetComponent<DialogIconScript>())
                    {
                        // Starts the entrance window at the current time and places the off-screen
                        // start points OffScreOffset away from the resting positions, which
                        // Update's bounce code interpolates from.
                        Dialogger.ObjectsYs[2] = Time.time;
                        Dialogger.ObjectsYs[3] = Dialogger.ObjectsYs[2] + Dialogger.BounceTime;
                        Dialogger.ObjectsYs[5] = Dialogger.OffScreOffset + Dialogger.ObjectsYs[0];
                        Dialogger.ObjectsYs[6] = Dialogger.OffScreOffset + Dialogger.ObjectsYs[1];
                        Dialogger.Iconner.enabled = true;
                        Dialogger.Boxer.enabled = true;
                    }
                    else
                    {
                        // The black-box entrance lasts Dialogger.BounceTime, while its exit in
                        // MakeDebounceM lasts half of this component's BounceTime.
                        StartTime = Time.time;
                        MaxTime = StartTime + Dialogger.BounceTime;
                        GetComponent<SaveBoothBlackBox>().matrix = Trackingtong.ScreenMatrixAdjuster(GetComponent<SaveBoothBlackBox>().matrix);
                        GetComponent<SaveBoothBlackBox>().enabled = true;
                    }
                    switch (PayedTax)
                    {
                        case false:
                            // The input rewrite replaces markers in the stored line fields, so a
                            // line's marker is replaced the first time it is processed and later
                            // conversations reuse the rewritten text.
                            PayingInputChangerM();
                            Dialogger.Iconner.enabled = true;
                            Dialogger.Boxer.enabled = true;
                            BoothCurState = BoothStates.Paying;
                            CurrentPayingState = PayingStates.Typing;
                            DialogChooser = PayingDialogs.Intial;
                            PayingSelection = ChoosingToPay.Yes;
 
                            // Empty holders and false Started and Finished flags are what let
                            // PayPrinting launch the first line's coroutine on the next frame.
                            FinishedTalking = false;
                            PayingGuiLine1 = string.Empty;
                            PayingGuiLine2 = string.Empty;
                            StartedPayingLine1 = false;
                            FinishedPayingLine1 = false;
                            StartedPayingLine2 = false;
                            FinishedPayingLine2 = false;
                            break;
                        case true:
                            // A new gossip set is chosen on every conversation start, then the
                            // holders and flags are cleared so GossipPrinerFuntion types it from
                            // the first line.
                            RandomGossipSetter();
                            BoothCurState = BoothStates.Talking;
                            FinishedTalking = false;
                            GossipGuiLine1 = string.Empty;
                            GossipGuiLine2 = string.Empty;
                            GossipGuiLine3 = string.Empty;
                            GossipGuiLine4 = string.Empty;
                            StartedGossip1 = false;
                            StartedGossip2 = false;
                            StartedGossip3 = false;
                            StartedGossip4 = false;
                            FinishedGossip1 = false;
                            FinishedGossip2 = false;
                            FinishedGossip3 = false;
                            FinishedGossip4 = false;
                            break;
                    }
 
                }
            }
        }
    }
    //found a use for this method! :0
    void IconSwitcherM()
    {
        // Runs once per typed letter. Every PerLettersIcon letters it swaps between
        // Icons[BaseIconNumber] and the next entry, so Icons must hold BaseIconNumber + 1. With
        // PerLettersIcon 2 the icon changes after letters 2, 4, 6 and so on.
        if (GetComponent<DialogIconScript>())
        {
            LetterPassedHolder++;
            if (LetterPassedHolder >= PerLettersIcon)
            {
                if (Dialogger.Iconner.Icon == Dialogger.Icons[BaseIconNumber])
                {
                    Dialogger.Iconner.Icon = Dialogger.Icons[BaseIconNumber + 1];
                }
                else
                {
                    Dialogger.Iconner.Icon = Dialogger.Icons[BaseIconNumber];
                }
                LetterPassedHolder = 0;
            }
        }
    }
 
    /// <summary>
    /// Each step appends one character and swaps the icon. If an AudioSource exists it also plays
    /// the letter's sound and waits an extra frame before waiting LettersTime. The Finished flag is
    /// set once the holder's length reaches the line's length, which works because callers empty
    /// the holder first. With an empty line the loop body never runs, so this coroutine does not
    /// set the flag.
    /// </summary>
    IEnumerator FirstPayingLinePrinting(string LineToType)//first line in the sequence, printed to got to second ( character by character)
    {
        foreach (char letter in LineToType.ToCharArray())
        {
            //Sound to be played tied to letter printing animation
            PayingGuiLine1 = PayingGuiLine1 + letter;
            IconSwitcherM();
            string Letter = letter.ToString();
            if (this.audio != null)
            {
                //MakeSound
                LetterSoundSelect(Letter);
                yield return 0;
            }
            yield return new WaitForSeconds(LettersTime);
            if (PayingGuiLine1.ToCharArray().Length == LineToType.ToCharArray().Length)
            {
                FinishedPayingLine1 = true;
            }
        }
    }   
    /// <summary>
    /// Same typing loop as the first paying line, filling PayingGuiLine2 and setting
    /// FinishedPayingLine2 once the lengths match.
    /// </summary>
    IEnumerator SecondPayingLinePrinting(string LineToType)//seconf line in the sequence, printed character by character
    {
        foreach (char letter in LineToType.ToCharArray())
        {
            //Sound to be played tied to letter printing animation
            PayingGuiLine2 = PayingGuiLine2 + letter;
            IconSwitcherM();
            string Letter = letter.ToString();
            if (this.audio != null)
            {
                //MakeSound
                LetterSoundSelect(Letter);
                yield return 0;
            }
            yield return new WaitForSeconds(LettersTime);
            if (PayingGuiLine2.ToCharArray().Length == LineToType.ToCharArray().Length)
            {
                FinishedPayingLine2 = true;
            }
        }
    }
    void PayPrinting()//Paying main method ( uses the main ^) gets the lines printed and what is the player choice
    {
        if (Time.time > NeoTimeHolder)
        {
            if (CurrNeo >= NeoArrows.Length - 1)
            {
                CurrNeo = 0;
            }
            else
            {
                CurrNeo++;
            }
            NeoTimeHolder = Time.time + PerNeoTime;
        }
        switch (DialogChooser)
        {
            case PayingDialogs.Intial:
                if (StartedPayingLine1 == false && FinishedPayingLine1 == false)
                {
                    StartedPayingLine1 = true;
                    StartCoroutine(FirstPayingLinePrinting(PayingLine1));
                }
                if (FinishedPayingLine1 == true && StartedPayingLine2 == false)
                {
                    StartedPayingLine2 = true;
                    StartCoroutine(SecondPayingLinePrinting(PayingLine2));
                }
                // The initial dialog ends by switching to Choosing and restoring the base icon in
                // case typing stopped on the alternate one.
                if (FinishedPayingLine2)
                {
                    if(GetComponent<DialogIconScript>() && Dialogger.Iconner.Icon != Dialogger.Icons[BaseIconNumber])
                        {
							Dialogger.Iconner.Icon = Dialogger.Icons[BaseIconNumber];
                        }
                    CurrentPayingState = PayingStates.Choosing;
                }
                // Skip: stopping all coroutines ends the typing and the coin animation, so the
                // coin loop is restarted. Filling both lines and flags completes the text, and the
                // state moves straight to Choosing.
                if (Input.GetKeyDown(KeyCode.Return) ||
                    (Input.GetButtonDown("joystick button 0") && AcceptLimiter == false))
                {
                    StopAllCoroutines();
                    StartCoroutine(CoinSpinRoutine());
                    AcceptLimiter = true;
                    PayingGuiLine1 = PayingLine1;
                    PayingGuiLine2 = PayingLine2;
                    StartedPayingLine1 = true;
                    FinishedPayingLine1 = true;
                    StartedPayingLine2 = true;
                    FinishedPayingLine2 = true;
                    CurrentPayingState = PayingStates.Choosing;
                    if (GetComponent<DialogIconScript>())
                    {
                        if (Dialogger.Iconner.Icon != Dialogger.Icons[BaseIconNumber])
                        {
                            Dialogger.Iconner.Icon = Dialogger.Icons[BaseIconNumber];
                        }
                    }
                }
                break;
            // Result dialogs use two accept presses. The first, while text is still typing,
            // completes it and sets FinishedTalking; the next one, or the first press after typing
            // ends on its own, starts the exit.
            case PayingDialogs.Succesful:
                if (StartedPayingLine1 == false && FinishedPayingLine1 == false)
                {
                    StartedPayingLine1 = true;
                    StartCoroutine(FirstPayingLinePrinting(SuccesfulLine1));
                }
                if (FinishedPayingLine1 == true && StartedPayingLine2 == false)
                {
                    StartedPayingLine2 = true;
                    StartCoroutine(SecondPayingLinePrinting(SuccesfulLine2));
                }
                if (FinishedPayingLine2 == true)
                {
                    FinishedTalking = true;
                }
                if (Input.GetKeyDown(KeyCode.Return) ||
                    (Input.GetButtonDown("joystick button 0") && AcceptLimiter == false))
                {
                    if (FinishedTalking == false)
                    {
                        StopAllCoroutines();
                        AcceptLimiter = true;
                        PayingGuiLine1 = SuccesfulLine1;
                        PayingGuiLine2 = SuccesfulLine2;
                        StartedPayingLine1 = true;
                        FinishedPayingLine1 = true;
                        StartedPayingLine2 = true;
                        FinishedPayingLine2 = true;
                        FinishedTalking = true;
                    }
                    else
                    {

                        MakeDebounceM();

                    }
                }
                break;
            // Same two-press flow as Succesful, with the not-enough-money lines.
            case PayingDialogs.Failed:
                if (StartedPayingLine1 == false && FinishedPayingLine1 == false)
                {
                    StartedPayingLine1 = true;
                    StartCoroutine(FirstPayingLinePrinting(FailedLine1));
                }
                if (FinishedPayingLine1 == true && StartedPayingLine2 == false)
                {
                    StartedPayingLine2 = true;
                    StartCoroutine(SecondPayingLinePrinting(FailedLine2));
                }
                if (FinishedPayingLine2 == true)
                {
                    FinishedTalking = true;
                }
                if (Input.GetKeyDown(KeyCode.Return) ||
                    (Input.GetButtonDown("joystick button 0") && AcceptLimiter == false))
                {
                    if (FinishedTalking == false)
                    {
                        StopAllCoroutines();
                        AcceptLimiter = true;
                        PayingGuiLine1 = FailedLine1;
                        PayingGuiLine2 = FailedLine2;
                        StartedPayingLine1 = true;
                        FinishedPayingLine1 = true;
                        StartedPayingLine2 = true;
                        FinishedPayingLine2 = true;
                        FinishedTalking = true;
                    }
                    else
                    {

                        MakeDebounceM();

                    }
                }
                break;
            // Same two-press flow, with the lines for declining to pay.
            case PayingDialogs.Regreted:
                if (StartedPayingLine1 == false && FinishedPayingLine1 == false)
                {
                    StartedPayingLine1 = true;
                    StartCoroutine(FirstPayingLinePrinting(RegretedLine1));
                }
                if (FinishedPayingLine1 == true && StartedPayingLine2 == false)
                {
                    StartedPayingLine2 = true;
                    StartCoroutine(SecondPayingLinePrinting(RegretedLine2));
                }
                if (FinishedPayingLine2 == true)
                {
                    FinishedTalking = true;
                }
                if (Input.GetKeyDown(KeyCode.Return) ||
                    (Input.GetButtonDown("joystick button 0") && AcceptLimiter == false))
                {
                    if (FinishedTalking == false)
                    {
                        StopAllCoroutines();
                        AcceptLimiter = true;
                        PayingGuiLine1 = RegretedLine1;
                        PayingGuiLine2 = RegretedLine2;
                        StartedPayingLine1 = true;
                        FinishedPayingLine1 = true;
                        StartedPayingLine2 = true;
                        FinishedPayingLine2 = true;
                        FinishedTalking = true;
                    }
                    else
                    {

                        MakeDebounceM();

                    }
                }
                break;

        }

    }
 
    /// <summary>
    /// Runs while Choosing. A left key or stick value at or below -0.5 assigns Righty, and a right
    /// key or value at or above 0.5 assigns Lefty. Each choice plays SelectSound and is then locked
    /// until the stick recentres. An accept press then settles the choice and resets the line flags
    /// to Typing, so PayPrinting types the matching result dialog from the next frame.
    /// </summary>
    void PayingSelector(ChoosingToPay Righty, ChoosingToPay Lefty)//code that is used to select between Yes and No
    {
        //Stick go back
        if (Input.GetAxis("X axis") < 0.5f && Input.GetAxis("X axis") > -0.5f)
        {
            LimitedStick = false;
        }
 
        if ((Input.GetKeyDown(KeyCode.LeftArrow) ||
            Input.GetAxis("X axis") <= -0.5f) //Either key void or Stick
            )
        {
            if (LimitedStick == false)
            {
                this.audio.PlayOneShot(SelectSound);
                PayingSelection = Righty;
                LimitedStick = true;
            }
        }
        if ((Input.GetKeyDown(KeyCode.RightArrow) ||
            Input.GetAxis("X axis") >= 0.5f)
            //Either key void or Stick
            )
        {
            if (LimitedStick == false)
            {
                this.audio.PlayOneShot(SelectSound);
                PayingSelection = Lefty;
                LimitedStick = true;
            }
        }
        if (Input.GetKeyDown(KeyCode.Return) ||
            (Input.GetButtonDown("joystick button 0") && AcceptLimiter == false))
        {
            AcceptLimiter = true;
            switch (PayingSelection)
            {
                case ChoosingToPay.Yes:
                    // With Yes and a purse below TaxAmount, nothing is charged and the Failed
                    // lines follow; for example a purse of 30 against a tax of 50.
                    if (Player.GetComponent<PlayerPurseScript>().PlayerMoney < TaxAmount)
                    {
                        this.audio.PlayOneShot(NoCashSound);
                        PayingGuiLine1 = string.Empty;
                        PayingGuiLine2 = string.Empty;
                        StartedPayingLine1 = false;
                        FinishedPayingLine1 = false;
                        StartedPayingLine2 = false;
                        FinishedPayingLine2 = false;
                        CurrentPayingState = PayingStates.Typing;
                        DialogChooser = PayingDialogs.Failed;
 
                    }
                    else if (Player.GetComponent<PlayerPurseScript>().PlayerMoney >= TaxAmount)
                    {
                        // Payment saves the preference, enables the Save Station collider, marks
                        // the tax paid and deducts it; a purse of 80 and a tax of 50 leaves 30.
                        PlayerPrefs.SetInt(BoothTaxPref, 1);
                        GameObject.Find("Save Station").GetComponent<BoxCollider>().enabled = true;
                        this.audio.PlayOneShot(AcceptSound);
                        this.audio.PlayOneShot(PayedSound);
                        PayedTax = true;
                        Player.GetComponent<PlayerPurseScript>().PlayerMoney = Player.GetComponent<PlayerPurseScript>().PlayerMoney - TaxAmount;
                        PayingGuiLine1 = string.Empty;
                        PayingGuiLine2 = string.Empty;
                        StartedPayingLine1 = false;
                        FinishedPayingLine1 = false;
                        StartedPayingLine2 = false;
                        FinishedPayingLine2 = false;
                        CurrentPayingState = PayingStates.Typing;
                        DialogChooser = PayingDialogs.Succesful;
 
                    }
                    break;
                case ChoosingToPay.No:
                    // Choosing No charges nothing and moves to the Regreted lines.
                    this.audio.PlayOneShot(BackSound);
                    PayingGuiLine1 = string.Empty;
                    PayingGuiLine2 = string.Empty;
                    StartedPayingLine1 = false;
                    FinishedPayingLine1 = false;
                    StartedPayingLine2 = false;
                    FinishedPayingLine2 = false;
                    CurrentPayingState = PayingStates.Typing;
                    DialogChooser = PayingDialogs.Regreted;
                    break;
            }
        }
    }
    void GossipPrinerFuntion()
    {
        //First Line
        if (StartedGossip1 == false)
        {
            if (GossipLine1 == string.Empty)
            {
                StartedGossip1 = true;
                FinishedGossip1 = true;
            }
            else
            {
                StartedGossip1 = true;
                StartCoroutine(FirstGossipLinePrinting(GossipLine1));
            }
        }
        if (StartedGossip2 == false && FinishedGossip1 == true)
        {
            if (GossipLine2 == string.Empty)
            {
                StartedGossip2 = true;
                FinishedGossip2 = true;
            }
            else
            {
                StartedGossip2 = true;
                StartCoroutine(SecondGossipLinePrinting(GossipLine2));
            }
        }
        if (StartedGossip3 == false && FinishedGossip2 == true)
        {
            if (GossipLine3 == string.Empty)
            {
                StartedGossip3 = true;
                FinishedGossip3 = true;
            }
            else
            {
                StartedGossip3 = true;
                StartCoroutine(ThirdGossipLinePrinting(GossipLine3));
            }
        }
        if (StartedGossip4 == false && FinishedGossip3 == true)
        {
            if (GossipLine4 == string.Empty)
            {
                StartedGossip4 = true;
                FinishedGossip4 = true;
            }
            else
            {
                StartedGossip4 = true;
                StartCoroutine(FourthGossipLinePrinting(GossipLine4));
            }
        }
        // When the fourth line is done the icon returns to its base image and the continue marker
        // may start.
        if (FinishedGossip4 == true)
        {
            if (GetComponent<DialogIconScript>() && Dialogger.Iconner.Icon != Dialogger.Icons[BaseIconNumber]) 
            {
                Dialogger.Iconner.Icon = Dialogger.Icons[BaseIconNumber];
            }
            FinishedTalking = true;
        }
 
        // Unlike PayPrinting, the marker frame only advances after the text has finished.
        if (FinishedTalking == true && Time.time > NeoTimeHolder)//Animation logic
        {
            if (CurrNeo >= NeoArrows.Length - 1)
            {
                CurrNeo = 0;
            }
            else
            {
                CurrNeo++;
            }
            NeoTimeHolder = Time.time + PerNeoTime;
        }
 
        if (Input.GetKeyDown(KeyCode.Return) ||
            (Input.GetButtonDown("joystick button 0") && AcceptLimiter == false))
        {
            if (FinishedTalking == false)
            {
                // Skipping fills all four holders with their full lines and marks every stage
                // done, so the next accept press goes to MakeDebounceM.
                StopAllCoroutines();
                AcceptLimiter = true;
                GossipGuiLine1 = GossipLine1;
                GossipGuiLine2 = GossipLine2;
                GossipGuiLine3 = GossipLine3;
                GossipGuiLine4 = GossipLine4;
                StartedGossip1 = true;
                StartedGossip2 = true;
                StartedGossip3 = true;
                StartedGossip4 = true;
                FinishedGossip1 = true;
                FinishedGossip2 = true;
                FinishedGossip3 = true;
                FinishedGossip4 = true;
                FinishedTalking = true;
                if (GetComponent<DialogIconScript>() && Dialogger.Iconner.Icon != Dialogger.Icons[BaseIconNumber])
                {
                    Dialogger.Iconner.Icon = Dialogger.Icons[BaseIconNumber];
                }
            }
            else
            {
 
                MakeDebounceM();
 
            }
        }
 
    }
    /// <summary>
    /// Same per-letter loop as the paying lines, filling GossipGuiLine1 and setting FinishedGossip1
    /// when its length matches the line.
    /// </summary>
    IEnumerator FirstGossipLinePrinting(string LineToType)//first gossip line, writes it any printing like then calls the second gossip line
    {
        foreach (char letter in LineToType.ToCharArray())
        {
            //Sound to be played tied to letter printing animation
            GossipGuiLine1 = GossipGuiLine1 + letter;
            IconSwitcherM();
            string Letter = letter.ToString();
            if (this.audio != null)
            {
                //MakeSound
                LetterSoundSelect(Letter);
                yield return 0;
            }
            yield return new WaitForSeconds(LettersTime);
            if (GossipGuiLine1.ToCharArray().Length == LineToType.ToCharArray().Length)
            {
                FinishedGossip1 = true;
            }
        }
    }
    /// <summary>
    /// Fills GossipGuiLine2; the chain starts it only after FinishedGossip1.
    /// </summary>
    IEnumerator SecondGossipLinePrinting(string LineToType)//second gossip line, writes it any printing like then calls the third gossip line
    {
        foreach (char letter in LineToType.ToCharArray())
        {
            //Sound to be played tied to letter printing animation
            GossipGuiLine2 = GossipGuiLine2 + letter;
            IconSwitcherM();
            string Letter = letter.ToString();
            if (this.audio != null)
            {
                //MakeSound
                LetterSoundSelect(Letter);
                yield return 0;
            }
            yield return new WaitForSeconds(LettersTime);
            if (GossipGuiLine2.ToCharArray().Length == LineToType.ToCharArray().Length)
            {
                FinishedGossip2 = true;
            }
        }
    }
    /// <summary>
    /// Fills GossipGuiLine3; the chain starts it only after FinishedGossip2.
    /// </summary>
    IEnumerator ThirdGossipLinePrinting(string LineToType)//third gossip line, writes it any printing like then calls the fourth gossip line
    {
        foreach (char letter in LineToType.ToCharArray())
        {
            //Sound to be played tied to letter printing animation
            GossipGuiLine3 = GossipGuiLine3 + letter;
            IconSwitcherM();
            string Letter = letter.ToString();
            if (this.audio != null)
            {
                //MakeSound
                LetterSoundSelect(Letter);
                yield return 0;
            }
            yield return new WaitForSeconds(LettersTime);
            if (GossipGuiLine3.ToCharArray().Length == LineToType.ToCharArray().Length)
            {
                FinishedGossip3 = true;
            }
        }
    }
    /// <summary>
    /// Fills GossipGuiLine4; its FinishedGossip4 lets GossipPrinerFuntion mark the talk finished.
    /// </summary>
    IEnumerator FourthGossipLinePrinting(string LineToType)//fourth gossip line, writes it and ends the sequence at the end
    {
        foreach (char letter in LineToType.ToCharArray())
        {
            //Sound to be played tied to letter printing animation
            GossipGuiLine4 = GossipGuiLine4 + letter;
            IconSwitcherM();
            string Letter = letter.ToString();
            if (this.audio != null)
            {
                //MakeSound
                LetterSoundSelect(Letter);
                yield return 0;
            }
            yield return new WaitForSeconds(LettersTime);
 
            if (GossipGuiLine4.ToCharArray().Length == LineToType.ToCharArray().Length)
            {
                FinishedGossip4 = true;
            }
        }
    }
 
    /// <summary>
    /// Compares the one-character string with each entry's Letter, case-sensitively. It plays every
    /// matching entry that has a sound, so duplicate entries for a letter play together. It uses
    /// the component's AudioSource, which the typing coroutines check before calling.
    /// </summary>
    void LetterSoundSelect(string EnteredLetter)//auto sound playing logic
    {
        for (int j = 0; j < LetterSounds.Count; j++)
        {
 
            if (EnteredLetter == LetterSounds[j].Letter)
            {
                if (LetterSounds[j].Sound != null)
                {
                    this.audio.PlayOneShot(LetterSounds[j].Sound);
                }
            }
        }
    }
    /// <summary>
    /// Range with integer bounds returns 0 to 119, so values 0–39, 40–79 and 80–119 each pick one
    /// of the three line sets from RandomGossipScript with equal chance. Input markers in the
    /// chosen lines are then replaced.
    /// </summary>
    public void RandomGossipSetter()//Logic to randomize the sentences ever time you talk to a gossip pig
    {
        int RandomVariant = UnityEngine.Random.Range(0, 120);
        if (RandomVariant >= 0 && RandomVariant < 40)
        {
            GossipLine1 = GetComponent<RandomGossipScript>().Opt1Line1;
            GossipLine2 = GetComponent<RandomGossipScript>().Opt1Line2;
            GossipLine3 = GetComponent<RandomGossipScript>().Opt1Line3;
            GossipLine4 = GetComponent<RandomGossipScript>().Opt1Line4;
        }
        if (RandomVariant >= 40 && RandomVariant < 80)
        {
            GossipLine1 = GetComponent<RandomGossipScript>().Opt2Line1;
            GossipLine2 = GetComponent<RandomGossipScript>().Opt2Line2;
            GossipLine3 = GetComponent<RandomGossipScript>().Opt2Line3;
            GossipLine4 = GetComponent<RandomGossipScript>().Opt2Line4;
        }
        if (RandomVariant >= 80 && RandomVariant <= 120)
        {
            GossipLine1 = GetComponent<RandomGossipScript>().Opt3Line1;
            GossipLine2 = GetComponent<RandomGossipScript>().Opt3Line2;
            GossipLine3 = GetComponent<RandomGossipScript>().Opt3Line3;
            GossipLine4 = GetComponent<RandomGossipScript>().Opt3Line4;
        }
        GossipInputChangerM();
    }
 
    /// <summary>
    /// Rewrites input markers in all eight paying and result lines, writing the results back to the
    /// fields. For each line that contains "$$", the eight characters after the first marker are
    /// the key. The first Posibilities entry whose Occurrence equals the key supplies
    /// KeyboardSwitch or ControllerSwitch, depending on the player's CurrentInput.
    /// </summary>
    void PayingInputChangerM()//changes all the talking lines based on the input being or keyboard,or controller etc
    {
        Explore_Movement CharExper = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
        //Controller Changer
        DialogStringsVariantsScr ControlDb = GameObject.FindWithTag("Item Database").GetComponent<DialogStringsVariantsScr>();
 
        string HolderString = PayingLine1;
 
        // Replace swaps every copy of this exact marker and key, but only the first marker's key
        // is looked up; a different key later in the same line stays as it is.
        if (PayingLine1.Contains("$$"))
        {
            int HolderIndex = PayingLine1.IndexOf("$$");
            // At least eight characters must follow the marker, otherwise Substring throws
            // ArgumentOutOfRangeException.
            string HolderString2 = PayingLine1.Substring(HolderIndex + 2, 8);
            int HolderSubindex = 0;
            // If no entry matches, the index stays 0, so the first entry's text is used.
            for (int j = 0; j < ControlDb.Posibilities.Count; j++)
            {
                if (HolderString2 == ControlDb.Posibilities[j].Occurrence)
                {
                    HolderSubindex = j;
                    break;
                }
            }
            // For example "Press $$12345678 now" with a matching KeyboardSwitch of "Enter" becomes
            // "Press Enter now". Any other input type leaves the line unchanged.
            switch(CharExper.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    HolderString = PayingLine1.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].KeyboardSwitch);
                    break;
                case Explore_Movement.InputType.PcController:
                    HolderString = PayingLine1.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].ControllerSwitch);
                    break;
            }
            PayingLine1 = HolderString;
        }
 
        string HolderString2new = PayingLine2;
 
        // Same replacement, applied to PayingLine2.
        if (PayingLine2.Contains("$$"))
        {
            int HolderIndex = PayingLine2.IndexOf("$$");
            string HolderString2 = PayingLine2.Substring(HolderIndex + 2, 8);
            int HolderSubindex = 0;
            for (int j = 0; j < ControlDb.Posibilities.Count; j++)
            {
                if (HolderString2 == ControlDb.Posibilities[j].Occurrence)
                {
                    HolderSubindex = j;
                    break;
                }
            }
            switch (CharExper.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    HolderString2new = PayingLine2.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].KeyboardSwitch);
                    break;
                case Explore_Movement.InputType.PcController:
                    HolderString2new = PayingLine2.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].ControllerSwitch);
                    break;
            }
            PayingLine2 = HolderString2new;
        }
 
        string HolderString3 = SuccesfulLine1;
 
        // Same replacement, applied to the two successful-payment lines.
        if (SuccesfulLine1.Contains("$$"))
        {
            int HolderIndex = SuccesfulLine1.IndexOf("$$");
            string HolderString2 = SuccesfulLine1.Substring(HolderIndex + 2, 8);
            int HolderSubindex = 0;
            for (int j = 0; j < ControlDb.Posibilities.Count; j++)
            {
                if (HolderString2 == ControlDb.Posibilities[j].Occurrence)
                {
                    HolderSubindex = j;
                    break;
                }
            }
            switch (CharExper.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    HolderString3 = SuccesfulLine1.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].KeyboardSwitch);
                    break;
                case Explore_Movement.InputType.PcController:
                    HolderString3 = SuccesfulLine1.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].ControllerSwitch);
                    break;
            }
            SuccesfulLine1 = HolderString3;
        }
        string HolderString4 = SuccesfulLine2;
 
        if (SuccesfulLine2.Contains("$$"))
        {
            int HolderIndex = SuccesfulLine2.IndexOf("$$");
            string HolderString2 = SuccesfulLine2.Substring(HolderIndex + 2, 8);
            int HolderSubindex = 0;
            for (int j = 0; j < ControlDb.Posibilities.Count; j++)
            {
                if (HolderString2 == ControlDb.Posibilities[j].Occurrence)
                {
                    HolderSubindex = j;
                    break;
                }
            }
            switch (CharExper.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    HolderString4 = SuccesfulLine2.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].KeyboardSwitch);
                    break;
                case Explore_Movement.InputType.PcController:
                    HolderString4 = SuccesfulLine2.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].ControllerSwitch);
                    break;
            }
            SuccesfulLine2 = HolderString4;
        }
        string HolderString5 = FailedLine1;
 
        // Same replacement, applied to the two failed-payment lines.
        if (FailedLine1.Contains("$$"))
        {
            int HolderIndex = FailedLine1.IndexOf("$$");
            string HolderString2 = FailedLine1.Substring(HolderIndex + 2, 8);
            int HolderSubindex = 0;
            for (int j = 0; j < ControlDb.Posibilities.Count; j++)
            {
                if (HolderString2 == ControlDb.Posibilities[j].Occurrence)
                {
                    HolderSubindex = j;
                    break;
                }
            }
            switch (CharExper.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    HolderString5 = FailedLine1.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].KeyboardSwitch);
                    break;
                case Explore_Movement.InputType.PcController:
                    HolderString5 = FailedLine1.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].ControllerSwitch);
                    break;
            }
            FailedLine1 = HolderString5;
 
        }
        string HolderString6 = FailedLine2;
 
        if (FailedLine2.Contains("$$"))
        {
            int HolderIndex = FailedLine2.IndexOf("$$");
            string HolderString2 = FailedLine2.Substring(HolderIndex + 2, 8);
            int HolderSubindex = 0;
            for (int j = 0; j < ControlDb.Posibilities.Count; j++)
            {
                if (HolderString2 == ControlDb.Posibilities[j].Occurrence)
                {
                    HolderSubindex = j;
                    break;
                }
            }
            switch (CharExper.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    HolderString6 = FailedLine2.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].KeyboardSwitch);
                    break;
                case Explore_Movement.InputType.PcController:
                    HolderString6 = FailedLine2.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].ControllerSwitch);
                    break;
            }
            FailedLine2 = HolderString6;
        }
        string HolderString7 = RegretedLine1;
 
        // Same replacement, applied to the two lines for declining to pay.
        if (RegretedLine1.Contains("$$"))
        {
            int HolderIndex = RegretedLine1.IndexOf("$$");
            string HolderString2 = RegretedLine1.Substring(HolderIndex + 2, 8);
            int HolderSubindex = 0;
            for (int j = 0; j < ControlDb.Posibilities.Count; j++)
            {
                if (HolderString2 == ControlDb.Posibilities[j].Occurrence)
                {
                    HolderSubindex = j;
                    break;
                }
            }
            switch (CharExper.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    HolderString7 = RegretedLine1.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].KeyboardSwitch);
                    break;
                case Explore_Movement.InputType.PcController:
                    HolderString7 = RegretedLine1.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].ControllerSwitch);
                    break;
            }
			RegretedLine1 = HolderString7;
        }
        string HolderString8 = RegretedLine2;
 
        if (RegretedLine2.Contains("$$"))
        {
            int HolderIndex = RegretedLine2.IndexOf("$$");
            string HolderString2 = RegretedLine2.Substring(HolderIndex + 2, 8);
            int HolderSubindex = 0;
            for (int j = 0; j < ControlDb.Posibilities.Count; j++)
            {
                if (HolderString2 == ControlDb.Posibilities[j].Occurrence)
                {
                    HolderSubindex = j;
                    break;
                }
            }
            switch (CharExper.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    HolderString8 = RegretedLine2.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].KeyboardSwitch);
                    break;
                case Explore_Movement.InputType.PcController:
                    HolderString8 = RegretedLine2.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].ControllerSwitch);
                    break;
            }
            RegretedLine2 = HolderString8;
        }
    }
    /// <summary>
    /// Applies the same marker replacement to the four gossip lines chosen by RandomGossipSetter
    /// and writes them back before the typing coroutines read them.
    /// </summary>
    void GossipInputChangerM()//changes all the talking lines based on the input being or keyboard,or controller etc
    {
        Explore_Movement CharExper = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
        //Controller Changer
        DialogStringsVariantsScr ControlDb = GameObject.FindWithTag("Item Database").GetComponent<DialogStringsVariantsScr>();
 
        string HolderString = GossipLine1;
 
        if (GossipLine1.Contains("$$"))
        {
            int HolderIndex = GossipLine1.IndexOf("$$");
            string HolderString2 = GossipLine1.Substring(HolderIndex + 2, 8);
            int HolderSubindex = 0;
            for (int j = 0; j < ControlDb.Posibilities.Count; j++)
            {
                if (HolderString2 == ControlDb.Posibilities[j].Occurrence)
                {
                    HolderSubindex = j;
                    break;
                }
            }
            switch (CharExper.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    HolderString = GossipLine1.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].KeyboardSwitch);
                    break;
                case Explore_Movement.InputType.PcController:
                    HolderString = GossipLine1.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].ControllerSwitch);
                    break;
            }
            GossipLine1 = HolderString;
        }
 
        string HolderString2new = GossipLine2;
 
        if (GossipLine2.Contains("$$"))
        {
            int HolderIndex = GossipLine2.IndexOf("$$");
            string HolderString2 = GossipLine2.Substring(HolderIndex + 2, 8);
            int HolderSubindex = 0;
            for (int j = 0; j < ControlDb.Posibilities.Count; j++)
            {
                if (HolderString2 == ControlDb.Posibilities[j].Occurrence)
                {
                    HolderSubindex = j;
                    break;
                }
            }
            switch (CharExper.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    HolderString2new = GossipLine2.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].KeyboardSwitch);
                    break;
                case Explore_Movement.InputType.PcController:
                    HolderString2new = GossipLine2.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].ControllerSwitch);
                    break;
            }
            GossipLine2 = HolderString2new;
        }
 
        string HolderString3 = GossipLine3;
 
        if (GossipLine3.Contains("$$"))
        {
            int HolderIndex = GossipLine3.IndexOf("$$");
            string HolderString2 = GossipLine3.Substring(HolderIndex + 2, 8);
            int HolderSubindex = 0;
            for (int j = 0; j < ControlDb.Posibilities.Count; j++)
            {
                if (HolderString2 == ControlDb.Posibilities[j].Occurrence)
                {
                    HolderSubindex = j;
                    break;
                }
            }
            switch (CharExper.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    HolderString3 = GossipLine3.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].KeyboardSwitch);
                    break;
                case Explore_Movement.InputType.PcController:
                    HolderString3 = GossipLine3.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].ControllerSwitch);
                    break;
            }
            GossipLine3 = HolderString3;
        }
 
        string HolderString4 = GossipLine4;
 
        if (GossipLine4.Contains("$$"))
        {
            int HolderIndex = GossipLine4.IndexOf("$$");
            string HolderString2 = GossipLine4.Substring(HolderIndex + 2, 8);
            int HolderSubindex = 0;
            for (int j = 0; j < ControlDb.Posibilities.Count; j++)
            {
                if (HolderString2 == ControlDb.Posibilities[j].Occurrence)
                {
                    HolderSubindex = j;
                    break;
                }
            }
            switch (CharExper.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    HolderString4 = GossipLine4.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].KeyboardSwitch);
                    break;
                case Explore_Movement.InputType.PcController:
                    HolderString4 = GossipLine4.Replace("$$" + HolderString2, ControlDb.Posibilities[HolderSubindex].ControllerSwitch);
                    break;
            }
            GossipLine4 = HolderString4;
        }
    }
    /// <summary>
    /// Single-line form of the marker replacement: it takes the database and movement components as
    /// arguments and writes the result back through the ref parameter, only when the line contains
    /// "$$".
    /// </summary>
    void LineCheckerM(ref string Liner, DialogStringsVariantsScr Vars, Explore_Movement Exper)
    {
        string HolderString = Liner;
 
        if (Liner.Contains("$$"))
        {
            int HolderIndex = Liner.IndexOf("$$");
            string HolderString2 = Liner.Substring(HolderIndex + 2, 8);
            int HolderSubindex = 0;
            for (int j = 0; j < Vars.Posibilities.Count; j++)
            {
                if (HolderString2 == Vars.Posibilities[j].Occurrence)
                {
                    HolderSubindex = j;
                    break;
                }
            }
            switch (Exper.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    HolderString = Liner.Replace("$$" + HolderString2, Vars.Posibilities[HolderSubindex].KeyboardSwitch);
                    break;
                case Explore_Movement.InputType.PcController:
                    HolderString = Liner.Replace("$$" + HolderString2, Vars.Posibilities[HolderSubindex].ControllerSwitch);
                    break;
            }
            Liner = HolderString;
        }
    }
}
