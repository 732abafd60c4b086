/*
 * Runs a scripted cutscene as a state machine. Update calls UberM each frame, and UberM hands off
 * to one method per CurrState; most of these wait until the current time (Values[2]) passes an end
 * time (Values[0]), then set a new start/end window and the next state. OnGUI reads the same
 * CurrState to draw a white fade, glitch overlays that GlitchPrepM builds from a captured
 * screenshot, or a heartbeat image that grows as it fades. The sequence is: fade, camera zoom-out,
 * glitch bursts, repeated freeze/heartbeat cycles, a camera swap, a player spin while the view
 * turns, then two dialogs and a return to player-following camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class TheGlitchedTransitionScr : MonoBehaviour 
{
	
	/// <summary>
	/// Every index below is hard-coded across the script, so the list must keep this order and hold
	/// at least 49 entries. Entries 0, 1, 2, 7, 35 and 41 are rewritten at runtime; the rest are
	/// only read as settings.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();//0 endTime, 1 StartTime,2 CurrTime, 3 NormWorldDuration 
//4 ToBigWorldDuration 5 BigWorldTarget 6 BigWorldDuration 7 Last timeScale 8 new TimeScale
//9 MinRectBlocks 10 MaxRectBlocks 11 MinRectHeight 12 MaxRectHeight
//13 MaxWidthRandomAdd 14 MaxHeightRandomAdd 15 MaxRandomSizing 16 MaxRandomPosition
//17 MinLinesAmount 18 MaxLinesAmount, 19 MinLinesWidth 20 MinLinesHeight 21 MaxLinesHeight
//22 MinParadeDelays 23 MaxParadeDelays 24 GlitchParadeAmount 25 MinNumbaLetters 26 MaxNumbaLetters
//27 MinFrozenTimes 28 MaxFrozenTimes 29 MinHeartTime 30 MaxHeartTime 31 GlitchHeartBeatAmount
//32 ScreenExpandingAmount 33 ScreenExpandingHeight 34 FrontalWonderingTime 35 CurrRotationSpeed
//36 GoalRotationSpeed 37 AccelubstionPressure
//38 Time only turing 39 TimeOutMinDeLlifted 40 TimeOutMaxDelifted 41 TimeOut ending 42 DurationDifOfSpin 43 FinishingAccelerationSatisfaction 44 FinishingAccelerationAproximation 45 HoldingBeforeDialogTime 46 TimeToMakestalking 47 TimeToMakestalkingTiming 48 DistanceTogoToTalck
	public System.Collections.Generic.List<DialogPrefChooserScript> Dialogs = new System.Collections.Generic.List<DialogPrefChooserScript>();
	public GameObject PlayerS;                       
	Explore_Movement Explorer;
	public GameObject PuzzleMan;
	tk2dSpriteAnimator PuzzleMinator;
	public GameObject MrStitches;
	public GameObject MainCamera;
	Camera CameraMan;
	GlitchCutsceneCameraScr CameraScr;
	Character_Follow OrtoMan;
	PlayerTrackingFunctions Trackingtong=new PlayerTrackingFunctions();
	public GameObject SecondCamera;
	public GameObject ThirdCamera;
	public GameObject AnchorObjt;
	public GameObject DialogObjt;
	DialogScript Dialogger;
	public int GuiDepth;
	public Color GuiColor;
	public Texture2D WhiteFilter;
	public Texture2D ScreenImager;
	/// <summary>
	/// Frame-number deadline for the frame-counted states; it is compared with Time.frameCount, not
	/// with time.
	/// </summary>
	int ScreenFrame;
	/// <summary>
	/// Counts glitch bursts during FirstGlitching and heartbeats during HeartBeatM; it is reset to
	/// 0 when the glitch phase ends, so the heartbeat count starts fresh.
	/// </summary>
	int GlitchCounter;
	/// <summary>
	/// GlitchPrepM rebuilds this and the arrays below together each time it runs.
	/// </summary>
	Color[] GlitchColorHolder;
	Texture2D[] GlitchScreens;
	/// <summary>
	/// Paired by index with GlitchColorHolder.
	/// </summary>
	Rect[] RectsHolders;
	Color[] LinesColorHolder;
	/// <summary>
	/// Paired by index with LinesColorHolder.
	/// </summary>
	Rect[] LinesRects;
	/// <summary>
	/// Paired by index with BinariesRects and BinariesColors.
	/// </summary>
	string[] BinariesStrings;
	Rect[] BinariesRects;
	Color[] BinariesColors;
	public GUIStyle LettersStyle;
	Rect HeartbeatRect;
	public Color[] GlitchScreenColors;
	public Color[] GlitchPixelColors;
	/// <summary>
	/// Position the main camera is moved to when it turns perspective in FinalHeartBeatM.
	/// </summary>
	public Vector3 CameraPooser;
	/// <summary>
	/// Its settings are copied onto the main camera once, and then this component is destroyed.
	/// </summary>
	public Camera CameraCopier;
	public enum Staters{StartFadeHolding,BigWorldHolding,NormalSceneHolding,FirstGlitching,FrozenWorld,HeartBeatWorld,FinalHeartBeat,FrontalPerspectiveHold,
		PlayerSpinningInplace,TheWorldTurning,WorldTurnedHolding,FrameState,GlitchState,PlayerSpinHolding,PlayerUnRotting,PuzzlemanTalking,PuzzleManLeaving,EveryOneTalking,Done}
	public Staters CurrState;
	/// <summary>
	/// State to enter after the screenshot and glitch frames; OnGUI also reads it to decide whether
	/// GlitchState draws.
	/// </summary>
	Staters NextState;
	/// <summary>
	/// True while a short flash glitch is showing during the spin states.
	/// </summary>
	bool Glitching;

	// Use this for initialization
	void Start () 
	{
		GlitchCounter=0;
		Explorer=PlayerS.GetComponent<Explore_Movement>();
		// The HUD alpha manager is switched off, and the HUD and all three GUI element colours are
		// set to fully transparent white.
		Color CurrColor=Color.white;
		CurrColor.a=0;
		PlayerS.GetComponent<HudAlphaManager>().enabled=false;
		PlayerS.GetComponent<HudAlphaManager>().AlphaColor=CurrColor;
		PlayerS.GetComponent<GuiCharacterElements>().ActColor=CurrColor;
		PlayerS.GetComponent<GuiCharacterElements2>().ActColor=CurrColor;
		PlayerS.GetComponent<GuiCharacterElements3>().ActColor=CurrColor;
		CameraMan=MainCamera.GetComponent<Camera>();
		CameraScr=MainCamera.GetComponent<GlitchCutsceneCameraScr>();
		OrtoMan=MainCamera.GetComponent<Character_Follow>();
		Dialogger=DialogObjt.GetComponent<DialogScript>();
   	    PuzzleMinator=PuzzleMan.GetComponent<tk2dSpriteAnimator>();
		GuiColor.a=1;
		// The first window ends Values[3] seconds from now; StartHoldingM waits for it while the
		// white filter is drawn.
		Values[1].ParamValue=Time.time;
		Values[0].ParamValue=Values[1].ParamValue+Values[3].ParamValue;
		CurrState=Staters.StartFadeHolding;
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		UberM();
	}
	void OnGUI()
	{
		// Depth and base colour apply to every draw in this call; the heartbeat and glitch draws
		// override GUI.color afterwards.
		GUI.depth=GuiDepth;
		GUI.color=GuiColor;
			switch (CurrState)
		{
		case Staters.StartFadeHolding:
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),WhiteFilter);
			break;
		case Staters.GlitchState:
			// GlitchState draws only when it is heading back into FirstGlitching; on its way to a
			// heartbeat state it draws nothing.
			if(NextState==Staters.FirstGlitching)
			{
				GlitchedDrawM();
			}
			break;
		case Staters.FirstGlitching:
			GlitchedDrawM();
			break;
		case Staters.HeartBeatWorld:
			HeartbeatDrawM();
			break;
		case Staters.FinalHeartBeat:
			HeartbeatDrawM();
			break;
		// The four spin states show the glitch only while a flash is active.
		case Staters.PlayerSpinningInplace:
		FlashGlitchDrawM();
		break;
		case Staters.PlayerSpinHolding:
		FlashGlitchDrawM();
		break;
		case Staters.TheWorldTurning:
		FlashGlitchDrawM();
		break;
		case Staters.PlayerUnRotting:
		FlashGlitchDrawM();
		break;
		}
	}
	void FlashGlitchDrawM()
	{
		if(Glitching)
		{
			GlitchedDrawM();
		}
	}
	void HeartbeatDrawM()
	{
			// The heartbeat image is tinted with the first binary-string colour, with alpha taken
			// from GuiColor's fade. This needs the last GlitchPrepM to have produced at least one
			// string.
			BinariesColors[0].a=GuiColor.a;
			GUI.color=BinariesColors[0];
			GUI.DrawTexture(HeartbeatRect,ScreenImager);
	}
	void GlitchedDrawM()
	{
		// Makes GuiColor opaque white; OnGUI applies it as the base tint on its next call, until a
		// heartbeat state lowers the alpha again.
		GuiColor=Color.white;
		// The screenshot fills the screen first; tinted blocks, binary strings and lines are
		// layered over it in that order.
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),ScreenImager);
		if(RectsHolders.Length>0)
		{
			for(int i=0;i<RectsHolders.Length;i++)
			{
				GUI.color=GlitchColorHolder[i];
				// Each block is the whole screenshot scaled and cropped into the rect, so it shows
				// as a resized, tinted copy of the screen.
				ScreenRandomPieceDrawerM(ScreenImager,RectsHolders[i]);
			}
		}
		if(BinariesStrings.Length>0)
		{
			for(int i=0;i<BinariesStrings.Length;i++)
			{
				GUI.color=BinariesColors[i];
				ScreenRandomStringDrawerM(BinariesStrings[i],BinariesRects[i]);
			}
		}
		if(LinesColorHolder.Length>0)
		{
			for(int i=0;i<LinesColorHolder.Length;i++)
			{
				GUI.color=LinesColorHolder[i];
				// Lines use the white texture, so each one is a solid bar of its colour.
				ScreenRandomPieceDrawerM(WhiteFilter,LinesRects[i]);
			}
		}
	}
	void ScreenRandomPieceDrawerM(Texture2D ToDraw, Rect Recter)
	{
		GUI.DrawTexture(Recter,ToDraw,ScaleMode.ScaleAndCrop);
	}
	void ScreenRandomStringDrawerM(string Liner,Rect Recter)
	{
		GUI.Label(Recter,Liner,LettersStyle);
	}
	void UberM()
	{
		// The current time is refreshed before dispatch, so every state compares against this
		// frame's time.
		Values[2].ParamValue=Time.time;
		switch (CurrState)
		{
		case Staters.FrameState:
			FrameStateM();
			break;
		case Staters.GlitchState:
			GlitchStateM();
			break;
		case  Staters.StartFadeHolding:
			StartHoldingM();
			break;
		case Staters.NormalSceneHolding:
			NormalWorldHoldingM();
			break;
		case Staters.BigWorldHolding:
			BigWorldHolding();
			break;
		case Staters.FirstGlitching:
			FirstGlitchM();
			break;
		case Staters.FrozenWorld:
			FrozenWorldM();
			break;
		case Staters.HeartBeatWorld:
			HeartBeatM();
			break;
		case Staters.FinalHeartBeat:
			FinalHeartBeatM();
			break;
		case Staters.FrontalPerspectiveHold:
			FrontalPerspectiveHoldM();
			break;
		case Staters.PlayerSpinningInplace:
			// Spin states also run the flash-glitch timer alongside their own motion.
			FastGlitchManagerM();
			PlayerSpinningInPlaceM();
			break;
		case Staters.PlayerSpinHolding:
			FastGlitchManagerM();
			PlayerSpinHoldingM();
			break;
		case Staters.TheWorldTurning:
			FastGlitchManagerM();
			TheWorldTurningTimeM();
			break;
		case Staters.PlayerUnRotting:
			FastGlitchManagerM();
			PlayerUnSpinningInPlaceM();
			break;
		case Staters.WorldTurnedHolding:
			WorldTurnerHoldingM();
			break;
		case Staters.PuzzlemanTalking:
			PuzzlemanTalkingM();
			break;
		case Staters.PuzzleManLeaving:
			PuzzleManLeavingM();
			break;
		case Staters.EveryOneTalking:
			EveryoneTalkingM();
			break;
		case Staters.Done:
			break;
		}
	}
	void EveryoneTalkingM()
	{
		// DialogScript turning itself off is the signal that the dialog has finished.
		if(Dialogger.enabled==false)
		{
			CameraScr.CameraFollow=GlitchCutsceneCameraScr.CameraStaters.FollowingPlayer;
			CameraScr.LookAtState=GlitchCutsceneCameraScr.LookingAtStates.FollowedForward;
			CameraScr.LookMode=GlitchCutsceneCameraScr.LookAtModes.Inmediate;
			CurrState=Staters.Done;
		}
	}
	void PuzzleManLeavingM()
	{
		// The second dialog starts once the player is more than Values[48] from PuzzleMan.
		// MakePuzzleLeaveM keeps moving PuzzleMan every frame, even after that.
		if(Vector3.Distance(PlayerS.transform.position,PuzzleMan.transform.position)>Values[48].ParamValue)
		{
			Explorer.Moving3D=true;
			Explorer.CurrRott=Explore_Movement.PlayerRotts.Left90;
			Explorer.left=true;
			Explorer.right=false;
			// The anchor goes halfway between the player and a point at the player's x with
			// MrStitches's y and z, framing both for the camera.
			AnchorObjt.transform.position=Vector3.Lerp(PlayerS.transform.position,new Vector3(PlayerS.transform.position.x,MrStitches.transform.position.y,MrStitches.transform.position.z),0.5f);
			Dialogger.Dialogs=Dialogs[1].Dialogs;
			Dialogger.enabled=true;
			CurrState=Staters.EveryOneTalking;
		}
		MakePuzzleLeaveM();
	}
	void MakePuzzleLeaveM()
	{
		// Moves at Values[47] per second, scaled by deltaTime.
		PuzzleMan.transform.Translate(PuzzleMan.transform.right*Values[47].ParamValue*Time.deltaTime);
	}
	void PuzzlemanTalkingM()
	{
		if(Dialogger.enabled==false)
		{
			Explorer.Over_State=Explore_Movement.Player_States.Interacting;
			CurrState=Staters.PuzzleManLeaving;
		}
	}
	void WorldTurnerHoldingM()
	{
		// After the hold, the time scale saved in Values[7] is restored. AnchorObjt became the
		// camera's OtherObjt in TheWorldTurningTimeM, so placing it midway frames the player and
		// PuzzleMan.
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			CameraScr.LookMode=GlitchCutsceneCameraScr.LookAtModes.Slow;
			Time.timeScale=Values[7].ParamValue;
			PuzzleMan.transform.position=new Vector3(PlayerS.transform.position.x,PuzzleMan.transform.position.y,PuzzleMan.transform.position.z);
			AnchorObjt.transform.position=Vector3.Lerp(PlayerS.transform.position,PuzzleMan.transform.position,0.5f);
			CameraScr.CameraFollow=GlitchCutsceneCameraScr.CameraStaters.FollowingOther;
			Dialogger.Dialogs=Dialogs[0].Dialogs;
			Dialogger.enabled=true;
			Explorer.right=true;
			Explorer.left=false;
			CurrState=Staters.PuzzlemanTalking;
		}
	}
	void PlayerUnSpinningInPlaceM()
	{
		// Deceleration: speed drops by Values[37] per second until it is at most Values[43]. The
		// spin then continues until the player's yaw is within Values[44] of 90 degrees; for
		// example, with 10 it snaps anywhere in (80,100).
		if(Values[35].ParamValue<=Values[43].ParamValue)
		{
			Vector3 EularWorld=PlayerS.transform.rotation.eulerAngles;
			if((EularWorld.y> 90-Values[44].ParamValue)&&(EularWorld.y<90+Values[44].ParamValue))
			{
				PlayerS.transform.rotation=Quaternion.Euler(0,90,0);
				// Opens a Values[45]-second hold before the first dialog.
				Values[1].ParamValue=Values[2].ParamValue;
				Values[0].ParamValue=Values[1].ParamValue+Values[45].ParamValue;
				CurrState=Staters.WorldTurnedHolding;
			}
		}
		else
		{
			Values[35].ParamValue-=Values[37].ParamValue*Time.deltaTime;
		}
		SpinThePlayerM();
	}
	void TheWorldTurningTimeM()
	{
		// TurnPercent runs from 0 to 1 over the Values[42] window set by PlayerSpinHoldingM. In
		// the first half the look vector moves from (0,0,-1) to (-1,0,-1); in the second half it
		// moves on to (-1,0,0). With Values[42]=4, at 1s it is (-0.5,0,-1) and at 3s it is
		// (-1,0,-0.5).
		float TurnPercent=Mathf.InverseLerp(Values[1].ParamValue,Values[0].ParamValue,Values[2].ParamValue);
		if(TurnPercent>0.5f)
		{
			CameraScr.CustomLookAtVect=new Vector3(-1,0,-1+Mathf.InverseLerp(Values[1].ParamValue+Values[42].ParamValue*0.5f,Values[0].ParamValue,Values[2].ParamValue));
		}
		else
		{
		CameraScr.CustomLookAtVect=new Vector3(-Mathf.InverseLerp(Values[1].ParamValue,Values[1].ParamValue+Values[42].ParamValue*0.5f,Values[2].ParamValue),0,-1);
		}
		// When the turn completes, the camera looks right at the anchor and the spin starts
		// slowing down.
		if(TurnPercent>= 1)
		{
			CameraScr.OtherObjt= AnchorObjt;
			CameraScr.LookAtState=GlitchCutsceneCameraScr.LookingAtStates.Controlled;
			CameraScr.LookingDir=GlitchCutsceneCameraScr.LookArDirs.Right;
			CurrState=Staters.PlayerUnRotting;
		}
		SpinThePlayerM();
	}
	void PlayerSpinHoldingM()
	{
		// Waits out the Values[38] hold set by PlayerSpinningInPlaceM, then starts the turn
		// window.
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			Values[1].ParamValue=Values[2].ParamValue;
			Values[0].ParamValue=Values[1].ParamValue+Values[42].ParamValue;
			CurrState=Staters.TheWorldTurning;
		}
		SpinThePlayerM();
	}
	void PlayerSpinningInPlaceM()
	{
		// Acceleration: speed rises by Values[37] per second until it reaches Values[36].
		if(Values[35].ParamValue>=Values[36].ParamValue)
		{
			Values[0].ParamValue=Values[2].ParamValue+Values[38].ParamValue;
			CurrState=Staters.PlayerSpinHolding;
		}
		else
		{
			Values[35].ParamValue+=Values[37].ParamValue*Time.deltaTime;
		}
		SpinThePlayerM();
	}
	void SpinThePlayerM()
	{
		// Values[35] is the yaw rate in degrees per second.
		PlayerS.transform.Rotate(Vector3.up*Time.deltaTime*Values[35].ParamValue);
	}
	void FastGlitchManagerM()
	{
		// When idle, a flash starts once the time passes Values[41]. When a flash's frames run
		// out, the next start time is set a random Values[39]–Values[40] seconds ahead.
		if(Glitching==false)
		{
			if(Values[2].ParamValue>Values[41].ParamValue)
			{
				MakeGlitchM();
			}
		}
		else
		{
		if(Time.frameCount>ScreenFrame)
		{
			Values[41].ParamValue=Values[2].ParamValue+Random.Range(Values[39].ParamValue,Values[40].ParamValue);
			Glitching=false;
		}
		}
	}
	void MakeGlitchM()
	{
		// Builds new overlay pieces from the existing screenshot without taking a new one. The
		// flash lasts a random Values[22]–Values[23] frames.
		GlitchPrepM();
		ScreenFrame=Time.frameCount+Mathf.RoundToInt(Random.Range(Values[22].ParamValue,Values[23].ParamValue));
		Glitching=true;
	}
	void FrontalPerspectiveHoldM()
	{
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			// The camera turns to look backward, and the spin speed is reset so the player
			// accelerates from rest.
			CameraScr.CustomLookAtVect=Vector3.back;
			CameraScr.LookAtState=GlitchCutsceneCameraScr.LookingAtStates.Controlled;
			CameraScr.LookingDir=GlitchCutsceneCameraScr.LookArDirs.Custom;
			Values[35].ParamValue=0;
			CurrState=Staters.PlayerSpinningInplace;
		}
	}
	void FinalHeartBeatM()
	{
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			CameraScr.CameraFollow=GlitchCutsceneCameraScr.CameraStaters.FollowingPlayer;
			CameraScr.LookAtState=GlitchCutsceneCameraScr.LookingAtStates.FollowedForward;
			CameraScr.LookingDir=GlitchCutsceneCameraScr.LookArDirs.Forward;
			Values[1].ParamValue=Values[2].ParamValue;
			// Opens a Values[34]-second frontal hold before the spin.
			Values[0].ParamValue=Values[1].ParamValue+Values[34].ParamValue;
			CurrState=Staters.FrontalPerspectiveHold;
		}
		else
		{
			// This is true on the first frame of this state, because FrozenWorldM has just set the
			// alpha to 1; the fade below then lowers it, so the camera swap runs there.
			if(GuiColor.a>=1)
			{
				ThirdCamera.SetActive(false);
				SecondCamera.SetActive(false);
				MainCamera.GetComponent<Character_Follow>().enabled=false;
				CameraMan.isOrthoGraphic=false;
				CameraMan.CopyFrom(CameraCopier);
				MainCamera.transform.position= CameraPooser;
				Destroy(CameraCopier);
				CameraMan.enabled=true;
			}
			// The image stays centred while it grows by Values[32] by Values[33] at full progress.
			// Example: 800x600 screen, 200/100, halfway: size 900x650 at (-50,-25), with alpha
			// 0.5.
			float Percenter=Mathf.InverseLerp(Values[1].ParamValue,Values[0].ParamValue,Values[2].ParamValue);
			HeartbeatRect=new Rect((Screen.width/2)-(Screen.width+Values[32].ParamValue*Percenter)/2,(Screen.height/2)-
			                       (Screen.height+Values[33].ParamValue*Percenter)/2,Screen.width+Values[32].ParamValue*Percenter
			                       ,Screen.height+Values[33].ParamValue*Percenter);
			GuiColor.a=1-Percenter;
		}
	}
	void HeartBeatM()
	{
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			// Each completed beat is counted, and the world freezes for a random
			// Values[27]–Values[28] seconds.
			GlitchCounter++;
			Values[1].ParamValue=Values[2].ParamValue;
			Values[0].ParamValue=Values[1].ParamValue+Random.Range(Values[27].ParamValue,Values[28].ParamValue);
			CurrState=Staters.FrozenWorld;
		}
		else
		{
			float Percenter=Mathf.InverseLerp(Values[1].ParamValue,Values[0].ParamValue,Values[2].ParamValue);
			HeartbeatRect=new Rect((Screen.width/2)-(Screen.width+Values[32].ParamValue*Percenter)/2,(Screen.height/2)-
				(Screen.height+Values[33].ParamValue*Percenter)/2,Screen.width+Values[32].ParamValue*Percenter
			                       ,Screen.height+Values[33].ParamValue*Percenter);
			GuiColor.a=1-Percenter;
		}
	}
	void FrozenWorldM()
	{
		// After a freeze the screen is captured again, and another heartbeat follows until
		// GlitchCounter reaches round(Values[31]). With 3, beats run at counts 0, 1 and 2, and the
		// final beat comes at 3.
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			GuiColor.a=1;
			HeartbeatRect=new Rect(Screen.width/2-Screen.width/2,Screen.height/2-Screen.height/2,Screen.width,Screen.height);
			if(GlitchCounter <Mathf.RoundToInt(Values[31].ParamValue))
			{
				NextState= Staters.HeartBeatWorld;
			}
			else
			{
				NextState= Staters.FinalHeartBeat;
				
			}
			TakeScreenshotM();
		}
	}
	void FirstGlitchM()
	{
		// The counter goes up on each expiry until it exceeds round(Values[24]). With 2 it goes
		// 0→1→2→3, and the fourth expiry moves to the freeze.
		if(Time.frameCount>ScreenFrame)
		{
			if(GlitchCounter>Mathf.RoundToInt(Values[24].ParamValue))
			{
				GlitchCounter=0;
				Values[1].ParamValue=Values[2].ParamValue;
				Values[0].ParamValue=Values[1].ParamValue+Random.Range(Values[27].ParamValue,Values[28].ParamValue);
				CurrState=Staters.FrozenWorld;
			}
			else
			{
				GlitchCounter++;
				CurrState=Staters.GlitchState;
			}
		}
	}
	void GlitchStateM()
	{
		// Builds a fresh overlay with a new frame deadline. For heartbeat targets it also opens a
		// Values[29]–Values[30] second window.
		if(Time.frameCount>ScreenFrame)
		{
			GlitchPrepM();
			ScreenFrame= Time.frameCount+Mathf.RoundToInt(Random.Range(Values[22].ParamValue,Values[23].ParamValue));
			if(NextState == Staters.HeartBeatWorld)
			{
				Values[1].ParamValue=Values[2].ParamValue;
				Values[0].ParamValue=Values[1].ParamValue+Random.Range(Values[29].ParamValue,Values[30].ParamValue);
			}else if(NextState== Staters.FinalHeartBeat)
			{
				Values[1].ParamValue=Values[2].ParamValue;
				Values[0].ParamValue=Values[1].ParamValue+Random.Range(Values[29].ParamValue,Values[30].ParamValue);
			}
			CurrState= NextState;
		}
	}
	void GlitchPrepM()
	{
			// Piece counts are random values in the configured ranges, rounded; colours are picked
			// from GlitchScreenColors.
			GlitchColorHolder=new Color[Mathf.RoundToInt(Random.Range(Values[9].ParamValue,Values[10].ParamValue))];
			for(int i=0;i<GlitchColorHolder.Length;i++)
		{
				GlitchColorHolder[i]= GlitchScreenColors[Random.Range(0,GlitchScreenColors.Length-1)];
		}
			RectsHolders=new Rect[GlitchColorHolder.Length];
			for(int i=0;i<RectsHolders.Length;i++)
		{
				// Block size is up to ±Values[15] times the screenshot size, so it can be
				// negative. The chosen point is halved, then half the size is subtracted. For
				// example, 500 with width 200 gives x=150.
				int PixWidth=Mathf.RoundToInt((ScreenImager.width)*Random.Range(-Values[15].ParamValue,Values[15].ParamValue) );
				int PixHeight= Mathf.RoundToInt((ScreenImager.height)*Random.Range(-Values[15].ParamValue,Values[15].ParamValue));
				RectsHolders[i]= new Rect( Mathf.RoundToInt(Random.Range(-Values[13].ParamValue,Screen.width+Values[13].ParamValue))/2-PixWidth/2 ,
				                         Mathf.RoundToInt(Random.Range(-Values[14].ParamValue,Screen.height+Values[14].ParamValue))/2-PixHeight/2
				                         ,PixWidth,PixHeight);
		}
			LinesColorHolder=new Color[Mathf.RoundToInt(Random.Range(Values[17].ParamValue,Values[18].ParamValue))];
			LinesRects=new Rect[LinesColorHolder.Length];
			for(int i=0;i<LinesColorHolder.Length;i++)
		{
			LinesColorHolder[i]=GlitchScreenColors[Random.Range(0,GlitchScreenColors.Length-1)];
				// Roughly even odds of a horizontal bar (width from Values[19], height
				// Values[20]–[21]) or a vertical one (the same values with axes swapped).
				int RandJoek=Random.Range(0,10000);
				if(RandJoek<=5000)
			{
					LinesRects[i]=new Rect(Random.Range(0,Screen.width),Random.Range(0,Screen.height),Mathf.RoundToInt(Random.Range(Values[19].ParamValue,Screen.width+Values[13].ParamValue)),Mathf.RoundToInt(Random.Range(Values[20].ParamValue,Values[21].ParamValue)));
			}
				else
			{
				LinesRects[i]= new Rect(Random.Range(0,Screen.width),Random.Range(0,Screen.height),
				                        Mathf.RoundToInt(Random.Range(Values[20].ParamValue,Values[21].ParamValue)),
				                        Mathf.RoundToInt(Random.Range(Values[19].ParamValue,Screen.height+Values[14].ParamValue)));
			}
		}
			BinariesStrings=new string[Mathf.RoundToInt(Random.Range(Values[25].ParamValue,Values[26].ParamValue))];
			BinariesRects=new Rect[BinariesStrings.Length];
			BinariesColors=new Color[BinariesStrings.Length];
			for(int i=0;i<BinariesStrings.Length;i++)
		{
			BinariesColors[i]=GlitchScreenColors[Random.Range(0,GlitchScreenColors.Length-1)];
			BinariesRects[i]= new Rect(Random.Range(0,Screen.width),Random.Range(0,Screen.height),0,0);
			BinariesStrings[i]=string.Empty;
				int RandJoek=0;
				// Eight characters, each 0 or 1 with near-even odds.
				for(int j=0;j<8;j++)
			{
				RandJoek=Random.Range(0,10000);
					if(RandJoek<=5000)//Binarize this
				{
					BinariesStrings[i]+="0";
				}
				else
				{
					BinariesStrings[i]+="1";
				}
			}
		}
	}

	void FrameStateM()
	{
		// Waits more than three frames after TakeScreenshotM before building the first overlay
		// from ScreenImager.
		if(Time.frameCount>ScreenFrame+3)
		{
			GlitchPrepM();
			ScreenFrame=Time.frameCount;
			CurrState=Staters.GlitchState;
		}
	}
	void BigWorldHolding()
	{
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			// The current time scale is saved in Values[7] and replaced by Values[8];
			// WorldTurnerHoldingM restores it.
			Values[7].ParamValue=Time.timeScale;
			Time.timeScale=Values[8].ParamValue;
			NextState=Staters.FirstGlitching;
			TakeScreenshotM();
		}
	}
	void TakeScreenshotM()
	{
		// The coroutine hands its texture to the callback, which replaces ScreenImager;
		// ScreenFrame marks the starting frame for FrameStateM.
		StartCoroutine(Trackingtong.ScreenShotM(Shot=>ScreenImager=Shot));
		ScreenFrame=Time.frameCount;
		CurrState=Staters.FrameState;
	}
	void NormalWorldHoldingM()
	{
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			// Sets the follow distance to Values[5] and clears the fade, then holds for Values[6].
			OrtoMan.OtherDistance=Values[5].ParamValue;
			GuiColor.a=0;
			Values[1].ParamValue=Time.time;
			Values[0].ParamValue=Values[1].ParamValue+Values[6].ParamValue;
			CurrState=Staters.BigWorldHolding;
		}
	}
	void StartHoldingM()
	{
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			// Clears the white fade and holds the normal view for Values[4].
			GuiColor.a=0;
			Values[1].ParamValue=Time.time;
			Values[0].ParamValue=Values[1].ParamValue+Values[4].ParamValue;
			CurrState=Staters.NormalSceneHolding;
		}
	}
}
