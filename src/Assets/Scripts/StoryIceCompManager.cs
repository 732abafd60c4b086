/*
 * Runs a three-song ice-skating competition as a per-frame state machine. Dialogs introduce each
 * round, a screen fade moves the player and camera between stage positions, and a
 * ButtonsSequenceManager plays each song and fills the scorer values. Any step that relocates the
 * player stores the state to resume in MoverState and the destination in TargetPos, then switches
 * to Moving. Moving fades out, teleports, fades back in and hands control to MoverState. Progress
 * is saved to PlayerPrefs after each song and at the end, and the running score in Values[1] is
 * compared with a random TargetScore to choose the results outcome.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryIceCompManager : MonoBehaviour {
	
	/// <summary>
	/// Song states follow enum order, but each change of position passes through Moving, e.g.
	/// EndedSong1 then Moving then PreSong2.
	/// </summary>
	public enum CompStates {Waiting,Starting,PreSong1,ReadySong1, PlayingSong1,EndedSong1,Moving,PreSong2,ReadySong2,PlayingSong2,EndedSong2,
		PreSong3,ReadySong3,PlayingSong3,EndedSong3,FinalWait,GoingOut,Results,Done};
	public CompStates CurrState;
	/// <summary>
	/// Phases of Moving: Unfading raises the overlay alpha until the screen is covered, and Fading
	/// lowers it back to zero.
	/// </summary>
	public enum MovingStates{Fading,Unfading};
	public MovingStates FadeState;
	public GameObject ActionIcon;
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	/// <summary>
	/// Indices used: 0 to 2 are saved after songs 1 to 3, 3 marks the competition finished and is
	/// checked in Start, and 4 is saved only when the score does not beat TargetScore.
	/// </summary>
	public List<PrefsBuilderScript> CompPref = new List<PrefsBuilderScript>();
	/// <summary>
	/// Indices used: 0 is the alpha step per frame, 1 the running score, 2 and 3 the TargetScore
	/// range, and 4 an absolute Time.time deadline. Indices 5 to 8 are the delays added to it
	/// before PreSong1, PreSong2, PreSong3 and FinalWait.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<AudioClip> Songs = new List<AudioClip>();
	public GameObject Winner;
	public float TargetScore;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	GameObject PlayerS;
	Explore_Movement Explorer;
	/// <summary>
	/// True while the player is inside this object's trigger; every keypress-driven transition
	/// checks it.
	/// </summary>
	bool PlayerHere;
	/// <summary>
	/// Set while a dialog other than Dialogs[3] or Dialogs[4] is open in Done, so that its closing
	/// sends the player back to PosVectors[0].
	/// </summary>
	bool GoingDone;
	public Vector3 [] PosVectors;
	public GameObject SongObjects;
	public ButtonsSequenceManager IceManager;
	Vector3 TargetPos;
	public DialogScript Dialogger;
	public Collider BouncerColl;
	public Collider BackStageColl;

	public GameObject PreComBouncer;
	public Color GuiColor;
	public Texture2D Filter;
	/// <summary>
	/// State that Moving switches to once the fade back in completes.
	/// </summary>
	public CompStates MoverState;
	public MusicBoxScript MusicBoxer;
	public AudioClip PickUpSound;
	public GameObject Walls;

	
	void OnTriggerEnter(Collider Detektor){
		if (Detektor.gameObject == PlayerS){
			PlayerHere = true;

		}
	}
	/// <summary>
	/// Sets the flag again on later frames, because Enter compares against PlayerS, which is still
	/// null until UberMethod finds the player.
	/// </summary>
	void OnTriggerStay(Collider Detektor){
		if (Detektor.gameObject == PlayerS){
			if (!PlayerHere){
				PlayerHere = true;
			}
		}
	}
	void OnTriggerExit(Collider Detektor){
		if (Detektor.gameObject == PlayerS){
			PlayerHere = false;
		}
	}
	void Start () {
		// Drawn once per scene load, so every attempt is judged against a fresh random target
		// between Values[2] and Values[3].
		TargetScore = Random.Range (Values[2].ParamValue,Values[3].ParamValue);

		PlayerHere = false;
		// A saved final pref means the competition was already finished, so the scene opens in
		// Done with the winner object shown.
		if (PlayerPrefs.GetInt(CompPref[3].PrefName)==CompPref[3].PrefValue){
			Winner.SetActive (true);
			PreComBouncer.SetActive (false);
			CurrState = CompStates.Done;
		}else{
			CurrState = CompStates.Waiting;
			IceManager.CurrState = ButtonsSequenceManager.States.Starting;
			IceManager.Track = Songs[0];
		}
		GuiColor = Color.white;
		// Alpha 0 keeps the full-screen filter drawn in OnGUI invisible until a move starts.
		GuiColor.a = 0.0f;
	}

	void Update () {
		UberMethod ();
	}
	void OnGUI(){
		// The filter is drawn on every GUI pass; only GuiColor.a decides how much of the screen it
		// covers.
		GUI.color = GuiColor;
		GUI.depth = 0;
		GUI.DrawTexture(new Rect (0,0,Screen.width,Screen.height),Filter);
	}
	void UberMethod(){
		// Nothing else runs until the player object is found; Explore_Movement is cached on a
		// later frame.
		if (PlayerS == null){
			PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);
		}else{
			if (Explorer == null){
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			// These helpers run before the dispatch, so they act on the state left by the previous
			// frame's transition.
			CollsManager();
			ActionIconM ();
			WallsM();
			switch (CurrState){

				case CompStates.Waiting:
					WaitingMethod ();
				break;

				case CompStates.Starting:
					StartingM ();
				break;
				case CompStates.Moving:
					MovingM ();
				break;
				case CompStates.PreSong1:
					PreSong1M ();
				break;
				case CompStates.ReadySong1:
					ReadySong1M ();
				break;
				case CompStates.PlayingSong1:
					PlayingSong1M ();
				break;
				case CompStates.EndedSong1:
					EndingSong1M ();
				break;
				case CompStates.PreSong2:
					PreSong2M ();
				break;
				case CompStates.ReadySong2:
					ReadySong2M ();
				break;
				case CompStates.PlayingSong2:
					PlayingSong2M ();
				break;
				case CompStates.EndedSong2:
					EndingSong2M ();
				break;
				case CompStates.PreSong3:
					PreSong3M ();
				break;
				case CompStates.ReadySong3:
					ReadySong3M ();
				break;
				case CompStates.PlayingSong3:
					PlayingSong3M ();
				break;
				case CompStates.EndedSong3:
					EndingSong3M ();
				break;
				case CompStates.FinalWait:
					FinalizingM ();
				break;
				case CompStates.GoingOut:
					GoingOutter ();
				break;
				case CompStates.Results:
					LayingItToYou ();
				break;
				case CompStates.Done:
					DoneMethod ();
				break;
			}
		}
	}
	void WallsM(){
		// The walls stay on from ReadySong1 through all three songs and go off at FinalWait; other
		// states leave them as they are.
		if (CurrState == CompStates.ReadySong1){
			Walls.SetActive(true);
		}
		if (CurrState == CompStates.FinalWait){
			Walls.SetActive (false);
		}
	}
	void CollsManager(){
		// The bouncer collider is enabled only outside the active competition, including during
		// every Moving fade.
		if ((CurrState == CompStates.Waiting)||
			(CurrState == CompStates.Starting)||
			(CurrState == CompStates.Done)||
			(CurrState == CompStates.Moving)){
			if (!BouncerColl.enabled){
				BouncerColl.enabled = true;
			}
		}else{
			if (BouncerColl.enabled){
				BouncerColl.enabled = false;
			}
		}
	}
	void ActionIconM () {
		// The icon follows PlayerHere only in states that wait for the interact key; in all other
		// states it is hidden.
		if ((CurrState == CompStates.ReadySong1)||
			(CurrState == CompStates.ReadySong2)||
			(CurrState == CompStates.ReadySong3)||
			(CurrState == CompStates.Done)||
			(CurrState == CompStates.GoingOut)){
			Trackingtong.ActionIconEnabler (ActionIcon, PlayerHere);
		}else{
			Trackingtong.ActionIconEnabler (ActionIcon, false);
		}
	}
	void DoneMethod(){
		if (Dialogger.enabled){
			if ((Dialogger.Dialogs != Dialogs[3].Dialogs)&&
				(Dialogger.Dialogs != Dialogs[4].Dialogs)
			) {
				GoingDone = true;
			}
		}
		// Runs on the frame the dialog closes, before the flag is cleared below.
		if ((!Dialogger.enabled)&&(GoingDone)){
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			MoverState = CompStates.Done;
			TargetPos = PosVectors[0];
			FadeState = MovingStates.Unfading;
			CurrState = CompStates.Moving;
		}
		// The interact key in Done moves the player to PosVectors[3] and still returns to Done.
		if (PlayerHere){
			if ((Input.GetKeyDown (KeyCode.Return))||(Input.GetButtonDown("joystick button 2") )){
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				MoverState = CompStates.Done;
				TargetPos = PosVectors[3];
				FadeState = MovingStates.Unfading;
				CurrState = CompStates.Moving;
			}
		}
		if (!Dialogger.enabled){
			GoingDone = false;
		}
	}
	void LayingItToYou(){
		// Saved first so that the next load of the scene starts directly in Done.
		PlayerPrefs.SetInt (CompPref[3].PrefName,CompPref[3].PrefValue);
		// The comparison is strict, so a score equal to TargetScore takes the else branch.
		if (Values[1].ParamValue > TargetScore){
			Dialogger.Dialogs = Dialogs[4].Dialogs;
			Trackingtong.PlayOneShotOnSecondary(PickUpSound);
			PlayerS.GetComponent<PlayerInventory>().InventoryAdderMethod(38);
			PlayerS.GetComponent<PotionHandlerScript>().SetOverheadSprite(38);
		}else{
			Dialogger.Dialogs = Dialogs[5].Dialogs;
			PlayerPrefs.SetInt (CompPref[4].PrefName,CompPref[4].PrefValue);
			Winner.SetActive (true);

		}

		// Once the results dialog is enabled, background music returns to normal and the machine
		// settles in Done.
		if (!Dialogger.enabled){
			Dialogger.enabled = true;
			MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Normal;
			CurrState = CompStates.Done;
		}
	}
	void GoingOutter(){
		if (PlayerHere){
			if ((Input.GetKeyDown (KeyCode.Return))||(Input.GetButtonDown("joystick button 2") )){
				// Presses are ignored unless the player is free and grounded, e.g. mid-jump or
				// inside a dialog.
				if ((Explorer.Over_State == Explore_Movement.Player_States.Exploring)&&
					(Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)){
					Explorer.Over_State = Explore_Movement.Player_States.Interacting;
					// FadeState is not set here; this relies on MovingM leaving it at Unfading
					// after each move.
					MoverState = CompStates.Results;
					TargetPos = PosVectors[2];
					CurrState = CompStates.Moving;
					
				}
			}
		}

	}
	void FinalizingM(){
		
		// Waits for the deadline set in EndingSong3M and for the player to be free before showing
		// the closing dialog.
		if ((Time.time > Values[4].ParamValue)&&
			(Explorer.Over_State == Explore_Movement.Player_States.Exploring)&&
			(Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)){
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.Dialogs = Dialogs[3].Dialogs;
			Dialogger.enabled = true;
			CurrState = CompStates.GoingOut;
		}
	}
	void EndingSong3M(){
		// Unlike the Ready states, joystick button 0 is also accepted here.
		if ((Input.GetKeyDown (KeyCode.Return))||(Input.GetButtonDown("joystick button 2") )||(Input.GetButtonDown("joystick button 0") )){
			// A press does nothing until IceManager reports Done.
			if (IceManager.CurrState == ButtonsSequenceManager.States.Done){
				GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
				PlayerPrefs.SetInt (CompPref[2].PrefName,CompPref[2].PrefValue);
				MoverState = CompStates.FinalWait;
				EnderM ();
				IceManager.Track = Songs[2];
				TargetPos = PosVectors[0];
				// Example: Time.time 120 with Values[8] at 5 lets FinalWait trigger after time
				// 125.
				Values[4].ParamValue = Time.time + Values[8].ParamValue;
				CurrState = CompStates.Moving;
			}
		}
	}
	void PlayingSong3M(){
		// The first frame only shows the song objects; the Finished check starts on the next
		// frame.
		if (!SongObjects.activeInHierarchy){
			SongObjects.SetActive (true);
		}else{
			if (IceManager.CurrState == ButtonsSequenceManager.States.Finished){
				// Blends the score as (previous + mean of the three scorers) / 2. Example: 80
				// after song 1 and a song 2 mean of 60 give 70; a song 3 mean of 100 then gives
				// 85. The last song therefore weighs one half and the first two a quarter each.
				Values[1].ParamValue += ((IceManager.Scorers[0].ValueHolder + 
			                          IceManager.Scorers[1].ValueHolder + 
			                          IceManager.Scorers[2].ValueHolder)/3.0f ) ;
				Values[1].ParamValue = Values[1].ParamValue /2.0f;
				CurrState = CompStates.EndedSong3;
				
			}
		}
	}
	void ReadySong3M(){
		if (PlayerHere){
			if ((Input.GetKeyDown (KeyCode.Return))||(Input.GetButtonDown("joystick button 2") )){
				if ((Explorer.Over_State == Explore_Movement.Player_States.Exploring)&&
					(Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)){
					// Music is muted and the matching track is assigned before IceManager is reset
					// and enabled.
					MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;
					IceManager.Track = Songs[2];
					MakeReadyM();
					MoverState = CompStates.PlayingSong3;
					// PosVectors[1] is the performance spot used by all three songs; PosVectors[0]
					// is the waiting spot between them.
					TargetPos = PosVectors[1];
					CurrState = CompStates.Moving;
				}
			}
		}
	}
	void PreSong3M(){
		if ((Time.time > Values[4].ParamValue)&&
			(Explorer.Over_State == Explore_Movement.Player_States.Exploring)&&
			(Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)){
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.Dialogs = Dialogs[2].Dialogs;
			Dialogger.enabled = true;
			CurrState = CompStates.ReadySong3;
		}else{
			// While the delay runs, the background music stays lowered.
			MusicBoxer.SceneType = MusicBoxScript.SceneTypes.LowerNormal;
		}
	}
	void EndingSong2M(){
		if ((Input.GetKeyDown (KeyCode.Return))||(Input.GetButtonDown("joystick button 2") )||(Input.GetButtonDown("joystick button 0") )){
			if (IceManager.CurrState == ButtonsSequenceManager.States.Done){
				GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

				PlayerPrefs.SetInt (CompPref[1].PrefName,CompPref[1].PrefValue);
				MoverState = CompStates.PreSong3;
				EnderM ();
				IceManager.Track = Songs[2];
				TargetPos = PosVectors[0];

				// The pause before song 3 comes from Values[7].
				Values[4].ParamValue = Time.time + Values[7].ParamValue;
				CurrState = CompStates.Moving;

			}
		}
	}
	void PlayingSong2M(){
		if (!SongObjects.activeInHierarchy){
			SongObjects.SetActive (true);
		}else{
			if (IceManager.CurrState == ButtonsSequenceManager.States.Finished){
				Values[1].ParamValue += ((IceManager.Scorers[0].ValueHolder + 
				                          IceManager.Scorers[1].ValueHolder + 
				                          IceManager.Scorers[2].ValueHolder)/3.0f ) ;
				Values[1].ParamValue = Values[1].ParamValue /2.0f;
				CurrState = CompStates.EndedSong2;
				
			}
		}
	}
	void ReadySong2M(){
		if (PlayerHere){
			if ((Input.GetKeyDown (KeyCode.Return))||(Input.GetButtonDown("joystick button 2") )){
				if ((Explorer.Over_State == Explore_Movement.Player_States.Exploring)&&
				    (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)){
					MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;
					IceManager.Track = Songs[1];
					MakeReadyM();
					MoverState = CompStates.PlayingSong2;
					TargetPos = PosVectors[1];
					CurrState = CompStates.Moving;
				}
			}
		}
	}
	void PreSong2M(){
		if ((Time.time > Values[4].ParamValue)&&
		    (Explorer.Over_State == Explore_Movement.Player_States.Exploring)&&
		    (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)){
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;
			CurrState = CompStates.ReadySong2;
		}else{
			MusicBoxer.SceneType = MusicBoxScript.SceneTypes.LowerNormal;
		}
	}
	void EndingSong1M(){

		
		// The same hand-back sequence as the other two Ending states, differing only in the saved
		// pref, the next state and the delay index.
		if ((Input.GetKeyDown (KeyCode.Return))||(Input.GetButtonDown("joystick button 2") )||(Input.GetButtonDown("joystick button 0") )){
			if (IceManager.CurrState == ButtonsSequenceManager.States.Done){
				GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
				PlayerPrefs.SetInt (CompPref[0].PrefName,CompPref[0].PrefValue);
				MoverState = CompStates.PreSong2;
				EnderM ();
				IceManager.Track = Songs[1];
				TargetPos = PosVectors[0];
				Values[4].ParamValue = Time.time + Values[6].ParamValue;
				CurrState = CompStates.Moving;
			}
		}
	}
	/// <summary>
	/// Undoes the song setup: disables IceManager, hides its objects, rewinds it to Starting and
	/// restores the player capsule height to IceManager.OriginalHeight.
	/// </summary>
	void EnderM(){
		
		IceManager.enabled = false;
		SongObjects.SetActive (false);
		IceManager.CurrState = ButtonsSequenceManager.States.Starting;
		PlayerS.GetComponent<CapsuleCollider> ().height = IceManager.OriginalHeight;
	}
	void PlayingSong1M(){
		if (!SongObjects.activeInHierarchy){
			SongObjects.SetActive (true);
		}else{
			if (IceManager.CurrState == ButtonsSequenceManager.States.Finished){
				// Song 1 replaces any earlier score with the plain mean, e.g. scorers 80, 90 and
				// 70 give 80.
				Values[1].ParamValue = IceManager.Scorers[0].ValueHolder + 
										IceManager.Scorers[1].ValueHolder + 
										IceManager.Scorers[2].ValueHolder;
				Values[1].ParamValue = Values[1].ParamValue /3.0f;
				CurrState = CompStates.EndedSong1;
				
			}
		}
	}
	void ReadySong1M(){
		if (PlayerHere){
			if ((Input.GetKeyDown (KeyCode.Return))||(Input.GetButtonDown("joystick button 2") )){
				if ((Explorer.Over_State == Explore_Movement.Player_States.Exploring)&&
					(Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)){
					MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;
					IceManager.Track = Songs[0];
					MakeReadyM();
					MoverState = CompStates.PlayingSong1;
					TargetPos = PosVectors[1];
					CurrState = CompStates.Moving;
				}
			}
		}
	}
	/// <summary>
	/// Puts IceManager into its opening setup before enabling it: Starting, skating and heading
	/// right, with every scorer text emptied and every card and sprite at alpha 0.
	/// </summary>
	void MakeReadyM(){
		IceManager.CurrState = ButtonsSequenceManager.States.Starting;
		IceManager.CurrPlayerState = ButtonsSequenceManager.PlayerStates.Skating;
		IceManager.Going = ButtonsSequenceManager.Directions.GoingRight;
		for (int a = 0; a < IceManager.Scorers.Count; a++){
			IceManager.Scorers[a].TextFill = string.Empty;
			IceManager.Scorers[a].Texters.text = string.Empty;
		}
		// Alpha 0 hides the cards until IceManager shows them.
		for (int b = 0; b < IceManager.Cards.Length; b++){
			IceManager.Cards[b].color = new Color (255f,255f,255f,0);
		}
		for (int c = 0; c < IceManager.Spritters.Length; c++){
			IceManager.Spritters[c].color = new Color (255f,255f,255f,0);
		}
		IceManager.enabled = true;
	}
	void PreSong1M(){
		// Unlike PreSong2 and PreSong3 this does not lower the music, because StartingM has
		// already done so.
		if ((Time.time > Values[4].ParamValue)&&
			(Explorer.Over_State == Explore_Movement.Player_States.Exploring)&&
			(Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)){
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;
			CurrState = CompStates.ReadySong1;
		}
	}
	void MovingM () {
		// The player sprite is unflipped on every frame of the move, so the player faces right
		// afterwards.
		if (PlayerS.GetComponent<tk2dSprite>().FlipX){
			PlayerS.GetComponent<tk2dSprite>().FlipX = false;
		}
		switch(FadeState){

			case MovingStates.Unfading:
				// Example: a step of 0.05 takes 20 frames to cover the screen; the teleport
				// happens only after that, while nothing is visible.
				if (GuiColor.a < 1.0f){
					GuiColor.a+= Values[0].ParamValue;
				}else{
					GameObject Gob  = GameObject.FindGameObjectWithTag("MainCamera");
					// The camera keeps its own z and is moved together with the player, so the
					// view is already in place when the fade lifts.
					Gob.transform.position = new Vector3 (TargetPos.x,TargetPos.y,Gob.transform.position.z);
					PlayerS.transform.position = TargetPos;
					FadeState = MovingStates.Fading;
				}
			break;
			case MovingStates.Fading:
				if (GuiColor.a> 0.0f){
					GuiColor.a-= Values[0].ParamValue;
				}else{
					// For Results the player stays locked in Interacting and faces left for the
					// results dialog; every other move hands control back to exploring.
					if (MoverState == CompStates.Results){
						Explorer.Exp_State = Explore_Movement.Exploring_States.Grounded;
						Explorer.Over_State = Explore_Movement.Player_States.Interacting;
						Explorer.left = true;
						Explorer.right = false;
						

					}else{
						Explorer.Exp_State = Explore_Movement.Exploring_States.Grounded;
						Explorer.Over_State = Explore_Movement.Player_States.Exploring;
					}



					// FadeState is reset so that the next move starts by darkening the screen.
					CurrState = MoverState;
					FadeState = MovingStates.Unfading;
				}
			break;
		}
	}
	void StartingM(){
		// Waits for the opening dialog to close before the first move.
		if (!Dialogger.enabled){
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			MusicBoxer.SceneType = MusicBoxScript.SceneTypes.LowerNormal;
			MoverState = CompStates.PreSong1;
			FadeState = MovingStates.Unfading;
			TargetPos = PosVectors[0];
			// PreSong1 triggers once Time.time passes now + Values[5].
			Values[4].ParamValue = Time.time + Values[5].ParamValue;
			CurrState = CompStates.Moving;
		}
	}
	void WaitingMethod(){
		// Leaves Waiting as soon as Dialogger is enabled by any source.
		if (Dialogger.enabled){
			CurrState = CompStates.Starting;
		}
	}
}
