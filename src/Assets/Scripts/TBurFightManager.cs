/*
 * Runs a scripted boss fight as a per-frame state machine. Update calls UberM, which first applies
 * camera limits and shows or hides the switch sets, then runs the handler for CurrState. Each
 * handler waits for one of three things and then sets the next state: a dialog to close, the
 * deadline in Values[0] to pass, or the boss script's own state to change. The fight starts at a
 * trigger and runs an intro and a splash, then repeats cycles of swimming, choosing and firing
 * attacks, falling and taking damage. It ends with fades, closing dialogs and a saved pref that
 * turns the fight off on later loads. Values, Anims and Dialogs are read by fixed index, so their
 * inspector order must match the indices used here.
 */
using UnityEngine;
using System.Collections.Generic;

public class TBurFightManager : MonoBehaviour
{
		/// <summary>
		/// Pref name and value pair. When the stored int equals the value at Start, the fight is
		/// skipped; SixthTalkM writes it when the fight ends.
		/// </summary>
		public PrefsBuilderScript DefeatedPref;
		/// <summary>
		/// Extra prefs written alongside DefeatedPref once the last dialog closes.
		/// </summary>
		public List<PrefsBuilderScript> PrefOnDone;
		//contains all variables markes as floats
		public List<FloatsBuilder> Values = new List<FloatsBuilder> ();
		/// <summary>
		/// Camera limits applied every frame while CurrCameraState is BiggerPicture. They are read
		/// by index as MinX, MaxX, MinY, MaxY, Explore_Distance and Heigh_for_Explore, so at least
		/// six entries are needed.
		/// </summary>
		public List<FloatsBuilder> BigCameraVals = new List<FloatsBuilder> ();
		/// <summary>
		/// Same six-entry layout as BigCameraVals, applied every frame while the camera state is
		/// AtGround.
		/// </summary>
		public List<FloatsBuilder> GroundCameraVals = new List<FloatsBuilder> ();
		//contains all variables marked as animations
		public List<StringsBuilder> Anims = new List<StringsBuilder> ();
		//contains all variables for tburs mechanics
		public GameObject Tbur;
		/// <summary>
		/// Boss-side script whose CurrState the handlers both poll and write, so the two state
		/// machines advance each other through it.
		/// </summary>
		private TburFightScr TburScr;
		private tk2dSprite Spritter;
		private tk2dSpriteAnimator Minator;
		public GameObject Glasses;
		public GameObject Segway;
		public tk2dSpriteAnimator TBurSplasher;
		//contains all variables for the player and the camera man;
		public GameObject PlayerS;
		private Explore_Movement Explorer;
		private Character_Follow CameraMan;
		private Vector3 StartPos;
		//contains all variables to start the fight
		public GameObject StartTrigger;
		public BoxCollider RangeSetter;
		/// <summary>
		/// World-space rectangle for random swim targets, filled at Start from RangeSetter's bounds
		/// as min x, max x, min y, max y.
		/// </summary>
		private float[] Ranges;
		//contains all variables for the environment effects in the map
		public FactoryWorldWaterManager WaterManager;
		//contains all variables for all weapons in the tbur fight
		public TburBridgesManager LeftBridgeManager;
		public TburBridgesManager RightBridgeManager;
		public TBurWallTurretMover[] WallTurrets;
		public TBurCeilingTurretMover[] CeilingTurrets;
		public TBurFloorTurretTimer[] FloorTurrets;
		public MajorLazerScr MajorLazer;
		public GameObject[] TeslaAnchors;
		//contains all variables for the switchesS
		public TburSwitchesAnchorScr[] FirstSwitches;
		public TburSwitchesAnchorScr[] SecondSwitches;
		public TburSwitchesAnchorScr[] ThirdSwitches;
		public TburSwitchesAnchorScr[] FourthSwitches;
		//Contains all variables for the change of levels;
		public Texture2D Filter;
		/// <summary>
		/// Tint of the full-screen fade. Start makes it black with zero alpha, and the fade states
		/// step only its alpha.
		/// </summary>
		private Color GuiCOlor;
		/// <summary>
		/// Where the player and the boss are placed while the screen is fully black after the
		/// defeat dialog.
		/// </summary>
		public Vector3 FinalPlayerPos;
		public Vector3 FinalTBurPos;
		public GameObject GrayKid;
		public GameObject Elizabeth;
		public GameObject TimTim;
		public GameObject TheHero;
		public GameObject Frankie;
		public GameObject TburColl;
		//Contains all variables for when tbur is defeated;
		public enum DamageLevels : int
		{
				FirstPhase1,
				FirstPhase2,
				SecondPhase1,
				SecondPhase2,
				ThirdPhase1,
				ThirdPhase2,
				FourthPhase1,
				FourthPhase2,
				Defeated
		}
		//contains all variables for the camera and the different camera modes
		public CameraStates CurrCameraState;
		/// <summary>
		/// Selects which limits CameraManagingM pushes to the follow camera each frame.
		/// </summary>
		public enum CameraStates : int
		{
				Normal,
				BiggerPicture,
				AtGround
		}
		//Contains all variables for tburs state machine(s)
		public float[] Holders;
		/// <summary>
		/// Moves one step along the enum order per damage taken in GroundedM. Each Phase1/Phase2
		/// pair shows the same switch set and uses the same attack chooser.
		/// </summary>
		public DamageLevels CurrDamageLevel;
		public Staters CurrState;
		/// <summary>
		/// States of this fight script. UberM dispatches on them, and a state with no case there,
		/// such as Bitting or Sliding, does nothing when set.
		/// </summary>
		public enum Staters : int
		{
				AwaitingPlayer,
				FirstTalking,
				SecondTalk,
				TburIntro,
				TburSplashing,
				Swinming,
				Choosing,
				Attacking,
				Bitting,
				Falling,
				Grounded,
				Damaged,
				Sliding,
				DroppingPlayer,
				StartingAttack,
				AwaitingWater,
				ThirdTalk,
				FadingIn,
				FadingOut,
				FourthTalk,
				WaitingElizabeth,
				FifthTalk,
				FadingIn2,
				FadingOut2,
				SixthTalk,
				Done
				
		}
		//contains all variables for tburs attack mechanics
		public TBurattacksBuilder CurrAttackState;
		public enum Attacks : int
		{
				SimpleCeilingLasers,
				SimpleWallLaser,
				SimpleFloorLasers,
				SimpleTesla,
				SimpleMajor,
				SimpleTackle,
				SimpleTornado,
				WallAndCeiling,
				WallAndFloor,
				FloorAndCeiling,
				CeilingAndMajor,
				WallAndMajor,
				FloorAndMajor,
				TackleAndWall,
				TackleAndCeiling,
				TackleAndFloor,
				TeslaAndWall,
				TeslaAndCeiling,
				TeslaAndFloor,
				TeslaAndTornado,
				TornadoAndWall,
				TornadoAndCeiling,
				TornadoAndFloor,
				TornadoTeslaAndWall,
				TornadoTeslaAndCeiling,
				TornadoTeslaAndFloor,
				WallCeilingAndTesla,
				WallFloorAndTesla,
				CeilingFloorAndTesla,
				MajorAndTesla,
				MajorWallAndTesla,
				MajorCeilingAndTesla,
				MajorFloorAndTesla,
				MajorAndTornado,
				MajorWallAndCeiling,
				MajorWallAndFloor,
				MajorCeilingAndFloor = 35,
				MajorWallAndTornado,
				MajorCeilingAndTornado,
				MajorFloorAndTornado,
				MajorAndWall,
				MajorAndCeiling,
				MajorAndFloor,
				WallCeilingAndFloor,
				MajorTeslaAndTornado,
				WallCeilingTornado,
				CeilingFloorTornado,
				WallFloorTornado,
				WallTeslaTornado
		}
		/// <summary>
		/// Count-down of random attacks before a forced one. CheckIfBoolersM flips the first false
		/// slot on each pick, and ResetBoolersM gives it a new random length when the boss starts a
		/// tackle.
		/// </summary>
		private bool[] AttackBoolers;
		/// <summary>
		/// One flag per IntroAttacks entry, so the opening attacks play once each in list order
		/// before random picks begin.
		/// </summary>
		private bool[] StartAttackBools;
		public List<TBurattacksBuilder> IntroAttacks = new List<TBurattacksBuilder> ();
		public List<TBurattacksBuilder> SecondPhaseAttacks = new List<TBurattacksBuilder> ();
		public List<TBurattacksBuilder> FinalPhaseAttacks = new List<TBurattacksBuilder> ();
		//contains all variables for the Dialog windows;
		public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript> ();
		/// <summary>
		/// Only entry 0 is read here, as the intro clip frame on which the glasses appear.
		/// </summary>
		public List<IntsBuilder> DialogNumberActions = new List<IntsBuilder> ();
		public GameObject DialogObjt;
		/// <summary>
		/// Moved to a midpoint and followed by the camera during the closing scenes.
		/// </summary>
		public GameObject AnchorObjt;
		private DialogScript Dialogger;
		//contains all variables for the tracking stuff
		private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();

