/*
 * Draws a full-screen texture overlay that fades in, holds, then fades out, and afterwards either
 * opens a dialog or returns the player to exploring. Either way, it then deactivates its own
 * object. Start locks the player in the Interacting state and turns them left or right. Update
 * runs one step per frame, chosen by CurrState. OnGUI draws the texture on every GUI pass using
 * GuiColor, whose alpha those steps change. Values is read by index: 0 is the hold end time, 1 the
 * hold start, 2 the current time, 3 the hold length and 4 the alpha change applied each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class FadeInAndOutFabScr : MonoBehaviour { public enum Staters{ FadingIn, Holding, FadingOut, };
	public enum LookAtDirs{ Left, Right, };
	
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	public List<FloatsBuilder> Values	= new List<FloatsBuilder>();
	public Texture2D Filtert;
	public Color GuiColor;
	public int GuiDepther;
	public bool Enablest;
	public GameObject[]	ToEnablers;
	public DialogScript		Dialogger;
	public Staters		CurrState;
	public LookAtDirs LookAt;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	private void Start(){
		PlayerS	= Trackingtong.PlayerFindingMethod3();
		Explorer	= PlayerS.GetComponent<Explore_Movement>();
		Explorer.Over_State	= Explore_Movement.Player_States.Interacting;
		switch(LookAt){
			case LookAtDirs.Left:
				Explorer.right	= false;
				Explorer.left		= true;
				
				break;
			case LookAtDirs.Right:
				Explorer.right	= true;
				Explorer.left		= false;
				
				break;
		}
		
		// Alpha starts at zero, so the overlay begins fully transparent whatever colour the
		// inspector set.
		GuiColor.a	= 0.0f;
		
		CurrState	= Staters.FadingIn;
	}
	
	private void Update(){
		switch(CurrState){
			case Staters.FadingIn:
				
				FadingInM();
				
				return;
			case Staters.Holding:
				
				HoldingM();
				
				return;
			case Staters.FadingOut:
				FadingOutM();
				
				return;
		}
	}
	private void OnGUI(){
		GUI.depth	= GuiDepther;
		GUI.color	= GuiColor;
		GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), Filtert);
	}
	
	#region Uber
	private void FadingOutM(){
		// The step is applied once per frame with no Time.deltaTime scaling. With 0.02 the fade
		// takes roughly 50 frames.
		GuiColor.a -= Values[4].ParamValue;
		if(GuiColor.a < 0.0f){
			// With Enablest, the player is never set back to Exploring here, so leaving
			// Interacting depends on the enabled dialog or objects.
			if(Enablest){
				Trackingtong.ObjectCheckEnabler(ToEnablers);
				Dialogger.gameObject.transform.position	= PlayerS.transform.position;
				Dialogger.enabled	= true;
			} else {
				Explorer.Over_State	= Explore_Movement.Player_States.Exploring;
			}
			
			gameObject.SetActive(false);
		}
	}
	private void HoldingM(){
		// Values[2] is overwritten with the current time each frame and compared against the end
		// time set by FadingInM.
		Values[2].ParamValue	= Time.time;
		
		if(Values[2].ParamValue > Values[0].ParamValue){
			CurrState	= Staters.FadingOut;
		}
	}
	private void FadingInM(){
		GuiColor.a += Values[4].ParamValue;
		// Example: crossing full alpha at Time.time 10 with Values[3] = 2 sets the hold start to
		// 10 and the end to 12, so fading out begins on the first frame after 12.
		if(GuiColor.a > 1.0f){
			Values[2].ParamValue	= Time.time;
			Values[1].ParamValue	= Values[2].ParamValue;			
			Values[0].ParamValue	= Values[1].ParamValue + Values[3].ParamValue;
			
			CurrState	= Staters.Holding;
		}
	}
	#endregion
}
