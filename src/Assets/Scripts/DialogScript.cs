using UnityEngine;
using System.Collections;
using System.Collections.Generic;
// ReSharper disable once CanBeReplacedWithTryCastAndCheckForNull
// ReSharper disable once SuggestVarOrType_BuiltInTypes

// ReSharper disable once CheckNamespace

public class DialogScript : MonoBehaviour
{
    
    private int NameBordersOffset = 2;
    private float PerNeoTime = 0.3f;

    #region FLOATS

    public float ArrowSizeX;
    public float ArrowSizeY;
    public float ArrowPosX;
    public float ArrowPosY;
    public float NamePosX;
    public float NamePosY;
    public float FirstLineX;
    public float FirstLineY;
    public float SecondLineX;
    public float SecondLineY;
    public float ThirdLineX;
    public float ThirdLineY;
    private float _topMidLineY;
    private float _bottomMidLineY;
    private float _largeLineY;

    #endregion

    #region GAMEOBJECTS

    [Header("Images")]
    public Texture2D DialogBox;
    public Texture2D NextArrow;
    private Texture2D[] NeoArrows;
    private Texture2D[] NeoSquares;
    private float NeoTimeHolder;

    #endregion

    #region LETTERING STYLES
    [Header("Gui Styles")]
    public float LettersTime;
    public GUIStyle LettersStyle; // The "small" style
        private GUIStyle MediumStyle;
        private GUIStyle LargeStyle;
        private GUIStyle MiniStyle;
        private GUIStyle MicroStyle;
    public GUIStyle NameStyle;

    #endregion

    #region INTEGERS

    [Header("Number controllers")]
    public int IconNumber;
    public int LetterPerIcon;
    private int LettersIconCounter;
    private int DialogsNumber;
    public int CurrentDialog;

    #endregion

    #region STRINGS

    public string Name;
    private string FirstLine;
    private string SecondLine;
    private string ThirdLine;
    public string PlayerName;

#endregion

    #region BOOLS

    private bool Skipped;
    private bool StartedFirst;
    private bool FirstLineComplete;
    private bool StartedSecond;
    private bool SecondLineComplete;
    private bool StartedThird;
    private bool ThirdLineComplete;
    public bool NextDialog;
    public bool CantSkip;
    public int GuiDepth;
    private int ScrWid;
    private int ScreHei;
    public bool CombatDialog;
    public bool SpecialDiagEnd;

    #endregion

    #region STATES

    private Explore_Movement.Player_States State;
    public SpecialEnds SpecialEnd;
    public enum SpecialEnds
    {
        None,
        Unchanged,
    } // SpecialEnds

    #endregion
    

    private string Letter;

    #region LISTS

    public List<Texture2D> Icons = new List<Texture2D>();
    public List<DialogBuilder> Dialogs = new List<DialogBuilder>();
    public List<AbcSoundArray> LetterSounds = new List<AbcSoundArray>();

#endregion

    public DialogIconScript Iconner;
    public DialogBoxScript Boxer;

    // Bounce parameters
    public AnimationCurve BounceCurve;
    public float[] ObjectsYs;
    // 0 = original icon y position
    // 1 = original box y position
    // 2 = bounce start time
    // 3 = bounce end time
    // 5 = off-screen start point for icon
    // 6 = off-screen start point for box
    // 7 = box x position
    // 8 = box position holder
    // 9 = icon x position
    // 10 = icon position holder
    // 11 = shake strength

    public float BounceOffset = 25f;
    public float OffScreOffset = -300f;
    public float BounceTime;
    public bool Bounced;
    public bool StartDebounce;
    public bool DeBounced;

    // Shake Parameters
    private float ShakerX;
    private float ShakerY;

    // SOUNDS
    public AudioClip NextDialogSound;
    public AudioClip EndDialogsSound;

    // Matrices used to configure the text when depending of the screen resolution
    private Matrix4x4 matrix1;

    private float SmallSpacing = 17.5f;
    private float MediumSpacing = 21.5f;
    private float LargeSpacing;

    // Used to time the progression of automatic dialogs
    private float AutoTimeHolder;
    private float AutoTimeDiff = 2f;

    public DialogsTypes TypeOfDialog;

    public DialogProgressTypes ProgressType;

    private int CurrNeo;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public enum SoundDetectTypes
    {
        AtStart,
        AtEnd,
        None,
    } // SoundDetectTypes

    public enum CameraLineShakeModes
    {
        None,
        AtLineStartMute,
        AtLineStartSounds,
        AtLineEndMute,
        AtLineEndSounds,
    } // CameraLineShakeModes

    public enum SpeakerObjtForms
    {
        NonPlayer,
        Player,
    } // SpeakerObjtForms

    public enum DialogBellaModes
    {
        None,
        AtStartAppear,
        AtEndAppear,
        AtEndHide,
    } // DialogBellaModes

    public enum DialogProgressTypes
    {
        NormalPress,
        AutoDialog,
    } // DialogProgressTypes

    public enum ExpressionIcons
    {
        None,
        Exclamation,
        Interrogation,
    } // ExpressionIcons

    public enum TalkIconOffsets
    {
        Small,
        Medium,
        Large,
    } // TalkIconOffsets

    public enum DialogsTypes
    {
        Normal,
        Queen
    } // DialogsTypes

    public enum LetteringTypes
    {
        Small,
        Medium,
        Large,
        Mini,
        Micro
    }

