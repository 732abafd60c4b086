/*
 * Each frame, turns the hand's fight state into a collider choice: 1 while Rocketting, 2 while
 * Smashing, and 0 in every other listed state. Index 0 turns off all collider objects in the four
 * arrays. Any other choice turns on only that choice minus one in the array for the hand's facing
 * direction and turns off everything else. Objects are toggled only when their active state
 * differs.
 */
using UnityEngine;

public class HandCollsManagerScr : MonoBehaviour {
	private PuzzleHandFightScr HandScr;
	public GameObject[] FrontColls, LeftColls, RightColls, BackColls;
	private int CurrColl;

	void Start () {
		HandScr = GetComponent<PuzzleHandFightScr>();
	}

	void Update () {
		// A state not listed here keeps the previous CurrColl.
		switch(HandScr.CurrState){
		case PuzzleHandFightScr.Staters.Idle:
			CurrColl = 0;
			break;
		case PuzzleHandFightScr.Staters.RocketWait:
			CurrColl = 0;
			break;
		case PuzzleHandFightScr.Staters.RocketPrepping:
			CurrColl = 0;
			break;
		case PuzzleHandFightScr.Staters.Rocketting:
			CurrColl = 1;
			break;
		case PuzzleHandFightScr.Staters.SmashPrepping:
			CurrColl = 0;
			break;
		case PuzzleHandFightScr.Staters.Smashing:
			CurrColl = 2;
			break;
		case PuzzleHandFightScr.Staters.SmashRising:
			CurrColl = 0;
			break;
		case PuzzleHandFightScr.Staters.ShootPrepping:
			CurrColl = 0;
			break;
		case PuzzleHandFightScr.Staters.Shooting:
			CurrColl = 0;
			break;
		case PuzzleHandFightScr.Staters.AfterShoot:
			CurrColl = 0;
			break;
		case PuzzleHandFightScr.Staters.MovingToBeam:
			CurrColl = 0;
			break;
		case PuzzleHandFightScr.Staters.BeamPrepping:
			CurrColl = 0;
			break;
		case PuzzleHandFightScr.Staters.Beaming:
			CurrColl = 0;
			break;
		case PuzzleHandFightScr.Staters.Glitched:
			CurrColl = 0;
			break;
		}
		CollsAblingM();
	}
		
	void CollsAblingM(){
		// 0 means no attack collider, so all four directional sets are turned off.
		if(CurrColl == 0){
			DisableColls(ref FrontColls);
			DisableColls(ref LeftColls);
			DisableColls(ref RightColls);
			DisableColls(ref BackColls);
		}
		else{
			switch(HandScr.FacingDirection){
			case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
				// Smashing gives CurrColl 2, which keeps index 1 on; if the array is shorter than
				// that, no collider in it stays on.
				DisableButColl((CurrColl - 1), ref FrontColls);
				DisableColls(ref LeftColls);
				DisableColls(ref RightColls);
				DisableColls(ref BackColls);
				break;
			case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
				DisableColls(ref FrontColls);
				DisableButColl((CurrColl - 1), ref LeftColls);
				DisableColls(ref RightColls);
				DisableColls(ref BackColls);
				break;
			case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
				DisableColls(ref FrontColls);
				DisableColls(ref LeftColls);
				DisableButColl((CurrColl - 1), ref RightColls);
				DisableColls(ref BackColls);
				break;
			case PuzzleFightManagerScr.FacingDirections.BackToCamera:
				DisableColls(ref FrontColls);
				DisableColls(ref LeftColls);
				DisableColls(ref RightColls);
				DisableButColl((CurrColl - 1), ref BackColls);
				break;
			}
		}
	}
					
	/// <summary>
	/// Null slots are skipped, and every other slot is turned off.
	/// </summary>
	void DisableButColl(int ToLeaveOn, ref GameObject[] CollsArray){
		for (int a = 0; a < CollsArray.Length; a++){
			if(CollsArray[a] != null){
				if(a == ToLeaveOn){
					if(CollsArray[a].activeInHierarchy == false){
						CollsArray[a].SetActive(true);
					}
				}
				else{
					if(CollsArray[a].activeInHierarchy == true){
						CollsArray[a].SetActive(false);
					}
				}
			}
		}
	}

	void DisableColls(ref GameObject[] CollsArray){
		for (int a = 0; a < CollsArray.Length; a++){
			if(CollsArray[a] != null){
				if(CollsArray[a].activeInHierarchy == true){
					CollsArray[a].SetActive(false);
				}
			}
		}
	}
}
