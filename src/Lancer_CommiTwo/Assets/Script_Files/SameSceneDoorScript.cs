/*
 * Moves the player to another spot in the same scene behind a full-screen black fade. A button
 * door only marks the player as present and starts when a button is pressed while the player is
 * grounded and still; a contact door starts on entry. Update first finds the player and its
 * movement component, then runs the state machine. FadingIn darkens the screen, and at full black
 * a coroutine moves the player, camera target and "Mr Handy" and toggles the object lists. After a
 * wait, FadingOut clears the screen and gives control back.
 */
using UnityEngine;
using System.Collections;

public class SameSceneDoorScript : MonoBehaviour {
	//Refitting this so that it deals primarily wioth a transition from one spot to another in THE SAME SCENE
	//This will be so that EVERYONE can use it without having to use a boss fight, or so.
	public enum SameSceneTransitioners {ButtonDoor,ContactDoor}
	public enum TeleporterStates {Idling,FadingIn,Waiting,FadingOut}
		
	public Vector2 TargetPosition;
	private GameObject PlayerS;
	private Explore_Movement Inputter;
	private bool PlayerHere;
	public GameObject ActionIcon;
	public int GuiDepther;
	public Texture2D BlackFilter;
	public float FadeFraction;
	private float TempCameraManSpeed;
	public float WaitTimeFade;

	public GameObject OtherObjt;
	public bool UsesOtherX;
	public bool UsesOtherY;
	public Vector2 OtherOffsets;

	public bool SpecialStater;

	public SameSceneTransitioners Type;
	public TeleporterStates CurrState;

	public GameObject[] EnableOnUse;
	public GameObject[] DisableOnUse;

	Color GuiColor = Color.white;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter(Collider Detektor)
	{
		// PlayerS stays null until Update finds it, so entries before then are ignored.
		if(Detektor.gameObject==PlayerS)
		{
			switch(Type)
			{
				case SameSceneTransitioners.ButtonDoor:
					PlayerHere=true;
				break;
				case SameSceneTransitioners.ContactDoor:
					if(Inputter.Over_State==Explore_Movement.Player_States.Exploring||Inputter.Over_State==Explore_Movement.Player_States.LavaBoarding){
						//Need this ONLY for this out of the way ons so it can use the OverState
					if(SpecialStater==false){
						// With SpecialStater set, Over_State is left alone both here and when the
						// fade ends.
						Inputter.Over_State = Explore_Movement.Player_States.Paused;
					}
					// Stops horizontal sliding but keeps vertical velocity, so a falling player
					// keeps falling.
					PlayerS.rigidbody.velocity = new Vector3(0,PlayerS.rigidbody.velocity.y,0);
						CurrState = TeleporterStates.FadingIn;
					}
				break;
				default:
				break;
			}
		}
	}

	void OnTriggerStay(Collider Detektor)
	{
		switch(Type)
		{
			case SameSceneTransitioners.ButtonDoor:
				// Catches a player who was already inside when PlayerS was found, because the
				// earlier enter check compared against null.
				if(Detektor.gameObject==PlayerS && !PlayerHere)
				{
					PlayerHere=true;
				}
			break;
			default:
			break;
		}
	}