    private void Awake()
    {
        // Matrix for screen auto-adjustment
        Trackingtong.ScreenMatrixAdjuster(ref matrix1);

        GUI.matrix = matrix1;

        int LetSpeView = PlayerPrefs.GetInt("DialogsLetterSpeed");
        if (LetSpeView == 1)
        {
            LettersTime = 0.04f;
            LetterPerIcon = 1;
        }
        else
        {
            LettersTime = 0.06f;
            LetterPerIcon = 0;
        }

        // Gives the right values for the bounce
        DialogCurveHolder Curir = GameObject.FindGameObjectWithTag("Item Database").GetComponent<DialogCurveHolder>();
        BounceCurve = Curir.BounceCurve;
        BounceTime = Curir.BounceTime;

        // Make the values for the code to read for bounces
        if (GetComponent<DialogIconScript>() && GetComponent<DialogBoxScript>())
        {
            Iconner = GetComponent<DialogIconScript>();
            Boxer = GetComponent<DialogBoxScript>();
            TestUpM();
            ObjectsYs = new float[12];
            ObjectsYs[0] = Iconner.IconPosY;
            ObjectsYs[1] = Boxer.BoxPosY;
            ObjectsYs[7] = Boxer.BoxPosX;
            ObjectsYs[9] = Iconner.IconPosX;
            ObjectsYs[11] = 20;
        }

        // Loading the icons to
        Icons.Clear();
        for (int i = 0; i < 110; i++)
        {
            Icons.Add(Resources.Load("Character Icons/Icon " + i, typeof(Texture2D)) as Texture2D);
        }

        // Dialog sounz
        NextDialogSound = Resources.Load("Sounds/Otros/Menus/UH Next text", typeof(AudioClip)) as AudioClip;
        EndDialogsSound = Resources.Load("Sounds/Otros/Menus/UH Close text", typeof(AudioClip)) as AudioClip;

        NeoArrows = new Texture2D[2];
        NeoSquares = new Texture2D[2];

        NeoArrows[0] = Resources.Load("Character Icons/Next arrow 1", typeof(Texture2D)) as Texture2D;
        NeoArrows[1] = Resources.Load("Character Icons/Next arrow 2", typeof(Texture2D)) as Texture2D;
        NeoSquares[0] = Resources.Load("Character Icons/Next arrow 3", typeof(Texture2D)) as Texture2D;
        NeoSquares[1] = Resources.Load("Character Icons/Next arrow 4", typeof(Texture2D)) as Texture2D;

        int LeSty = LettersStyle.fontSize;

        MediumStyle = new GUIStyle(LettersStyle);
        MediumStyle.fontSize = Mathf.RoundToInt(LeSty * 1.2f);

        LargeStyle = new GUIStyle(LettersStyle);
        LargeStyle.fontSize = Mathf.RoundToInt(LeSty * 2.0f);

        MiniStyle = new GUIStyle(LettersStyle);
        MiniStyle.fontSize = Mathf.RoundToInt(LeSty * 0.8f);

        MicroStyle = new GUIStyle(LettersStyle);
        MicroStyle.fontSize = Mathf.RoundToInt(LeSty * 0.5f);

        // Take the player name
        PlayerName = PlayerPrefs.GetString("FileName" + PlayerPrefs.GetInt("CurrentFilePref"));
    }

    private void TestUpM()
    {
        LettersStyle.fontSize = 50;
        NameStyle.alignment = TextAnchor.MiddleLeft;
        NameStyle.normal.textColor = Color.white;

        if (!GetComponent<AutoDialogScript>())
        {
            ArrowPosX = 870; ArrowPosY = 100;
            NamePosX = 295; NamePosY = 40;
            FirstLineX = 305; SecondLineX = 305; ThirdLineX = 305;
            FirstLineY = 50; SecondLineY = 95; ThirdLineY = 140;
            Boxer.BoxSizeY = 240; Boxer.BoxSizeX = 880; Boxer.BoxPosX = 70; Boxer.BoxPosY = 000;
            Iconner.IconSizeX = 188; Iconner.IconSizeY = 196; Iconner.IconPosX = 93; Iconner.IconPosY = 20;
        }
        else
        {
            NamePosX = 295; NamePosY = 40;
            FirstLineX = 305; SecondLineX = 305; ThirdLineX = 305;
            FirstLineY = 50; SecondLineY = 95; ThirdLineY = 140;
            Boxer.BoxSizeY = 180; Boxer.BoxSizeX = 500; Boxer.BoxPosX = 70; Boxer.BoxPosY = 000;
            Iconner.IconSizeX = 107; Iconner.IconSizeY = 146; Iconner.IconPosX = 93; Iconner.IconPosY = 20;
        }
    } // TestUpM

    private void OnEnable()
    {
        if(ProgressType == DialogProgressTypes.AutoDialog)
        {
            CantSkip = true;
        }

        YoChangerM();
        InputChangerM();

        CurrentDialog = 0;
        Bounced = false;
        StartDebounce = false;
        DeBounced = false;
        LettersIconCounter = 0;

        DialogsNumber = Dialogs.Count;


        ObjectsYs[5] = OffScreOffset + ObjectsYs[0];
        ObjectsYs[6] = OffScreOffset + ObjectsYs[1];

        Iconner.IconPosY = ObjectsYs[5];
        Boxer.BoxPosY = ObjectsYs[6];


        ShakerX = 0f;
        ShakerY = 0f;

        // Esto hacia que no pasara por el semaforo de el Icon2
        for (int i = 0; i < Icons.Count; i++)
        {
            if (Iconner.Icon == Icons[i]) IconNumber = i;
        }
      
        // Lo que igual lo hacia aqui
        GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
       

        // Pues dejar de hacer asi porque lo que tambien hacia era el null sound.
        Iconner.Icon = null;

        // Enable components
       
        Boxer.enabled = true;
        Iconner.enabled = true;
        // This have the same outcome as DialogIcons did
        Iconner.Icon = Icons[Dialogs[CurrentDialog].Icon];

        // Make the first bounce
        ObjectsYs[2] = Time.time;
        ObjectsYs[3] = Time.time + BounceTime;
        FirstLine = string.Empty;
        SecondLine = string.Empty;
        ThirdLine = string.Empty;

        // Booleanos
        Skipped = false;
        StartedFirst = false;
        FirstLineComplete = false;
        StartedSecond = false;
        SecondLineComplete = false;
        StartedThird = false;
        ThirdLineComplete = false;
        NextDialog = false;
    } // OnEnable

    private void Update()
    {

        // This configure certain components of the GUI according to screen resolution
        const float ResX = 768; // smaller resolution value
        const float ResY = 1024; // bigger resolution value
        matrix1 = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,
        new Vector3((float)Screen.width / ResY, (float)Screen.height / ResX, 1f));
        ScrWid = Screen.width;
        ScreHei = Screen.height;

