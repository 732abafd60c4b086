/*
 * Plays a longer one-time scene with Tim, two boss characters, silver keys and two story gates,
 * gated by the AblingPref PlayerPref. Update runs a state machine through CurrState. Each handler
 * waits for one thing: the dialog component turning itself off, a deadline in Values[0] passing,
 * the camera arriving within Values[3] of a target, or a gate reporting Open. It then triggers the
 * next action. OnGUI draws a full-screen fade during the three fade states, and the fade alpha is
 * stepped each frame by FadingInM and FadingOutM. The ending clears AblingPref, sets TimPref to 1,
 * restores the camera speed saved during the fade and deactivates this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreeHubSceneManagerScr : MonoBehaviour 
{
	///A PlayerPref to check for whether this should be able to activate or not
	public string AblingPref;
	///A PlayerPref that gets set to true at the end of this sequence
	public string TimPref;

	public GameObject TimObjt;
	public GameObject TimBeatenObjt;

	public GameObject AntBoss;
	public GameObject MothBoss;

	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private Character_Follow CameraMan = new Character_Follow();

	/// <summary>
	/// The handlers read these slots by index. [2] is the current time, [1] the time the last wait
	/// began and [0] its deadline. [3] is the camera arrival tolerance. [4] to [9], [11] and [12]
	/// are wait lengths, and [10] is the per-frame fade step. [6], [13] and [14] are movement
	/// speeds. [15] keeps the camera's original speed and [16] is the speed used while the bosses
	/// leave.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	/// <summary>
	/// Conversations are taken by index 0 to 6, in the order the states reach them.
	/// </summary>
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	/// <summary>
	/// Sounds[0] plays on each hit cue in AwaitingHitsM and Sounds[1] when the keys appear.
	/// </summary>
	public List<AbcSoundArray> Sounds = new List<AbcSoundArray>();


	public GameObject BossesTalker;
	public GameObject[] SilverKeys;
	/// <summary>
	/// The ant and moth bosses are teleported to these positions at the peak of the fade, while the
	/// screen is fully covered.
	/// </summary>
	public Vector3 AntLeavePos;
	public Vector3 MothLeavePos;


	
	public StoryGateManagerScr ShieldGate;
	public StoryGateManagerScr SlingGate;

	public GameObject DialogObjt;
	private DialogScript Dialogger;


		/////////////////////////"Fading out stuffs"
	public Texture2D Filter;
	
	/// <summary>
	/// The alpha of this color is animated by the fade handlers; GUI.color tints the Filter texture
	/// with it.
	/// </summary>
	public Color GuiColor;
	public int GuiDepther;
	
	//Our status and Setup
	public enum Staters
	{
		AwaitingPlayer,
		ElizabethTalking1,
		AwaitingSwitchToTim,
		TimTalking,
		TimLeaving,
		ElizabethTalking2,
		AwaitingHits,
		ElizabethTalking3,
		MovingCameraToTim2,
		BossesTalking1,
		ShowingKeys,
		AfterKeysWait,
		FadingIn,
		FadeWaiting,
		FadingOut,
		AwaitingShieldGate,
		AntLeaving,
		MovingToMoth,
		AwaitingSlingGate,
		MothLeaving,
		MovingToPlayer2,
		FinalTalking,
		AwaitingLanding,
		MovingToTim1,
		MovingToPlayer1,
		BossesTalking2

	}
	public Staters CurrState;
	

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	/// <summary>
	/// Set after the first hit cue in AwaitingHitsM. It makes the second cue start the next
	/// conversation, and nothing clears it again.
	/// </summary>
	private bool Halfed;
	
	// Use this for initialization
	void Start () 
	{
		CameraMan = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
		Dialogger = DialogObjt.GetComponent<DialogScript>();

		CurrState = Staters.AwaitingPlayer;

		// GetInt returns 0 for a missing key, so the scene is disabled unless the pref was set to
		// exactly 1.
		if(PlayerPrefs.GetInt(AblingPref) !=1)
		{
			gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter(Collider Detektor)
	{
		if(CurrState==Staters.AwaitingPlayer)
		{
		  // PlayerS is null until UberM locates the player, so earlier trigger hits do nothing.
		  if(Detektor.gameObject == PlayerS)
		  {
			    Explorer.Over_State = Explore_Movement.Player_States.Interacting;

				CameraMan.OtherToFollow = PlayerS;
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
				// The bosses' own talker is hidden for the whole scene.
				BossesTalker.SetActive(false);

				CurrState = Staters.AwaitingLanding;
		  }
		}
	}

	
	// Update is called once per frame
	void Update () 
	{
		UberM();
	}

	void OnGUI()
	{
		// The overlay is drawn only in these three states. When FadingOutM reaches alpha 0 and
		// moves on, drawing stops.
		if(CurrState==Staters.FadingIn||CurrState==Staters.FadeWaiting||CurrState==Staters.FadingOut)
		{
			GUI.color=GuiColor;
			GUI.depth = GuiDepther;
			GUI.DrawTexture(new Rect(0f,0f,Screen.width,Screen.height),Filter);
		}
	}

	private void UberM()
	{
		// Finding the player takes separate frames: first PlayerS, then its Explore_Movement. No
		// state handler runs until both exist.
		if(Explorer == null)
		{
			if(PlayerS == null)
			{
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			}
			else
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		}
		else
		{
			switch(CurrState)
			{
			case Staters.AwaitingPlayer:
				break;
			case Staters.AwaitingLanding:
				AwaitingLandingM();
				break;
			case Staters.ElizabethTalking1:
				
				ElizabethTalking1M();
				
				break;

			case Staters.AwaitingSwitchToTim:

				// KeepPlayerInteractingM runs before each of these handlers, which keeps the
				// player locked while the cutscene plays. FadingOut and every state after it no
				// longer call it.
				KeepPlayerInteractingM();
				
				WaitingToTim1M();
				
				break;

			case Staters.MovingToTim1:
				
				MovingToTim1M();
				
				break;

			case Staters.TimTalking:

				KeepPlayerInteractingM();
				
				TimTalking1M();
				
				break;

			case Staters.TimLeaving:

				KeepPlayerInteractingM();

				TimLeavingM();
				
				break;

			case Staters.MovingToPlayer1:
				
				KeepPlayerInteractingM();
				
				MovingToPlayer1M();
				
				break;

			case Staters.ElizabethTalking2:

				KeepPlayerInteractingM();
				
				ElizabethTalking2M();
				
				break;
			case Staters.AwaitingHits:

				KeepPlayerInteractingM();

				AwaitingHitsM();

				break;
			case Staters.ElizabethTalking3:

				KeepPlayerInteractingM();

				ElizabethTalking3M();

				break;
			case Staters.MovingCameraToTim2:

				MovingToTim2M();

				break;

			case Staters.BossesTalking1:

				KeepPlayerInteractingM();

				BossesTalking1M();

				break;

			case Staters.ShowingKeys:

				KeepPlayerInteractingM();

				ShowingKeysM();

				break;

			case Staters.BossesTalking2:

				KeepPlayerInteractingM();

				BossesTalking2M();

				break;
			case Staters.AfterKeysWait:

				KeepPlayerInteractingM();

				AfterKeysWaitM();

				break;

			case Staters.FadingIn:

				KeepPlayerInteractingM();

				FadingInM();

				break;

			case Staters.FadeWaiting:

				KeepPlayerInteractingM();

				FadeHoldingM();

				break;
			case Staters.FadingOut:

				FadingOutM();

				break;

			case Staters.AwaitingShieldGate:

				AwaitingShieldGateM();

				break;
			case Staters.AntLeaving:
				
				AntLeavingM();
				
				break;

			case Staters.MovingToMoth:
				
				MovingToMothM();
				
				break;
			case Staters.AwaitingSlingGate:
				
				AwaitingSlingGateM();
				
				break;
			case Staters.MothLeaving:
				
				MothLeavingM();
				
				break;

			case Staters.MovingToPlayer2:
				
				MovingToPlayer2M();
				
				break;

			case Staters.FinalTalking:
				
				FinalTalkingM();
				
				break;

			default:
				break;
			}
		}
	}

	private void FinalTalkingM()
	{
		if(!Dialogger.enabled)
		{
			// Puts back the camera speed that FadingInM saved in Values[15] before the camera
			// returns to the player.
			CameraMan.spped = Values[15].ParamValue;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

			// Clearing AblingPref makes Start disable this object on later loads. Setting TimPref
			// to 1 records that the sequence has finished.
			PlayerPrefs.SetInt(AblingPref,0);
			PlayerPrefs.SetInt(TimPref,1);
			gameObject.SetActive(false);
		}
	}

	private void MovingToPlayer2M()
	{
		// The moth keeps walking off while the camera travels back to the player. When the camera
		// arrives, the moth is hidden and the final conversation opens.
		if(CheckIfCameraArrivedM(PlayerS.transform.position))
		{
			MothBoss.SetActive(false);
			
			Dialogger.Dialogs= Dialogs[6].Dialogs;
			
			Dialogger.enabled = true;
			
			CurrState=Staters.FinalTalking;
		}
		else
		{
			MoveBossM(MothBoss,Values[14].ParamValue);
		}
	}

	private void MothLeavingM()
	{
		Values[2].ParamValue = Time.time;
		
		// The deadline is the moment the sling gate opened plus Values[12]. The moth moves on
		// every frame of this wait, including the frame when the state changes.
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			CameraMan.OtherToFollow = PlayerS;
			
			CurrState = Staters.MovingToPlayer2;
		}
		MoveBossM(MothBoss,Values[14].ParamValue);
	}

	private void AwaitingSlingGateM()
	{
		if(SlingGate.CurrState == StoryGateManagerScr.Staters.Open)
		{
			Values[2].ParamValue = Time.time;
			
			Values[1].ParamValue = Values[2].ParamValue;
			// The moth's wait uses the same length, Values[12], as the ant's wait.
			Values[0].ParamValue = Values[12].ParamValue+Values[1].ParamValue;
			
			CurrState = Staters.MothLeaving;
		}
	}
	private void MovingToMothM()
	{
		// The ant keeps moving until the camera reaches the moth. Then the ant is hidden and the
		// sling gate is told to rise.
		if(CheckIfCameraArrivedM(MothBoss.transform.position))
		{
			AntBoss.SetActive(false);

			SlingGate.MakeRiseM();
			
			CurrState=Staters.AwaitingSlingGate;
		}
		else
		{
			MoveBossM(AntBoss,Values[13].ParamValue);
		}

	}

	private void AntLeavingM()
	{
		Values[2].ParamValue = Time.time;
		
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			CameraMan.OtherToFollow = MothBoss;
			
			CurrState = Staters.MovingToMoth;
		}

		MoveBossM(AntBoss,Values[13].ParamValue);
	}

	/// <summary>
	/// Moves the boss along its negative right axis by Speed units per second, scaled by frame time
	/// so speed does not depend on frame rate.
	/// </summary>
	private void MoveBossM(GameObject BossObjt, float Speed)
	{
		BossObjt.transform.Translate((-BossObjt.transform.right)*Speed * Time.deltaTime);
	}

	private void AwaitingShieldGateM()
	{
		// Waits for the shield gate, raised at the end of the fade, to report Open. The ant then
		// starts its run animation and gets Values[12] seconds of walking.
		if(ShieldGate.CurrState == StoryGateManagerScr.Staters.Open)
		{
			AntBoss.GetComponent<tk2dSpriteAnimator>().Play("X Ant Rover L Run");

			Values[2].ParamValue = Time.time;
			
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[12].ParamValue+Values[1].ParamValue;

			CurrState = Staters.AntLeaving;
		}
	}

	private void FadingOutM()
	{
		// The alpha drops by Values[10] each frame, so the fade length depends on frame rate. For
		// example, a step of 0.05 takes 20 frames to go from 1 to 0 or back.
		if(GuiColor.a>0f)
		{
			GuiColor.a-=Values[10].ParamValue;
		}
		else
		{
			ShieldGate.MakeRiseM();
			CurrState = Staters.AwaitingShieldGate;
		}
	}


	private void FadeHoldingM()
	{
		Values[2].ParamValue = Time.time;
		
		// Values[0] is the fade peak plus Values[11]. Alpha is reset to exactly 1 because the
		// fade-in may have overshot it.
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			GuiColor.a = 1f;
			
			CurrState = Staters.FadingOut;
		}
	}

	private void FadingInM()
	{
		if(GuiColor.a <1f)
		{
			GuiColor.a+=Values[10].ParamValue;
		}
		else
		{
			    // The camera's current speed is saved to Values[15] before it is replaced with
			    // Values[16]. FinalTalkingM restores it.
			    Values[15].ParamValue = CameraMan.spped;

			    CameraMan.spped = Values[16].ParamValue;

				// The bosses move while the screen is fully covered, so the jump to their leaving
				// positions is hidden.
				AntBoss.transform.position = AntLeavePos;
				MothBoss.transform.position = MothLeavePos;

				CameraMan.OtherToFollow = AntBoss;
				
				Values[2].ParamValue = Time.time;
				
				Values[1].ParamValue = Values[2].ParamValue;
				Values[0].ParamValue = Values[11].ParamValue+Values[1].ParamValue;

				CurrState = Staters.FadeWaiting;
		}
	}

	private void AfterKeysWaitM()
	{
		Values[2].ParamValue = Time.time;
		
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			// The fade starts from fully transparent.
			GuiColor.a = 0f;
			
			CurrState = Staters.FadingIn;
		}
	}

	private void BossesTalking2M()
	{
		if(!Dialogger.enabled)
		{
			// The keys were already hidden in ShowingKeysM, so hiding them again here has no
			// visible effect.
			SilverKeysAblingM(false);
			Values[2].ParamValue = Time.time;
			
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[9].ParamValue+Values[1].ParamValue;
		
			CurrState = Staters.AfterKeysWait;
		}
	}

	private void ShowingKeysM()
	{
		Values[2].ParamValue = Time.time;
		
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			SilverKeysAblingM(false);

			Dialogger.Dialogs= Dialogs[5].Dialogs;
			
			Dialogger.enabled = true;

			CurrState = Staters.BossesTalking2;
		}
	}

	private void BossesTalking1M()
	{
		if(!Dialogger.enabled)
		{
			SilverKeysAblingM(true);

			Trackingtong.PlayOneShotOnSecondary(Sounds[1].Sound);
		
			Values[2].ParamValue = Time.time;
		
			Values[1].ParamValue = Values[2].ParamValue;
			// The keys stay visible for Values[8] seconds, counted from when the dialog closed.
			Values[0].ParamValue = Values[8].ParamValue+Values[1].ParamValue;

			CurrState = Staters.ShowingKeys;
		}
	}

	private void SilverKeysAblingM(bool ToMake)
	{
		// Every entry of SilverKeys must be non-null; SetActive on a missing entry throws.
		for(int i=0;i<SilverKeys.Length;i++)
		{
			SilverKeys[i].SetActive(ToMake);
		}
	}

	private void MovingToTim2M()
	{
		// The target is the beaten Tim that ElizabethTalking3M has just activated, and the camera
		// is already following it.
		if(CheckIfCameraArrivedM(TimBeatenObjt.transform.position))
		{
			Dialogger.Dialogs= Dialogs[4].Dialogs;

			Dialogger.enabled = true;

			CurrState = Staters.BossesTalking1;
		}
	}

	private void ElizabethTalking3M()
	{
		if(!Dialogger.enabled)
		{
			// The beaten Tim and both bosses appear only now, after the player has heard the hit
			// cues.
			TimBeatenObjt.SetActive(true);
			AntBoss.SetActive(true);
			MothBoss.SetActive(true);
			
			CameraMan.OtherToFollow = TimBeatenObjt;
			
			CurrState=Staters.MovingCameraToTim2;
		}
	}

	private void AwaitingHitsM()
	{
		Values[2].ParamValue = Time.time;
		
		// Each time the deadline passes, Sounds[0] plays and the timer restarts for another
		// Values[7] seconds. The conversation starts only on the second pass. For example, with
		// Values[7] at 1.5 and the wait starting at 10 s, sounds play at 11.5 s and 13 s, and
		// dialog 3 opens at 13 s.
		if(Values[2].ParamValue>Values[0].ParamValue)
		{

			Trackingtong.PlayOneShotOnSecondary(Sounds[0].Sound);

			if(Halfed)
			{
				Dialogger.Dialogs= Dialogs[3].Dialogs;
				
				Dialogger.enabled = true;
				
				CurrState=Staters.ElizabethTalking3;
			}
			
			Halfed=true;
			
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[7].ParamValue+Values[1].ParamValue;
		}
	}

	private void ElizabethTalking2M()
	{
		if(!Dialogger.enabled)
		{
			Values[2].ParamValue = Time.time;
			
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[7].ParamValue+Values[1].ParamValue;
			
			CurrState = Staters.AwaitingHits;
		}
	}

	private void MovingToPlayer1M()
	{
		// Tim keeps moving while the camera returns to the player. When it arrives, Tim is hidden
		// and the second conversation opens at the player's position.
		if(CheckIfCameraArrivedM(PlayerS.transform.position))
		{
			TimObjt.SetActive(false);
			
			DialogObjt.transform.position = PlayerS.transform.position;
			
			Dialogger.Dialogs= Dialogs[2].Dialogs;
			
			Dialogger.enabled = true;
			
			CurrState=Staters.ElizabethTalking2;
		}
		else
		{
		  TimLeaverMoverM();
		}
	}

	private void TimLeavingM()
	{
		Values[2].ParamValue = Time.time;
		
		// The deadline is the end of Tim's dialog plus Values[5]. Tim moves on every frame of this
		// wait.
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
				CameraMan.OtherToFollow = PlayerS;
			
				CurrState = Staters.MovingToPlayer1;
		}

		TimLeaverMoverM();
	}

	private void TimLeaverMoverM()
	{
		// Steps Tim along the unit vector toward TimBeatenObjt, scaled by Values[6] and the frame
		// time.
		Vector3 Dirfoo = (TimBeatenObjt.transform.position - TimObjt.transform.position).normalized;
		
		TimObjt.transform.Translate(Dirfoo*Values[6].ParamValue * Time.deltaTime);
	}

	private void TimTalking1M()
	{
		if(!Dialogger.enabled)
		{
			Values[2].ParamValue = Time.time;
			
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[5].ParamValue+Values[1].ParamValue;
			
			CurrState = Staters.TimLeaving;
		}
	}

	private void MovingToTim1M()
	{
		if(CheckIfCameraArrivedM(TimObjt.transform.position))
		{
			Dialogger.Dialogs= Dialogs[1].Dialogs;
			
			Dialogger.enabled = true;
			
			CurrState=Staters.TimTalking;
		}
	}

	private void WaitingToTim1M()
	{
		Values[2].ParamValue = Time.time;
		
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			CameraMan.OtherToFollow = TimObjt;

			CurrState = Staters.MovingToTim1;
		}
	}

	private void ElizabethTalking1M()
	{
		if(!Dialogger.enabled)
		{
			Values[2].ParamValue = Time.time;
			
			Values[1].ParamValue = Values[2].ParamValue;
			// Values[4] sets how long the camera stays on the player before it switches to Tim.
			Values[0].ParamValue = Values[4].ParamValue+Values[1].ParamValue;
			
			CurrState = Staters.AwaitingSwitchToTim;
		}
	}
	private bool CheckIfCameraArrivedM(Vector3 TargetPos)
	{
		bool DoneYahNah = false;
		TargetPos = new Vector3(TargetPos.x,
		                        TargetPos.y,
		                        TargetPos.z);
		
		Vector3 CameraPos = CameraMan.transform.position;
		
		// Arrival means the camera lies inside a square of half-width Values[3] around the target,
		// and z is ignored. For example, a target at (5, 2) with a tolerance of 0.5 accepts camera
		// x from 4.5 to 5.5 and y from 1.5 to 2.5.
		if( CameraPos.x >= TargetPos.x-Values[3].ParamValue
		   && CameraPos.x <= TargetPos.x+Values[3].ParamValue
		   && CameraPos.y >= TargetPos.y-Values[3].ParamValue
		   && CameraPos.y <= TargetPos.y+Values[3].ParamValue)
		{
			DoneYahNah = true;
		}
		return DoneYahNah;
	}

	private void AwaitingLandingM()
	{
		// Once the player is grounded, Tim is shown, the ant is set to its idle animation and the
		// first conversation opens at the player's position.
		if(Explorer.GroundBelow)
		{
			AntBoss.GetComponent<tk2dSpriteAnimator>().Play("X Ant Rover L Idle");

			TimObjt.SetActive(true);
			
			Explorer.left = false;
			Explorer.right = true;

			DialogObjt.transform.position = PlayerS.transform.position;
			
			Dialogger.Dialogs= Dialogs[0].Dialogs;
			
			Dialogger.enabled = true;

			CurrState = Staters.ElizabethTalking1;
		}
	}

	/// <summary>
	/// Reasserts the Interacting state each frame in case another script changed it during the
	/// scene.
	/// </summary>
	private void KeepPlayerInteractingM()
	{
		if(Explorer.Over_State != Explore_Movement.Player_States.Interacting)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}
}