	void OnTriggerExit(Collider Detektor)
	{
		if(Detektor.gameObject==PlayerS)
		{
			PlayerHere=false;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// Starts fully transparent so the first fade rises from zero.
		GuiColor.a = 0;
	}

	// Update is called once per frame
	void Update ()
	{
		if(PlayerS==null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}
		if (Inputter == null)
		{
			Inputter = Trackingtong.ExploreFiller(Inputter);
		}
		if(Inputter!=null && PlayerS!=null)
		{
			TeleporterDoorManagerMethod();
		}
		Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
	}

	void OnGUI()
	{
		if(CurrState!=TeleporterStates.Idling){
		GUI.color = GuiColor;
		GUI.depth = GuiDepther;
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), BlackFilter);
		}
	}


	void TeleporterDoorManagerMethod()
	{
		switch (CurrState) 
		{
			case TeleporterStates.Idling:
				if(PlayerHere==true)
				{
					if(Inputter.Over_State==Explore_Movement.Player_States.Exploring && Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded){
						// Needs exactly zero horizontal speed, so the player must be standing
						// still.
						if(PlayerS.rigidbody.velocity.x==0)
						{
							if(Input.GetButtonDown("joystick button 2")||Input.GetKeyDown(KeyCode.Return)||Input.GetKeyDown(KeyCode.UpArrow))
							{
						    	Inputter.Over_State = Explore_Movement.Player_States.Paused;
								CurrState = TeleporterStates.FadingIn;
							}
						}
					}
				}
				break;
			case TeleporterStates.FadingIn:
				Trackingtong.LerpVolToZeroM(GuiColor.a);
				if(GuiColor.a<1)
				{
					// Alpha rises by 1/FadeFraction each frame, so with FadeFraction 20 it reaches
					// black in 20 frames.
					GuiColor.a+=(1/FadeFraction);
				}
				// Waiting has no case below, so nothing happens until the coroutine sets
				// FadingOut.
				if(GuiColor.a>=1)
				{
					StartCoroutine(WaitToUnFade());
					// The objects are toggled while the screen is fully black.
					CheckIfEnablesOnUse();
					CurrState = TeleporterStates.Waiting;
				}
			break;
			case TeleporterStates.FadingOut:
				Trackingtong.LerpVolToZeroM(GuiColor.a);
				if(GuiColor.a>0)
				{
					GuiColor.a-=(1/FadeFraction);
				}
				if(GuiColor.a<=0)
				{
					if(SpecialStater==false){
						Inputter.Over_State = Explore_Movement.Player_States.Exploring;
					}
					CurrState = TeleporterStates.Idling;
				}
			break;
		}
	}

	IEnumerator WaitToUnFade()
	{
		Character_Follow CameraMan = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
		// Saves the camera speed and raises it to 40 while the screen is black so the camera
		// catches up with the moved player; the old speed returns after the wait.
		TempCameraManSpeed = CameraMan.spped;
		CameraMan.spped = 40;
		CameraMan.OtherDistance = CameraMan.Explore_Distance;
		CameraMan.HeighForOther = CameraMan.Heigh_for_Explore;
		CameraMan.OtherToFollow = PlayerS;
		CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		// Each axis flagged by UsesOtherX or UsesOtherY takes OtherObjt's coordinate plus its
		// offset, and the others take TargetPosition. For example, OtherObjt at x=5 with
		// OtherOffsets.x=1 gives x=6. The z value is always kept.
		if(OtherObjt!=null)//This means that SalseroTube A is visisable, and thus should convolute the working position OFF of SalseroTube A.
		{//However, if it is Set to Null, then it will mean that A does not exist, and so no problemo.
			if(UsesOtherX==true && UsesOtherY==false)
			{
				PlayerS.transform.position = new Vector3(OtherObjt.transform.position.x+OtherOffsets.x,TargetPosition.y,PlayerS.transform.position.z);
			}
			else if(UsesOtherX==false && UsesOtherY==true)
			{
				PlayerS.transform.position = new Vector3(TargetPosition.x ,OtherObjt.transform.position.y+OtherOffsets.y ,PlayerS.transform.position.z);
			}
			else if(UsesOtherX==true && UsesOtherY==true)
			{
				PlayerS.transform.position = new Vector3(OtherObjt.transform.position.x+OtherOffsets.x,OtherObjt.transform.position.y+OtherOffsets.y ,PlayerS.transform.position.z);
			}
			else if(UsesOtherX==false && UsesOtherY==false)
			{
				PlayerS.transform.position = new Vector3(TargetPosition.x ,TargetPosition.y ,PlayerS.transform.position.z);
			}
		}
		else
		{
				PlayerS.transform.position = new Vector3(TargetPosition.x ,TargetPosition.y ,PlayerS.transform.position.z);
		}
		GameObject HandyHandy = GameObject.Find("Mr Handy");
		if(HandyHandy!=null)
		{
			// Uses TargetPosition even when the player was placed relative to OtherObjt.
			HandyHandy.transform.position = new Vector3(TargetPosition.x, TargetPosition.y + 0.2f, HandyHandy.transform.position.z);
		}
		// Keeps the screen black for WaitTimeFade seconds before fading out.
		yield return new WaitForSeconds(WaitTimeFade);
		CameraMan.spped = TempCameraManSpeed;
		CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
		CurrState = TeleporterStates.FadingOut;
	}

	void CheckIfEnablesOnUse()
	{
		// Null entries in either array are skipped.
		if(EnableOnUse.Length>0)
		{
			for(int i=0;i<EnableOnUse.Length;i++)
			{
				if(EnableOnUse[i]!=null)
				{
					EnableOnUse[i].SetActive(true);
				}
			}
		}
		if(DisableOnUse.Length>0)
		{
			for(int i=0;i<DisableOnUse.Length;i++)
			{
				if(DisableOnUse[i]!=null)
				{
					DisableOnUse[i].SetActive(false);
				}
			}
		}
	}
}
