/*
 * Shows a one-time unlock effect for a combat option. It finds a target object by name, hides it
 * while its PlayerPrefs key is 0, and waits in Inactive. MakeBootM then copies the target's sprite
 * setup, fades in, flashes the screen, reveals the target with the manager's particle burst, and
 * fades out. Finally it stores 1 under the key, so later runs deactivate this object at once. In
 * Values, [1] is the flash start, [0] the flash end, [2] the current time, [3] and [5] the
 * per-frame alpha steps, and [4] the flash length.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombatObjtAblerScr : MonoBehaviour {
	public enum Staters {
		FadingIn,
		Flashing,
		FadingOut,
		Inactive,
		FindingObjt,
		Done
	}

	//**********passed stuff
	public string AblingPref;
	public string TargetObjName;
	public GameObject TargetObjt;
	
	//****sprite stuff
	private tk2dSprite Spritter;
	public string KeyboardSprite;
	public string ControllerSprite;
	public Texture2D WhiteFilter;
	
	//***States stuff
	public Staters CurrState;
	
	//************* other scripts and objts
	public CombatLimitersManagerScr Manager;
	
	//*************** Timed stuff
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	//************ Color stuff
	public Color StarsColor;
	
	void Start () {
		Spritter = GetComponent<tk2dSprite>();
		// The sprite starts fully transparent so nothing shows before MakeBootM.
		Spritter.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0);
		CurrState = Staters.FindingObjt;
	}
	
	void Update () {
		switch (CurrState){
		case Staters.FindingObjt:
			FindingObjtM();
			break;
		case Staters.Inactive:
			break;
		case Staters.FadingIn:
			FadingInM();
			break;
		case Staters.Flashing:
			FlashingM();
			break;
			case Staters.FadingOut:
			FadingOutM();
			break;
		}
	}

	void OnGUI () {
		// The full-screen flash takes the sprite's colour, which is at full alpha once FadingIn
		// ends.
		if (CurrState == Staters.Flashing){
			GUI.color = Spritter.color;
			GUI.depth = 4;
			GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), WhiteFilter);
		}
	}

	private void TestPressM () {
		if (Input.GetKeyDown(KeyCode.L)){
			MakeBootM();
		}
	}

	private void FadingOutM () {
		Color Tir = Spritter.color;
		if (Tir.a > 0){
			// Alpha falls by a fixed step per frame, so the fade length depends on frame rate; a
			// step of 0.05 takes 20 frames.
			Tir.a -= Values[5].ParamValue;
			Spritter.color = Tir;
		} else {
			PlayerPrefs.SetInt(AblingPref, 1);
			CurrState = Staters.Done;
			gameObject.SetActive(false);
		}
	}

	private void FlashingM () {
		Values[2].ParamValue = Time.time;
		if (Values[2].ParamValue > Values[0].ParamValue){
			TargetObjt.SetActive(true);
			Manager.ActivateParticlerM(transform.position, StarsColor);
			CurrState = Staters.FadingOut;
		}
	}

	private void FadingInM () {
		Color Tir = Spritter.color;
		if (Tir.a < 1){
			Tir.a += Values[3].ParamValue;
			Spritter.color = Tir;
		} else {
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
			CurrState = Staters.Flashing;
		}
	}

	private void FindingObjtM () {
		if (TargetObjt == null){
			// The search repeats each frame until an active object with that name exists, because
			// GameObject.Find skips inactive objects.
			if (GameObject.Find(TargetObjName)){
				TargetObjt = GameObject.Find(TargetObjName);
			}
		} else if (PlayerPrefs.GetInt(AblingPref) == 0){
			TargetObjt.SetActive(false);
			CurrState = Staters.Inactive;
		} else {
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// TargetObjt must already be found. The effect takes the target's parent, scale and sprite
	/// collection and sits at the target's position offset by -0.0001 on z. Input types other than
	/// the two handled keep the current sprite.
	/// </summary>
	public void MakeBootM (){
		transform.parent = TargetObjt.transform.parent;
		transform.localScale = TargetObjt.transform.localScale;
		tk2dSprite Tin = TargetObjt.GetComponent<tk2dSprite>();
		Spritter.Collection = Tin.Collection;
		Spritter.scale = Tin.scale;
		Explore_Movement EM = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
		switch (EM.CurrentInput){
		case Explore_Movement.InputType.MouseAndKey:
			Spritter.SetSprite(KeyboardSprite);
			break;
		case Explore_Movement.InputType.PcController:
			Spritter.SetSprite(ControllerSprite);
			break;
		}
		Vector3 Tir = TargetObjt.transform.position;
		transform.position = new Vector3(Tir.x, Tir.y, Tir.z - 0.0001f);
		CurrState = Staters.FadingIn;
	}
}
