/*
 * Runs a one-time scene in which the player drops down beside Host. Entering the trigger starts a
 * dialog with the camera on Host, and near its end the lever turns yellow and the bridges start
 * receding. Once the player falls more than 1.8 units below Host, a second dialog runs. The screen
 * then fades to black, the player and camera are held at ToPos for a second, and the screen fades
 * back. UberM advances CurrState each frame, OnGUI draws the fade in the last three states, and
 * the Preffer pref marks the scene done so Start disables it on later loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroesDropManagerScr : MonoBehaviour {
	//o fiakas pou petai mesa me to faino tou loga tis triplis dixnei mystiro
	//otan kataferei (lever perish -> dialog) -dragthing, metafora->posa tha tou petaksei t owmpres :D 
	//ton antxe

	public PrefsBuilderScript Preffer;
	
	public enum Staters{AwatingPlayer,Talking1, Dropping, Talking2, FadingIn, Waiting, FadingOut};
	public Staters CurrState;
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	//the host the luterna the platform->the heroes
	public GameObject Host;
	public GameObject Lever;
	public TburBridgesManager BridgesManager;

	public GameObject DialogObjt;
	DialogScript Dialogger;
	GameObject PlayerS;
	Explore_Movement Explorer;
	
	public Texture2D Filter;
	/// <summary>
	/// Black, with alpha raised and lowered by the fade states; Start zeroes the alpha.
	/// </summary>
	Color GuiColor = Color.black;
	
	float MaxTime;
	Character_Follow CameraMan;

	public Vector2 ToPos;
	
	void OnTriggerEnter (Collider Detektor)
	{
		
		if(Detektor.gameObject.tag=="Player")
		{
			
			PlayerS = Detektor.gameObject ;
			Explorer = PlayerS.GetComponent<Explore_Movement>();
			CameraMan = GameObject.FindWithTag ("MainCamera").GetComponent<Character_Follow>();
			CameraMan.OtherToFollow = Host;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs  = Dialogs[0].Dialogs;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			
			Dialogger.enabled = true;
			CurrState = Staters.Talking1;
			
		}
		
	}
	
	void Start () {
		// The scene was already completed, so show the lever as switched and disable this object.
		if(PlayerPrefs.GetInt (Preffer.PrefName) == Preffer.PrefValue)
		{
			Lever.GetComponent<tk2dSprite>().SetSprite(Lever.GetComponent<MovingPlatSwitchScr>().YellowSprite);
			gameObject.SetActive (false);
		}
		GuiColor.a= 0;

		Dialogger = DialogObjt.GetComponent<DialogScript>();
		CurrState = Staters.AwatingPlayer;
	}
	
	void Update () {
		UberM ();
	}
	
	void OnGUI ()
	{
		if(CurrState ==Staters.FadingIn || CurrState ==Staters.Waiting || CurrState == Staters.FadingOut)
		{
			GUI.color = GuiColor;
			GUI.depth = 1;
			GUI.DrawTexture (new Rect (0,0,Screen.width, Screen.height), Filter);
		}
	}
	void UberM ()
	{
		switch (CurrState)
		{
		case Staters.AwatingPlayer:
			break;
			
		case Staters.Talking1:
			Talking1M ();
			break;
			
		case Staters.Dropping:
			DroppingM ();
			break;
			
		case Staters.Talking2:
			Talking2M ();
			break;
			
		case Staters.FadingIn:
			FadingInM ();
			break;
		case Staters.Waiting:
			WaitingM ();
			break;
		case Staters.FadingOut:
			FadingOutM ();
			break;
		}
		
	}
	void FadingOutM (){
		
		
		if(GuiColor.a >0){
			// Alpha drops 1/27.5 per frame, about 28 frames from opaque to clear; the pref is
			// written only once it reaches 0.
			GuiColor.a -= 1f/27.5f;
		}else {
			PlayerPrefs.SetInt(Preffer.PrefName,Preffer.PrefValue);
			gameObject.SetActive (false);
		}
		
	}
	
    void WaitingM()
    {
        if(Time.time>MaxTime)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            CurrState = Staters.FadingOut;
        }else 
        {
            // Forced every frame during the one-second hold so the move to ToPos happens while the
            // screen is black.
            PlayerS.transform.position = new Vector3 (ToPos.x, ToPos.y, PlayerS.transform.position.z);
            CameraMan.transform.position = new Vector3 (ToPos.x, ToPos.y, CameraMan.transform.position.z);
        }
    }
	void FadingInM (){
		if(GuiColor.a <1)
		{
			// 1/30 per frame gives about 30 frames to full black.
			GuiColor.a+=1f/30;
		}else {
			
			MaxTime = Time.time+1;
			CameraMan.CurrentStates =Character_Follow.CameraStates.FollowingPlayer;
            CurrState = Staters.Waiting;
		}
	}


	
	void Talking2M ()
	{
		if(Dialogger.enabled==false){
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			CurrState = Staters.FadingIn;
		}else 
		{
			// Keeps the dialog object on the player during the conversation.
			DialogObjt.transform.position = PlayerS.transform.position;
		}
	}
	void DroppingM (){
		// The second conversation starts only once the player has fallen more than 1.8 units below
		// Host.
		if(PlayerS.transform.position.y<Host.transform.position.y-1.8f)
		{	//off control and camera, turn on dialogger
			CameraMan.OtherToFollow = Host;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[1].Dialogs;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.enabled = true;
			CurrState = Staters.Talking2;
		}
	}
	void Talking1M (){
		// When the dialog reaches its second-to-last line, the lever turns yellow and the bridges
		// start receding, unless they are already receding or receded, which keeps this from
		// re-firing every frame.
		if(Dialogger.enabled ==false){
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			CurrState = Staters.Dropping;
		}else if(Dialogger.CurrentDialog == Dialogger.Dialogs.Count-2 && BridgesManager.CurrState !=TburBridgesManager.Staters.Receded && BridgesManager.CurrState != TburBridgesManager.Staters.Receding)
		{
			Lever.GetComponent<tk2dSprite>().SetSprite(Lever.GetComponent<MovingPlatSwitchScr>().YellowSprite);
			BridgesManager.CurrState =TburBridgesManager.Staters.Receding; 
		}
	}






}
