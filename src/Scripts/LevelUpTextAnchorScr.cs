/*
 * Drives a group of four level-up text objects through Inactive, Active and Selected states, which
 * Update checks every frame. Inactive hides the group. Active shows it and writes the rounded
 * LeftVal and RightVal into the left and right texts. Selected centres the left text and shows
 * only LeftVal. MakeChosenM is the outside switch into Selected and also tells the child selectors
 * to move.
 */
using UnityEngine;

public class LevelUpTextAnchorScr : MonoBehaviour {

	public float LeftVal, RightVal;
	public GameObject LeftTextObjt;
	LevelUpSelectObjtScr2 LeftTextScr;
	TextMesh LeftTexText;
	public GameObject MidTextObjt;
	LevelUpSelectObjtScr2 MidTextScr;
	public GameObject RightTextObjt;
	LevelUpSelectObjtScr2 RightTextScr;
	TextMesh RightTexText;
	public GameObject BottomTextObjt;
	LevelUpSelectObjtScr2 BottomTextScr;
	public Staters CurrState;
	void OnEnable() {
		// Components are looked up only once, and BottomTextScr doubles as the already-cached
		// flag, so later enables reuse them.
		if(BottomTextScr == null) {
			LeftTextScr = LeftTextObjt.GetComponent<LevelUpSelectObjtScr2 >();
			LeftTexText =  LeftTextObjt.GetComponent<TextMesh>();
			MidTextScr = MidTextObjt.GetComponent<LevelUpSelectObjtScr2>();
			RightTextScr = RightTextObjt.GetComponent<LevelUpSelectObjtScr2>();
			RightTexText = RightTextObjt.GetComponent<TextMesh>();
			BottomTextScr = BottomTextObjt.GetComponent<LevelUpSelectObjtScr2>();
		}
		// Every enable restarts in Inactive, so the group stays hidden until a caller sets Active.
		CurrState = Staters.Inactive;
	}
	// Update is called once per frame
	void Update () {
		switch (CurrState) {
		case Staters.Inactive:
			InactiveM();
			break;
		case Staters.Active:
			ActiveM();
			break;
		case Staters.Selected:
			ChosenM();
			break;
		}
	}

	void ChosenM() {
		MakeLeftTextAlignM(1);
		// RoundToInt drops the decimals for display, e.g. 3.6 shows as 4.
		LeftTexText.text = Mathf.RoundToInt(LeftVal).ToString();
	}

	public void MakeChosenM() {
		LeftTextScr.CurrPosState = LevelUpSelectObjtScr2.PosStaters.ToChosen;
		MidTextScr.CurrPosState = LevelUpSelectObjtScr2.PosStaters.LeavingFromStart;
		RightTextScr.CurrPosState = LevelUpSelectObjtScr2.PosStaters.LeavingFromStart;
		CurrState = LevelUpTextAnchorScr.Staters.Selected;
	}
	void ActiveM() {
		MakeLeftTextAlignM(0);
		// The frame that shows the group skips the text write, so the values appear from the next
		// frame on.
		if(!BottomTextObjt.activeInHierarchy) {
			LeftTextObjt.SetActive(true);
			MidTextObjt.SetActive(true);
				RightTextObjt.SetActive(true);
				BottomTextObjt.SetActive(true);
		} else {
			LeftTexText.text = Mathf.RoundToInt(LeftVal).ToString();
			RightTexText.text = Mathf.RoundToInt(RightVal).ToString();
		}
	}

	void MakeLeftTextAlignM(int To) {
		if(To == 0) {
			LeftTexText.anchor =  TextAnchor.MiddleRight;
		} else {
				LeftTexText.anchor =  TextAnchor.MiddleCenter;
		}
	}


	void InactiveM() {
		MakeLeftTextAlignM(0);
		if(BottomTextObjt.activeInHierarchy) {
			LeftTextObjt.SetActive(false);
			MidTextObjt.SetActive(false);
			RightTextObjt.SetActive(false);
			BottomTextObjt.SetActive(false);
		}
	}

	public enum Staters {
		Inactive,
		Active,
		Selected
	}
}
