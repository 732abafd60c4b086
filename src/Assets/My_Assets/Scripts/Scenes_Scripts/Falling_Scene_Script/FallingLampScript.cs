/*
 * A chandelier that the player can shake by touching it and knock down with repeated touches.
 * Whether it has fallen is saved in PlayerPrefs under FallenPref, and Start uses that value to
 * rebuild either the upright pose or the fallen pose. Each frame, Update calls ManagerMethod. It
 * reads the z euler angle, changes it according to CurrState, and writes the rotation back.
 * Trigger touches move the state forward. A coroutine returns the lamp to Standing after RestTime.
 * The crash itself happens once: it swaps objects, plays a sound, flashes the screen and saves the
 * preference.
 */
using UnityEngine;
using System.Collections;

public class FallingLampScript : MonoBehaviour {

	public enum ChandelierStates{
		Standing,
		Shaking,
		Falling,
		Fallen
	}

	public enum ShakeStates{
		Left = 1,
		Right = 2
	}

	public PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public ShakeStates CurrShake = ShakeStates.Right;

	//------
	public float StandingDiff;
	/// <summary>
	/// Half-width of the swing in degrees while shaking. It is reset to StandingDiff whenever the
	/// lamp is Standing and grows by one with each extra touch.
	/// </summary>
	private float StandingDiff2;
	public float ShakeSpeed;
	public int RequiredTouches;
	public float RestTime;

	//------
	private int ActualTouches;
	private Vector3 PivotPoint;
	private Vector3 Rotter;
	private bool Again;
	private bool Crashed;
	//------
	public string FallenPref;
	public string HandyStopperPref;
	//Objts
	public GameObject NormalGlass;
	public GameObject FallenObjects;
	public GameObject HandyStopper;
	//------
	public Texture2D WhiteFilter;
	private bool DrawFilter;
	//Audio
	public AudioClip CrashSound;
	public AudioClip[] ShakeSounds;

	private BoxCollider Boxer;

