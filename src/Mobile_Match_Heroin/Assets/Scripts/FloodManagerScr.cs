/*
 * Runs a scripted cutscene as a state machine. It waits for the StartPref flag and walks a
 * character in, then starts a conversation when the player enters the trigger. After that it
 * breaks a keg, fills the screen with rising beer, saves flags and loads NextScene. Update finds
 * the player and its Explore_Movement first, then calls one handler per state; OnTriggerEnter and
 * the handlers move CurrState forward through StandingBy, AwaitingPlayer, Active, Flooding and
 * Done. OnGUI draws the beer for the last two states from the same FloatVals entries the handlers
 * change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FloodManagerScr : MonoBehaviour {

public enum FloodStates {Starting, StandingBy, AwaitingPlayer, Active, Flooding, Done}
public FloodStates CurrState;

public string StartPref;
private GameObject PlayerS;
private Explore_Movement Explorer;

public TriggerGatesScript CellarGate;

public float GateRisingTime;

private DialogScript Dialogger;

private Matrix4x4 Matrixt;

/// <summary>
/// Read by index, so at least 25 entries are needed: 0 GUI depth, 1–2 beer origin, 5–10 surface
/// tile layout, 11 surface frame time, 12 rise step, 13 toss speed, 14 fade step, 15–16 keg rest
/// position, 17–18 shake amplitudes, 19 shake period, 20–21 shake window, 22–23 walk-in stop and
/// speed, 24 keg X offset.
/// </summary>
public List<FloatsBuilder> FloatVals = new List<FloatsBuilder>();
public GameObject ConvAnchor;

public GameObject TheTims;
public float TimMovingVal;
private string Talker;

private tk2dSprite TimsSpritter;
private tk2dSpriteAnimator TimsAmminator;

public GameObject TheKeg;
private tk2dSprite KegSpritter;

public GameObject TheHose;
public int HoseFallNumb;
public AnimationCurve KegShakeCurv;

public AudioClip[] HoseSounds;

public GameObject TheBeer;

private int DialogCount;

public Texture2D[] SurfaceSprits;
public Texture2D ActSurface;
public Texture2D BeerTile;

public GameObject[] Disabers;

private bool StartedVib;

public Vector3 TossVect;

public Texture2D Filter;
private Color GuiColorer = Color.white;
public string NextScene;

public AudioSource ShakeSource;
public AudioClip ShakeSound;
public AudioSource ExploSource;
public AudioClip ExploSound;
public AudioSource GushSource;
public AudioClip GushSound;

private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter (Collider Detektor) {

		if (CurrState == FloodStates.AwaitingPlayer && (Detektor.gameObject == PlayerS)) {

			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Character_Follow CamFollower = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Character_Follow> ();
			CamFollower.OtherToFollow = ConvAnchor;
			CamFollower.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			Dialogger.enabled = true;
			CurrState = FloodStates.Active;

		}

	}

	void Start () {

		GuiColorer.a = 0f;

		// GetInt returns 0 for a missing key, so a fresh save starts in StandingBy; otherwise
		// CurrState keeps its inspector value.
		if (PlayerPrefs.GetInt(StartPref) == 0) {

			CurrState = FloodStates.StandingBy;

		}

		Dialogger = gameObject.GetComponent<DialogScript> ();
		DialogCount = 0;
		TimsSpritter = TheTims.GetComponent<tk2dSprite> ();
		TimsAmminator = TheTims.GetComponent<tk2dSpriteAnimator> ();
		KegSpritter = TheKeg.GetComponent<tk2dSprite> ();

		// Puts the beer's top edge 80 pixels below the bottom of the screen, from where
		// RiseTheBeerM moves it up.
		FloatVals[2].ParamValue = Screen.height+80;

		// Stores the keg's rest X with offset 24 added. KegShakeShake2M subtracts it again, so
		// during Active the keg sits where it was placed; KegShakeShakeM keeps the shift during
		// Flooding.
		FloatVals [15].ParamValue = TheKeg.transform.position.x + FloatVals [24].ParamValue;
		FloatVals [16].ParamValue = TheKeg.transform.position.y;

		// Runs from Start whatever the state, so the surface frames are already cycling when
		// Flooding begins.
		StartCoroutine (BeerSurfSwitch ());

	}

	void Update () {
	
		UberM ();
	}

	void OnGUI() {

		Matrixt = Trackingtong.ScreenMatrixAdjuster (Matrixt);

		GUI.depth = Mathf.RoundToInt(FloatVals [0].ParamValue);

		switch (CurrState) {

		case FloodStates.Flooding:

			// Beer body: a full-width block whose top is at FloatVals[2]. The extra 120 pixels of
			// height keep the bottom covered as the top rises.
			GUI.DrawTexture (new Rect (FloatVals[1].ParamValue,FloatVals[2].ParamValue, Screen.width, Screen.height + 120), BeerTile);

				// A row of FloatVals[10] surface tiles along the beer's top, each FloatVals[6]
				// pixels right of the one before.
				for (int i = 0; i < FloatVals[10].ParamValue; i++) {

					GUI.DrawTexture (new Rect (FloatVals[1].ParamValue+FloatVals[5].ParamValue+(FloatVals[6].ParamValue*i), FloatVals[2].ParamValue+FloatVals[7].ParamValue, FloatVals[8].ParamValue, FloatVals[9].ParamValue), ActSurface);

				}

		break;

		case FloodStates.Done:

			GUI.color = new Color (255, 255, 255, 1);

			GUI.DrawTexture (new Rect (FloatVals[1].ParamValue,FloatVals[2].ParamValue, Screen.width, Screen.height + 120), BeerTile);

			for (int i = 0; i < FloatVals[10].ParamValue; i++) {

				GUI.DrawTexture (new Rect (FloatVals[1].ParamValue+FloatVals[5].ParamValue+(FloatVals[6].ParamValue*i), FloatVals[2].ParamValue+FloatVals[7].ParamValue, FloatVals[8].ParamValue, FloatVals[9].ParamValue), ActSurface);

			}

			// Filter is drawn over everything with GuiColorer, whose alpha DoneM raises from 0.
			GUI.color = GuiColorer;

			GUI.DrawTexture (new Rect (0f, 0f, Screen.width, Screen.height), Filter);

			break;


		}

	}

	void UberM() {

		// The player is looked up first and its Explore_Movement on a later frame; no state
		// handler runs until both are found.
		if (PlayerS == null) {

			PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);

		} else {

			if (Explorer == null) {

				Explorer = PlayerS.GetComponent<Explore_Movement>();

			} else {

				switch (CurrState) {

				case FloodStates.StandingBy:

					StandByM();

					break;

				case FloodStates.AwaitingPlayer:

					AwaitingM();

					break;

				case FloodStates.Active:

					ActiveM();

					KegShakeShake2M();

					break;

				case FloodStates.Flooding:

					FloodingM();

					KegShakeShakeM();

					break;

				case FloodStates.Done:

					DoneM();

					break;
				
				}

			}
				

		}

	}

	void DoneM() {

		RiseTheBeer2M ();

		if (GuiColorer.a < 1) {

			// Alpha rises by FloatVals[14] per frame; with a step of 0.02, it reaches 1 after 50
			// frames and the scene change follows.
			GuiColorer.a += FloatVals[14].ParamValue;

		} else {

			PlayerTempprefSaver.PrefSaver();

			PlayerPrefs.SetInt("ForestScene4SlingGate", 1);
			PlayerPrefs.SetInt("ForestScene4ShieldGate", 1);
			PlayerPrefs.SetInt("FloodedForestTree", 1);
			PlayerPrefs.SetInt("TakenByGhost", 1);
	
			// PastScene records this level's name just before NextScene is loaded.
			PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
			Application.LoadLevel (NextScene);

		}

	}

	void FloodingM() {

		RiseTheBeerM ();

		if (!StartedVib) {

			StartedVib = true;

		}

		Trackingtong.ShakeTheCamM2 ();

		TossingM ();

	}

	void TossingM() {

		// The player and TheTims both drift along TossVect at FloatVals[13] units per second.
		PlayerS.rigidbody.transform.Translate (TossVect * (FloatVals [13].ParamValue) * Time.deltaTime);
		TheTims.transform.Translate (TossVect * (FloatVals [13].ParamValue) * Time.deltaTime);

		GameObject.FindGameObjectWithTag ("MusicBox").GetComponent<MusicBoxScript> ().CurrState = MusicBoxScript.BoxesState.Fading;

	}

	IEnumerator FloodShakeIE(float Timer) {

		Trackingtong.ShakeTheCamM ();

		yield return new WaitForSeconds (Timer);

		StartCoroutine (FloodShakeIE (Timer));
		
	}

	IEnumerator KegShakeM(float Timer) {

		// Each run opens a shake window of Timer seconds starting now, then restarts itself when
		// the window ends, so windows follow each other back to back.
		FloatVals [20].ParamValue = Time.time;
		FloatVals [21].ParamValue = FloatVals [20].ParamValue + Timer;

		yield return new WaitForSeconds (Timer);

		StartCoroutine (KegShakeM (Timer));

	}

	void ActiveM() {

		if (Dialogger.enabled) {

			// The Count check stops indexing once CurrentDialog passes the last entry.
			if (Dialogger.CurrentDialog < Dialogger.Dialogs.Count && Dialogger.Dialogs [Dialogger.CurrentDialog].Name == "Timbolt") {

				Trackingtong.MakeAnimPlay (TimsAmminator, "Tim Timbolt Idle");

				// TheTims is shifted only when the speaker changes: left by TimMovingVal from Tim
				// to Timbolt, and right by the same amount back, so the net offset returns to
				// zero.
				if (Talker == "Tim") {

					TheTims.transform.position = new Vector3 (TheTims.transform.position.x - TimMovingVal, TheTims.transform.position.y, TheTims.transform.position.z);

					Talker = "Timbolt";

				}

			} else if (Dialogger.CurrentDialog < Dialogger.Dialogs.Count && Dialogger.Dialogs [Dialogger.CurrentDialog].Name == "Tim") {

				Trackingtong.MakeAnimPlay (TimsAmminator, "Tim Tim Idle");

				if (Talker == "Timbolt") {

					TheTims.transform.position = new Vector3 (TheTims.transform.position.x + TimMovingVal, TheTims.transform.position.y, TheTims.transform.position.z);

				}

				Talker = "Tim";

			}

			// useGravity doubles as a done flag, so the keg shake, the shake sound and the music
			// fade start only once, at dialog HoseFallNumb.
			if (Dialogger.CurrentDialog == HoseFallNumb && !TheHose.rigidbody.useGravity) {

				StartCoroutine (KegShakeM (FloatVals[19].ParamValue));

				Trackingtong.PlayLoopedOnSpecific(ShakeSource, ShakeSound);

				TheHose.rigidbody.useGravity = true;

				GameObject.FindGameObjectWithTag ("MusicBox").GetComponent<MusicBoxScript> ().CurrState = MusicBoxScript.BoxesState.Fading;
			}

		} else {

			// A disabled DialogScript means the conversation has ended; the player is held in
			// Other from here on.
			if (Explorer.Over_State != Explore_Movement.Player_States.Other) {

				Explorer.Over_State = Explore_Movement.Player_States.Other;

			}

			// The IsPlaying check keeps the explosion, beer and gush from starting twice; the
			// switch to Flooding at the end leaves this branch.
			if (!TheKeg.GetComponent<tk2dSpriteAnimator>().IsPlaying("Broken Keg")) {

				TheKeg.GetComponent<tk2dSpriteAnimator>().Play("Broken Keg");

				Trackingtong.PlayOneShotOnSecondary(ExploSound);

				TheBeer.SetActive(true);

				Trackingtong.PlayLoopedOnSpecific(GushSource, GushSound);

				foreach (GameObject Disaber in Disabers) {

					Disaber.SetActive(false);
				
				}

				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().MinY = 0;
				GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>().MaxY = 50;


				CurrState = FloodStates.Flooding;

			}
		}
	}

	void AwaitingM() {

		MovingTimsM ();

	}

	void MovingTimsM() {

		// Walks left at FloatVals[23] units per second until x is no longer above FloatVals[22],
		// so it can overshoot by up to one frame's step.
		if (TheTims.transform.position.x > FloatVals[22].ParamValue) {

			TheTims.transform.Translate(Vector3.left * FloatVals[23].ParamValue * Time.deltaTime);

		}

	}

	void StandByM() {

		// Polled every frame until StartPref reads 1.
		if (PlayerPrefs.GetInt(StartPref) == 1) {

			CellarGate.gameObject.SetActive(false);
			CurrState = FloodStates.AwaitingPlayer;
			TheTims.SetActive(true);

		}

	}

	IEnumerator GateRiser() {

		CellarGate.Rising = true;

		yield return new WaitForSeconds(GateRisingTime);

		CellarGate.Rising = false;

	}

	IEnumerator BeerSurfSwitch() {

		// Shows SurfaceSprits 0 to 3 for FloatVals[11] seconds each, then starts a fresh copy of
		// itself; the array needs at least four textures.
		ActSurface = SurfaceSprits [0];

		yield return new WaitForSeconds(FloatVals[11].ParamValue);

		ActSurface = SurfaceSprits [1];

		yield return new WaitForSeconds(FloatVals[11].ParamValue);

		ActSurface = SurfaceSprits [2];

		yield return new WaitForSeconds(FloatVals[11].ParamValue);

		ActSurface = SurfaceSprits [3];

		yield return new WaitForSeconds(FloatVals[11].ParamValue);

		StartCoroutine (BeerSurfSwitch ());

	}

	void RiseTheBeerM() {

		// Raises the beer top by FloatVals[12] each frame. For example, starting at 800 with a
		// step of 5, the 162nd frame lands on -10 and the next frame switches to Done.
		if (FloatVals [2].ParamValue > -10) {

			FloatVals [2].ParamValue -= FloatVals [12].ParamValue;

		} else {

			CurrState = FloodStates.Done;

		}

	}

	void RiseTheBeer2M() {

		// In Done, the beer keeps rising with no limit while the filter fades in.
		FloatVals [4].ParamValue += FloatVals [12].ParamValue;
		FloatVals [2].ParamValue -= FloatVals [12].ParamValue;

	}

	void KegShakeShakeM() {

		// Inside the shake window, progress from 0 to 1 picks a curve value that scales offsets 17
		// and 18. For example, with a window of 10–10.5 s at 10.25 s, the curve is read at 0.5.
		if (Time.time <= FloatVals[21].ParamValue) {

			TheKeg.transform.position = new Vector3 (FloatVals[15].ParamValue + FloatVals[17].ParamValue * KegShakeCurv.Evaluate (Mathf.InverseLerp (FloatVals [20].ParamValue, FloatVals [21].ParamValue, Time.time)), FloatVals[16].ParamValue + FloatVals[18].ParamValue * KegShakeCurv.Evaluate (Mathf.InverseLerp (FloatVals [20].ParamValue, FloatVals [21].ParamValue, Time.time)), PlayerS.transform.position.z - 0.2F);
		
		} else {

			// Outside the window the keg rests at its base, with Z at the player's Z minus 0.2.
			TheKeg.transform.position = new Vector3 (FloatVals[15].ParamValue, FloatVals[16].ParamValue, PlayerS.transform.position.z - 0.2F);

		}

	}

	void KegShakeShake2M() {
		
		// Same shake as KegShakeShakeM, but with offset 24 taken off X, for use during Active.
		if (Time.time <= FloatVals[21].ParamValue) {
			
			TheKeg.transform.position = new Vector3 (FloatVals[15].ParamValue + (FloatVals[17].ParamValue * KegShakeCurv.Evaluate (Mathf.InverseLerp (FloatVals [20].ParamValue, FloatVals [21].ParamValue, Time.time)) - FloatVals[24].ParamValue), FloatVals[16].ParamValue + FloatVals[18].ParamValue * KegShakeCurv.Evaluate (Mathf.InverseLerp (FloatVals [20].ParamValue, FloatVals [21].ParamValue, Time.time)), PlayerS.transform.position.z - 0.2F);
			
		} else {
			
			TheKeg.transform.position = new Vector3 (FloatVals[15].ParamValue - FloatVals[24].ParamValue, FloatVals[16].ParamValue, PlayerS.transform.position.z - 0.2F);
			
		}
		
	}

}
