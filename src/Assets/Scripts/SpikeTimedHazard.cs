/*
 * Damages the player every Timer seconds while they stand in this trigger, and marks them Damaged
 * if they are fighting.
 */
using UnityEngine;

public class SpikeTimedHazard : MonoBehaviour
{
	//--Armables--
	private PlayerHeatlhScript Lifert;
	public bool PlayerHere;
	public int Damage;
	public float Timer;
	private float TimeHolder;

	//-Engine Functions

	void OnTriggerEnter (Collider Tracker)
	{
		if(Tracker.gameObject.tag == "Player")
		{
			if(Lifert == null)
			{
				Lifert = Tracker.gameObject.GetComponent("PlayerHeatlhScript") as PlayerHeatlhScript;
			}

			PlayerHere = true;
		}
	}

	void OnTriggerExit (Collider Tracker)
	{
		if(Tracker.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A hit lands as soon as the last cooldown has expired; TimeHolder starts at 0, so the
		// first hit comes on the first frame inside. With Timer 1.5, hits come at entry, +1.5 s
		// and +3 s.
		if(PlayerHere && Time.time > TimeHolder)
		{
			if((Lifert.GetComponent("Explore_Movement") as Explore_Movement).Over_State == Explore_Movement.Player_States.Fighting)
			{
				(Lifert.GetComponent("Explore_Movement") as Explore_Movement).CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
			}

			Lifert.CurrentHealth -= Damage;
			TimeHolder = Time.time + Timer;
		}
	}
}
