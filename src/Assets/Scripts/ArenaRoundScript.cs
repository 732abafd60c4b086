/*
 * Controls one arena round's enemy group for ArenaFirstScript. Start hides the extra foes,
 * disables the health scripts and child colliders, and clears Passer. When the arena sets AtPos,
 * the health scripts and colliders come on and Passer is set. During Fighting, once every child
 * health script is gone, it advances the arena's round, switches the arena to AfterFight and
 * deactivates its own object.
 */
using UnityEngine;

public class ArenaRoundScript : MonoBehaviour 
{
	public bool AtPos;
	public bool ExtraEnems;
	public GameObject[] ExtraFoes;
	public ArenaFirstScript ArenaScr;
	EnemyHealthPointsScript[] Enemies;
	Collider[] Collers;
	bool Found;

	// Use this for initialization
	void Start () 
	{
		ArenaScr.Passer = false;
		AtPos = false;
		Enemies = GetComponentsInChildren<EnemyHealthPointsScript>();
		Collers = GetComponentsInChildren<Collider>();
		foreach(GameObject Extra in ExtraFoes)
		{
			Extra.SetActive(false);
		}
		MakeHealths(false);
		// The colliders are made solid but stay disabled until the group is in place.
		MakeCollersM(false,false);
	}

	public enum States
	{
		Starting,
		Fighting,
	}

	public States CurrState;

	// Update is called once per frame
	void Update ()
	{
		switch(CurrState)
		{
		case States.Starting:
			if(AtPos)
			{
				MakeHealths(true);
				MakeCollersM(false, true);
				ArenaScr.Passer = true;
				CurrState = States.Fighting;
			}
			break;
		case States.Fighting:
			PassAfterKills();
			break;
		}

	}

	void PassAfterKills()
	{
		// Unity's null check is true for destroyed components, so the round ends only when every
		// health script recorded at Start has been destroyed.
		Found = false;
		for(int Enemy = 0; Enemy < Enemies.Length; Enemy++)
		{
			if(Enemies[Enemy] != null)
			{
				Found = true;
			}
		}

		if(!Found)
		{
			ArenaScr.RoundCounter ++;
			ArenaScr.CurrState = ArenaFirstScript.ArenaStates.AfterFight;
			// Deactivating the object stops this Update, so the round counter is advanced only
			// once.
			gameObject.SetActive(false);
		}
	}

	void MakeHealths(bool Activer)
	{
		foreach(EnemyHealthPointsScript Enemy in Enemies)
		{
			Enemy.enabled = Activer;
		}
	}

	void MakeCollersM(bool Triggert, bool Activer)
	{
		foreach(Collider Colla in Collers)
		{
			Colla.isTrigger = Triggert;
			Colla.enabled = Activer;
		}
	}
}
