/*
 * Turns a floor switch into a one-time trigger that activates a set of moving platforms when the
 * player lands on it from above. The collision callbacks screen the contact and call UsingM, which
 * swaps the sprite and colliders. UsingM saves the state under UsePref and activates the platforms
 * only once all linked switches are used, then starts the camera show. Start restores that saved
 * state on load, and Update runs the timed camera pan to OtherObjt, using the Values list as both
 * settings and timers.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovingPlatformsSwitchScr : MonoBehaviour {
	public string UsePref;
	tk2dSprite Spritter;
	public string UnUsedSprite;
	public string UsedSprite;
	public BoxCollider BigColl;
	public BoxCollider SmallColl;

	/// <summary>
	/// Switches that must all already be IdleUsed before a press here activates the platforms; an
	/// empty array means this switch acts alone.
	/// </summary>
	public MovingPlatformsSwitchScr[] OtherSwitches;
	public MovingPlatformScript[] Platforms;

	public enum Staters {IdleUnUsed,IdleUsed};
	public Staters CurrState;

	//Camera Shit
	public bool MovesCamera;

	/// <summary>
	/// Read by index: 0 is the show deadline, 1 the phase start, 2 the current time, 3 and 4 hold
	/// the camera's prior distance and height, 5 and 6 the show distance and height, 7 the arrival
	/// tolerance and 8 the hold duration, so nine entries are needed when MovesCamera is set.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	public AudioClip PressSound;
	public AudioClip EurekaSound;

	public GameObject OtherObjt;
	Character_Follow CameraMan;

	public enum ShowStates {MovingToOther,HoldingAtOther,MovingToPlayer,Done,Inactive};
	public ShowStates CurrShowState;

	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void OnCollisionEnter(Collision Detektor) {
		if (CurrState == Staters.IdleUnUsed && Detektor.gameObject.tag == "Player") {
			Explore_Movement playerMove = Detektor.gameObject.GetComponent<Explore_Movement>();
			// A press counts only from above: the player's collider bottom, lifted by a ninth of
			// its capsule height, must clear the switch top, and the first contact must be at or
			// above it.
			if (Detektor.collider.bounds.min.y + Detektor.collider.GetComponent<CapsuleCollider>().height / 9f > collider.bounds.max.y) {
				if (Detektor.contacts[0].point.y >= collider.bounds.max.y) {
					if (playerMove.Over_State == Explore_Movement.Player_States.Exploring) {
						if ((playerMove.Exp_State == Explore_Movement.Exploring_States.Airborne && playerMove.Falling) || playerMove.Exp_State == Explore_Movement.Exploring_States.Grounded) {
                            UsingM();
						}
					}
				}

			}


		}
	}



	void OnCollisionStay(Collision Detektor) {

		if (CurrState == Staters.IdleUnUsed && Detektor.gameObject.tag == "Player") {
			Explore_Movement playerMove = Detektor.gameObject.GetComponent<Explore_Movement>();
			if (Detektor.collider.bounds.min.y + Detektor.collider.GetComponent<CapsuleCollider>().height / 9f > collider.bounds.max.y) {
				if (Detektor.contacts[0].point.y >= collider.bounds.max.y) {
					if (playerMove.Over_State == Explore_Movement.Player_States.Exploring) {
						// Unlike OnCollisionEnter, resting on the switch also counts while the
						// player's animator plays either of the first two Anims entries.
						if ((playerMove.Exp_State == Explore_Movement.Exploring_States.Airborne && playerMove.Falling) || ((playerMove.Exp_State == Explore_Movement.Exploring_States.Grounded) || playerMove.GetComponent<tk2dSpriteAnimator>().IsPlaying(playerMove.Anims[0].Text) || playerMove.GetComponent<tk2dSpriteAnimator>().IsPlaying(playerMove.Anims[1].Text))) {
							UsingM();
						}
					}
				}
				
			}

			
		}

	}

	void UsingM() {
		Trackingtong.PlayOneShotOnSecondary(PressSound);
		// With linked switches, only the press that finds every other switch already used saves
		// the state and activates the platforms; earlier presses only show the used look.
		if (OtherSwitches.Length > 0) {
			bool __DEEZ_NUTS = true;
			
			for (int i = 0; i < OtherSwitches.Length; i++) {
				if (OtherSwitches[i].CurrState != Staters.IdleUsed) {
					__DEEZ_NUTS = false;
					break;
				}
			}
			
			if (__DEEZ_NUTS) {
				PlayerPrefs.SetInt(UsePref, 1);
				for (int i = 0; i < Platforms.Length; i++) {
					Platforms[i].Active = true;
				}
				Spritter.SetSprite(UsedSprite);
				
				BigColl.enabled = false;
				SmallColl.enabled = true;
				
				CurrState = Staters.IdleUsed;
				
				StartShowM();
			}
			else {
				Spritter.SetSprite(UsedSprite);
				
				BigColl.enabled = false;
				SmallColl.enabled = true;
				
				CurrState = Staters.IdleUsed;
				
				
			}
		}
		else {
			PlayerPrefs.SetInt(UsePref, 1);
			for (int i = 0; i < Platforms.Length; i++) {
				Platforms[i].Active = true;
			}
			Spritter.SetSprite(UsedSprite);
			
			BigColl.enabled = false;
			SmallColl.enabled = true;
			
			CurrState = Staters.IdleUsed;
			StartShowM();
		}
	}

	void StartShowM() {
		Trackingtong.PlayOneShotOnSecondary(EurekaSound);
		if (MovesCamera) {
			CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			GameObject.FindWithTag("Player").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
			// The camera's own distance and height are kept in Values 3 and 4 before the show
			// values from 5 and 6 replace them.
			Values[3].ParamValue = CameraMan.OtherDistance;
			Values[4].ParamValue = CameraMan.HeighForOther;
			CameraMan.OtherDistance = Values[5].ParamValue;
			CameraMan.MakeHeighHolder2(Values[6].ParamValue);
			CameraMan.OtherToFollow = OtherObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			// The first deadline allows one and a half hold durations to reach OtherObjt: with
			// Values[8] at 2 and Time.time at 10, the pan gives up at 13.
			Values[0].ParamValue = Values[1].ParamValue + Values[8].ParamValue * 1.5f;
			
			CurrShowState = ShowStates.MovingToOther;
			
		}
	}

	// Use this for initialization
	void Start () {
		Spritter = GetComponent<tk2dSprite>();
		CurrShowState = ShowStates.Inactive;
		// GetInt returns 0 for a missing key, so a never-saved switch starts unused, with its
		// platforms stopped and the large collider on.
		if (PlayerPrefs.GetInt(UsePref) == 1) {
			for (int i = 0; i < Platforms.Length; i++) {
				Platforms[i].Active = true;
			}
			Spritter.SetSprite(UsedSprite);
			BigColl.enabled = false;
			SmallColl.enabled = true;
			
			CurrState = Staters.IdleUsed;
		}
		else {
			for (int i = 0; i < Platforms.Length; i++) {
				Platforms[i].Active = false;
			}
			Spritter.SetSprite(UnUsedSprite);
			BigColl.enabled = true;
			SmallColl.enabled = false;
			
			CurrState = Staters.IdleUnUsed;
		}
	}
	
	// Update is called once per frame
	void Update () {

		switch (CurrShowState) {
		case ShowStates.Inactive:
			break;
		case ShowStates.MovingToOther:
			// On arrival the deadline restarts as now plus Values[8], so the camera holds on
			// OtherObjt that long.
			if (CheckIfCameraArrivedM(OtherObjt.transform.position)) {
				Values[2].ParamValue = Time.time;
				Values[1].ParamValue = Values[2].ParamValue;
				Values[0].ParamValue = Values[1].ParamValue + Values[8].ParamValue;
				CurrShowState = ShowStates.HoldingAtOther;
				
				
			}
			else {
				// If the camera misses the deadline, the show ends anyway and the camera returns
				// to the player.
				Values[2].ParamValue = Time.time;
				if (Values[2].ParamValue > Values[0].ParamValue) {
					CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
					GameObject.FindWithTag("Player").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
					CurrShowState = ShowStates.Done;
				}
			}
			break;
		case ShowStates.HoldingAtOther:
			Values[2].ParamValue = Time.time;
			if (Values[2].ParamValue > Values[0].ParamValue) {
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
				GameObject.FindWithTag("Player").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
				CurrShowState = ShowStates.Done;
				
			}
			break;
		case ShowStates.MovingToPlayer:
			if (CheckIfCameraArrivedM(GameObject.FindWithTag("Player").transform.position)) {
			}
			break;
		case ShowStates.Done:
			break;
			
			
		}
	}
	
	bool CheckIfCameraArrivedM(Vector3 TargetPos) {
		bool CheckedIt = false;
		
		// The target is raised by HeighForOther and only x and y are compared; with Values[7] at 2
		// the tolerance is 2.5, so a target y of 5 plus height 3 gives 8 and a camera y of 10
		// counts.
		TargetPos = new Vector3(TargetPos.x, TargetPos.y + CameraMan.HeighForOther, TargetPos.z);
		
		Vector3 CameraPos = CameraMan.transform.position;
		
		if (CameraPos.x >= TargetPos.x - Values[7].ParamValue * 1.25f && CameraPos.x <= TargetPos.x + Values[7].ParamValue * 1.25f && CameraPos.y >= TargetPos.y - Values[7].ParamValue * 1.25f && CameraPos.y <= TargetPos.y + Values[7].ParamValue * 1.25f) {
			CheckedIt = true;
		}
		else {
		}
		
		
		return CheckedIt;
		
	}
}
