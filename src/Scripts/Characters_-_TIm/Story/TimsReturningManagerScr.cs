/*
 * Plays a scripted return scene as a state machine driven from Update. It waits for Dialogger to
 * be enabled elsewhere. When that dialog closes, it hides TheTims and moves it right each frame
 * while the player turns to face it. Once TheTims passes a set distance beyond the player, it is
 * shown again and Dialogger2 opens with AfterTimDialog. When that second dialog closes, each
 * PrefOnDone entry is written and the machine rests in Done. Start skips the whole scene if
 * CutscenePref already holds its value.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimsReturningManagerScr : MonoBehaviour
{
	public enum Staters
	{
		AwaitingDialog,
		FirstTalking,
		TimGoing,
		SecondTalking,
		Done,
	}

	public PrefsBuilderScript CutscenePref;

	public DialogScript Dialogger;
	public DialogScript Dialogger2;

	public GameObject TheTims;
	GameObject PlayerS;
	Explore_Movement Explorer;

	public DialogPrefChooserScript AfterTimDialog;
	public List<PrefsBuilderScript> PrefOnDone = new List<PrefsBuilderScript>();

	public Staters CurrState;

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start()
	{
		if (PlayerPrefs.GetInt(CutscenePref.PrefName) == CutscenePref.PrefValue)
		{
			gameObject.SetActive(false);
		}
		else
		{
			CurrState = Staters.AwaitingDialog;
		}
	}

	void Update()
	{
		UberM();
	}

	void UberM()
	{
		switch (CurrState)
		{
			case Staters.AwaitingDialog:
			{
				AwaitingDialogM();
				break;
			}
			case Staters.FirstTalking:
			{
				FirstTalkingM();
				break;
			}
			case Staters.TimGoing:
			{
				TimGoingM();
				break;
			}
			case Staters.SecondTalking:
			{
				SecondTalkingM();
				break;
			}

			default:
			{
				break;
			}
		}
	}

	void SecondTalkingM()
	{
		if (!Dialogger2.enabled)
		{
			if (PrefOnDone.Count > 0)
			{
				foreach (PrefsBuilderScript Prefy in PrefOnDone)
				{
					PlayerPrefs.SetInt(Prefy.PrefName, Prefy.PrefValue);
				}
			}

			CurrState = Staters.Done;
		}
	}

	void TimGoingM()
	{
		// Translate moves along the object's own right axis at Values[0] units per second.
		TheTims.transform.Translate((Vector3.right * Values[0].ParamValue) * Time.deltaTime);

		// Keeps the player facing TheTims as it passes: left while its x is at or below the
		// player's, right after that.
		if (TheTims.transform.position.x <= PlayerS.transform.position.x)
		{
			Explorer.left = true;
			Explorer.right = false;
		}
		else
		{
			Explorer.left = false;
			Explorer.right = true;
		}

		// Example: with the player at x 10 and Values[1] = 5, the walk ends on the first frame
		// TheTims reaches x 15.
		if (TheTims.transform.position.x >= PlayerS.transform.position.x + Values[1].ParamValue)
		{
			TheTims.SetActive(true);
			Dialogger2.Dialogs = AfterTimDialog.Dialogs;
			Dialogger2.enabled = true;
			CurrState = Staters.SecondTalking;
		}
	}

	void FirstTalkingM()
	{
		if (!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = true;
			Explorer.right = false;
			TheTims.SetActive(false);
			CurrState = Staters.TimGoing;
		}
	}

	void AwaitingDialogM()
	{
		if (Dialogger.enabled)
		{
			// The player is looked up only when the first dialog starts, and is turned to face
			// left.
			PlayerS = Trackingtong.PlayerFindingMethod3();
			Explorer = PlayerS.GetComponent<Explore_Movement>();
			Explorer.left = true;
			Explorer.right = false;

			CurrState = Staters.FirstTalking;
		}
	}
}