		//Contains all variables for the dialog triggered events
		public GameObject TheChatters;

		///===============================Functions==================////
		///Functions for Colliders and Triggers
		void OnTriggerEnter (Collider Detektor)
		{
				// Only the player starts the fight. The trigger object is switched off so this
				// runs once, and the player and camera references cached here are used by every
				// later state.
				if (Detektor.gameObject.tag == "Player") {
						StartTrigger.SetActive (false);
						PlayerS = Detektor.gameObject;
						Explorer = PlayerS.GetComponent<Explore_Movement> ();
						CameraMan = GameObject.FindWithTag ("MainCamera").GetComponent<Character_Follow> ();
						Explorer.Over_State = Explore_Movement.Player_States.Interacting;
						CameraMan.OtherToFollow = Tbur;
						// The dialog script runs while enabled. The talk handlers treat it
						// becoming disabled as the end of the current dialog set.
						Dialogger.Dialogs = Dialogs [0].Dialogs;
						DialogObjt.transform.position = PlayerS.transform.position;
						CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
						Dialogger.enabled = true;
						CurrState = Staters.FirstTalking;
				}
		}

		//Init Functions
		void Start ()
		{
				// A saved defeat disables both the boss and this manager, so none of the fight
				// runs.
				if (PlayerPrefs.GetInt (DefeatedPref.PrefName) == DefeatedPref.PrefValue) {
						Tbur.SetActive (false);
						gameObject.SetActive (false);
				} else {
						TburScr = Tbur.GetComponent<TburFightScr> ();
						Spritter = Tbur.GetComponent<tk2dSprite> ();
						Minator = Tbur.GetComponent<tk2dSpriteAnimator> ();
						// Anims[0] is also played again after the final teleport in FadingInM.
						Minator.Play (Anims [0].Text);
						// Sized from IntroAttacks so FirstAttacksChooser can mark each opening
						// attack as used.
						StartAttackBools = new bool[IntroAttacks.Count];
						Dialogger = DialogObjt.GetComponent<DialogScript> ();
						Ranges = new float[4];
						Ranges [0] = RangeSetter.bounds.min.x;
						Ranges [1] = RangeSetter.bounds.max.x;
						Ranges [2] = RangeSetter.bounds.min.y;
						Ranges [3] = RangeSetter.bounds.max.y;
						// The bounds are read before the object is turned off; after this, Ranges
						// holds all the area data that is used.
						RangeSetter.gameObject.SetActive (false);
						GuiCOlor = Color.black;
						GuiCOlor.a = 0f;
						// Six slots for the camera limits saved when the splash ends, in the order
						// MakeCameraValsM writes them.
						Holders = new float[6];
				}
		}

		
		// Update is called once per frame
		void Update ()
		{
				UberM ();
		}

