/*
 * Runs an elevator door transition that ends in a scene change. While Idling it shows the action
 * icon when the player is in the trigger. On Return or joystick button 2 (chosen by input type),
 * with the player grounded and exploring, it freezes the player and enters Changing. Changing
 * steps through Shrinking (the doors narrow and slide apart), a 0.2 s coroutine that centres the
 * player, Normalizing (the doors grow back) and Fading, where OnGUI draws BlackFilter with rising
 * alpha until SceneToLoad is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VolcanoElevatorManagerScr : MonoBehaviour 
{
	
	/// <summary>
	/// GUI depth used by OnGUI outside the Normalizing and Fading phases.
	/// </summary>
	public int GuiDepth;

	public string SceneToLoad;
	
	private PlayerTrackingFunctions Trackington = new PlayerTrackingFunctions();

	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

	private bool PlayerHere;
	
	private GameObject PlayerS;

	private Explore_Movement Inputter;

	public GameObject ActionIcon;
	
	public GameObject LeftDoor;
	public GameObject RightDoor;
	
	/// <summary>
	/// Scale change per frame in both door phases; it is not multiplied by Time.deltaTime.
	/// </summary>
	public float ReSizeSpeed;
	
	public float DoorsMinScale;
	public float DoorsMaxScale;
	
	/// <summary>
	/// Distance each door slides outward at full shrink: the left door moves by minus this value
	/// and the right door by plus.
	/// </summary>
	public float ShinkerOffset;
	
	public float LeftDoorShrinkX;
	public float LeftDoorNormalX;
	
	public float RightDoorShrinkX;
	public float RightDoorNormalX;

	/// <summary>
	/// Number of frames the fade takes. Alpha grows by 1/FadeFraction each frame.
	/// </summary>
	public float FadeFraction;
	
	public Texture2D BlackFilter;
	
	/// <summary>
	/// Colour OnGUI uses while normalizing and fading. Its alpha is reset to 0 when Normalizing
	/// begins and raised by FinalTransitionMethodFade.
	/// </summary>
	public Color TemperColor;
	
	private Matrix4x4 matrix;
	
	public enum ElevatorStates
	{
		Idling,Selecting,Starting,Changing
	}
	public ElevatorStates CurrElevatorState = ElevatorStates.Starting;
	
	public enum ChangingStates
	{
		Shrinking, Normalizing, Fading
	}
	public ChangingStates CurrChangingState;
	
	private bool LimitedAccept;
	private bool LimitedStick;
	void  OnTriggerEnter (Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerHere = true;
		}
	}
	void  OnTriggerExit (Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}
	void  Start ()
	{
		CurrElevatorState = ElevatorStates.Idling;
		
		// Clips are taken from the CastleElevatorManagerScript on the same object. Indices 0, 1
		// and 3 are played here, so that list needs at least four entries.
		AuClips = this.GetComponent<CastleElevatorManagerScript> ().AuClips;
		
		LeftDoorNormalX = LeftDoor.transform.position.x;
		RightDoorNormalX = RightDoor.transform.position.x;
		
		// Only the left door's scale is checked against the limits in both phases. The right door
		// gets the same steps.
		DoorsMaxScale = LeftDoor.transform.localScale.x;
		
		LeftDoorShrinkX = LeftDoorNormalX - ShinkerOffset;
		RightDoorShrinkX = RightDoorNormalX + ShinkerOffset;
		
		Trackington.PlayOneShotOnSpecific(this.audio,AuClips[0].Clip);
	}
	void  Update ()
	{
		// The GUI matrix is refreshed every frame, before any state logic.
		matrix =Trackington.ScreenMatrixAdjuster (matrix);
		
		if (PlayerS == null)
		{
			PlayerS = Trackington.PlayerFindingMethod (PlayerS);
		}
		if(Inputter == null)
		{
			Inputter = Trackington.ExploreFiller (Inputter);
		}
		
		// Selecting has no branch here; it only affects OnGUI.
		switch (CurrElevatorState)
		{
		case ElevatorStates.Starting:
			Trackington.ActionIconEnabler(ActionIcon,PlayerHere);
			break;
		case ElevatorStates.Idling:
			Trackington.ActionIconEnabler(ActionIcon,PlayerHere);
			ElevatorEnterFunction ();

			break;
		case ElevatorStates.Changing:
			
			switch (CurrChangingState)
			{
			case ChangingStates.Shrinking:
				DoorsShrinkingMethod ();
				break;
			case ChangingStates.Normalizing:
				DoorsNormalizingMethod ();
				break;
			case ChangingStates.Fading:
				FinalTransitionMethodFade ();
				break;
			}
			break;
		}
	}
	void OnGUI()
	{
		// CurrChangingState starts as Shrinking, so GuiDepth and the adjusted matrix apply until a
		// transition reaches Normalizing. In the last two phases the GUI draws at depth 4 with the
		// identity matrix in TemperColor.
		if (CurrChangingState != ChangingStates.Normalizing && CurrChangingState != ChangingStates.Fading)
		{
			GUI.depth = GuiDepth;
			
			GUI.matrix = matrix;
			
			GUI.color = Color.white;
			
		}else
		{
			GUI.depth = 4;
			GUI.matrix = Matrix4x4.identity;
			GUI.color = TemperColor;
		}
		switch (CurrElevatorState)
		{				
			
		case ElevatorStates.Selecting:
			GuiDrawerMethod ();
			
			break;
			
		case ElevatorStates.Changing:
			
			switch (CurrChangingState)
			{
			case ChangingStates.Shrinking:
				break;
			case ChangingStates.Normalizing:
				break;
			case ChangingStates.Fading:
				GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), BlackFilter);
				break;
			}
			break;
		}
	}

	void FinalTransitionMethodFade()
	{
		// Example: FadeFraction = 50 adds 0.02 alpha per frame and reaches 1 after 50 frames; the
		// load happens on the frame after that. A FadeFraction of 0 gives an infinite step, so the
		// load comes one frame later.
		if(TemperColor.a <1)
		{
			TemperColor.a +=1 / FadeFraction;
		}
		else if(TemperColor.a >=1)
		{
			// Records the scene being left and saves the player's temporary prefs before loading
			// the destination.
			PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
			PlayerTempprefSaver.PrefSaver();
			Application.LoadLevel(SceneToLoad);
		}
		
	}

	void DoorsNormalizingMethod ()
	{

			if (LeftDoor.transform.localScale.x < DoorsMaxScale)
		{
			LeftDoor.transform.localScale = new Vector3 (LeftDoor.transform.localScale.x + ReSizeSpeed, LeftDoor.transform.localScale.y, LeftDoor.transform.localScale.z);
			RightDoor.transform.localScale = new Vector3 (RightDoor.transform.localScale.x + ReSizeSpeed, RightDoor.transform.localScale.y, RightDoor.transform.localScale.z);
			
			
			// InverseLerp maps the scale to 0 at DoorsMaxScale and 1 at DoorsMinScale, clamped.
			// Example: max 1, min 0.2, offset 2 and scale 0.6 give 0.5, so the left door sits 1
			// unit left of its normal x and the right door 1 unit right.
			LeftDoor.transform.position = new Vector3 (LeftDoorNormalX - (ShinkerOffset * Mathf.InverseLerp (DoorsMaxScale, DoorsMinScale, LeftDoor.transform.localScale.x)), LeftDoor.transform.position.y, LeftDoor.transform.position.z);
			
			RightDoor.transform.position = new Vector3 (RightDoorNormalX + (ShinkerOffset * Mathf.InverseLerp (DoorsMaxScale, DoorsMinScale, RightDoor.transform.localScale.x)), RightDoor.transform.position.y, RightDoor.transform.position.z);
		}else if(LeftDoor.transform.localScale.x >=  DoorsMaxScale)
		{
			// Once the left door is back at full scale, the audio stops and the fade begins.
			Trackington.AuSourceStopper(this.audio);
			CurrChangingState = ChangingStates.Fading;

		}

	}

	void DoorsShrinkingMethod ()
	{
		// Needs a MenuBlackScreenScript on the same object; it stays disabled for the whole
		// transition.
		MenuBlackScreenScript BackGr = this.GetComponent<MenuBlackScreenScript>();

		BackGr.enabled = false;


		if (LeftDoor.transform.localScale.x > DoorsMinScale)
		{
			LeftDoor.transform.localScale = new Vector3 (LeftDoor.transform.localScale.x - ReSizeSpeed, LeftDoor.transform.localScale.y, LeftDoor.transform.localScale.z);
			RightDoor.transform.localScale = new Vector3 (RightDoor.transform.localScale.x - ReSizeSpeed, RightDoor.transform.localScale.y, RightDoor.transform.localScale.z);
			
			LeftDoor.transform.position = new Vector3 (LeftDoorNormalX - (ShinkerOffset * Mathf.InverseLerp (DoorsMaxScale, DoorsMinScale, LeftDoor.transform.localScale.x)), LeftDoor.transform.position.y, LeftDoor.transform.position.z);
			
			RightDoor.transform.position = new Vector3 (RightDoorNormalX + (ShinkerOffset * Mathf.InverseLerp (DoorsMaxScale, DoorsMinScale, RightDoor.transform.localScale.x)), RightDoor.transform.position.y, RightDoor.transform.position.z);
			
		}else if(LeftDoor.transform.localScale.x <= DoorsMinScale)
		{
			// This branch runs every frame during the coroutine's 0.2 s wait, so several
			// coroutines can start. The first to finish switches to Normalizing, and its
			// StopAllCoroutines cancels the others.
			Trackington.AuSourceStopper(this.audio);
			StartCoroutine(FromShrinkingToNormalizing());

		}
		
	}
	
	IEnumerator FromShrinkingToNormalizing()
	{
		// Centres the player between the doors' normal x positions and sets its z 0.1 beyond the
		// left door's z.
		PlayerS.transform.position = new Vector3(Mathf.Lerp(LeftDoorNormalX,RightDoorNormalX,0.5f),PlayerS.transform.position.y
		                                         ,LeftDoor.transform.position.z + 0.1f);
		yield return new WaitForSeconds(0.2f);
		MenuBlackScreenScript BackGr = this.GetComponent<MenuBlackScreenScript>();
		
		BackGr.enabled = false;
		
		CurrChangingState = ChangingStates.Normalizing;

		
		Trackington.PlayOneShotOnSpecific(this.audio,AuClips[3].Clip);
		
		// Transparent white, so the fade starts from alpha 0.
		TemperColor = Color.white;
		TemperColor.a = 0;

		StopAllCoroutines();
	}
	
	void  ElevatorEnterFunction ()
	{
		if (PlayerHere == true)
		{
			switch(Inputter.CurrentInput)
			{
				case Explore_Movement.InputType.MouseAndKey:
				if (Input.GetKeyDown (KeyCode.Return))
					
				{
					EnterVator();
				}
				break;
				case Explore_Movement.InputType.PcController:
				if(Input.GetButtonDown("joystick button 2"))
				{
					EnterVator();
				}
				break;
			}
			
		}
	}
	void EnterVator()
	{
		// Entry needs the player exploring and grounded. Setting Over_State to Other, zeroing
		// velocity and playing the idle animation for the facing side hold the player still during
		// the transition.
		if(Inputter.Over_State == Explore_Movement.Player_States.Exploring && Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded)
		{
			
			LimitedAccept = true;
			Inputter.Over_State = Explore_Movement.Player_States.Other;
			Explore_Movement Mover = PlayerS.GetComponent<Explore_Movement> ();
			if (Mover.right == true)
			{
				PlayerS.GetComponent<tk2dSpriteAnimator> ().Play ("R Idle");
			} else
			{
				PlayerS.GetComponent<tk2dSpriteAnimator> ().Play ("L Idle");
			}
			PlayerS.rigidbody.velocity = Vector3.zero;
			
			CurrChangingState = ChangingStates.Shrinking;
			
			CurrElevatorState = ElevatorStates.Changing;
			
			Trackington.PlayOneShotOnSpecific(this.audio,AuClips[1].Clip);
		}
	}
	void  ExitVator ()
	{
		// Returns the player to Exploring and the elevator to Idling, which allows entry again.
		LimitedAccept = false;
		Inputter.Over_State = Explore_Movement.Player_States.Exploring;
		MenuBlackScreenScript BackGr = this.GetComponent<MenuBlackScreenScript> ();
		BackGr.enabled = false;
		CurrElevatorState = ElevatorStates.Idling;
	}
	
	void GuiDrawerMethod ()
	{
		GUI.color = TemperColor;
		
		GUI.color = Color.white;
	}
}
