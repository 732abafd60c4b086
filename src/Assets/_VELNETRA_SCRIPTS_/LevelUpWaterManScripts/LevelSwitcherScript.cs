/*
 * Runs a scene change the first time the player enters the trigger. Entry saves player prefs, puts
 * the player into Teleporting, and records the current song and the scene to return to. Update
 * then fades a full-screen texture in by 1/FractionOf1 per frame, which takes 20 frames when
 * FractionOf1 is 20. Once the texture is opaque it enables LevelSwitcherScript2, which sets Done
 * when its card has finished, and only then is NextScene loaded after a 0.3 second wait.
 */
using UnityEngine;
using System.Collections;

public class LevelSwitcherScript : MonoBehaviour {
	public string NextScene;
	public float Waiter;
	private bool Saved;
	public bool Done;
	private bool Touched;
	public bool SetsPlanter;
	public bool SetsSpecialPastScene;
	public string SpecialPastScene;
	public  Texture2D Filter;
	 Texture2D GuiFilter;
	public Color GuiColor;
	private int ScrWid;
private int ScreHei;
private Matrix4x4 matrix;
	private float timertime;
	public float FractionOf1;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
    // Function required to wait on a load time or an interim before load.
    private IEnumerator WaitToLoad() {
		yield return new WaitForSeconds(0.3f);
        Application.LoadLevel(NextScene);
    }
	
	void OnTriggerEnter(Collider Scenert) {
		
		// Touched lets the trigger fire only once, so later entries cannot resave prefs or restart
		// the fade.
		if(Scenert.gameObject.tag == "Player"
															&& Touched == false) {
		PlayerTempprefSaver.PrefSaver();
		Scenert.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Teleporting;
		Touched = true;
		Explore_Movement.InputType TempInput  = Explore_Movement.InputType.MouseAndKey;
		Trackingtong.CheckIfControllerConnectedM(ref TempInput);
		if(TempInput == Explore_Movement.InputType.PcController) {
		}
		if( GameObject.FindGameObjectWithTag("MusicBox")) {
			PlayerPrefs.SetString("PastSong", GameObject.FindGameObjectWithTag("MusicBox").audio.clip.name);
		}
		if(SetsPlanter) {
			PlayerPrefs.SetInt("TakenByGhost",1);
		}
		// PastScene takes SpecialPastScene when flagged, and otherwise the name of the scene being
		// left.
		if(SetsSpecialPastScene) {
			PlayerPrefs.SetString("PastScene",SpecialPastScene);
		} else {
			PlayerPrefs.SetString("PastScene",Application.loadedLevelName);
		}
		timertime = Time.time;
		}
	}
	
	void Start() {
		Touched = false;
		Saved = false;
		Done = false;
		GuiFilter = Filter;
		GuiColor.a = 0;
	}
	
	void Update () {
	
	ScrWid = Screen.width;
		ScreHei = Screen.height;
		
		// Design Dimensions (Implemented as found in Unity manual as no other solution was found)
		var svW = 768;
		var svH = 1024;
		
		matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / (float)svH, Screen.height / (float)svW, 1.0f));
		
		if(Touched == true
		   && Saved == false) {
			Saved = true;
		}
		if(Touched == true) {
			if(GuiColor.a < 1) {
				GuiColor.a += 1.0f/FractionOf1;
			}
			if(GuiColor.a >= 1 && GetComponent<LevelSwitcherScript2>().enabled == false) {
				GetComponent<LevelSwitcherScript2>().enabled = true;
			}
			if(GuiColor.a >= 1 && Done == true) {
				StartCoroutine(WaitToLoad());
			} 
		}
	}
	
	void OnGUI() {
		// A higher GUI.depth draws underneath, so this filter at depth 2 sits behind the depth 1
		// text of LevelSwitcherScript2.
		GUI.depth = (int)2;
		GUI.color = GuiColor;
		switch (Touched) {
		case(false):
		break;
		case(true):
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GuiFilter);
				break;
		}
		
	}
}
