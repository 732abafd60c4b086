using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// State machine advanced once per frame by UberM. Values is read at indices 0 to 6, so the list
/// needs at least seven entries in the order its comment gives.
/// </summary>
public class FinaleSceneManagerScr : MonoBehaviour {
	public enum Staters{FadingOut,	//	When the scene is played, the Gui filter fades out
						PreTalkHolding,	//	Holds for a bit before enabling the dialog 
						Talking, // Interacting with the NPC
						PostTalkHolding,	//	Holds for a bit after the dialog to let the player appreciate
						PlayerLeaving,	//	The player leaves the Toc
						FadingIn,
						FinAppearing,	//	The finale creation screen appears
						FinHolding,
						FinFading
						}
	
	
	public Object	NextScene;
	[SerializeField, HideInInspector] private string NextSceneName;
	
	/// <summary>
	/// Keeps the serialized name in step with NextScene while editing, so FinFadingM still has a
	/// name to load when NextScene is null at runtime.
	/// </summary>
	void OnValidate(){
		if(NextScene != null){
			NextSceneName = NextScene.name;
		}
	}
	public GameObject	PlayerS;	//	The one player I want to interact with
	Explore_Movement	Explorer;
	public GameObject	DialogObjt;
	DialogScript Dialogger;	//	The Dialog controller
	
	public int GuiDepther;
	
	private Matrix4x4 Matrixt;
	
	public Color	GuiColor1;
	public Texture2D 	Filter;
		
	public Color	GuiColor2;
	
	public TextAndRectBuilder FinText;
	
	public Staters CurrState;
	public List<FloatsBuilder>	Values = new List<FloatsBuilder>(); /*	Timer differences
 										Use 0 as the marker
	 									Use 1 as previous time
	 									Use 2 as the current time
	 									Use 3 as the time between the fading out and the start of dialog
	 									Use 4 as the max time to wait between the start and the end of dialog
	 									Use 5 as the master speed multiplier
	 									Use 6 as the rightmost X for the character to stop at 
	 									Oh god...*/
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	
	// Use this for initialization
	void Start () {
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		//		Setting GuiColour1
		GuiColor1.a = 1.0f;
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		CurrState = Staters.FadingOut;
	}
	void OnGUI(){
		//	Filter
		GUI.depth = GuiDepther;	
		
		// The filter is drawn with the identity matrix so it covers the whole screen in pixels.
		// Matrixt is applied only to the text.
		GUI.matrix = Matrix4x4.identity;
		
		//	Configuring colour
		GUI.color = GuiColor1;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
		//		Writing the text
		GUI.matrix = Matrixt;
		GUI.color = GuiColor2;
		GUI.Label(FinText.DrawRect, FinText.ParamText, FinText.TextStyle);
	}
	
	
	// Update is called once per frame
	void Update () {
		UberM();
	}
	
	void UberM(){
		//	Update time
		Values[2].ParamValue = Time.time;
		//	Update Matrix
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		switch(CurrState){
		case Staters.FadingOut:
			FadingOutM();
			break;
		case Staters.PreTalkHolding:
			PreTalkingM();
			break;
		case Staters.Talking:
			TalkingM();
			break;
		case Staters.PostTalkHolding:
			PostTalkingM();
			break;
		case Staters.PlayerLeaving:
			PlayerLeavingM();
			break;
		case Staters.FadingIn:
			FadingInM();
			break;
		case Staters.FinAppearing:
			FinAppearingM();
			break;
		case Staters.FinHolding:
			FinHoldingM();
			break;
		case Staters.FinFading:
			FinFadingM();
			break;
		}
	}
	
	void FinFadingM(){
		if(GuiColor2.a <= 0.0f){
			Application.LoadLevel(NextScene != null ? NextScene.name : NextSceneName);
		}else{
			// Alpha drops by Values[5] per second. With 0.5 it goes from 1 to 0 in 2 seconds. It
			// can end slightly below zero, and the next frame loads the scene.
			GuiColor2.a -= Values[5].ParamValue * Time.deltaTime;
		}
	}
		
	void FinHoldingM(){
		if(Input.anyKeyDown || Input.GetButtonDown("joystick button 0") || Input.GetButtonDown("joystick button 1") ||
			Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 7")){
			CurrState = Staters.FinFading;
		}
	}
	
	void FinAppearingM(){
		if(GuiColor2.a >= 1.0f){
			CurrState = Staters.FinHolding;
		}else{
			GuiColor2.a += Values[5].ParamValue * Time.deltaTime;
		}
	}
		
	void FadingInM(){
		if(GuiColor1.a >= 1.0f){
			CurrState = Staters.FinAppearing;
		}else{
			GuiColor1.a += Values[5].ParamValue * Time.deltaTime;
		}
	}
	
	void PlayerLeavingM(){
		Explorer.GroundMovementMethodRight();
		PlayerS.transform.Translate(Vector3.right * Explorer.Movement_Speed * Time.deltaTime);
		// The player is hidden once past Values[6], and the screen then fades back in over the
		// empty scene.
		if(PlayerS.transform.position.x > Values[6].ParamValue){
			PlayerS.SetActive(false);
			CurrState = Staters.FadingIn;
		}
	}
	
	void PostTalkingM(){
		if(Values[2].ParamValue > Values[0].ParamValue){
			CurrState = Staters.PlayerLeaving;
		}
	}
	
	void TalkingM(){
		if(Dialogger.enabled == false){
			Explorer.Over_State = Explore_Movement.Player_States.Spawning;
			Values[1].ParamValue = Values[2].ParamValue;
			// The new marker is now plus Values[4]. With the time at 12 and Values[4] at 3,
			// PostTalkHolding lasts until 15.
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
			CurrState = Staters.PostTalkHolding;
		}
	}
	
	void PreTalkingM(){
		if(Values[2].ParamValue > Values[0].ParamValue){
			Dialogger.enabled = true;
			CurrState = Staters.Talking;
		}
	}
	
	void FadingOutM(){
		// Nothing fades until the player is found, which may take several frames. Explorer is set
		// here because PlayerLeavingM and TalkingM use it.
		if(PlayerS == null){
			PlayerS = Trackingtong.PlayerFindingMethod3();
		}else{
			
		if(Explorer == null){
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		if(GuiColor1.a <= 0.0f){
			
			Values[1].ParamValue = Values[2].ParamValue;
			// The marker is now plus Values[3]. With the time at 4 and Values[3] at 2, the dialog
			// is enabled after 6.
			Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
			CurrState = Staters.PreTalkHolding;
		}else{
			GuiColor1.a -= (Values[5].ParamValue * Time.deltaTime);
		}
		
		}
	}
}
