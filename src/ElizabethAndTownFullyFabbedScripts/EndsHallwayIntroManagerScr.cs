/*
 * Runs a hallway cutscene as a state machine advanced from Update. It freezes the found player,
 * waits a delay, sends the puzzle character off and walks the player right until it reaches the
 * camera's x. It then plays a first dialog and activates a glitch wall; once that wall reports
 * Done, it sets the player's left flag and plays a second dialog. Values[3] is the delay and
 * Values[4] the x the puzzle character must reach; Values[0] to Values[2] hold timestamps. A
 * dialog counts as finished when its DialogScript turns itself off.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndsHallwayIntroManagerScr : MonoBehaviour {

	public enum Staters
	{
		CatchingPlayer,AwaitingLeave,
		PuzzleManLeaving, PlayerArriving,
		AfterHimTalk, BlockerActivating,
		NoWayBackNowTalk,
		Done
	}

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	private GameObject PlayerS;
	private Explore_Movement Explorer;

	public GameObject Puzzleman;
	private HallwayPuzzleManScr PuzzleManScr;
	
	public GameObject MainCamer;
	private GlitchCutsceneCameraScr CameraMan;
	public GameObject CameraAnchorObjt;
	
	public GameObject DialogObjt;
	private DialogScript Dialogger;

	public GameObject ContactWall;
	public GameObject GlitchWall;

	public Staters CurrState;
	
	void Start () {
		PuzzleManScr = Puzzleman.GetComponent<HallwayPuzzleManScr>();
		CameraMan = MainCamer.GetComponent<GlitchCutsceneCameraScr>();
		Dialogger = DialogObjt.GetComponent<DialogScript>();
 
		CurrState = Staters.CatchingPlayer;
	}
	
	void Update () {
		UberM();
	}
	
	void UberM()
	{
		switch( CurrState )
		{
		case Staters.CatchingPlayer:
			CatchingPlayerM();
			break;
		case Staters.AwaitingLeave:
			AwaitingStartM();
			break;
		case Staters.PuzzleManLeaving:
			PuzzleManLeavingM();
			break;
		case Staters.PlayerArriving:
			PlayerArrivingM();
			break;
		case Staters.AfterHimTalk:
			AfterHImTalk();
			break;
		case Staters.BlockerActivating:
			AwaitingWallM();
			break;
		case Staters.NoWayBackNowTalk:
			NoWayBackTalkM();
			break;
		case Staters.Done:
			break;
		}
	}

	void NoWayBackTalkM()
	{
		if( !Dialogger.enabled )
		{ CurrState = Staters.Done; }
	}

	void AwaitingWallM()
	{
		if( GlitchWall.GetComponent<FinalGlitchWallScr>().CurrState == FinalGlitchWallScr.Staters.Done )
		{
			Explorer.left = true; 
			Explorer.right = false;
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.NoWayBackNowTalk;
		}
	}

	void AfterHImTalk()
	{
		if( !Dialogger.enabled )
		{ 
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			GlitchWall.SetActive( true );
			CurrState = Staters.BlockerActivating; 
		}
	}

	void PlayerArrivingM()
	{
		// Until arrival, the player is driven right each frame through GroundMovementMethodRight
		// plus a manual translate at Movement_Speed. Reaching the camera's x stops motion, sound
		// and velocity, raises ContactWall, switches the camera to follow the player and starts
		// Dialogs[0] at the player's position.
		if( PlayerS.transform.position.x >= 
		   MainCamer.transform.position.x )
		{ 
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			ContactWall.SetActive( true ); Explorer.MovementVector = Vector3.zero; 
			Explorer.audio.Stop(); PlayerS.rigidbody.velocity = Vector3.zero;
			CameraMan.CameraFollow = GlitchCutsceneCameraScr.CameraStaters.FollowingPlayer;
			CameraMan.LookAtState = GlitchCutsceneCameraScr.LookingAtStates.FollowedForward;
			CameraMan.LookingDir = GlitchCutsceneCameraScr.LookArDirs.Free;
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true; CurrState = Staters.AfterHimTalk; 
		}
		else
		{
			Explorer.GroundMovementMethodRight();
			PlayerS.transform.Translate( PlayerS.transform.right 
			                            * Time.deltaTime * Explorer.Movement_Speed ); 
		}
	}
	
	void PuzzleManLeavingM()
	{
		if( Puzzleman.transform.position.x >= Values[4].ParamValue )
		{
			// The player is put in Spawning while PlayerArrivingM walks it in.
			Explorer.Over_State = Explore_Movement.Player_States.Spawning;
			CurrState = Staters.PlayerArriving;
		}
	}

	void AwaitingStartM()
	{
		// Values[2] is overwritten with the current time each frame and compared with the deadline
		// in Values[0]. Example: caught at 12.0 s with Values[3] = 3 gives a deadline of 15.0, so
		// the puzzle character leaves on the first frame after 15 s.
		Values[2].ParamValue = Time.time;
		if( Values[2].ParamValue > Values[0].ParamValue )
		{ 
			PuzzleManScr.OverStates = HallwayPuzzleManScr.OverStaters.Leaving;
			CurrState = Staters.PuzzleManLeaving; 
		}
	}
	
	void CatchingPlayerM()
	{
		// PlayerFindingMethod3 is polled every frame until it returns a player; only then are the
		// movement component and the timer values captured.
		if( PlayerS == null ) 
		{ PlayerS = Trackingtong.PlayerFindingMethod3(); }
		else {
			Explorer = PlayerS.GetComponent<Explore_Movement>();
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue
				+ Values[3].ParamValue;
			CurrState = Staters.AwaitingLeave;
		}
	}
}
