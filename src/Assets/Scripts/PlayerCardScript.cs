/*
 * Draws a full-screen player info card through OnGUI while CanDrawCard is set. It dims the screen
 * with Filter, then draws the card background, the save file name, level, power, experience still
 * needed and a save location label. Update refreshes the cached numbers from Explore_Movement and
 * PlayerExperienceTracker, and watches for the close keys or buttons. Closing returns the player
 * to Exploring, clears CanDrawCard and disables MenuBlackScreenScript. While LimitesButt is set,
 * closing is held off until those inputs are released once.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerCardScript : MonoBehaviour {
    public string TestString;
    public bool CanDrawCard, LimitesButt;
    public float NameLettersOffset;
    public int GuiDepther;
    public Texture2D Filter;
    private Explore_Movement Explorer;
    private int PowarEeeeh;
    private PlayerExperienceTracker Exper;
    private int ExperEeeeh, LevelEeeeh;
    private PlayerPurseScript ManPurse;
    private int MoneyEeeeh;
    private PlayerInventory Inventorier;
    private MenuBlackScreenScript Screener;
    public GUIStyle Style1, Style2;
    public List<IconAndRectBuild> Texters =
        new List<IconAndRectBuild>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private Matrix4x4 Matrixt; // SCREEN MATRIX
    private string SaveLocation;

    void Start() {
        Explorer = GetComponent<Explore_Movement>();
        Exper = GetComponent<PlayerExperienceTracker>();
        ManPurse = GetComponent<PlayerPurseScript>();
        Screener = GetComponent<MenuBlackScreenScript>();
        Inventorier = GetComponent<PlayerInventory>();
    }

    void Update() {
        if (CanDrawCard) {
            QuitterM();
            UpdateValsM();
        }
    }
    void OnGUI() {
        GUI.depth = GuiDepther;
        // Recomputed every GUI pass. CardDrawingM uses the identity matrix for the full-screen
        // filter and this matrix for the scaled card layout.
        Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
        if (CanDrawCard) {
            CardDrawingM();
        }
    }
    private void UpdateValsM() {
        PowarEeeeh = Explorer.PlayerPower;
        // Shows the experience still needed: RequiredEXP 120 with LevelEXP 45 displays 75.
        ExperEeeeh = Exper.RequiredEXP - Exper.LevelEXP;
        LevelEeeeh = Exper.PlayerLevel;
    }
    private void CardDrawingM() {
        GUI.matrix = Matrix4x4.identity;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
        GUI.matrix = Matrixt;
        GUI.DrawTexture(Texters[0].Recter, Texters[0].Texturer);
        // The slot index from CurrentFilePref builds the key, so slot 2 reads "FileName2".
        TestString = PlayerPrefs.GetString("FileName" + PlayerPrefs.GetInt("CurrentFilePref"));
        // Shifts the name left by NameLettersOffset per extra character: an offset of 4 with a
        // 6-letter name moves it 20 units. An empty name shifts it right by one offset.
        GUI.Label(new Rect(Texters[1].Recter.x - (NameLettersOffset * (TestString.Length - 1)),
            Texters[1].Recter.y, Texters[1].Recter.width,
            Texters[1].Recter.height), TestString, Style1);
        GUI.Label(Texters[2].Recter, LevelEeeeh.ToString(), Style1);
        GUI.Label(Texters[3].Recter, PowarEeeeh.ToString(), Style1);
        GUI.Label(Texters[4].Recter, ExperEeeeh.ToString(), Style1);
        SaveLocaterM();
        GUI.Label(Texters[5].Recter, SaveLocation, Style2);
    }
    private void SaveLocaterM() {
        // The key is "File", then the slot, then "SaveScene". A scene name with no branch below,
        // including a missing key, shows "Haven't Saved".
        string LittleStupidText = PlayerPrefs.GetString("File" + PlayerPrefs.GetInt("CurrentFilePref") + "SaveScene");
        if (LittleStupidText == "Downstairs Save Scene") {
            SaveLocation = "Castle (Home)";
        }
        else if (LittleStupidText == "Forest Save Point 1") {
            SaveLocation = "Inside the Tree";
        }
        else if (LittleStupidText == "Forest Save Point 2") {
            SaveLocation = "Moths Ascend";
        }
        else {
            SaveLocation = "Haven't Saved";
        }
    }
    private void CheckMenuBoxM() {
        bool MenuBox = true;
        bool PlayerCard = CanDrawCard;
        // Card shown enables the black screen. Card hidden disables it only when the inventory is
        // not drawing.
        if (PlayerCard == MenuBox) {
            if(!Screener.enabled)
                Screener.enabled = true;
        }
        else if (PlayerCard != MenuBox) {
            if (Inventorier.CanDrawInv) {
            }
            else {
                if(Screener.enabled)
                    Screener.enabled = false;
            }
        }
    }
    private void QuitterM() {
        // Closing reacts to key-down. While LimitesButt is set, key-up only clears the flag, so
        // closing needs a fresh press.
        if (!LimitesButt) {
            switch (Explorer.CurrentInput) {
                case Explore_Movement.InputType.MouseAndKey:
                    if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Backspace)) {
                        QuitM();
                    }
                    break;
                case Explore_Movement.InputType.PcController:
                    if (Input.GetButtonDown("joystick button 0") || Input.GetButtonDown("joystick button 1")) {
                        QuitM();
                    }
                    break;
            }
        }
        else {
            switch (Explorer.CurrentInput) {
                case Explore_Movement.InputType.MouseAndKey:
                    if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Backspace)) {
                        LimitesButt = false;
                    }
                    break;
                case Explore_Movement.InputType.PcController:
                    if (Input.GetButtonUp("joystick button 0") || Input.GetButtonUp("joystick button 1")) {
                        LimitesButt = false;
                    }
                    break;
            }
        }
    }
    private void QuitM() {
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        CanDrawCard = false;
        Screener.enabled = false;
    }
}
