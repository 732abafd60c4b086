/*
 * Starts a boss encounter when the player enters the trigger. It locks the player in Interacting,
 * fades the music and optionally writes a pref. It then picks a dialog set from prefs, points the
 * camera at AnchorObject and enables DialogScript with that set. It turns its own trigger collider
 * off, so the start runs once. Update waits for DialogScript to disable itself, then plays
 * StartClip once, enables the fight start script, returns the camera to the player and disables
 * this script.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoosFirstEncounterDialog : MonoBehaviour 
{
	public GameObject TalkIcon;
	public string PrefToSetOnTalk;
	public int ValueToSet;

	bool PlayerHere;
	Explore_Movement Player;
	bool FinishedTalking;
	public GameObject AnchorObject;

	Character_Follow CameraMan;

	public string[] PrefListToCheck;
	int DialogToSet;
	public List < DialogPrefChooserScript > DialogsArray = new List<DialogPrefChooserScript>();
	public MoothQueenFightStart FightStartingScript;
	public AudioClip StartClip;

	void OnTriggerEnter (Collider Boxer)
	{
		if(Boxer.gameObject.tag == "Player")
		{
			PlayerHere = true;

			Player.Over_State = Explore_Movement.Player_States.Interacting;

			GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>().CurrState = MusicBoxScript.BoxesState.Fading;

			if(PrefToSetOnTalk != string.Empty)
			{
				PlayerPrefs.SetInt(PrefToSetOnTalk, ValueToSet);
			}

			if(PrefListToCheck.Length > 0)
			{
				// The last index whose pref equals 1 wins: prefs of 1, 0, 1 select dialog 2. If
				// none is 1, DialogToSet keeps its earlier value.
				for(int i=0; i< PrefListToCheck.Length; i++)
				{
					if(PlayerPrefs.GetInt(PrefListToCheck[i]) == 1)
					{
						DialogToSet = i;
					}
				}
			}

			if(PrefListToCheck.Length == 0)	
			{
				DialogToSet = 0;
			}

			CameraMan = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent< Character_Follow>();
			CameraMan.OtherToFollow = AnchorObject;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

			GetComponent< DialogScript>().Dialogs = DialogsArray[DialogToSet].Dialogs;

			GetComponent< BoxCollider >().enabled = false;
			GetComponent< DialogScript >().enabled = true;
			FinishedTalking = true;
		}
	}

	void OnTriggerExit (Collider Boxer)
	{
		if(Boxer.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}

	void Start () 
	{
		PlayerHere = false;
	}
	

	void Update ()
	{
		if(Player == null)
		{
			// The player is looked up by object name each frame until found. OnTriggerEnter uses
			// Player, so it depends on Update having run first.
			Player = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
		}

		if(FinishedTalking && GetComponent< DialogScript>().enabled == false)
		{
			GameObject.FindGameObjectWithTag("MusicBox").audio.clip = StartClip;
			// Music plays at a tenth of the saved volume: a saved 0.8 gives 0.08.
			GameObject.FindGameObjectWithTag("MusicBox").audio.volume = 0.1f * PlayerPrefs.GetFloat("MusicVolume");
			GameObject.FindGameObjectWithTag("MusicBox").audio.loop = false;
			GameObject.FindGameObjectWithTag("MusicBox").audio.Play();

			FightStartingScript.enabled = true;

			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			this.enabled = false;
		}
	}
}
