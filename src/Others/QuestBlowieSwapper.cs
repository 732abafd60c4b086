/*
 * Each frame, checks whether every QuestBlowie is active. Once they are and FinalBlowie isn't, it
 * swaps StartBlowie for FinalBlowie and deactivates its own object, which ends the checks.
 */
using UnityEngine;

public class QuestBlowieSwapper : MonoBehaviour {
	public GameObject StartBlowie;
	public GameObject FinalBlowie;
	public GameObject[] QuestBlowies;
	private bool Completed;

	void Update () {
		Completed = true;
		foreach(GameObject Check in QuestBlowies)
		{
			if(!Check.activeInHierarchy)
				Completed = false;
		}
		
		if(Completed && !FinalBlowie.activeInHierarchy)
		{
			StartBlowie.SetActive(false);
			FinalBlowie.SetActive(true);
			gameObject.SetActive(false);
		}
	}
}
