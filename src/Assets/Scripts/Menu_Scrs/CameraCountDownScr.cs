/*
 * Counts down a time stored in the float pref "CameraCountdownVal". Update subtracts the frame
 * time, clamps at zero and sets the done flag once zero is reached. OnGUI prints the value to two
 * decimals, in a colour blended from StartColor toward EndColor as time runs out.
 */
using UnityEngine;

public class CameraCountDownScr : MonoBehaviour {
    //The escape countdown on the camera. The time left is kept in "CameraCountdownVal" so it goes on across scenes; at zero "CameraCountdownDone" is 1.
    public float CountdownTime;
    public Rect DrawRect;
    public int GuiLayer;
    public GUIStyle Styler = new GUIStyle();
    public Color StartColor;
    public Color EndColor;
    private Matrix4x4 Matrixt;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnEnable() {
        // A positive value left over resumes rather than restarts, and a finished countdown is
        // never restarted here.
        if (PlayerPrefs.GetFloat("CameraCountdownVal") <= 0 && PlayerPrefs.GetInt("CameraCountdownDone") != 1) {
            PlayerPrefs.SetFloat("CameraCountdownVal", CountdownTime);
        }
    }

    void Update() {
        float TimeLeft = PlayerPrefs.GetFloat("CameraCountdownVal");
        if (TimeLeft > 0) {
            TimeLeft = Mathf.Max(TimeLeft - Time.deltaTime, 0);
            PlayerPrefs.SetFloat("CameraCountdownVal", TimeLeft);
            if (TimeLeft <= 0) PlayerPrefs.SetInt("CameraCountdownDone", 1);
        }
        // At full time the ratio is 1 and gives StartColor, and at 0 it gives EndColor. For
        // example, 15 left of 30 is halfway between them.
        Styler.normal.textColor = Color.Lerp(EndColor, StartColor, TimeLeft / CountdownTime);
    }

    void OnGUI() {
        GUI.depth = GuiLayer;
        Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
        GUI.matrix = Matrixt;
        // Rounding times 100 and then dividing by 100 shows 12.3456 as 12.35.
        GUI.Label(DrawRect, (Mathf.Round(PlayerPrefs.GetFloat("CameraCountdownVal") * 100) / 100).ToString(), Styler);
    }
}
