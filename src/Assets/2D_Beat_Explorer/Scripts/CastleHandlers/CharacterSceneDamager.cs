/*
 * Takes Damage health from the player every WaitTime seconds while it is exploring or fighting.
 * Update finds the player's health script by tag, then starts the timer once.
 */
using UnityEngine;
using System.Collections;

public class CharacterSceneDamager : MonoBehaviour {
	
	private PlayerHeatlhScript PlayerLife;
	public int Damage;
	public float WaitTime;	
	private bool Started;
	
	// Use this for initialization
	void Start () {
		
		// Start sets Damage to 1 and WaitTime to 9, replacing any earlier values.
		Damage = 1;
		WaitTime = 9;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(PlayerLife == null){
			PlayerLife = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHeatlhScript>();
		}
		else if(!Started){
			
			Started = true;
			StartCoroutine(PlayerDamagerTimer());
		}
	}
	
	IEnumerator PlayerDamagerTimer(){
		yield return new WaitForSeconds(WaitTime);
		
		if(PlayerLife.gameObject.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring || PlayerLife.gameObject.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting)
			PlayerLife.CurrentHealth -= Damage;
		// The coroutine restarts itself, so the check repeats every WaitTime seconds in every
		// state.
		StartCoroutine(PlayerDamagerTimer());
	}
	
}
