/*
 * Starts a conversation once the player has fallen face down and then got back up.
 * FindingDownedPlayerM watches Explore_Movement for FacePlanting, then for a return to Exploring,
 * and then sets Interacting and hands Dialogs[0] to the DialogScript. While Talking it keeps the
 * dialog object on the player. Once the DialogScript disables itself, it clears AblingPref,
 * optionally enables ToEnable and deactivates this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloodedTreeTalkPromptScr : MonoBehaviour {

public enum Staters {FindingDownedPlayer, Talking, Done}

public Staters CurrState;

public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
public string AblingPref;

public GameObject[] ToEnable;
public bool EnablesOnFinish;

private GameObject PlayerS;
private Explore_Movement Explorer;
public GameObject DialogObjt;
private DialogScript Dialogger;
private bool FoundDowned;

private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start () {

		FoundDowned = false;
		Dialogger = DialogObjt.GetComponent<DialogScript> ();
	
	}

	void Update () {

		// The player and its Explore_Movement are found on separate frames before any state
		// handler runs.
		if (Explorer == null) {

			if (PlayerS == null) {

				Trackingtong.PlayerFindingMethod2 (ref PlayerS);

			} else {

				Explorer = PlayerS.GetComponent<Explore_Movement> ();

			}

		} else {

			switch (CurrState) {

			case Staters.FindingDownedPlayer:

				FindingDownedPlayerM();

				break;

			case Staters.Talking:

				TalkingM();

				break;

			case Staters.Done:


				break;

			}

		}

	}

	void TalkingM() {

		if (!Dialogger.enabled) {

			PlayerPrefs.SetInt(AblingPref, 0);

			if (EnablesOnFinish) {

				Trackingtong.ObjectCheckEnabler(ToEnable);

			}

			gameObject.SetActive(false);

		} else {

			DialogObjt.transform.position = PlayerS.transform.position;

		}

	}

	void FindingDownedPlayerM() {

		if (!FoundDowned) {

			if (Explorer.Over_State == Explore_Movement.Player_States.FacePlanting) {

				FoundDowned = true;

			}

		} else {

			if (Explorer.Over_State == Explore_Movement.Player_States.Exploring) {

				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				DialogObjt.transform.position = PlayerS.transform.position;
				Dialogger.Dialogs = Dialogs[0].Dialogs;
				Dialogger.enabled = true;

				CurrState = Staters.Talking;

			}

		}

	}

}
