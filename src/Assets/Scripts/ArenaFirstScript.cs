/*
 * Runs a multi-round arena. When the player enters while Waiting, TransObjects are hidden and the
 * dialog for the current round opens. The platform then goes down to Values[1], the round's enemy
 * group is activated, and both rise together at Values[2] per second to Values[0]. The matching
 * ArenaRoundScript is then told AtPos. The fight starts once it sets Passer. That script advances
 * RoundCounter and sets AfterFight when its enemies are gone. The next round starts when the
 * player moves away. After the last round, a final dialog plays and the listed PlayerPrefs are
 * written.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaFirstScript : MonoBehaviour 
{
	public GameObject[] TransObjects;
	public GameObject FinalDialogCameraMover;
	public GameObject Platform;
	public GameObject[] Enemies;
	ArenaRoundScript[] Rounders;
	public int RoundCounter;
	public bool Passer;
	GameObject PlayerS;
	Explore_Movement Explorer;
	DialogScript Dialogger;
	public List<PrefsBuilderScript> Prefers = new List<PrefsBuilderScript>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public AudioSource PlatAuSource;
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

	void OnTriggerEnter(Collider Detektor)
	{
		if(CurrState == ArenaStates.Waiting)
		{
			if(Detektor.gameObject == PlayerS)
			{
				ObjArrSetter(TransObjects, false);
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				// Dialogs is indexed by RoundCounter, and the final talk uses index
				// Enemies.Length, so Dialogs needs one more entry than Enemies.
				Dialogger.Dialogs = Dialogs[RoundCounter].Dialogs;
				Dialogger.enabled = true;
				CurrState = ArenaStates.SendingPlat;
			}
		}
	}

	// Use this for initialization
	void Start () 
	{
		Dialogger = GetComponent<DialogScript>();
		CurrState = ArenaStates.Waiting;
		// Rounders is parallel to Enemies by index, so each enemy object must carry an
		// ArenaRoundScript.
		Rounders = new ArenaRoundScript[Enemies.Length];
		for(int i1 = 0; i1 < Rounders.Length; i1++)
		{
			Rounders[i1] = Enemies[i1].GetComponent<ArenaRoundScript>();
		}
		RoundCounter = 0;
		Passer = false;
	}

	// Update is called once per frame
	void Update () 
	{
		UberM();
	}

	void UberM()
	{
		if(PlayerS == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}
		else
		{
			// Each state below reads Explorer, so the state machine runs only after the player has
			// been found.
			if(Explorer == null)
			{
				Explorer = Trackingtong.ExploreFiller(Explorer);
			}
			switch (CurrState)
			{
			case ArenaStates.SendingPlat:
				PlatSendingM();
				break;
			case ArenaStates.RetrievingPlat:
				PlatRetrievingM();
				break;
			case ArenaStates.Fighting:
				FightingM();
				break;
			case ArenaStates.AfterFight:
				AfterFightM();
				break;
			case ArenaStates.FinalTalk:
				FinalTalkM();
				break;
			case ArenaStates.Done:
				break;
			}
		}
	}

	void ObjArrSetter(GameObject[] Jects, bool Activer)
	{
		foreach(GameObject Object1 in Jects)
		{
			Object1.SetActive(Activer);
		}
	}

	void FinalTalkM()
	{
		if(!Dialogger.enabled)
		{
			ObjArrSetter(TransObjects, true);
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			// Every PrefsBuilderScript entry is saved as an int preference when the arena is
			// finished.
			foreach(PrefsBuilderScript Prefer in Prefers)
			{
				PlayerPrefs.SetInt(Prefer.PrefName, Prefer.PrefValue);
			}
			CurrState = ArenaStates.Done;
		}
	}

	void AfterFightM()
	{
		if(RoundCounter < Enemies.Length)
		{
			// The next round waits until the player is more than Values[3] from this object: at x
			// = 100 and Values[3] = 8, the player must be below 92 or above 108.
			if(PlayerS.transform.position.x < transform.position.x - Values[3].ParamValue || PlayerS.transform.position.x > transform.position.x + Values[3].ParamValue)
			{
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				Dialogger.Dialogs = Dialogs[RoundCounter].Dialogs;
				Dialogger.enabled = true;
				CurrState = ArenaStates.SendingPlat;
			}
		}
		else
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			FinalDialogCameraMover.SetActive(true);
			Dialogger.Dialogs = Dialogs[RoundCounter].Dialogs;
			Dialogger.enabled = true;
			CurrState = ArenaStates.FinalTalk;
		}
	}

	void FightingM()
	{
		if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
		{
			if(Rounders[RoundCounter].ExtraEnems)
			{
				// Only the last ExtraFoes entry is checked. While it exists and is inactive, all
				// extras are activated, which makes the check false from then on.
				if(Rounders[RoundCounter].ExtraFoes[Rounders[RoundCounter].ExtraFoes.Length - 1] != null && !Rounders[RoundCounter].ExtraFoes[Rounders[RoundCounter].ExtraFoes.Length - 1].activeInHierarchy)
				{
					foreach(GameObject Extra in Rounders[RoundCounter].ExtraFoes)
					{
						Extra.SetActive(true);
					}
				}
			}
		}
	}

	void PlatRetrievingM()
	{
		// The player is held in Interacting every frame while the platform moves.
		MakePlayerState(Explore_Movement.Player_States.Interacting);
		if(Platform.transform.position.y < Values[0].ParamValue)
		{
			Trackingtong.PlayLoopedOnSpecific(PlatAuSource, AuClips[0].Clip);
			Platform.transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);
			// The enemy group moves by the same step as the platform so it stays on it.
			Enemies[RoundCounter].transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);
		}
		else
		{
			Trackingtong.AuSourceStopper(PlatAuSource);
			if(!Rounders[RoundCounter].AtPos)
			{
				Rounders[RoundCounter].AtPos = true;
			}
			// Passer is set by the round script once its health scripts and colliders are enabled,
			// so the fight does not begin before the enemies can take damage.
			if(Passer)
			{
				CurrState = ArenaStates.Fighting;
				MakePlayerState(Explore_Movement.Player_States.Exploring);
			}
		}
	}

	void PlatSendingM()
	{
		Trackingtong.PlayLoopedOnSpecific(PlatAuSource, AuClips[0].Clip);
		MakePlayerState(Explore_Movement.Player_States.Interacting);
		if(Platform.transform.position.y > Values[1].ParamValue)
		{
			Platform.transform.Translate(Vector3.down * Values[2].ParamValue * Time.deltaTime);
		}
		else
		{
			// The enemy group is activated only at the bottom, then carried up in RetrievingPlat.
			Enemies[RoundCounter].SetActive(true);
			CurrState = ArenaStates.RetrievingPlat;
		}
	}

	void MakePlayerState(Explore_Movement.Player_States Stater)
	{
		// Over_State is written only when it differs from the requested state.
		if(Explorer.Over_State != Stater)
		{
			Explorer.Over_State = Stater;
		}
	}

	public ArenaStates CurrState;

	public enum ArenaStates
	{
		Waiting,
		SendingPlat,
		RetrievingPlat,
		Fighting,
		AfterFight,
		FinalTalk,
		Done ,
	}
}
