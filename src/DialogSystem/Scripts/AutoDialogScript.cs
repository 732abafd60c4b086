/*
 * Shows a timed dialog that plays without player input. For the Normal type, the box slides in
 * from above or below the screen along a bounce curve. It then types each dialog's three lines
 * letter by letter, with per-letter sounds and a two-frame talking icon. Finally it slides back
 * off screen and disables itself along with its DialogIconScript and DialogBoxScript. OnEnable
 * resets all flags and picks a random resting spot and off-screen start. Update then runs three
 * phases keyed by Bounced and StartDebounce: slide in, typing, slide out. Typing is chained
 * through flags: the first line's coroutine finishing lets Update start the second, and so on. The
 * third line starts WaitToNext, whose NextDialog flag makes Update either advance CurrentDialog or
 * begin the exit. OnGUI draws in a 1024x768 design space, scaled by the matrix Update builds, and
 * pushes the icon and box positions to their components each GUI event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 168
#pragma warning disable 219
public class AutoDialogScript : MonoBehaviour
{
    /// <summary>
    /// Copied into GUI.depth at the start of every OnGUI call.
    /// </summary>
    public int GuiDepth;
    /// <summary>
    /// Only Normal moves the box in Update. The Queen branches leave BaseRect.y untouched.
    /// </summary>
    public enum DialogsTypes
    {
        Normal,
        Queen
    }
    private int ScrWid;
    private int ScreHei;
    Matrix4x4 matrix1;
    public float DialogWaitTime;
    public float OffScreenOffset;
    public float MinBaseOffsetX;
    public float MaxBaseOffsetX;
    public float MinBaseOffsetY;
    public float MaxBaseOffsetY;
    /// <summary>
    /// TargetX/TargetY are the random resting position chosen in OnEnable. OffTarget is the
    /// off-screen Y the box slides from and back to.
    /// </summary>
    float TargetX;
    float TargetY;
    float OffTarget;
    /// <summary>
    /// Anchor for every drawn element. Each label, icon and box position is BaseRect plus the
    /// matching Offsets entry.
    /// </summary>
    public Rect BaseRect;
    public Texture2D DialogBox;
    public float LettersTime;
    public GUIStyle LettersStyle;
    public GUIStyle NameStyle;
    /// <summary>
    /// Index into Icons of the current base icon frame. While typing, the icon alternates between
    /// this index and the next one.
    /// </summary>
    public int IconNumber;
    /// <summary>
    /// Letters between icon swaps. The counter is compared with &gt;=, so 0 swaps on every letter
    /// and 1 on every second letter.
    /// </summary>
    public int LetterPerIcon;
    int LettersIconCounter;
    int DialogsNumber;
    /// <summary>
    /// Offsets entries 0-2 place the three text lines, 3 the name, 4 the icon and 5 the box. Entry
    /// 6's OffsetY is the bounce amplitude, so at least seven entries are needed.
    /// </summary>
    public List<GuiXYoffsets> Offsets = new List<GuiXYoffsets>();
    public List<Texture2D> Icons = new List<Texture2D>();
    /// <summary>
    /// Each entry supplies Line1-Line3, a Name, and an Icon index into Icons.
    /// </summary>
    public List<DialogBuilder> Dialogs = new List<DialogBuilder>();
    public List<AbcSoundArray> LetterSounds = new List<AbcSoundArray>();
    public int CurrentDialog;
    public string Name;
    string FirstLine;
    string SecondLine;
    string ThirdLine;
    bool Skipped;
    /// <summary>
    /// Each Started flag stops Update from starting the same line's coroutine again on later
    /// frames. Each Complete flag lets the next line start. NextDialog is raised only by
    /// WaitToNext.
    /// </summary>
    bool StartedFirst;
    bool FirstLineComplete;
    bool StartedSecond;
    bool SecondLineComplete;
    bool StartedThird;
    bool ThirdLineComplete;
    bool NextDialog;

    Explore_Movement.Player_States State;
    string Letter;

    public DialogIconScript Iconner;
    public DialogBoxScript Boxer;
    public AnimationCurve BounceCurve;
    /// <summary>
    /// Slots 0 and 1 hold the icon and box Y read in Awake. Slots 2 and 3 hold the start and end
    /// time of the slide currently running.
    /// </summary>
    public float[] ObjectsYs;
    
    public float BounceTime;
    
    
    /// <summary>
    /// Bounced turns true when the slide-in ends. StartDebounce turns true when the exit slide
    /// begins. DeBounced turns true when the exit slide ends, after which the next Update calls
    /// EndingM.
    /// </summary>
    public bool Bounced;
    public bool StartDebounce;
    public bool DeBounced;

    public DialogsTypes TypeOfDialog;

    /// <summary>
    /// Letter sounds and a bounce curve are copied from DialogScript on the same object. The curve
    /// is then replaced by the one on the DialogCurveHolder found on the object tagged "Item
    /// Database".
    /// </summary>
    private void Awake()
    {
        LetterSounds = GetComponent<DialogScript>().LetterSounds;
        BounceCurve=GetComponent<DialogScript>().BounceCurve;
        // A stored value of 1 selects the faster pace: 0.04 s per letter and an icon swap every
        // second letter. Any other value, including an unset key, gives 0.06 s and a swap on every
        // letter.
        int SpeedPrefs = PlayerPrefs.GetInt("DialogsLetterSpeed");
        if (SpeedPrefs == 1)
        {
            LettersTime = .04f;
            LetterPerIcon = 1;
        }
        else
        {
            LettersTime = .06f;
            LetterPerIcon = 0;
        }
        // Icons is rebuilt with 110 entries, where index i is loaded from "Character Icons/Icon
        // i". A texture not found leaves a null at that index.
        Icons.Clear();
        for (int i = 0; i < 110; i++)
        {
            Icons.Add(Resources.Load<Texture2D>("Character Icons/" + "Icon " + i.ToString()));
        }

        DialogCurveHolder Holder= GameObject.FindGameObjectWithTag("Item Database").GetComponent<DialogCurveHolder>();
        BounceCurve = Holder.BounceCurve;
        BounceTime = Holder.BounceTime;
        // ObjectsYs is created only here, and only when both the icon and box components are
        // present on this object.
        if ((GetComponent<DialogIconScript>()) && (GetComponent<DialogBoxScript>()))
        {
            Iconner = GetComponent<DialogIconScript>();
            Boxer = GetComponent<DialogBoxScript>();
            TestUpM();
            ObjectsYs = new float[5];
            ObjectsYs[0] = Iconner.IconPosY;
            ObjectsYs[1] = Boxer.BoxPosY;
        }
    }

    void TestUpM()
    {
        switch (TypeOfDialog)
        {
            case (DialogsTypes.Normal):
                break;
            case(DialogsTypes.Queen):
                break;
        }
    }

    /// <summary>
    /// Every enable restarts from dialog 0 with fresh flags, a new random position and a new
    /// off-screen start.
    /// </summary>
    void OnEnable()
    {
        CurrentDialog = 0;
        Bounced = false;
        StartDebounce = false;
        DeBounced = false;
        LettersIconCounter = 0;
        DialogsNumber = Dialogs.Count;
        TargetX = Random.Range(MinBaseOffsetX, MaxBaseOffsetX);
        TargetY = Random.Range(MinBaseOffsetY, MaxBaseOffsetY);
        BaseRect.x = TargetX;
        // Random.Range with ints returns 0-99. Values up to 50 (51 of 100) start above the top
        // edge, since GUI Y grows downward. The rest start below the bottom edge.
        int UpDown = Random.Range(0, 100);
        if (UpDown <= 50)
        {
            OffTarget = -OffScreenOffset;
        }
        else
        {
            OffTarget = Screen.height + OffScreenOffset;
        }
        BaseRect.y = OffTarget;
        Rect Line1Rect = new Rect(BaseRect.x + Offsets[0].OffsetX, BaseRect.y + Offsets[0].OffsetY, 0, 0);
        Rect Line2Rect = new Rect(BaseRect.x + Offsets[1].OffsetX, BaseRect.y + Offsets[1].OffsetY, 0, 0);
        Rect Line3Rect = new Rect(BaseRect.x + Offsets[2].OffsetX, BaseRect.y + Offsets[2].OffsetY, 0, 0);
        Rect NameRect = new Rect(BaseRect.x + Offsets[3].OffsetX, BaseRect.y + Offsets[3].OffsetY, 0, 0);
        Rect IconRect = new Rect(BaseRect.x + Offsets[4].OffsetX, BaseRect.y + Offsets[4].OffsetY, 0 + Iconner.IconSizeX, 0 + Iconner.IconSizeY);
        Rect BoxRect = new Rect(BaseRect.x + Offsets[5].OffsetX, BaseRect.y + Offsets[5].OffsetY, 0 + Iconner.IconSizeX, 0 + Iconner.IconSizeY);
        // The labels are drawn here only when a GUI event is current. Otherwise only the icon and
        // box positions are set.
        if (Event.current != null)
        {
            GUI.Label(Line1Rect, FirstLine, LettersStyle);
            GUI.Label(Line2Rect, SecondLine, LettersStyle);
            GUI.Label(Line3Rect, ThirdLine, LettersStyle);
            GUI.Label(NameRect, Name, NameStyle);
        }
        Iconner.IconPosX = IconRect.x;
        Iconner.IconPosY = IconRect.y;
        Boxer.BoxPosX = BoxRect.x;
        Boxer.BoxPosY = BoxRect.y;
        // Finds the index of the icon already on Iconner. If none matches, IconNumber keeps its
        // earlier value.
        for (int i = 0; i < Icons.Count; i++)
        {
            if (Iconner.Icon == Icons[i])
            {
                IconNumber = i;
            }
        }
        GetComponent<DialogIconScript>().Icon = Icons[IconNumber];


        Iconner.Icon = null;
        GetComponent<DialogBoxScript>().enabled = true;
        GetComponent<DialogIconScript>().enabled = true;
        // The first dialog's own icon then replaces whatever was found above.
        Iconner.Icon = Icons[Dialogs[CurrentDialog].Icon];
        // The slide-in runs from now for BounceTime seconds.
        ObjectsYs[2] = Time.time;
        ObjectsYs[3] = Time.time + BounceTime;
        FirstLine = string.Empty;
        SecondLine = string.Empty;
        ThirdLine = string.Empty;
        Skipped = false;
        StartedFirst = false;
        FirstLineComplete = false;
        StartedSecond = false;
        SecondLineComplete = false;
        StartedThird = false;
        ThirdLineComplete = false;
        NextDialog = false;
    }
    void Update()
    {
        float FixedHe = 768f;
        float FixedWi = 1024f;
        // Scales the 1024x768 design space to the real screen. For example, 1920x1080 gives x
        // 1.875 and y 1.40625.
        matrix1 = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / FixedWi, Screen.height / FixedHe, 1));
        ScrWid = Screen.width; ScreHei = Screen.height;

        if (!Bounced)
        {
            // Slide-in: t = InverseLerp(start, end, now) runs 0 to 1, and Y lerps from OffTarget
            // toward TargetY plus the curve-weighted bounce. Example: OffTarget -200, TargetY 300,
            // amplitude 50, t 0.5 with curve 1 gives Lerp(-200, 350, 0.5) = 75. After the end
            // time, Y snaps to TargetY.
            if (Time.time <= ObjectsYs[3])
            {
                switch (TypeOfDialog)
                {
                    case (DialogsTypes.Normal):
                        BaseRect.y = Mathf.Lerp(OffTarget, TargetY + (Offsets[6].OffsetY*BounceCurve.Evaluate(Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time))), Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time));
                        break;
                    case (DialogsTypes.Queen):
                        break;
                }
            }
            else
            {
                switch (TypeOfDialog)
                {
                    case (DialogsTypes.Normal):
                        BaseRect.y = TargetY;
                        break;
                    case (DialogsTypes.Queen):
                        break;
                }
                Bounced = true;
            }
        }
        else if (Bounced && !StartDebounce)
        {
            if (!NextDialog)
            {
                if (!StartedFirst)
                {
                    // Until the first line starts, the icon and IconNumber are refreshed from the
                    // current dialog every frame.
                    if (CurrentDialog < Dialogs.Count)
                    {
                        Iconner.Icon = Icons[Dialogs[CurrentDialog].Icon];
                        for (int j = 0; j < Icons.Count; j++)
                        {
                            if (Iconner.Icon == Icons[j])
                            {
                                IconNumber = j;
                            }
                        }
                    }
                }
                Name = Dialogs[CurrentDialog].Name;
                if (!FirstLineComplete)
                {
                    if (!StartedFirst)
                    {
                        StartCoroutine(FirstLineTypping());
                    }
                }
                // Each later line starts only after the previous line's coroutine has marked it
                // complete.
                if (FirstLineComplete && !StartedSecond)
                {
                    StartCoroutine(SecondLineTypping());
                }
                if (SecondLineComplete && !StartedThird)
                {
                    StartCoroutine(ThirdLineTypping());
                }
            }
            // The base icon frame is restored first. On the last dialog the exit slide starts and
            // lasts BounceTime/2. Otherwise CurrentDialog advances and all line state resets, so
            // the next frame starts the new first line.
            if (NextDialog)
            {
                if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber])
                {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                }
                if (CurrentDialog == Dialogs.Count - 1)
                {
                    ObjectsYs[2] = Time.time;
                    ObjectsYs[3] = ObjectsYs[2] + (BounceTime/2);
                    StartDebounce = true;
                }
                else
                {
                    if (CurrentDialog < Dialogs.Count)
                    {
                        Skipped = false;
                        CurrentDialog += 1;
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

                }
            }
        }
        else if (Bounced && StartDebounce)
        {
            if (!DeBounced)
            {
                if (Time.time <= ObjectsYs[3])
                {
                    // Exit slide: lerps from TargetY toward OffTarget, adding the same
                    // curve-weighted bounce, over the shorter window set in the NextDialog branch.
                    BaseRect.y = Mathf.Lerp(TargetY, OffTarget + (Offsets[6].OffsetY*BounceCurve.Evaluate(Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time))), Mathf.InverseLerp(ObjectsYs[2], ObjectsYs[3], Time.time));
                }
                else
                {
                    DeBounced = true;
                }
            }
            else
            {
                EndingM();
            }
        }
    }

    /// <summary>
    /// Turns off the icon, the box and this script. Enabling this script again runs OnEnable and
    /// replays from dialog 0.
    /// </summary>
    void EndingM()
    {
        GetComponent<DialogIconScript>().enabled = false;
        GetComponent<DialogBoxScript>().enabled = false;
        this.enabled = false;
    }

    private void MakeValueM(float CheckValue, float MakeValue)
    {
        if (CheckValue != MakeValue)
        {
            CheckValue = MakeValue;
        }
    }
    /// <summary>
    /// Called once per typed letter. When the counter reaches LetterPerIcon, the icon toggles
    /// between Icons[IconNumber] and Icons[IconNumber+1]. If IconNumber is the last index, the icon
    /// is forced to the base frame instead. An icon matching neither frame is left as is.
    /// </summary>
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
            else
            {
                if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber])
                {
                    GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                }
            }
            LettersIconCounter = 0;
        }
        else
        {
            LettersIconCounter+= 1;
        }

    }

    /// <summary>
    /// An empty line is marked started and complete at once. Otherwise each character is appended,
    /// the icon may swap, and a sound plays. The line counts as complete when the typed length
    /// equals the source length, which is checked after the delay, so the next line starts one
    /// LettersTime after the last letter.
    /// </summary>
    IEnumerator FirstLineTypping()
    {
        if (Dialogs[CurrentDialog].Line1 == string.Empty)
        {
            StartedFirst = true;
            FirstLineComplete = true;
        }
        else
        {
            StartedFirst = true;
            char[] LetTop1 = Dialogs[CurrentDialog].Line1.ToCharArray();
            foreach (char letter in LetTop1)
            {
                FirstLine = FirstLine + letter;
                IconsSwitchingM();
                Letter = letter.ToString();
                if (GetComponent<AudioSource>() != null)
                {
                    LetterSoundSelect(Letter);
                    // With an AudioSource present, one extra frame passes before the letter delay.
                    yield return 0;
                }
                yield return new WaitForSeconds(LettersTime);
                if (FirstLine.ToCharArray().Length == LetTop1.Length)
                {
                    FirstLineComplete = true;
                }
            }
        }
    }
    /// <summary>
    /// Same typing pattern as the first line, applied to Line2 and SecondLine.
    /// </summary>
    IEnumerator SecondLineTypping()
    {
        if (Dialogs[CurrentDialog].Line2 == string.Empty)
        {
            StartedSecond = true;
            SecondLineComplete = true;
        }
        else
        {
            StartedSecond = true;
            char[] LetTop2 = Dialogs[CurrentDialog].Line2.ToCharArray();
            foreach (char letter in LetTop2)
            {
                SecondLine = SecondLine + letter;
                IconsSwitchingM();
                Letter = letter.ToString();
                if (GetComponent<AudioSource>() != null)
                {
                    LetterSoundSelect(Letter);
                    yield return 0;
                }
                yield return new WaitForSeconds(LettersTime);
                if (SecondLine.ToCharArray().Length == LetTop2.Length)
                {
                    SecondLineComplete = true;
                }
            }
        }
    }
    /// <summary>
    /// Same typing pattern for Line3. Whether the line is empty or fully typed, WaitToNext is
    /// started only once, guarded by ThirdLineComplete. The icon is then reset to its base frame.
    /// </summary>
    IEnumerator ThirdLineTypping()
    {
        if (Dialogs[CurrentDialog].Line3 == string.Empty)
        {
            StartedThird = true;
            if (!ThirdLineComplete)
            {
                StartCoroutine(WaitToNext());
            }
            ThirdLineComplete = true;
            if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber])
            {
                GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
            }
        }
        else
        {
            StartedThird = true;
            char[] LetTop3 = Dialogs[CurrentDialog].Line3.ToCharArray();
            foreach (char letter in LetTop3)
            {
                ThirdLine = ThirdLine + letter;
                IconsSwitchingM();
                Letter = letter.ToString();
                if (GetComponent<AudioSource>() != null)
                {
                    LetterSoundSelect(Letter);
                    yield return 0;
                }
                yield return new WaitForSeconds(LettersTime);
                if (ThirdLine.ToCharArray().Length == LetTop3.Length)
                {
                    if (!ThirdLineComplete)
                    {
                        StartCoroutine(WaitToNext());
                    }
                    ThirdLineComplete = true;
                    if (GetComponent<DialogIconScript>().Icon != Icons[IconNumber])
                    {
                        GetComponent<DialogIconScript>().Icon = Icons[IconNumber];
                    }
                }
            }
        }
    }
    /// <summary>
    /// After DialogWaitTime seconds, raises NextDialog so Update advances to the next dialog or
    /// begins the exit.
    /// </summary>
    IEnumerator WaitToNext()
    {
        int MakeCheckerNotFrown = CurrentDialog;
        yield return new WaitForSeconds(DialogWaitTime);
        NextDialog = true;
    }
    void OnGUI()
    {
        GUI.depth = GuiDepth;
        // matrix1 is the all-zero default until the first Update, so nothing is drawn before then.
        if (matrix1 != Matrix4x4.zero)
        {
            GUI.matrix = matrix1;

            Rect Line1Rect = new Rect(BaseRect.x + Offsets[0].OffsetX, BaseRect.y + Offsets[0].OffsetY, 0, 0);
            Rect Line2Rect = new Rect(BaseRect.x + Offsets[1].OffsetX, BaseRect.y + Offsets[1].OffsetY, 0, 0);
            Rect Line3Rect = new Rect(BaseRect.x + Offsets[2].OffsetX, BaseRect.y + Offsets[2].OffsetY, 0, 0);
            Rect NameRect = new Rect(BaseRect.x + Offsets[3].OffsetX, BaseRect.y + Offsets[3].OffsetY, 0, 0);
            Rect IconRect = new Rect(BaseRect.x + Offsets[4].OffsetX, BaseRect.y + Offsets[4].OffsetY, 0 + Iconner.IconSizeX, 0 + Iconner.IconSizeY);
            Rect BoxRect = new Rect(BaseRect.x + Offsets[5].OffsetX, BaseRect.y + Offsets[5].OffsetY, 0 + Boxer.BoxSizeX, 0 + Boxer.BoxSizeY);
            Iconner.IconPosX = IconRect.x;
            Iconner.IconPosY = IconRect.y;
            Boxer.BoxPosX = BoxRect.x;
            Boxer.BoxPosY = BoxRect.y;
            // Text and name are drawn only in the typing phase, not during either slide.
            if (Bounced && !StartDebounce)
            {
                GUI.Label(Line1Rect, FirstLine, LettersStyle);
                GUI.Label(Line2Rect, SecondLine, LettersStyle);
                GUI.Label(Line3Rect, ThirdLine, LettersStyle);
                GUI.Label(NameRect, Name, NameStyle);
            }
        }
    }
    /// <summary>
    /// Plays every LetterSounds entry whose Letter string equals the typed character exactly and
    /// has a sound. Duplicate entries all play, and no match plays nothing.
    /// </summary>
    void LetterSoundSelect(string EnteredLetter)
    {
        for (int i = 0; i < LetterSounds.Count; i++)
        {
            if (EnteredLetter == LetterSounds[i].Letter && LetterSounds[i].Sound != null)
            {
                GetComponent<AudioSource>().PlayOneShot(LetterSounds[i].Sound);
            }
        }
    }
}