        // Letters and bounce checkings
        if (!Bounced)
        {
            //Make the bouncer work and end it
            if (Time.time <= ObjectsYs[3])
            {
                float BouncePerc = Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time);

                if (BouncePerc < (1f / 4))
                {
                    Iconner.IconPosY = Mathf.Lerp(ObjectsYs[5], ObjectsYs[0], BouncePerc * 4f);
                    Boxer.BoxPosY = Mathf.Lerp(ObjectsYs[6], ObjectsYs[1], BouncePerc * 4f);
                }
                else
                {
                    float BouncerPerc
                        = Mathf.InverseLerp(Mathf.Lerp(ObjectsYs[2], ObjectsYs[3], 1f / 4), ObjectsYs[3], Time.time);

                    BouncerPerc = BounceOffset * BounceCurve.Evaluate(BouncerPerc);

                    Iconner.IconPosY = ObjectsYs[0] + BouncerPerc;
                    Boxer.BoxPosY = ObjectsYs[1] + BouncerPerc;
                }
            }
            else
            {
                // This is for the shake affect when is done
                ObjectsYs[8] = Boxer.BoxPosY;
                ObjectsYs[10] = Iconner.IconPosY;

                Bounced = true;
            }
        } // First bounce+icons and box
        else if (Bounced && !StartDebounce)
        {
            // Checks if the shake will do its thing or not
            ShakerX = Trackingtong.CameraEvalX();
            ShakerY = Trackingtong.CameraEvalY();

            // Do it
            if (!NextDialog)
            {
                // Update info, check things that happen when starting a Line
                if (!StartedFirst)
                {
                    // Check the talk icon.
                    Iconner.Icon = Icons[Dialogs[CurrentDialog].Icon];

                    for (int i = 0; i < Icons.Count; i++)
                    {
                        if (Iconner.Icon == Icons[i]) IconNumber = i;
                    }

                    CheckTalkIconM(Dialogs[CurrentDialog]);
                    CheckPlayingSoundsM(SoundDetectTypes.AtStart);
                    CheckIfSpawnItemM(SoundDetectTypes.AtStart);
                    CheckExpressionIconsM(SoundDetectTypes.AtStart);
                    CheckBellaStateM(DialogBellaModes.AtStartAppear);
                }

                // Keep the player in its current State
                Explore_Movement MoveyPlayey
                    = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();

                if (MoveyPlayey.InteractState != Dialogs[CurrentDialog].InterState)
                {
                    MoveyPlayey.InteractState = Dialogs[CurrentDialog].InterState;
                }

                // Skip the dialog
                #region SKIPPING

                // Skip controller
                if (Input.GetButtonDown("joystick button 0") && !CantSkip)
                {
                    Skipped = true;
                    NextDialog = true;
                    FirstLineComplete = true;
                    FirstLine = Dialogs[CurrentDialog].Line1;
                    StartedFirst = true;
                    SecondLineComplete = true;
                    SecondLine = Dialogs[CurrentDialog].Line2;
                    StartedSecond = true;
                    ThirdLineComplete = true;
                    ThirdLine = Dialogs[CurrentDialog].Line3;
                    StartedThird = true;
                    StopAllCoroutines();

                    // Stuff Done
                    CheckPlayingSoundsM(SoundDetectTypes.AtEnd);
                    CheckIfSpawnItemM(SoundDetectTypes.AtEnd);
                    CheckExpressionIconsM(SoundDetectTypes.AtEnd);
                    CheckBellaStateM(DialogBellaModes.AtEndAppear);
                    CheckBellaStateM(DialogBellaModes.AtEndHide);

                    // For to implement the camera shake at the end of each dialog
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndMute, Dialogs[CurrentDialog].ThirdLineShake);
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndSounds, Dialogs[CurrentDialog].ThirdLineShake);
                } // End skipping controller

                // Return key
                if (Input.GetKeyDown(KeyCode.Return) && !CantSkip)
                {
                    Skipped = true;
                    NextDialog = true;
                    FirstLineComplete = true;
                    FirstLine = Dialogs[CurrentDialog].Line1;
                    StartedFirst = true;
                    SecondLineComplete = true;
                    SecondLine = Dialogs[CurrentDialog].Line2;
                    StartedSecond = true;
                    ThirdLineComplete = true;
                    ThirdLine = Dialogs[CurrentDialog].Line3;
                    StartedThird = true;
                    StopAllCoroutines();

                    // Stuff done
                    CheckPlayingSoundsM(SoundDetectTypes.AtEnd);
                    CheckIfSpawnItemM(SoundDetectTypes.AtEnd);
                    CheckExpressionIconsM(SoundDetectTypes.AtEnd);
                    CheckBellaStateM(DialogBellaModes.AtEndAppear);
                    CheckBellaStateM(DialogBellaModes.AtEndHide);

                    // For to implement the camera shake at the end of each dialog
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndMute, Dialogs[CurrentDialog].ThirdLineShake);
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndSounds, Dialogs[CurrentDialog].ThirdLineShake);

                } // End skipping return

                #endregion

                Name = Dialogs[CurrentDialog].Name;

                // Lettering functions checks if they had started
                #region Lettering Functions.

                // First Line
                if (!FirstLineComplete && !StartedFirst)
                {
                    CheckDialogShakerM(CameraLineShakeModes.AtLineStartMute, Dialogs[CurrentDialog].FirstLineShake);
                    CheckDialogShakerM(CameraLineShakeModes.AtLineStartSounds, Dialogs[CurrentDialog].FirstLineShake);
                    StartCoroutine(FirstLineTypping());
                } // First Line

                // Second Line
                if (FirstLineComplete && !StartedSecond)
                {
                    CheckDialogShakerM(CameraLineShakeModes.AtLineStartMute, Dialogs[CurrentDialog].SecondLineShake);
                    CheckDialogShakerM(CameraLineShakeModes.AtLineStartSounds, Dialogs[CurrentDialog].SecondLineShake);
                    StartCoroutine(SecondLineTypping());

                } // Second Line

                // Third line
                if (SecondLineComplete && !StartedThird)
                {
                    CheckDialogShakerM(CameraLineShakeModes.AtLineStartMute, Dialogs[CurrentDialog].ThirdLineShake);
                    CheckDialogShakerM(CameraLineShakeModes.AtLineStartSounds, Dialogs[CurrentDialog].ThirdLineShake);
                    StartCoroutine(ThirdLineTypping());
                } // Thirt line

                #endregion

            } // if (!NextDialog)

            // Does it when ready
            if (NextDialog)
            {
                // Restore the base icon of the speaker
                if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber])
                {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                }

                switch (ProgressType)
                {
                    case DialogProgressTypes.NormalPress:
                        NormalDialogProgresser();
                        break;
                    case DialogProgressTypes.AutoDialog:
                        AutoDialogProgresser();
                        break;
                }
            }

            // Make the shakers affect the elements positions

            MakeShakersM();
        } // End text and icons and etc.

        // Debounce direction
        else if (Bounced && StartDebounce)
        {
            if (!DeBounced)
            {
                if (Time.time <= ObjectsYs[3])
                {

                    float BouncePerc = Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time);

                    Iconner.IconPosY = Mathf.Lerp(ObjectsYs[0], ObjectsYs[5], BouncePerc * 4f);
                    Boxer.BoxPosY = Mathf.Lerp(ObjectsYs[1], ObjectsYs[6], BouncePerc * 4f);
                }
                else
                {
                    DeBounced = true;
                }
            }
            else
            {
                EndingM();
            } // END Deeboince

        } // End debounce
    } // Update

    public void AutoDialogProgresser()
    {
        Skipped = false;

        if (Time.time > AutoTimeHolder)
        {
            if (CurrentDialog < Dialogs.Count)
            {
                ShakerX = 0f;
                ShakerY = 0f;

                Skipped = false;
                CurrentDialog++;
                FirstLine = string.Empty;
                SecondLine = string.Empty;
                ThirdLine = string.Empty;
                StartedFirst = false;
                FirstLineComplete = false;
                StartedSecond = false;
                SecondLineComplete = false;
                StartedThird = false;
                ThirdLineComplete = false;
                NextDialog = false;

            }

            if (CurrentDialog == Dialogs.Count)
            {
                ShakerX = 0f;
                ShakerY = 0f;
                ObjectsYs[2] = Time.time;
                ObjectsYs[3] = ObjectsYs[2] + (BounceTime / 2);
                Trackingtong.DisableConvTalIcon();
                StartDebounce = true;
            }
        }
    }

    public void NormalDialogProgresser()
    {
        // Animate the next arrow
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

        // Für skippisch
        if ((Skipped && Input.GetButtonUp("joystick button 0")) || Input.GetKeyUp(KeyCode.Return))
        {
            Skipped = false;
        }


        bool PlaySound = false;

        // Take action when key is pressed
        if (Input.GetButtonDown("joystick button 0") || Input.GetKeyDown(KeyCode.Return))
        {
            if (CurrentDialog < Dialogs.Count && !Skipped)
            {
                ShakerX = 0f;
                ShakerY = 0f;

                Skipped = false;
                CurrentDialog++;
                FirstLine = string.Empty;
                SecondLine = string.Empty;
                ThirdLine = string.Empty;
                StartedFirst = false;
                FirstLineComplete = false;
                StartedSecond = false;
                SecondLineComplete = false;
                StartedThird = false;
                ThirdLineComplete = false;
                NextDialog = false;

                PlaySound = true;
            }
        }
        if (Input.GetButtonDown("joystick button 0") || Input.GetKeyDown(KeyCode.Return))
        {
            if (CurrentDialog == Dialogs.Count && !Skipped)
            {
                PlaySound = true;

                // Last input creates the bouncer
                ShakerX = 0f;
                ShakerY = 0f;
                ObjectsYs[2] = Time.time;
                ObjectsYs[3] = ObjectsYs[2] + (BounceTime / 2);
                Trackingtong.DisableConvTalIcon();
                StartDebounce = true;
            }
        }
        // Plays the respective sound for the lettering
        if (PlaySound)
        {
            if (StartDebounce)
            {
                Trackingtong.PlayOneShotOnSecondary(EndDialogsSound);
            }
            else
            {

                Trackingtong.PlayOneShotOnSecondary(NextDialogSound);
            }
        }
    }

    #region Checkings and functions for the dialog changes

    // This make the shakers work on the the icon and dialog.
    private void MakeShakersM()
    {
        if (ShakerX > 0f)
        {
            Boxer.BoxPosX = ObjectsYs[7] + (-ShakerX * ObjectsYs[11]);
            Boxer.BoxPosY = ObjectsYs[8] + (-ShakerY * ObjectsYs[11]);
            Iconner.IconPosX = ObjectsYs[9] + (-ShakerX * ObjectsYs[11]);
            Iconner.IconPosY = ObjectsYs[10] + (-ShakerY * ObjectsYs[11]);
        }
        else
        {
            Boxer.BoxPosX = ObjectsYs[7];
            Boxer.BoxPosY = ObjectsYs[8];
            Iconner.IconPosX = ObjectsYs[9];
            Iconner.IconPosY = ObjectsYs[10];
        }
    }

    // This checks the talk icon to see if the right object for the talk is assigned
    private void CheckTalkIconM(DialogBuilder ToCheck)
    {
        switch (ToCheck.TalkerForm)
        {
            case SpeakerObjtForms.NonPlayer:
                if (ToCheck.TalkerObjt == null)
                {
                    Trackingtong.DisableConvTalIcon();
                }
                else
                {
                    Trackingtong.MakeTalkIcon(ToCheck.TalkerObjt, ToCheck.IconOffset);
                }

                break;
            case SpeakerObjtForms.Player:
                Trackingtong.MakeTalkIcon(Trackingtong.PlayerFindingMethod3(), ToCheck.IconOffset);
                break;
        }
    } // CheckTalkIconM

    // This function is used to play sounds in the moment of the speaking
    private void CheckPlayingSoundsM(SoundDetectTypes ToDetect)
    {
        if (Dialogs[CurrentDialog].SoundsType == ToDetect && Dialogs[CurrentDialog].Sounds.Length > 0)
        {
            for (int Souner = 0; Souner < Dialogs[CurrentDialog].Sounds.Length; Souner++)
            {
                Trackingtong.PlayOneShotOnSecondary(Dialogs[CurrentDialog].Sounds[Souner]);
            }
        }
    } // CheckPlayingSoundsM

    // This functions spawns an object in the moment of the dialog that you want such as  a paper or an anarchist bomb
    private void CheckIfSpawnItemM(SoundDetectTypes ToDetect)
    {
        if (Dialogs[CurrentDialog].ItemThrowPoint == ToDetect && Dialogs[CurrentDialog].ToSpawnItem != null)
        {
            Trackingtong.SpawnThrowFab(Dialogs[CurrentDialog].ToSpawnItem);
        }
    } // CheckIfSpawnItemM

    public void PublicSpawnItemM(DialogBuilder FedDiag)
    {
        if (FedDiag.ToSpawnItem != null)
        {
            Trackingtong.SpawnThrowFab(FedDiag.ToSpawnItem);
        }
    } //PublicSpawnItemM

    // This functions makes exclamation marks and interrogation points appear on the recommended object on a specific point in the dialog
    private void CheckExpressionIconsM(SoundDetectTypes ToDetect)
    {
        if (Dialogs[CurrentDialog].ExpressionPoint == ToDetect && Dialogs[CurrentDialog].Expression != ExpressionIcons.None)
        {

            // Points to the object that is going to be assigned the mark
            GameObject Exprosser = this.gameObject;
            Vector3 OffSetter = Vector3.zero;

            if (Dialogs[CurrentDialog].ExpressionObjt == null)
            {
                Exprosser = Trackingtong.PlayerFindingMethod3();
            }
            else
            {
                Exprosser = Dialogs[CurrentDialog].ExpressionObjt;
            }

            // Checks if there is a special offset or not
            if (Dialogs[CurrentDialog].ExpressionOffset != Vector3.zero && Dialogs[CurrentDialog].ExpressionOffset != new Vector3(0f,0.5f,-1f))
            {
                OffSetter = Dialogs[CurrentDialog].ExpressionOffset;
            }
            else
            {

                switch (Dialogs[CurrentDialog].ExpressionPreOffset)
                {
                    case TalkIconOffsets.Small:
                        OffSetter = new Vector3(0f, 0.225f, -1f);
                        break;
                    case TalkIconOffsets.Medium:
                        OffSetter = new Vector3(0f, 0.300f, -1f);
                        break;
                    case TalkIconOffsets.Large:
                        OffSetter = new Vector3(0f, 0.4f, -1f);
                        break;
                }
            }

            switch (Dialogs[CurrentDialog].Expression)
            {
                case ExpressionIcons.Exclamation:
                    Trackingtong.MakeExclamation(Exprosser, OffSetter);
                    break;
                case ExpressionIcons.Interrogation:
                    Trackingtong.MakeInterrogation(Exprosser, OffSetter);
                    break;
            } // Switch
        }
    }

    // This function uses an Enum to make possible a lot of spawning forms for the Bella object. Past switch corrected to : Appear, Disappear, go out carrying stuff
    private void CheckBellaStateM(DialogBellaModes Tocheck)
    {
        if (Dialogs[CurrentDialog].BellaMode == Tocheck)
        {
            bool StorageStatutus = false;

            switch (Tocheck)
            {
                case DialogBellaModes.None:
                    break;
                case DialogBellaModes.AtStartAppear:
                    StorageStatutus = Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.activeInHierarchy;

                    Trackingtong.ActivateHandyM();
                    if (!StorageStatutus)
                    {
                        Trackingtong.KillHandyLife();
                    }

                    break;
                case DialogBellaModes.AtEndAppear:
                    StorageStatutus = Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.activeInHierarchy;

                    Trackingtong.ActivateHandyM();
                    if (!StorageStatutus)
                    {
                        Trackingtong.KillHandyLife();
                    }
                    break;
                case DialogBellaModes.AtEndHide:
                    Trackingtong.DeactivateHandyM();
                    break;
            }
        }
    }

    // This function makes the camera shake during the dialog
    private void CheckDialogShakerM(CameraLineShakeModes ToCheck, CameraLineShakeModes Comparer)
    {
        if (Comparer == ToCheck)
        {
            switch (ToCheck)
            {
                case CameraLineShakeModes.None:
                    break;
                case CameraLineShakeModes.AtLineStartMute:
                    Trackingtong.DialogShakeTheCam(false);
                    break;
                case CameraLineShakeModes.AtLineStartSounds:
                    Trackingtong.DialogShakeTheCam(true);
                    break;
                case CameraLineShakeModes.AtLineEndMute:
                    Trackingtong.DialogShakeTheCam(false);
                    break;
                case CameraLineShakeModes.AtLineEndSounds:
                    Trackingtong.DialogShakeTheCam(true);
                    break;
            }
        }
    }

    // Code executed after the dialog ends
    private void EndingM()
    {
        // Sounds, effects, and player return

        Iconner.enabled = false;
        Boxer.enabled = false;

        if (SpecialDiagEnd)
        {
            switch (SpecialEnd)
            {
                case SpecialEnds.None:
                    break;
                case SpecialEnds.Unchanged:
                    break;
            }
        } // SpecialendEenquerar
        else
        {
            if (CombatDialog)
            {
                GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Fighting;
            }
            else
            {
                GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
            }
        } // SpecialEndeenquerar

        // At the end of all destroy this script.
        enabled = false;
    }

    // This is a comparer that will change the values on the inspector to the ones that are based on the code, for example when the letteringtype changes the font size will be tests to see how the letters
    // look like in the resolutions, this changes the Y distance of the letters and probably the font size
    void MakeValueM(float CheckValue, float MakeValue)
    {
        if (CheckValue != MakeValue)
        {
            CheckValue = MakeValue;
        }
    } // MakeValue

    // This function makes an icon ""talk" while the dialog is going
    void IconsSwitchingM()
    {
        if (LettersIconCounter >= LetterPerIcon)
        {
            if (Icons.Count > IconNumber + 1)
            {
                if (GetComponent<DialogIconScript>().Icon == Icons[IconNumber])
                {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber + 1];
                }
                else if (GetComponent<DialogIconScript>().Icon == Icons[IconNumber + 1])
                {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                }
            }
            else if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber])
            {
                GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
            }
            

            LettersIconCounter = 0;
        }
        else
        {
            LettersIconCounter++;
        }
    }// IconsSwitching

    #endregion

    #region Checkings and functions for the lettering

    // First line triggers up
    private IEnumerator FirstLineTypping()
    {
        if (Dialogs[CurrentDialog].Line1 == string.Empty)
        {
            StartedFirst = true;
            FirstLineComplete = true;
            CheckDialogShakerM(CameraLineShakeModes.AtLineEndMute, Dialogs[CurrentDialog].FirstLineShake);
            CheckDialogShakerM(CameraLineShakeModes.AtLineEndSounds, Dialogs[CurrentDialog].FirstLineShake);
        }
        else
        {
            StartedFirst = true;
            foreach (char letter in Dialogs[CurrentDialog].Line1.ToCharArray())
            {
                FirstLine = FirstLine + letter;
                IconsSwitchingM();
                Letter = letter.ToString();
                LetterSoundSelect(Letter);
                yield return 0;

                if (Letter != " ")
                {
                    yield return new WaitForSeconds(LettersTime);
                }
                if (FirstLine.ToCharArray().Length == Dialogs[CurrentDialog].Line1.ToCharArray().Length)
                {
                    FirstLineComplete = true;
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndMute, Dialogs[CurrentDialog].FirstLineShake);
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndSounds, Dialogs[CurrentDialog].FirstLineShake);
                }
            } // Printes the letters
        }
    } // IEnumerator

    // Second line type up
    private IEnumerator SecondLineTypping()
    {
        if (Dialogs[CurrentDialog].Line2 == string.Empty)
        {
            StartedSecond = true;
            SecondLineComplete = true;
            CheckDialogShakerM(CameraLineShakeModes.AtLineEndMute, Dialogs[CurrentDialog].SecondLineShake);
            CheckDialogShakerM(CameraLineShakeModes.AtLineEndSounds, Dialogs[CurrentDialog].SecondLineShake);

        }
        else
        {
            StartedSecond = true;
            foreach (char letter in Dialogs[CurrentDialog].Line2.ToCharArray())
            {
                SecondLine = SecondLine + letter;
                IconsSwitchingM();
                Letter = letter.ToString();
                LetterSoundSelect(Letter);
                yield return 0;

                if (Letter != " ")
                {
                    yield return new WaitForSeconds(LettersTime);
                }
                if (SecondLine.ToCharArray().Length == Dialogs[CurrentDialog].Line2.ToCharArray().Length)
                {
                    SecondLineComplete = true;
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndMute, Dialogs[CurrentDialog].SecondLineShake);
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndSounds, Dialogs[CurrentDialog].SecondLineShake);
                }
            } // Printe the letters
        }
    } // IEnumerator

    // Third line types up
    private IEnumerator ThirdLineTypping()
    {
        if (Dialogs[CurrentDialog].Line3 == string.Empty)
        {

            StartedThird = true;
            AutoTimeHolder = Time.time + AutoTimeDiff;
            ThirdLineComplete = true;
            NextDialog = true;

            CheckPlayingSoundsM(SoundDetectTypes.AtEnd);
            CheckIfSpawnItemM(SoundDetectTypes.AtEnd);
            CheckExpressionIconsM(SoundDetectTypes.AtEnd);
            CheckBellaStateM(DialogBellaModes.AtEndAppear);
            CheckBellaStateM(DialogBellaModes.AtEndHide);
            CheckDialogShakerM(CameraLineShakeModes.AtLineEndMute, Dialogs[CurrentDialog].ThirdLineShake);
            CheckDialogShakerM(CameraLineShakeModes.AtLineEndSounds, Dialogs[CurrentDialog].ThirdLineShake);
        }
        else
        {
            StartedThird = true;
            foreach (char letter in Dialogs[CurrentDialog].Line3.ToCharArray())
            {
                ThirdLine = ThirdLine + letter;
                IconsSwitchingM();
                Letter = letter.ToString();
                LetterSoundSelect(Letter);
                yield return 0;

                if (Letter != " ")
                {
                    yield return new WaitForSeconds(LettersTime);
                }
                if (ThirdLine.ToCharArray().Length == Dialogs[CurrentDialog].Line3.ToCharArray().Length)
                {
                    AutoTimeHolder = Time.time + AutoTimeDiff;
                    ThirdLineComplete = true;
                    NextDialog = true;
                    CheckPlayingSoundsM(SoundDetectTypes.AtEnd);
                    CheckIfSpawnItemM(SoundDetectTypes.AtEnd);
                    CheckExpressionIconsM(SoundDetectTypes.AtEnd);
                    CheckBellaStateM(DialogBellaModes.AtEndAppear);
                    CheckBellaStateM(DialogBellaModes.AtEndHide);
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndMute, Dialogs[CurrentDialog].ThirdLineShake);
                    CheckDialogShakerM(CameraLineShakeModes.AtLineEndSounds, Dialogs[CurrentDialog].ThirdLineShake);
                }
            } // Printes the letters
        }
    } // IEnumerator

    #endregion

    private void OnGUI()
    {
        // Restablish the Gui.
        GUI.color = Color.white;
        GUI.depth = GuiDepth;
        GUI.matrix = matrix1;

        if (GUI.matrix != Matrix4x4.zero)
        {
            // Next Arrow
            if (NextDialog && ProgressType!= DialogProgressTypes.AutoDialog)
            {
                if (CurrentDialog >= Dialogs.Count - 1)
                {
                    GUI.DrawTexture(new Rect(ArrowPosX, ArrowPosY, ArrowSizeX, ArrowSizeY), NeoSquares[CurrNeo]);
                }
                else
                {
                    GUI.DrawTexture(new Rect(ArrowPosX, ArrowPosY, ArrowSizeX, ArrowSizeY), NeoArrows[CurrNeo]);
                }
            }

            // Text and icons placement
            if (Bounced && !StartDebounce)
            {
                switch (Dialogs[CurrentDialog].LetteringType)
                {
                    case LetteringTypes.Small:
                        GUI.Label(
                            new Rect(FirstLineX, FirstLineY, 0, 0),
                            LineMakerM(FirstLine, Dialogs[CurrentDialog].FirstLineColorChangers), LettersStyle);

                        GUI.Label(
                            new Rect(SecondLineX, SecondLineY, 0, 0),
                            LineMakerM(SecondLine, Dialogs[CurrentDialog].SecondLineColorChangers), LettersStyle);

                        GUI.Label(
                            new Rect(ThirdLineX, ThirdLineY, 0, 0),
                            LineMakerM(ThirdLine, Dialogs[CurrentDialog].ThirdLineColorChangers), LettersStyle);
                        break;
                    case LetteringTypes.Medium:
                        
                        _topMidLineY = Mathf.Lerp(FirstLineY, SecondLineY, 0.2f);
                        _bottomMidLineY = Mathf.Lerp(SecondLineY, ThirdLineY, 0.4f);

                        GUI.Label(
                            new Rect(FirstLineX, _topMidLineY, 0, 0),
                            LineMakerM(FirstLine, Dialogs[CurrentDialog].FirstLineColorChangers), MediumStyle);
                        GUI.Label(
                            new Rect(SecondLineX, _bottomMidLineY, 0, 0),
                            LineMakerM(SecondLine, Dialogs[CurrentDialog].SecondLineColorChangers), MediumStyle);
                        break;
                    case LetteringTypes.Large:
                        
                        _largeLineY = Mathf.Lerp(FirstLineY, ThirdLineY, 0.15f);

                        GUI.Label(
                            new Rect(FirstLineX, _largeLineY, 0, 0),
                            LineMakerM(FirstLine, Dialogs[CurrentDialog].FirstLineColorChangers), LargeStyle);
                        break;
                    case LetteringTypes.Mini:
                        GUI.Label(
                            new Rect(FirstLineX, FirstLineY, 0, 0),
                            LineMakerM(FirstLine, Dialogs[CurrentDialog].FirstLineColorChangers), MiniStyle);

                        GUI.Label(
                            new Rect(SecondLineX, SecondLineY, 0, 0),
                            LineMakerM(SecondLine, Dialogs[CurrentDialog].SecondLineColorChangers), MiniStyle);

                        GUI.Label(
                            new Rect(ThirdLineX, ThirdLineY, 0, 0),
                            LineMakerM(ThirdLine, Dialogs[CurrentDialog].ThirdLineColorChangers), MiniStyle);
                        break;
                    case LetteringTypes.Micro:
                        GUI.Label(
                            new Rect(FirstLineX, FirstLineY, 0, 0),
                            LineMakerM(FirstLine, Dialogs[CurrentDialog].FirstLineColorChangers), MicroStyle);

                        GUI.Label(
                            new Rect(SecondLineX, SecondLineY, 0, 0),
                            LineMakerM(SecondLine, Dialogs[CurrentDialog].SecondLineColorChangers), MicroStyle);

                        GUI.Label(
                            new Rect(ThirdLineX, ThirdLineY, 0, 0),
                            LineMakerM(ThirdLine, Dialogs[CurrentDialog].ThirdLineColorChangers), MicroStyle);
                        break;
                } // switch LetteringType

                if(!GetComponent<AutoDialogScript>())
                {
                    DialogCurveHolder BeyondTheAgeOfEmpires = GameObject.FindWithTag("Item Database").GetComponent<DialogCurveHolder>();

                    // Border
                    GUI.color = BeyondTheAgeOfEmpires.BorderColor;

                    GUI.Label(new Rect(NamePosX - NameBordersOffset, NamePosY, 0, 0), Name, NameStyle);
                    GUI.Label(new Rect(NamePosX + NameBordersOffset, NamePosY, 0, 0), Name, NameStyle);
                    GUI.Label(new Rect(NamePosX, NamePosY - NameBordersOffset, 0, 0), Name, NameStyle);
                    GUI.Label(new Rect(NamePosX, NamePosY + NameBordersOffset, 0, 0), Name, NameStyle);

                    GUI.color = BeyondTheAgeOfEmpires.InsideColor;

                    GUI.Label(new Rect(
                        NamePosX,
                        NamePosY,
                        0, 0), Name, NameStyle);
                }

            } // if (Bounced && !StartDebounce)
        }
    } // End GUI

    private void SpecialDrawingM(string Text, Rect StartPoint, List<DialogLineColorChangerBuilder> Changer)
    {
        float PositionDiff = 0f;
        for (int Lexter = 0; Lexter < Text.Length; Lexter++)
        {
            switch (Dialogs[CurrentDialog].LetteringType)
            {
                case LetteringTypes.Small:
                    GUI.Label(
                    new Rect(
                        StartPoint.x + PositionDiff,
                        StartPoint.y,
                        0, 0), (Text.Substring(Lexter, 1)), LettersStyle);
                    PositionDiff += SmallSpacing;
                    break;
                case LetteringTypes.Medium:
                    GUI.Label(
                    new Rect(
                        StartPoint.x + PositionDiff,
                        StartPoint.y,
                        0, 0), (Text.Substring(Lexter, 1)), MediumStyle);
                    PositionDiff += MediumSpacing;
                    break;
                case LetteringTypes.Large:
                    GUI.Label(
                    new Rect(
                        StartPoint.x + PositionDiff,
                        StartPoint.y,
                        0, 0), (Text.Substring(Lexter, 1)), LargeStyle);
                    PositionDiff += LargeSpacing;
                    break;
            }

        }
    }

    private string LineMakerM(string Line, List<DialogLineColorChangerBuilder> Changer)
    {
        string LineChecking = Line;
        if (Changer.Count > 0)
        {
            int CurrentLenght = LineChecking.Length;
            int StringAdder = 0;
            for (int Check = 0; Check < Changer.Count; Check++)
            {
                #region Switchers

                // This switch makes every change necessary even if its only once, only twice, or with all the changers possible, and over all of the line
                if (CurrentLenght > Changer[Check].StartChangeChar + StringAdder)
                {
                    if (CurrentLenght < Changer[Check].EndChangeChar + StringAdder)
                    {
                        // Bold
                        if (Changer[Check].Bold == true)
                        {
                            LineChecking = LineChecking.Insert(Changer[Check].StartChangeChar + StringAdder, "<b>");
                            StringAdder += 3;
                            CurrentLenght += 3;
                        }
                        // Italic
                        if (Changer[Check].Italic == true)
                        {
                            LineChecking = LineChecking.Insert(Changer[Check].StartChangeChar + StringAdder, "<i>");
                            StringAdder += 3;
                            CurrentLenght += 3;
                        }
                        // Size
                        if (Changer[Check].ReSize == true)
                        {
                            string Nelson = "<size=" + Changer[Check].Sizer.ToString() + ">";
                            LineChecking = LineChecking.Insert(Changer[Check].StartChangeChar + StringAdder, Nelson);
                            StringAdder += Nelson.Length;
                            CurrentLenght += Nelson.Length;
                        }
                        // Color
                        if (Changer[Check].ChangeColor != Color.black)
                        {
                            string NelsonTwo = "<color=" + ColorToHexM(Changer[Check].ChangeColor) + ">";
                            LineChecking = LineChecking.Insert(Changer[Check].StartChangeChar + StringAdder, NelsonTwo);
                            StringAdder += NelsonTwo.Length;
                            CurrentLenght += NelsonTwo.Length;

                            LineChecking = LineChecking.Insert(CurrentLenght - 1, "</color>");
                            StringAdder += 8;
                            CurrentLenght += 8;
                        }


                        // After Stuff;
                        // Size
                        if (Changer[Check].ReSize == true)
                        {
                            LineChecking = LineChecking.Insert(CurrentLenght - 1, "</size>");
                            StringAdder += 7;
                            CurrentLenght += 7;
                        }
                        // Italic
                        if (Changer[Check].Italic == true)
                        {
                            LineChecking = LineChecking.Insert(CurrentLenght - 1, "</i>");
                            StringAdder += 4;
                            CurrentLenght += 4;
                        }
                        // Bold
                        if (Changer[Check].Bold == true)
                        {
                            LineChecking = LineChecking.Insert(CurrentLenght, "</b>");
                            StringAdder += 4;
                            CurrentLenght += 4;
                        }


                    }
                    else
                    {
                        // Bold
                        if (Changer[Check].Bold == true)
                        {
                            LineChecking = LineChecking.Insert(Changer[Check].StartChangeChar + StringAdder, "<b>");
                            StringAdder += 3;
                            CurrentLenght += 3;
                        }
                        // Italic
                        if (Changer[Check].Italic == true)
                        {
                            LineChecking = LineChecking.Insert(Changer[Check].StartChangeChar + StringAdder, "<i>");
                            StringAdder += 3;
                            CurrentLenght += 3;
                        }
                        // Size
                        if (Changer[Check].ReSize == true)
                        {
                            string Nelson = "<size=" + Changer[Check].Sizer.ToString() + ">";
                            LineChecking = LineChecking.Insert(Changer[Check].StartChangeChar + StringAdder, Nelson);
                            StringAdder += Nelson.Length;
                            CurrentLenght += Nelson.Length;
                        }
                        // Color
                        if (Changer[Check].ChangeColor != Color.black)
                        {
                            string NelsonTwo = "<color=" + ColorToHexM(Changer[Check].ChangeColor) + ">";
                            LineChecking = LineChecking.Insert(Changer[Check].StartChangeChar + StringAdder, NelsonTwo);
                            StringAdder += NelsonTwo.Length;
                            CurrentLenght += NelsonTwo.Length;

                            LineChecking = LineChecking.Insert(Changer[Check].EndChangeChar + StringAdder - 1, "</color>");
                            StringAdder += 8;
                            CurrentLenght += 8;
                        }


                        // After Stuff;
                        // Size
                        if (Changer[Check].ReSize == true)
                        {
                            LineChecking = LineChecking.Insert(Changer[Check].EndChangeChar + StringAdder - 1, "</size>");
                            StringAdder += 7;
                            CurrentLenght += 7;
                        }
                        // Italic
                        if (Changer[Check].Italic == true)
                        {
                            LineChecking = LineChecking.Insert(Changer[Check].EndChangeChar + StringAdder - 1, "</i>");
                            StringAdder += 4;
                            CurrentLenght += 4;
                        }
                        // Bold
                        if (Changer[Check].Bold == true)
                        {
                            LineChecking = LineChecking.Insert(Changer[Check].EndChangeChar + StringAdder, "</b>");
                            StringAdder += 4;
                            CurrentLenght += 4;
                        }
                    } // if (CurrentLenght < Changer[Check].EndChangeChar + StringAdder) Else
                }// Toppest if

                #endregion
            }
        }

        return LineChecking;
    } //LineMaker

    private string ColorToHexM(Color ToConvert)
    {
        return string.Format("#{0:X2}{1:X2}{2:X2}", ByterM(ToConvert.r), ByterM(ToConvert.g), ByterM(ToConvert.b));
    } //ColorToHex

    private byte ByterM(float f)
    {
        f = Mathf.Clamp01(f);
        return (byte)(f * 255);
    } //Byter

    // A function to select the approppiate sound for the current letter at the current time
    private void LetterSoundSelect(string EnteredLetter)
    {
        for (int HoldingTheWrongSoundButMakingTheCorrectOne = 0; HoldingTheWrongSoundButMakingTheCorrectOne < LetterSounds.Count; HoldingTheWrongSoundButMakingTheCorrectOne++)
        {
            if (EnteredLetter == LetterSounds[HoldingTheWrongSoundButMakingTheCorrectOne].Letter
                && LetterSounds[HoldingTheWrongSoundButMakingTheCorrectOne].Sound != null)
            {
                Trackingtong.PlayOneShotOnSecondary(LetterSounds[HoldingTheWrongSoundButMakingTheCorrectOne].Sound);
                break;
            }
        }
    } // LetterSoundSelect

    private void InputChangerM()
    {
        Explore_Movement IsTheNightYet = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
        DialogStringsVariantsScr OurInflictor = GameObject.FindWithTag("Item Database").GetComponent<DialogStringsVariantsScr>();

        // Do it instead of each lines
        for (int i = 0; i < Dialogs.Count; i++)
        {
            LineCheckerM(ref Dialogs[i].Line1, OurInflictor, IsTheNightYet);
            LineCheckerM(ref Dialogs[i].Line2, OurInflictor, IsTheNightYet);
            LineCheckerM(ref Dialogs[i].Line3, OurInflictor, IsTheNightYet);
        }
    }

    private void LineCheckerM(ref string Liner, DialogStringsVariantsScr Vars, Explore_Movement Exper)
    {
        string TheInflictor = Liner;

        if (Liner.Contains("$$"))
        {
            // Cath the position of "$$" and cuts the following 8 positions of the string as the occurrence
            int OccurrencePosition = Liner.IndexOf("$$");
            string Occurrence = Liner.Substring(OccurrencePosition + 2, 8);
            int FoundIndex = 0;
            for (int Checker = 0; Checker < Vars.Posibilities.Count; Checker++)
            {
                if (Occurrence == Vars.Posibilities[Checker].Occurrence)
                {
                    FoundIndex = Checker;
                    break;
                }
            }

            // Passes the correct switch value to the liner
            switch (Exper.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    TheInflictor = Liner.Replace("$$" + Occurrence, Vars.Posibilities[FoundIndex].KeyboardSwitch);
                    break;
                case Explore_Movement.InputType.PcController:
                    TheInflictor = Liner.Replace("$$" + Occurrence, Vars.Posibilities[FoundIndex].ControllerSwitch);
                    break;
            }

            // Returns the liner with its correct value
            Liner = TheInflictor;
        }
    }

    private void YoChangerM()
    {
        for(int IAmSoFunny = 0; IAmSoFunny < Dialogs.Count; IAmSoFunny++)
        {
            string LetMe = Dialogs[IAmSoFunny].Name;
            if (LetMe == "Yo" || LetMe == "YO" || LetMe == "yo")
            {

                LetMe = PlayerName;
                Dialogs[IAmSoFunny].Name = LetMe;

            }
            InLineNameChangerM(ref Dialogs[IAmSoFunny].Line1);
            InLineNameChangerM(ref Dialogs[IAmSoFunny].Line2);
            InLineNameChangerM(ref Dialogs[IAmSoFunny].Line3);
        }
    }

    private void InLineNameChangerM( ref string Linert)
    {
        if(Linert.Contains("nombrejugador"))
        {
            Linert = Linert.Replace("nombrejugador", PlayerName);
        }
    }

}