		//Management Functions
		void UberM ()
		{
				// Camera limits and switch visibility are updated before the state handler runs,
				// so they follow the state as it stood at the start of this frame.
				CameraManagingM ();
				SwitchesManagerM ();
				switch (CurrState) {
				case Staters.AwaitingPlayer:
						break;
				case Staters.FirstTalking:
						FirstTalkM ();	
						break;
				case Staters.DroppingPlayer:
						DroppingPlayerM ();
						break;
				case Staters.SecondTalk:
						SecondTalkM ();
						break;
				case Staters.TburIntro:
						IntroM ();
						break;
				case Staters.TburSplashing:
						SplashingM ();
						break;
				case Staters.Swinming:
						SwinmmingM ();
						break;
				case Staters.Choosing:
						ChoosingM ();
						break;
				case Staters.StartingAttack:
						StartingAttackM ();
						break;
				case Staters.Attacking:
						AttackingM ();
						break;
				case Staters.Falling:
						FallingM ();
						break;
				case Staters.Grounded:
						GroundedM ();
						break;
				case Staters.AwaitingWater:
						AwaitingWaterM ();
						break;
				case Staters.Damaged:
						DamagedM ();
						break;
				case Staters.ThirdTalk:
						ThirdTalkM ();
						break;
				case Staters.FadingIn:
						FadingInM ();
						break;
				case Staters.FadingOut:
						FadingOut ();
						break;
				case Staters.FourthTalk:
						FourthTalkM ();
						break;
				case Staters.FadingIn2:
						FadingIn2M ();
						break;
				case Staters.FadingOut2:
						FadingOut2 ();
						break;
				case Staters.FifthTalk:
						FifthTalkM ();
						break;
				case Staters.WaitingElizabeth:
						ElizabethWaiterM ();
						break;
				case Staters.SixthTalk:
						SixthTalkM ();
						break;
				case Staters.Done:
						break;
				}
		}
		void OnGUI ()
		{
				// Draws only during the four fade states, stretching Filter over the whole screen
				// tinted by GuiCOlor, whose alpha the fade handlers step each frame.
				if (CurrState == Staters.FadingIn || CurrState == Staters.FadingOut || CurrState == Staters.FadingIn2 || CurrState == Staters.FadingOut2) {
						GUI.depth = 1;
						GUI.color = GuiCOlor;
						GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), Filter);
				}
		}
		//the state machine delegates
		void SixthTalkM ()
		{
				// Runs once the last dialog closes. It turns the NPC conversations back on, writes
				// the defeat pref so Start skips the fight on later loads, writes any extra prefs
				// and hands the camera back to the player.
				if (!Dialogger.enabled) {
						Tbur.GetComponent<NpcConversationScript> ().enabled = true;
						GrayKid.GetComponent<NpcConversationScript> ().enabled = true;
						TimTim.GetComponent<NpcConversationScript> ().enabled = true;
						TheHero.GetComponent<NpcConversationScript> ().enabled = true;
						Frankie.GetComponent<NpcConversationScript> ().enabled = true;
						PlayerPrefs.SetInt (DefeatedPref.PrefName, DefeatedPref.PrefValue);
						if (PrefOnDone.Count > 0) {
								foreach (PrefsBuilderScript prefs in PrefOnDone) {
										PlayerPrefs.SetInt (prefs.PrefName, prefs.PrefValue);
								}
						}
						CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
						CurrState = Staters.Done;
				}
		}

		void FifthTalkM ()
		{
				// After the fifth dialog, the player is held in Interacting while the Elizabeth
				// object is told to move.
				if (!Dialogger.enabled) {
						Explorer.Over_State = Explore_Movement.Player_States.Interacting;
						Elizabeth.GetComponent<TBurElizabethScr> ().CurrState = TBurElizabethScr.Staters.Moving;
						CurrState = Staters.WaitingElizabeth;
				}
		}

		void ElizabethWaiterM ()
		{
				// The last dialog opens only once the Elizabeth object is no longer active in the
				// hierarchy.
				if (!Elizabeth.activeInHierarchy) {
						Dialogger.Dialogs = Dialogs [5].Dialogs;
						Explorer.Over_State = Explore_Movement.Player_States.Interacting;
						Dialogger.enabled = true;
						CurrState = Staters.SixthTalk;
				}
		}

		void FadingOut2 ()
		{
				// Waits for the hold deadline set in FadingIn2M, then lowers alpha by Values[15]
				// per frame. Once alpha is zero or below, the fifth dialog opens at the player's
				// position.
				if (Time.time > Values [0].ParamValue) {
						if (GuiCOlor.a > 0f) {
								GuiCOlor.a -= Values [15].ParamValue;
						} else {
								Dialogger.gameObject.transform.position = PlayerS.transform.position;
								Dialogger.Dialogs = Dialogs [4].Dialogs;
								Explorer.Over_State = Explore_Movement.Player_States.Interacting;
								Dialogger.enabled = true;
								CurrState = Staters.FifthTalk;
						}
				}
		}
		
		void FadingIn2M ()
		{
				// Raises alpha by Values[15] per frame and keeps pushing the hold deadline to now
				// plus Values[16]. This way the hold in FadingOut2 is counted from the frame full
				// black is reached.
				if (GuiCOlor.a < 1f) {
						GuiCOlor.a += Values [15].ParamValue;
						Values [0].ParamValue = Time.time + Values [16].ParamValue;
				} else {
						// While the screen is black, the five NPCs' conversations and talk icons
						// are turned off; the conversations stay off until SixthTalkM turns them
						// back on.
						Tbur.GetComponent<NpcConversationScript> ().enabled = false;
						GrayKid.GetComponent<NpcConversationScript> ().enabled = false;
						TimTim.GetComponent<NpcConversationScript> ().enabled = false;
						TheHero.GetComponent<NpcConversationScript> ().enabled = false;
						Frankie.GetComponent<NpcConversationScript> ().enabled = false;
						Tbur.GetComponent<NpcConversationScript> ().TalkIcon.SetActive (false);
						GrayKid.GetComponent<NpcConversationScript> ().TalkIcon.SetActive (false);
						TimTim.GetComponent<NpcConversationScript> ().TalkIcon.SetActive (false);
						TheHero.GetComponent<NpcConversationScript> ().TalkIcon.SetActive (false);
						Frankie.GetComponent<NpcConversationScript> ().TalkIcon.SetActive (false);
						TimTim.GetComponent<TheTimsAnimsScr> ().Dialogger2 = Dialogger;
						GrayKid.SetActive (true);
						Elizabeth.SetActive (true);
						TimTim.SetActive (true);
						TheHero.SetActive (true);
						Frankie.SetActive (true);
						TburColl.SetActive (true);
						// The camera follows an anchor placed halfway between GrayKid and the
						// boss.
						AnchorObjt.transform.position = Vector3.Lerp (GrayKid.transform.position, Tbur.transform.position, 0.5f);
						CameraMan.OtherToFollow = AnchorObjt;
						CurrState = Staters.FadingOut2;
				}
		}

		void FourthTalkM ()
		{
				// After the fourth dialog closes, the second fade to black starts.
				if (!Dialogger.enabled) {
						Explorer.Over_State = Explore_Movement.Player_States.Interacting;
						CurrState = Staters.FadingIn2;
				}
		}

		void FadingOut ()
		{
				// Same fade-out as FadingOut2 but opens Dialogs[3]. With Values[15] at 0.05, alpha
				// goes from 1 to 0 in about 20 frames after the hold ends.
				if (Time.time > Values [0].ParamValue) {
						if (GuiCOlor.a > 0f) {
								GuiCOlor.a -= Values [15].ParamValue;
						} else {
								Dialogger.gameObject.transform.position = PlayerS.transform.position;
								Dialogger.Dialogs = Dialogs [3].Dialogs;
								Explorer.Over_State = Explore_Movement.Player_States.Interacting;
								Dialogger.enabled = true;
								CurrState = Staters.FourthTalk;
						}
				}
		}

		void FadingInM ()
		{
				// Worked example: with Values[15] at 0.25, alpha reads 0.25, 0.5, 0.75 and 1 over
				// four frames, and the teleport happens on the fifth frame, when alpha is no
				// longer below 1.
				if (GuiCOlor.a < 1f) {
						GuiCOlor.a += Values [15].ParamValue;
						Values [0].ParamValue = Time.time + Values [16].ParamValue;
				} else {
						// With the screen fully black, player and boss move to their final
						// positions and their facing is set through the player's left/right flags
						// and the sprite flips. Then the Segway is hidden and the camera switches
						// to a midpoint anchor.
						PlayerS.transform.position = FinalPlayerPos;
						Explorer.left = false;
						Explorer.right = true;
						Tbur.transform.position = FinalTBurPos;
						Spritter.FlipY = false;
						Spritter.FlipX = true;
						Minator.Play (Anims [0].Text);
						Segway.SetActive (false);
						AnchorObjt.transform.position = Vector3.Lerp (PlayerS.transform.position, Tbur.transform.position, 0.5f);
						CameraMan.OtherToFollow = AnchorObjt;
						CurrState = Staters.FadingOut;
				}
		}

		void ThirdTalkM ()
		{
				// When the defeat dialog closes, the camera keeps following the boss while the
				// first fade to black starts.
				if (!Dialogger.enabled) {
						Explorer.Over_State = Explore_Movement.Player_States.Interacting;
						CameraMan.OtherToFollow = Tbur;
						CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
						CurrState = Staters.FadingIn;
				}
		}

		void AwaitingWaterM ()
		{
				// Waits for the boss script to reach AtPos after MakeWakeM before a new
				// swim-and-attack cycle starts.
				if (TburScr.CurrState == TburFightScr.Staters.AtPos) {
						MakeTburSwinmM ();
				}
		}

		/// <summary>
		/// Sets the shared deadline to now plus Values[12]; GroundedM wakes the boss once it
		/// passes.
		/// </summary>
		void WaitToRiseM ()
		{
				Values [0].ParamValue = Time.time + Values [12].ParamValue;
		}

		/// <summary>
		/// True after the first hit of the current fall. FallingM clears it, and DamagedM uses it
		/// to allow a second hit before waking the boss.
		/// </summary>
		bool HittedOnce;

		/// <summary>
		/// Run by UberM in the Damaged state. It waits until the boss script is Grounded or
		/// Sliding, then either ends the fight at Defeated or returns to Grounded or AwaitingWater.
		/// </summary>
		public void DamagedM ()
		{
				if (TburScr.CurrState == TburFightScr.Staters.Grounded || TburScr.CurrState == TburFightScr.Staters.Sliding) {
						// At Defeated, the major laser is deactivated and the boss script is set
						// Inactive with zero velocity. The water control is called with 0 and
						// false, Anims[14] plays and Dialogs[2] opens. Setting the camera state to
						// Normal also restores the limits saved in Holders.
						if (CurrDamageLevel == DamageLevels.Defeated) {
								MajorLazer.DeactivateM ();
								TburScr.CurrState = TburFightScr.Staters.Inactive;
								Tbur.rigidbody.velocity = Vector3.zero;
								WaterManager.UpSwitchPressM (0f, false);
								Minator.Play (Anims [14].Text);
								Dialogger.gameObject.transform.position = PlayerS.transform.position;
								Dialogger.Dialogs = Dialogs [2].Dialogs;
								Explorer.Over_State = Explore_Movement.Player_States.Interacting;
								CameraMan.OtherToFollow = Tbur;
								CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
								Dialogger.enabled = true;
								CurrCameraState = CameraStates.Normal;
								CurrState = Staters.ThirdTalk;
						} else {
								// Damage reaches FirstPhase2 only through the very first hit, so
								// TheChatters is shown right after it.
								if (CurrDamageLevel == DamageLevels.FirstPhase2) {
										TheChatters.SetActive (true);
								}
								// Worked example: falling at FirstPhase1, a first hit gives
								// FirstPhase2 and a fresh rise deadline back in Grounded. A second
								// hit before that deadline gives SecondPhase1 and wakes the boss,
								// so one fall can clear a whole Phase1/Phase2 pair.
								if (!HittedOnce) {
										HittedOnce = true;
										WaitToRiseM ();
										CurrState = Staters.Grounded;
								} else {
										TburScr.MakeWakeM ();
										CurrState = Staters.AwaitingWater;
								}
						}
				}
		}
	
		/// <summary>
		/// Cleared whenever the boss script is not Damaged and checked before the damage level is
		/// advanced.
		/// </summary>
		private bool ProcessedDamage;

		void GroundedM ()
		{
				// When the boss script reports Damaged, the damage level moves one step,
				// FourthPhase2 leading to Defeated, and the fight moves to Damaged.
				if (TburScr.CurrState == TburFightScr.Staters.Damaged) {
						if (!ProcessedDamage) {
								switch (CurrDamageLevel) {

								case DamageLevels.FirstPhase1:
										CurrDamageLevel = DamageLevels.FirstPhase2;
										break;
								case DamageLevels.FirstPhase2:
										CurrDamageLevel = DamageLevels.SecondPhase1;
										break;
								case DamageLevels.SecondPhase1:
										CurrDamageLevel = DamageLevels.SecondPhase2;
										break;
								case DamageLevels.SecondPhase2:
										CurrDamageLevel = DamageLevels.ThirdPhase1;
										break;
								case DamageLevels.ThirdPhase1:
										CurrDamageLevel = DamageLevels.ThirdPhase2;
										break;
								case DamageLevels.ThirdPhase2:
										CurrDamageLevel = DamageLevels.FourthPhase1;
										break;
								case DamageLevels.FourthPhase1:
										CurrDamageLevel = DamageLevels.FourthPhase2;
										break;
								case DamageLevels.FourthPhase2:
										CurrDamageLevel = DamageLevels.Defeated;
										break;
								}
								CurrState = Staters.Damaged;
						}
				} else {
						if (ProcessedDamage) {
								ProcessedDamage = false;
						}
				}
				// This timeout runs after the damage check on the same frame. If the rise deadline
				// has also passed, the state ends as AwaitingWater and the boss is woken.
				if (Time.time > Values [0].ParamValue) {
						TburScr.MakeWakeM ();
						CurrState = Staters.AwaitingWater;
				}
		}

		void FallingM ()
		{
				// On landing, the rise deadline is set to now plus Values[12], the hit flag is
				// cleared and the camera switches to the ground limits.
				if (TburScr.CurrState == TburFightScr.Staters.Grounded) {
						Values [0].ParamValue = Time.time + Values [12].ParamValue;
						HittedOnce = false;
						WaitToRiseM ();
						CurrCameraState = CameraStates.AtGround;
						CurrState = Staters.Grounded;
				}
		}

		void SwitchesManagerM ()
		{
				// Switches show only in the listed fight states. In every other state, such as
				// Falling, Grounded or the dialogs, all four sets are asked to hide.
				if (CurrState == Staters.Swinming || CurrState == Staters.Choosing || CurrState == Staters.Attacking || CurrState == Staters.Bitting || CurrState == Staters.StartingAttack || CurrState == Staters.AwaitingWater) {
						// Each Phase1/Phase2 pair maps to one switch set. Defeated has no case, so
						// nothing is changed then.
						switch (CurrDamageLevel) {
						case DamageLevels.FirstPhase1:
								UnhideAllButAnchorM (FirstSwitches);
								break;
						case DamageLevels.FirstPhase2:
								UnhideAllButAnchorM (FirstSwitches);
								break;
						case DamageLevels.SecondPhase1:
								UnhideAllButAnchorM (SecondSwitches);
								break;
						case DamageLevels.SecondPhase2:
								UnhideAllButAnchorM (SecondSwitches);
								break;
						case DamageLevels.ThirdPhase1:
								UnhideAllButAnchorM (ThirdSwitches);
								break;
						case DamageLevels.ThirdPhase2:
								UnhideAllButAnchorM (ThirdSwitches);
								break;
						case DamageLevels.FourthPhase1:
								UnhideAllButAnchorM (FourthSwitches);
								break;
						case DamageLevels.FourthPhase2:
								UnhideAllButAnchorM (FourthSwitches);
								break;
						}
				} else {
						HideAllSwitchesM ();
				}
		}

		void HideAllSwitchesM ()
		{
				MakeHideM (FirstSwitches);
				MakeHideM (SecondSwitches);
				MakeHideM (ThirdSwitches);
				MakeHideM (FourthSwitches);
		}

		/// <summary>
		/// Arrays are compared by reference, so every set except the one passed in is asked to
		/// hide, and then that one is asked to unhide.
		/// </summary>
		void UnhideAllButAnchorM (TburSwitchesAnchorScr[] Unhide)
		{
				if (Unhide != FirstSwitches) {
						MakeHideM (FirstSwitches);
				}
				if (Unhide != SecondSwitches) {
						MakeHideM (SecondSwitches);
				}
				if (Unhide != ThirdSwitches) {
						MakeHideM (ThirdSwitches);
				}
				if (Unhide != FourthSwitches) {
						MakeHideM (FourthSwitches);
				}
				MakeUnhideM (Unhide);
		}

		void MakeUnhideM (TburSwitchesAnchorScr[] ToHide)
		{
				// Only switches that are neither unhiding nor active are set to Unhidding, so this
				// per-frame call leaves switches already on their way or already shown untouched.
				for (int i = 0; i < ToHide.Length; i++) {
						if (ToHide [i].CurrState != TburSwitchesAnchorScr.Staters.Unhidding && ToHide [i].CurrState != TburSwitchesAnchorScr.Staters.Active) {
								ToHide [i].CurrState = TburSwitchesAnchorScr.Staters.Unhidding;
						}
				}
		}

		void MakeHideM (TburSwitchesAnchorScr[] ToHide)
		{
				// Likewise, switches already hidden or hiding are left as they are.
				for (int i = 0; i < ToHide.Length; i++) {
						if (ToHide [i].CurrState != TburSwitchesAnchorScr.Staters.Hidden && ToHide [i].CurrState != TburSwitchesAnchorScr.Staters.Hidding) {
								ToHide [i].CurrState = TburSwitchesAnchorScr.Staters.Hidding;
						}
				}
		}

		/// <summary>
		/// Result of the last AttackingM check: true while any part of the current attack is still
		/// running.
		/// </summary>
		public bool Checker;
		void AttackingM ()
		{
				// The attack counts as running while any wall, ceiling or floor turret is not
				// Inactive, any Tesla anchor is active, or the major laser is not Inactive. Each
				// loop stops at its first match, and later loops are skipped once one is found.
				Checker = false;
				for (int i = 0; i < WallTurrets.Length; i++) {
						if (WallTurrets [i].CurrState != TBurWallTurretMover.Staters.Inactive) {
								Checker = true;
								break;
						}
				}
				for (int i = 0; i < CeilingTurrets.Length; i++) {
						if (!Checker) {	
								if (CeilingTurrets [i].CurrState != TBurCeilingTurretMover.Staters.Inactive) {
										Checker = true;
										break;
								}
						} else {
								break;
						}
				}
				for (int i = 0; i < FloorTurrets.Length; i++) {
						if (!Checker) {
								if (FloorTurrets [i].CurrState != TBurFloorTurretTimer.Staters.Inactive) {
										Checker = true;
										break;
								}
						} else {
								break;
						}
				}
				for (int i = 0; i < TeslaAnchors.Length; i++) {
						if (!Checker) {
								if (TeslaAnchors [i].activeInHierarchy) {
										Checker = true;
										break;
								}
						} else {
								break;
						}
				}
			
				if (MajorLazer.CurrTurretState != MajorLazerScr.Staters.Inactive) {
						Checker = true;
				}
				// A crashing boss keeps the attack running, and a hurting boss sends the fight to
				// Falling. Otherwise, while the attack runs and the boss is idle in
				// NonTburAttacking or AtPos, it swims to a new random spot every Values[14]
				// seconds.
				if (TburScr.CurrState == TburFightScr.Staters.Crashing) {
						Checker = true;
				} else if (TburScr.CurrState == TburFightScr.Staters.Hurting) {
						CurrState = Staters.Falling;
						Checker = true;
				} else {
						if (Checker) {
								if (TburScr.CurrState != TburFightScr.Staters.Crashing && TburScr.CurrState != TburFightScr.Staters.Hurting) {
										if (TburScr.CurrState == TburFightScr.Staters.NonTburAttacking || TburScr.CurrState == TburFightScr.Staters.AtPos) {
												if (Time.time > Values [13].ParamValue) {
														MakeTburSwinmM2 ();
												}
										}
								}
						} else {
								// With no weapon active, the attack still counts as running while
								// the boss script is in any other state, for example Tornadoing or
								// Tackling.
								if (TburScr.CurrState != TburFightScr.Staters.NonTburAttacking && TburScr.CurrState != TburFightScr.Staters.AtPos) {
										Checker = true;
								}
						}
				}
				if (!Checker) {
						// More than one object tagged Counting 1 in the scene also keeps the
						// attack running.
						GameObject[] CountSh = GameObject.FindGameObjectsWithTag ("Counting 1");
						if (CountSh.Length > 1) {
								Checker = true;
						}
				}
				// Only when nothing is running does the boss start a fresh swim, which leads back
				// to choosing the next attack.
				if (!Checker) {
						MakeTburSwinmM ();
				}
		}

		void StartingAttackM ()
		{
				// Runs for a single frame. Every turret in each group flagged by the chosen attack
				// is activated, and the reposition deadline is set before moving to Attacking.
				if (CurrAttackState.EnablesWall) {
						foreach (TBurWallTurretMover Wall in WallTurrets) {
								Wall.ActivateM ();
						}
				}
				if (CurrAttackState.EnablesCeiling) {
						foreach (TBurCeilingTurretMover Ceil in CeilingTurrets) {
								Ceil.ActivateM ();
						}
				}
				if (CurrAttackState.EnablesFloor) {
						foreach (TBurFloorTurretTimer Floor in FloorTurrets) {
								Floor.ActivateM ();
						}
				}
				if (CurrAttackState.EnablesMajor) {
						MajorLazer.ActivateM ();
				}
				if (CurrAttackState.EnablesTesla) {
						// Random.Range with int arguments excludes its maximum, so Length - 1
						// picks among every anchor but the last; one anchor is activated per
						// attack.
						int RandNum = Random.Range (0, TeslaAnchors.Length - 1);
						TeslaAnchors [RandNum].SetActive (true);
				}
				Values [13].ParamValue = Time.time + Values [14].ParamValue;
				CurrState = Staters.Attacking;
		}

		void ChoosingM ()
		{
				// Waits until the boss script leaves PreppingAttack for one of three attack kinds.
				// Each kind plays its own clip, and only a tackle refills AttackBoolers.
				switch (TburScr.CurrState) {
				case TburFightScr.Staters.NonTburAttacking:
						Minator.Play (Anims [3].Text);
						CurrState = Staters.StartingAttack;
						break;
				case TburFightScr.Staters.Tornadoing:
						Minator.Play (Anims [4].Text);
						TburScr.StartTornadoM ();
						CurrState = Staters.StartingAttack;
						break;
				case TburFightScr.Staters.Tackling:
						Minator.Play (Anims [5].Text);
						TburScr.StartTackleM ();
						ResetBoolersM ();
						CurrState = Staters.StartingAttack;
						break;
				}
		}
	
		void SwinmmingM ()
		{
				// A swim ends with the boss script at AtPos, which is when the next attack is
				// picked.
				if (TburScr.CurrState == TburFightScr.Staters.AtPos) {
						AttackChoosingM ();
				}
		}

		void AttackChoosingM ()
		{
				// First phases use the intro list, second and third phases share the second list,
				// and fourth phases use the final list; Defeated picks nothing.
				switch (CurrDamageLevel) {
				case DamageLevels.FirstPhase1:
						FirstAttacksChooser ();
						break;
				case DamageLevels.FirstPhase2:
						FirstAttacksChooser ();
						break;
				case DamageLevels.SecondPhase1:
						SecondAttacksChooser ();
						break;
				case DamageLevels.SecondPhase2:
						SecondAttacksChooser ();
						break;
				case DamageLevels.ThirdPhase1:
						SecondAttacksChooser ();
						break;
				case DamageLevels.ThirdPhase2:
						SecondAttacksChooser ();
						break;
				case DamageLevels.FourthPhase1:
						FinalAttacksChooser ();
						break;
				case DamageLevels.FourthPhase2:
						FinalAttacksChooser ();
						break;
				}
		}

		void FinalAttacksChooser ()
		{
				// Picks only while CheckIfBoolersM allows, since otherwise that call has already
				// forced the last intro attack. The int Random.Range never returns its maximum, so
				// the last list entry is not drawn here.
				if (CheckIfBoolersM ()) {
						MakeTburAttackM (FinalPhaseAttacks [Random.Range (0, FinalPhaseAttacks.Count - 1)]);
				}
		}

		void SecondAttacksChooser ()
		{
				if (CheckIfBoolersM ()) {
						MakeTburAttackM (SecondPhaseAttacks [Random.Range (0, SecondPhaseAttacks.Count - 1)]);
				}
		}

		void FirstAttacksChooser ()
		{
				// Until the last flag is set, intro attacks play one per call in list order. With
				// three entries, calls one to three play entries 0, 1 and 2, and later calls
				// switch to random picks.
				if (!StartAttackBools [StartAttackBools.Length - 1]) {
						for (int i = 0; i < StartAttackBools.Length; i++) {
								if (!StartAttackBools [i]) {
										MakeTburAttackM (IntroAttacks [i]);
										StartAttackBools [i] = true;
										break;
								}
						}
				} else {
						if (CheckIfBoolersM ()) {
								// Random picks leave out the last intro entry; it is played when
								// CheckIfBoolersM runs out of slots.
								MakeTburAttackM (IntroAttacks [Random.Range (0, IntroAttacks.Count - 1)]);
						}
				}
		}

		void MakeTburAttackM (TBurattacksBuilder AttackBuild)
		{
				// Hands the chosen attack to the boss script: PreppingAttack with ToState taken
				// from the attack. ChoosingM then waits for the boss script to move on.
				TburScr.CurrState = TburFightScr.Staters.PreppingAttack;
				Minator.Play (AttackBuild.AttackAnim);
				CurrAttackState = AttackBuild;
				TburScr.ToState = AttackBuild.TburToState;
				CurrState = Staters.Choosing;
		}

		void SplashingM ()
		{
				float Timer = Time.time;
				// Splash timeline: start S = Values[9], duration D = Values[5], end Values[0] = S
				// + D, and ToCheck1 = S + D/3 ends the leap. With S = 10 and D = 3, the leap runs
				// from 10 to 11 and the landing from 11 to 13.
				float ToCheck1 = Values [0].ParamValue - Values [5].ParamValue / 3 * 2;
				if (Timer < ToCheck1) {
						// During the leap, x moves from the start to Values[6] and the angle from
						// Values[3] to Values[4]. y rises to Values[7] over the first half and
						// falls back from TimeQuarter, which is S + D/6 (10.5 in the example).
						float Lerper = Mathf.InverseLerp (Values [9].ParamValue, ToCheck1, Timer);
						Tbur.transform.position = new Vector3 (Mathf.Lerp (StartPos.x, Values [6].ParamValue, Lerper), Tbur.transform.position.y, Tbur.transform.position.z);
						float TimeQuarter = Values [0].ParamValue - Values [5].ParamValue / 3 * 2.5f;
						float Lerper2 = Mathf.InverseLerp (TimeQuarter, ToCheck1, Time.time);
						if (Lerper <= 0.5f) {
								Tbur.transform.position = new Vector3 (Tbur.transform.position.x, Mathf.Lerp (StartPos.y, Values [7].ParamValue, Lerper * 2), Tbur.transform.position.z);
						} else {
								Tbur.transform.position = new Vector3 (Tbur.transform.position.x, Mathf.Lerp (Values [7].ParamValue, StartPos.y, Lerper2), Tbur.transform.position.z);
						}
						Tbur.transform.rotation = Quaternion.Euler (0f, 0f, Mathf.Lerp (Values [3].ParamValue, Values [4].ParamValue, Lerper));
				} else {
						// The player's state acts as a run-once guard. The first frame after the
						// leap plays the splash, gives control back to the player, saves the
						// current camera limits in Holders for the later Normal restore, widens
						// the view and requests the Action scene type.
						if (Explorer.Over_State != Explore_Movement.Player_States.Exploring) {
								TBurSplasher.Play ();
								RightBridgeManager.CurrState = TburBridgesManager.Staters.Growing;
								CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
								Explorer.Over_State = Explore_Movement.Player_States.Exploring;
								Holders [0] = CameraMan.MinX;
								Holders [1] = CameraMan.MaxX;
								Holders [2] = CameraMan.MinY;
								Holders [3] = CameraMan.MaxY;
								Holders [4] = CameraMan.Explore_Distance;
								Holders [5] = CameraMan.Heigh_for_Explore;
								CurrCameraState = CameraStates.BiggerPicture;
								Trackingtong.MakeSceneType3M (MusicBoxScript.SceneTypes.Action, 0f);
						}
						// For the rest of the timeline, y moves from the start height toward
						// Values[8]; once the end passes, the boss starts its first swim.
						float Lerper3 = Mathf.InverseLerp (ToCheck1, Values [0].ParamValue, Timer);
						if (Timer < Values [0].ParamValue) {
								Tbur.transform.position = new Vector3 (Tbur.transform.position.x, Mathf.Lerp (StartPos.y, Values [8].ParamValue, Lerper3), Tbur.transform.position.z);
						} else {
								MakeTburSwinmM ();
						}
				}
		}

		void IntroM ()
		{
				// The glasses appear on the intro clip frame given by DialogNumberActions[0]. The
				// completion callback is assigned every frame until the clip ends and calls
				// IntroAnimDelgator.
				if (Minator.CurrentFrame == DialogNumberActions [0].Value && !Glasses.activeInHierarchy) {
						Glasses.SetActive (true);
				}
				Minator.AnimationCompleted = IntroAnimDelgator;
		}

		void IntroAnimDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
		{
				// The callback clears itself, so this runs once. Values[6] to Values[8] are
				// offsets turned into absolute positions here by adding the boss's position, and a
				// second run would add it twice.
				Minator.AnimationCompleted = null;
				StartPos = Tbur.transform.position;
				Values [6].ParamValue += Tbur.transform.position.x;
				Values [7].ParamValue += Tbur.transform.position.y;
				Values [8].ParamValue += Tbur.transform.position.y;
				Segway.SetActive (true);
				Minator.Play (Anims [2].Text);
				Tbur.transform.rotation = Quaternion.Euler (0f, 0f, 270f);
				// The splash timeline starts now and lasts Values[5] seconds, ending at Values[0].
				Values [9].ParamValue = Time.time;
				Values [0].ParamValue = Values [9].ParamValue + Values [5].ParamValue;
				CurrState = Staters.TburSplashing;
		}

		void SecondTalkM ()
		{
				// While the second dialog is open, its object follows the player; once it closes,
				// the intro clip starts.
				if (!Dialogger.enabled) {
						Explorer.Over_State = Explore_Movement.Player_States.Interacting;
						Minator.Play (Anims [1].Text);
						CurrState = Staters.TburIntro;
				} else {
						Dialogger.gameObject.transform.position = PlayerS.transform.position;
				}
		}

		void DroppingPlayerM ()
		{
				float CurrTime = Time.time;
				// Two-step wait set up by FirstTalkM. After Values[0] the camera returns to the
				// player, and Values[2] seconds later the second dialog opens, the left bridge
				// grows and the right one recedes.
				if (CurrTime > Values [0].ParamValue) {
						CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
						if (CurrTime > Values [0].ParamValue + Values [2].ParamValue) {
								CameraMan.OtherToFollow = Tbur;
								Dialogger.Dialogs = Dialogs [1].Dialogs;
								DialogObjt.transform.position = PlayerS.transform.position;
								CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
								Dialogger.enabled = true;
								LeftBridgeManager.CurrState = TburBridgesManager.Staters.Growing;
								RightBridgeManager.CurrState = TburBridgesManager.Staters.Receding;
								CurrState = Staters.SecondTalk;
						}
				}
		}

		void FirstTalkM ()
		{
				// When the first dialog closes, the camera follows the player, the left bridge
				// starts receding, and a wait of Values[1] seconds begins.
				if (!Dialogger.enabled) {
						Explorer.Over_State = Explore_Movement.Player_States.Interacting;
						CameraMan.OtherToFollow = PlayerS;
						Values [0].ParamValue = Time.time + Values [1].ParamValue;
						LeftBridgeManager.CurrState = TburBridgesManager.Staters.Receding;
						CurrState = Staters.DroppingPlayer;
				}
		}

		//Testing
		void TestingM ()
		{
				// Debug input. Each call writes four fluid-level prefs. Number keys trigger a
				// Tesla anchor, show a switch set while held, or activate the major laser, and C
				// starts a new swim.
				PlayerPrefs.SetInt ("FactoryFluidLevel0", 0);
				PlayerPrefs.SetInt ("FactoryFluidLevel1", 0);
				PlayerPrefs.SetInt ("FactoryFluidLevel2", 0);
				PlayerPrefs.SetInt ("FactoryFluidLevel3", 1);
				if (Input.GetKeyDown (KeyCode.Alpha4)) {
						ActivateRandomTeslaM ();
				}
				if (Input.GetKeyDown (KeyCode.Alpha5)) {
						UnhideSwitches (FirstSwitches);
				}
				if (Input.GetKeyUp (KeyCode.Alpha5)) {
						HideSwitches (FirstSwitches);
				}
				if (Input.GetKeyDown (KeyCode.Alpha6)) {
						UnhideSwitches (SecondSwitches);
				}
				if (Input.GetKeyUp (KeyCode.Alpha6)) {
						HideSwitches (SecondSwitches);
				}
				if (Input.GetKeyDown (KeyCode.Alpha7)) {
						UnhideSwitches (ThirdSwitches);
				}
				if (Input.GetKeyUp (KeyCode.Alpha7)) {
						HideSwitches (ThirdSwitches);
				}
				if (Input.GetKeyDown (KeyCode.Alpha8)) {
						UnhideSwitches (FourthSwitches);
				}
				if (Input.GetKeyUp (KeyCode.Alpha8)) {
						HideSwitches (FourthSwitches);
				}
				if (Input.GetKeyDown (KeyCode.Alpha9)) {
						MajorLazer.ActivateM ();
				}
				if (Input.GetKeyDown (KeyCode.C)) {
						MakeTburSwinmM ();
				}
		}

		/// <summary>
		/// Unlike MakeHideM, these set the state on every switch whatever its current state.
		/// </summary>
		void HideSwitches (TburSwitchesAnchorScr[] ToDeactivate)
		{
				for (int i = 0; i < ToDeactivate.Length; i++) {
						ToDeactivate [i].CurrState = TburSwitchesAnchorScr.Staters.Hidding;
				}
		}

		void UnhideSwitches (TburSwitchesAnchorScr[] ToActivate)
		{
				for (int i = 0; i < ToActivate.Length; i++) {
						ToActivate [i].CurrState = TburSwitchesAnchorScr.Staters.Unhidding;
				}
		}

		void ActivateRandomTeslaM ()
		{
				int RandNum = Random.Range (0, TeslaAnchors.Length - 1);
				TeslaAnchors [RandNum].SetActive (true);
		}

		/// <summary>
		/// Starts a swim to a random point inside Ranges at the boss's own z. It also puts the
		/// fight in Swinming, so SwinmmingM picks an attack on arrival.
		/// </summary>
		void MakeTburSwinmM ()
		{
				Minator.Play (Anims [2].Text);
				TburScr.TargetPos = new Vector3 (Random.Range (Ranges [0], Ranges [1]), Random.Range (Ranges [2], Ranges [3]), Tbur.transform.position.z);
				TburScr.CurrState = TburFightScr.Staters.Swinming;
				CurrState = Staters.Swinming;
		}

		/// <summary>
		/// Repositions the boss without changing this script's state and pushes the next reposition
		/// to now plus Values[14]; AttackingM uses it while weapons keep firing.
		/// </summary>
		public void MakeTburSwinmM2 ()
		{
				Minator.Play (Anims [2].Text);
				TburScr.TargetPos = new Vector3 (Random.Range (Ranges [0], Ranges [1]), Random.Range (Ranges [2], Ranges [3]), Tbur.transform.position.z);
				TburScr.CurrState = TburFightScr.Staters.Swinming;
				Values [13].ParamValue = Time.time + Values [14].ParamValue;
		}

		/// <summary>
		/// Swims the boss to a given point at its own z, leaving this script's CurrState unchanged.
		/// </summary>
		public void MakeTburGoTo (Vector3 TargetPos)
		{
				Minator.Play (Anims [2].Text);
				TburScr.TargetPos = new Vector3 (TargetPos.x, TargetPos.y, Tbur.transform.position.z);
				TburScr.CurrState = TburFightScr.Staters.Swinming;
		}

		bool CheckIfBoolersM ()
		{	
				// Uses up the first free slot and returns true. When every slot is used, it forces
				// the last intro attack and returns false, so callers skip their own pick; with
				// three slots, three calls return true and the fourth forces that attack.
				bool ToReturn = false;
				for (int i = 0; i < AttackBoolers.Length; i++) {
						if (!AttackBoolers [i]) {
								ToReturn = true;
								AttackBoolers [i] = true;
								break;
						}
				}	
				if (!ToReturn) {
						MakeTburAttackM (IntroAttacks [IntroAttacks.Count - 1]);
				}
				return ToReturn;
		}

		void ResetBoolersM ()
		{
				// Random.Range with ints excludes its maximum, so with Values[10] at 2 and
				// Values[11] at 5 the length is 2, 3 or 4.
				AttackBoolers = new bool[Random.Range (Mathf.RoundToInt (Values [10].ParamValue), Mathf.RoundToInt (Values [11].ParamValue))];
				for (int i = 0; i < AttackBoolers.Length; i++) {
						AttackBoolers [i] = false;
				}
		}
		
		/// <summary>
		/// Set once the wide camera view has been applied, so Normal restores Holders only after
		/// the splash has recorded them.
		/// </summary>
		private bool Changed;
		//camera methods
		void CameraManagingM ()
		{
				switch (CurrCameraState) {
				case CameraStates.Normal:
						// Normal writes Holders only after the wide view was used; the other two
						// states write their lists every frame.
						if (Changed) {
								MakeCameraValsM (Holders);
						}
						break;
				case CameraStates.BiggerPicture:
						MakeCameraValsM (BigCameraVals);
						Changed = true;
						break;
				case CameraStates.AtGround:
						MakeCameraValsM (GroundCameraVals);
						break;
				}
		}

		/// <summary>
		/// Both overloads write the six camera limits in the same index order: MinX, MaxX, MinY,
		/// MaxY, Explore_Distance, Heigh_for_Explore.
		/// </summary>
		void MakeCameraValsM (float[] Arraay)
		{
				CameraMan.MinX = Arraay [0];
				CameraMan.MaxX = Arraay [1];
				CameraMan.MinY = Arraay [2];
				CameraMan.MaxY = Arraay [3];
				CameraMan.Explore_Distance = Arraay [4];
				CameraMan.Heigh_for_Explore = Arraay [5];
		}

		void MakeCameraValsM (List<FloatsBuilder> Arraay)
		{
				CameraMan.MinX = Arraay [0].ParamValue;
				CameraMan.MaxX = Arraay [1].ParamValue;
				CameraMan.MinY = Arraay [2].ParamValue;
				CameraMan.MaxY = Arraay [3].ParamValue;
				CameraMan.Explore_Distance = Arraay [4].ParamValue;
				CameraMan.Heigh_for_Explore = Arraay [5].ParamValue;
		}
}
