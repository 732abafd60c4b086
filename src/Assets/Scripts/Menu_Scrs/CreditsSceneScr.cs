using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreditsSceneScr : MonoBehaviour {
    public Object TheEndScene;
    [SerializeField, HideInInspector] private string TheEndSceneName;
    public TextMesh[] OurNames;
    public DemoCreditsManagerScr DemoCreditsScr;
    private DialogScript Dialogger;
    public List<FloatsBuilder> FloatVals = new List<FloatsBuilder>();
    public List<AudioClipsBuilder> AuClips;
    private PlayerTrackingFunctions TrackingTong = new PlayerTrackingFunctions();
    public Texture2D Filter;
    public Color GuiColorer;
    public enum States { Starting, WaitingStitches, MovingStitches, Talking, WaitingCredits, Displaying, Done, Fading }
    public States CurrState;
    public bool Restict;
    private float MaxTimer;
    private bool Started;

#if UNITY_EDITOR
    void OnValidate() {
        if (TheEndScene != null) TheEndSceneName = TheEndScene.name;
    }
#endif

    void Start() {
        GuiColorer.a = 1;
        Dialogger = GetComponent<DialogScript>();
    }

    // Update is called once per frame
    void Update() {
        UberM();
    }

    void OnGUI() {
        GUI.depth = 0;
        GUI.color = GuiColorer;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
    }

    private void UberM() {
        switch (CurrState) {
            case States.Starting:
                OtherFading();
                StartingM();
                break;
            case States.WaitingCredits:
                WaitingCreditsM();
                break;
            case States.Fading:
                FadingM();
                break;
        }
    }

    private void OtherFading() {
        if (GuiColorer.a > 0) GuiColorer = MakeAlpha0M(GuiColorer);
    }

    private void FadingM() {
        if (GuiColorer.a < 1) {
            GuiColorer = MakeAlpha1M(GuiColorer);
        } else {
            Application.LoadLevel(TheEndScene != null ? TheEndScene.name : TheEndSceneName);
        }
    }

    private void DoneM() {
        if (Input.GetButtonDown("joystick button 0") || (Input.GetKeyDown(KeyCode.Return) && (!Input.GetMouseButton(0)))) {

        } else if (Input.GetButtonDown("joystick button 2") || Input.GetKeyDown(KeyCode.Space)) {

        } else if (Input.GetButtonDown("joystick button 7") || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Escape)) {
            CurrState = States.Fading;
        }
    }

    private Color MakeAlpha1M(Color Colorer) {
        if (Colorer.a < 1) Colorer = new Color(Colorer.r, Colorer.g, Colorer.b, Colorer.a + FloatVals[2].ParamValue);
        return Colorer;
    }

    private Color MakeAlpha0M(Color Colorer) {
        if (Colorer.a > 0) Colorer = new Color(Colorer.r, Colorer.g, Colorer.b, Colorer.a - FloatVals[2].ParamValue);
        return Colorer;
    }

    private void WaitingCreditsM() {
        if (DemoCreditsScr.CurrState == DemoCreditsManagerScr.Staters.Inactive) {
            GuiColorer = Color.white;
            GuiColorer.a = 0;
            CurrState = States.Fading;
        } else {
            if (!Restict) {
                if (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0")) {
                    DemoCreditsScr.KillThemM();
                    Restict = true;
                }
            } else {
                if (Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("joystick button 0")) {
                    Restict = false;
                }
            }
        }
    }

    private void TalkingM() {
        if (!Dialogger.enabled) {
            if (Input.GetKey(KeyCode.Return) || Input.GetButton("joystick button 0")) {
                Restict = true;
            }
            CurrState = States.WaitingCredits;
        }
    }

    private void StartingM() {
        if (!Started) {
            StartCoroutine(WaiterTimer());
            Started = true;
        }
    }

    IEnumerator WaiterTimer() {
        yield return new WaitForSeconds(FloatVals[0].ParamValue);
        GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().CurrState = MusicBoxScript.BoxesState.Exploring;
        CurrState = States.WaitingCredits;
    }

    private void MakeOurNameAlpha(float TargetAlpha) {
        if (OurNames[OurNames.Length-1].color.a < TargetAlpha) {
            foreach (TextMesh OurName in OurNames) {
                OurName.color = MakeAlpha1M(OurName.color);
            }
        } else if (OurNames[OurNames.Length - 1].color.a > TargetAlpha) {
            foreach (TextMesh OurName in OurNames) {
                OurName.color = MakeAlpha0M(OurName.color);
            }
        }
    }
}
