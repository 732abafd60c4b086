/*
 * Plays a scripted intro after the player picks up a sword, as a per-frame state machine driven
 * from Update, with OnGUI drawing according to the same state. When the sword dialog opens, the
 * player is stopped and the scene objects are swapped. When the dialog closes, a pick-up box
 * slides in, holds for a set time and slides back out, and then a first dialog runs. Afterwards a
 * character walks right to a target x, a second dialog runs, the character walks left, and 1.4 s
 * later a full-screen texture fades in before the next level loads. GuiColorer's alpha is shared
 * by both drawing modes and is set by the states.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class FourthIntroManager : MonoBehaviour 
{
	/// <summary>
	/// How this script works: 
	/// -On the first boot, it awaits for player interatction w/ sword;
	/// -When the sword dialog is over, a box showing the picked up weapon
	/// slides in, stays for a while and slides out;
	/// -When the above is finished, the big guy will appear, and start walkin to the right, then 
	/// start dialog, then walk to the left while the screen fades to the next level
	/// (everything on this script deals with co-ords and animations)
	/// </summary>

	public enum ManagerStates
	{
		Idle,    

		OverSword,   

		TalkingAmino,   

		Fading,

		ShowingPickUp,
		PickHolding,
		PickLeaving,

		AwaitingAmino,

		WhoThere
	}

	//
	//EXTERNAL ST7UFF
	public GameObject LosTerrybles;

	private Color GuiColorer = Color.white;

	public DialogScript SwordDialogger;
	private bool StartedTalk = false;

	public DialogScript FirstDiag;
	public DialogScript SecondDiag;

	public GameObject PlayerS;
	public GameObject PPickup;
	private Explore_Movement Explorer;
	private tk2dSpriteAnimator PlayAmminator;

	public GameObject TheAminowana;
	private tk2dSpriteAnimator AminoAmminator;
	public float AminowanaSpeed;
	public float AminowanaTargetX;

	/// <summary>
	/// Slot 0 is when the hold ends, and slots 1 and 2 are the hold start and the current time.
	/// Slot 3 is the y where sliding in stops, slot 4 the y step per Update, slot 5 the hold
	/// length, and slot 6 the y where sliding out stops.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public Texture2D Filter;
	public float FadeSpeed;

	public AudioClip[] Clips;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	//
	//BOX AND TEXT GUI
	//
	public Rect BaseRect;

	public Texture2D BoxText;
	public Rect BoxRect;

	public string Line1;
	public int Line1OffsetX;
	public int Line1OffsetY;

	public string Line2;
	public int Line2OffsetX;
	public int Line2OffsetY;

	public string Line3;
	public int Line3OffsetX;
	public int Line3OffsetY;

	public GUIStyle LettersStyle;
	private Matrix4x4 Matrixt;

	/// <summary>
	/// VARIABLES
	/// </summary>
	/// 
	public ManagerStates CurrState;

	//
	//AWWW SO CUTE
	//
	private bool StartedGoing;
	private bool Pickec;

	/// <summary>
	/// Alpha starts at 0, so nothing drawn by OnGUI shows until a state raises it.
	/// </summary>
	void Start () 
	{
		StartedTalk = false;

		Explorer = PlayerS.GetComponent<Explore_Movement> ();
		PlayAmminator = PlayerS.GetComponent<tk2dSpriteAnimator> ();

		AminoAmminator = TheAminowana.GetComponent<tk2dSpriteAnimator> ();

		GuiColorer.a = 0;
	}

	void Update () 
	{
		UberM ();
	}

	/// <summary>
	/// GUI.color applies GuiColorer's alpha to everything drawn here. Fading uses the identity
	/// matrix so the filter covers the real screen. The pick-up states draw the box and three
	/// labels through the matrix returned by ScreenMatrixAdjuster, all placed relative to BaseRect.
	/// </summary>
	void OnGUI ()
	{
		GUI.depth = 0;
		GUI.color = GuiColorer;

		if (CurrState == ManagerStates.Fading) 
		{			
			GUI.matrix = Matrix4x4.identity;
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Filter);
		} 
		else
			if (CurrState == ManagerStates.ShowingPickUp || CurrState == ManagerStates.PickHolding || CurrState == ManagerStates.PickLeaving)
		    {
				Matrixt = Trackingtong.ScreenMatrixAdjuster (Matrixt);

				GUI.matrix = Matrixt;

				GUI.DrawTexture (DrawerAdderM (BoxRect.x, BoxRect.y, BoxRect.width, BoxRect.height), BoxText);

				GUI.Label (DrawerAdderM(Line1OffsetX, Line1OffsetY, 1, 1), Line1, LettersStyle);
				GUI.Label (DrawerAdderM(Line2OffsetX, Line2OffsetY, 1, 1), Line2, LettersStyle);
				GUI.Label (DrawerAdderM(Line3OffsetX, Line3OffsetY, 1, 1), Line3, LettersStyle);
			}
	}

	/// <summary>
	/// Offsets BaseRect by the given amounts. With BaseRect at (100, 50, 200, 30), offsets (10, 5,
	/// 1, 1) give (110, 55, 201, 31), which lets the labels follow the box as it slides.
	/// </summary>
	Rect DrawerAdderM (float AddToX, float AddToY, float AddToSiX, float AddToSiY)
	{
		Rect MyRect = new Rect (BaseRect.x + AddToX, BaseRect.y + AddToY, 
		                        BaseRect.width + AddToSiX, BaseRect.height + AddToSiY);

		return MyRect;
	}

	void UberM ()
	{
		switch (CurrState) 
		{
		case ManagerStates.Idle:
			IdleM ();
			break;

		case ManagerStates.OverSword:
			OnSwordM ();
			break;

		case ManagerStates.ShowingPickUp:
			ShowingPickUpM ();
			break;

		case ManagerStates.PickHolding:
			PickUpHoldingM ();
			break;

		case ManagerStates.PickLeaving:
			PickLeavingM ();
			break;

		case ManagerStates.WhoThere:
			WhoThereM ();
			break;

		case ManagerStates.AwaitingAmino:
			AwaitingAminoM ();
			break;

		case ManagerStates.TalkingAmino:
			TalkingAminoM ();
			break;

		case ManagerStates.Fading:
			FadingM ();
			break;
		}
    }

	/// <summary>
	/// Keeps the character walking left while alpha rises by FadeSpeed each Update. With FadeSpeed
	/// at 0.05, the level loads about 20 frames after fading starts.
	/// </summary>
	void FadingM ()
	{
		AminoAmminator.Play ("Aminowana L Walk");

		TheAminowana.transform.Translate (Vector3.left * AminowanaSpeed * 
		                                  Time.deltaTime);

		if (GuiColorer.a < 1)
			GuiColorer.a += FadeSpeed;
		else
			Application.LoadLevel ("Castle Intro Main Room");
	}

	/// <summary>
	/// Delays the fade by 1.4 s of scaled time after the character starts leaving.
	/// </summary>
	IEnumerator WaitToFade ()
	{
		yield return new WaitForSeconds (1.4f);

		CurrState = ManagerStates.Fading;
	}

	/// <summary>
	/// Once the second dialog closes, walks the character left each frame. StartedGoing makes sure
	/// the fade coroutine starts only once.
	/// </summary>
	void TalkingAminoM ()
	{
		KeepPlayerInOther ();

		if (SecondDiag.enabled == false)
		{
			AminoAmminator.Play ("Aminowana L Walk");

			Trackingtong.PlayLoopedOnSpecific (TheAminowana.audio, Clips [0]);

			TheAminowana.transform.Translate (Vector3.left * AminowanaSpeed * 
			                                  Time.deltaTime);

			if (StartedGoing == false)
			{
				StartCoroutine (WaitToFade ());
				StartedGoing = true;
			}
		}
	}

	/// <summary>
	/// Walks the character right at AminowanaSpeed per second until its x reaches AminowanaTargetX.
	/// It then idles the character, opens the second dialog and drops the X freeze set in IdleM,
	/// keeping rotation and Z frozen.
	/// </summary>
	void AwaitingAminoM ()
	{
		PlayAmminator.Play ("L Idle");

		if (TheAminowana.transform.position.x < AminowanaTargetX)
		{
			AminoAmminator.Play ("Aminowana R Walk");
			Trackingtong.PlayLoopedOnSpecific (TheAminowana.audio, Clips [0]);

			TheAminowana.transform.Translate (Vector3.right * AminowanaSpeed * 
			                                  Time.deltaTime);
		} 
		else 
		{
			AminoAmminator.Play ("Aminowana R Idle");
			Trackingtong.PlayLoopedOnSpecific (TheAminowana.audio, Clips [1]);

			TheAminowana.audio.Stop ();

			SecondDiag.enabled = true;

			CurrState = ManagerStates.TalkingAmino;

			PlayerS.rigidbody.constraints = 
				RigidbodyConstraints.FreezeRotation |
				RigidbodyConstraints.FreezePositionZ;
		}
	}

	/// <summary>
	/// After the first dialog, turns the player to face left in the Interacting state before the
	/// character walks in.
	/// </summary>
	void WhoThereM ()
	{
		if (FirstDiag.enabled == false)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;

			Explorer.left = true;
			Explorer.right = false;

			CurrState = ManagerStates.AwaitingAmino;
		}
	}

	/// <summary>
	/// Moves the box up by Values[4] each Update until its y is at or above Values[6]. It then
	/// hides the GUI and starts the first dialog, keeping the player stopped throughout.
	/// </summary>
	void PickLeavingM ()
	{
		KeepPlayerInOther ();

		Explorer.MovementVector = Vector3.zero;
		PlayerS.rigidbody.velocity = Vector3.zero;

		if (BaseRect.y > Values [6].ParamValue)
			BaseRect.y -= Values[4].ParamValue;
		else
		{
			GuiColorer.a = 0;

			if (Explorer.Over_State != Explore_Movement.Player_States.Other)
				Explorer.Over_State = Explore_Movement.Player_States.Other;
			 
			Explorer.MovementVector = Vector3.zero;
			PlayerS.rigidbody.velocity = Vector3.zero;

			//
			//START DIALOF
			//
			FirstDiag.enabled = true;
			CurrState = ManagerStates.WhoThere;
		}
	}

	/// <summary>
	/// Holds the box in place until Time.time passes the end time set when sliding in finished.
	/// </summary>
	void PickUpHoldingM ()
	{
		Values [2].ParamValue = Time.time;

		if (Values[2].ParamValue > Values[0].ParamValue)
			CurrState = ManagerStates.PickLeaving;  
	}

	/// <summary>
	/// Moves the box by Values[4] each Update until y reaches Values[3]; for example, from y -100
	/// with target 20 and step 10 it takes 12 steps. It then stamps the hold start and sets the
	/// hold end to that start plus Values[5].
	/// </summary>
	void ShowingPickUpM ()
	{
		KeepPlayerInOther ();

		Explorer.MovementVector = Vector3.zero;
		PlayerS.rigidbody.velocity = Vector3.zero;

		if (BaseRect.y < Values[3].ParamValue)
			BaseRect.y += Values[4].ParamValue;
		else
		{
			Values [2].ParamValue = Time.time;
			Values [1].ParamValue = Values [2].ParamValue;
			Values [0].ParamValue = Values [1].ParamValue + Values [5].ParamValue;
			CurrState = ManagerStates.PickHolding;    
		}
	}
	
	/// <summary>
	/// Keeps the player stopped in the Other state. Once the first dialog is closed, it plays the
	/// sword talk clip for the side the player faces and shows the pick-up box.
	/// </summary>
	void OnSwordM ()
	{
		KeepPlayerInOther ();   
		
		Explorer.MovementVector = Vector3.zero;
		PlayerS.rigidbody.velocity = Vector3.zero;
		
		if (FirstDiag.enabled == false)
		{
			if (Explorer.Over_State != Explore_Movement.Player_States.Other)
				Explorer.Over_State = Explore_Movement.Player_States.Other;
			
			if (Explorer.right == true)           
				PlayAmminator.Play ("Sword R Talk");
			
			else if (Explorer.left == true)
				PlayAmminator.Play ("Sword L Talk");

			GuiColorer.a = 1;

			CurrState = ManagerStates.ShowingPickUp;
		}
	}

	void KeepPlayerInOther ()
	{
		if (Explorer.Over_State != Explore_Movement.Player_States.Other)
			Explorer.Over_State = Explore_Movement.Player_States.Other;
	}

	/// <summary>
	/// Two guards on StartedTalk split this into a one-time start and an end. On the first frame
	/// the sword dialog is enabled, it swaps which scene objects are active, stops the player and
	/// freezes its X position. On the first frame after that dialog is disabled, it shows the
	/// pick-up box.
	/// </summary>
	void IdleM ()
	{
		if (StartedTalk == false && SwordDialogger.enabled == true)
		{  
			StartedTalk = true;

			TheAminowana.SetActive(true);
			LosTerrybles.SetActive (false);

			Explorer.Over_State = Explore_Movement.Player_States.Other;
			
			if (Explorer.right == true)           
				PlayAmminator.Play ("Sword R Talk");
			
			else if (Explorer.left == true)
				PlayAmminator.Play ("Sword L Talk");
			
			Explorer.MovementVector = Vector3.zero;
			PlayerS.rigidbody.velocity = Vector3.zero;
			
			PlayerS.rigidbody.constraints = 
				RigidbodyConstraints.FreezeRotation |
					RigidbodyConstraints.FreezePositionZ |
					RigidbodyConstraints.FreezePositionX;
		}
		
		if (StartedTalk == true && SwordDialogger.enabled == false)
		{
			if (Explorer.Over_State != Explore_Movement.Player_States.Other)
				Explorer.Over_State = Explore_Movement.Player_States.Other;
			
			GuiColorer.a = 1;
			
			CurrState = ManagerStates.ShowingPickUp;
		}
	}

}