	void OnTriggerEnter(Collider Detektor){
		if (Detektor.gameObject.tag == "Player"){
			switch (CurrState){
			case ChandelierStates.Standing://Standing
				CurrState = ChandelierStates.Shaking;
				ActualTouches++;
				ShakeSoundingM();
				StartCoroutine(TimeToStandRutine());
			break;

			case ChandelierStates.Shaking://Shaking
				// With RequiredTouches 3, touches one to three keep the lamp shaking, and a fourth
				// touch while shaking makes it fall. StopAllCoroutines cancels the pending return
				// to Standing, so RestTime is counted again from the latest touch.
				if (ActualTouches < RequiredTouches){
					StopAllCoroutines();
					StandingDiff2++;
					ActualTouches++;
					ShakeSoundingM();
					StartCoroutine(TimeToStandRutine());
				}
				else{
					StopAllCoroutines();
					CurrState = ChandelierStates.Falling;
				}
			break;
			}
		}
	}
	private void ShakeSoundingM(){
		if (ShakeSounds.Length > 0){
			// The clip index follows the touch count and is clamped to the last clip. With three
			// clips and five touches, clip index 2 plays.
			if (ActualTouches-1 <= ShakeSounds.Length-1){
				Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject,ShakeSounds[ActualTouches-1]);
			}
			else{
				Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject,ShakeSounds[ShakeSounds.Length-1]);
			}
		}
	}

	void Start () {
		Boxer = (BoxCollider)this.GetComponent("BoxCollider");
		int FallenPropia = PlayerPrefs.GetInt(FallenPref);
		int Handyer = PlayerPrefs.GetInt(HandyStopperPref);

		// A value of 1 restores the fallen pose with the box collider off. HandyStopper is shown
		// only while its own preference is 0. Values other than 0 or 1 match neither branch.
		if (FallenPropia == 1){
			transform.position = new Vector3(21.505f,22.644f,transform.position.z);
			transform.rotation = Quaternion.Euler(0,0,86);
			Crashed = true;
			CurrState = ChandelierStates.Fallen;
			Boxer.enabled = false;
			FallenObjects.SetActive(true);
			if (Handyer == 0){
				HandyStopper.SetActive(true);
			}
		}
		else if (FallenPropia == 0){
			transform.position = new Vector3(21.708f,22.792f,transform.position.z);
			transform.rotation = Quaternion.Euler(Vector3.zero);
			Crashed = false;
			CurrState = ChandelierStates.Standing;
			NormalGlass.SetActive(true);
		}
	}

	void Update () {
		ManagerMethod();
	}

	void OnGUI(){
		// The flash is drawn only during Falling. Once the state reaches Fallen it stops, even if
		// CrashRutine has not yet cleared DrawFilter.
		if (CurrState == ChandelierStates.Falling && DrawFilter){
			GUI.depth = 6;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),WhiteFilter);
		}
	}

	//------Part counterparts
	//--Manager
	public ChandelierStates CurrState = ChandelierStates.Standing;

	private void ManagerMethod(){
		Rotter = transform.rotation.eulerAngles;

		switch (CurrState){
		case ChandelierStates.Standing:
			if (ActualTouches != 0){
				ActualTouches = 0;
			}
			// Moving to Standing clears the touch count and the widened swing, so the next shake
			// starts from scratch.
			if (StandingDiff2 != StandingDiff){
				StandingDiff2 = StandingDiff;
			}
			if (Rotter.z != 0){
				// Euler z runs from 0 to 360. Below 180 it is stepped down and above 180 it is
				// stepped up, each by ShakeSpeed, which eases the lamp toward upright.
				if (Rotter.z > 0 && Rotter.z < 180){
					Rotter.z -= ShakeSpeed;
				}
				else if (Rotter.z > 180 && Rotter.z < 360){
					Rotter.z += ShakeSpeed;
				}
			}
		break;

		case ChandelierStates.Shaking:
			// With StandingDiff2 at 10, z at 12 selects Left and the angle decreases through 0 to
			// 359. At 349, which is below 350, Right takes over. Inside that band the current
			// direction is kept, so the lamp swings about ±10 degrees.
			if (Rotter.z < 360-StandingDiff2 && Rotter.z > 180){
				CurrShake = ShakeStates.Right;
			}
			else if (Rotter.z > 0+StandingDiff2 && Rotter.z < 180){
				CurrShake = ShakeStates.Left;
			}

			switch (CurrShake){
			case ShakeStates.Left:
				Rotter.z -= ShakeSpeed;
			break;

			case ShakeStates.Right:
				Rotter.z += ShakeSpeed;
			break;
			}
		break;

		case ChandelierStates.Falling:
			Rotter.z += ShakeSpeed*9;
			float XDiff = 0.20300102f;
			float YDiff = 0.14800072f;
			if (Rotter.z > 0 && Rotter.z < 180){
				// InverseLerp gives 1 at z 0 and 0 at z 86. At z 0 the position is 21.505+0.203 by
				// 22.644+0.148, which is the upright spot Start uses. At z 86 it is the fallen
				// spot.
				Lerper = Mathf.InverseLerp(86,0,Rotter.z);
			}
			//-------
			if (Rotter.z < 86 && Rotter.z > 0){
				transform.position = new Vector3(21.505f+XDiff*Lerper,22.644f+YDiff*Lerper,transform.position.z);
			}
			else if (Rotter.z > 86 && Rotter.z < 180){
				CurrState = ChandelierStates.Fallen;
			}
			// Crashed lets this block run only once. CrashRutine ends the white flash after 0.2
			// seconds.
			if (Rotter.z > 35 && Rotter.z < 180 && !Crashed){
				Crashed = true;
				DrawFilter = true;
				NormalGlass.SetActive(false);
				FallenObjects.SetActive(true);
				Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject,CrashSound);
				HandyStopper.SetActive(true);
				PlayerPrefs.SetInt(FallenPref,1);
				StartCoroutine(CrashRutine());
			}
		break;
		}
		transform.rotation = Quaternion.Euler(Rotter.x,Rotter.y,Rotter.z);
	}
	//--Lerpers
	float Lerper;
	//--Enumerators
	IEnumerator TimeToStandRutine(){
		// Every touch restarts this wait, so the lamp stands again only after RestTime with no
		// further touches.
		yield return new WaitForSeconds(RestTime);
		CurrState = ChandelierStates.Standing;
	}

	IEnumerator CrashRutine(){
		yield return new WaitForSeconds(0.2f);
		DrawFilter = false;
	}
}
