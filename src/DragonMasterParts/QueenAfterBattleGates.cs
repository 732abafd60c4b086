/*
 * Once this object's DialogScript is enabled, removes item 45 from the player's inventory, sets
 * every gate in Gates rising, waits Timer seconds, then stops them, stores each gate's current
 * position as its previous one and disables itself.
 */
using UnityEngine;
using System.Collections;

public class QueenAfterBattleGates : MonoBehaviour {
	private bool Talked;
	public TriggerGatesScript[] Gates;
	public float Timer;
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void Update () {
		if(!Talked)
		{
			if(GetComponent<DialogScript>().enabled)
			{
				Trackingtong.PlayerFindingMethod3().GetComponent<PlayerInventory>().RemoveItem(45);
				StartCoroutine(GatesRiserTime());
				// Set at once so later frames skip this block while the coroutine is still
				// running.
				Talked = true;
			}
		}
	}
	
	private IEnumerator GatesRiserTime()
	{
		int Loopy = 0;
		while(Loopy < Gates.Length)
		{
			Gates[Loopy].Rising = true;
			Loopy++;
		}
		
		yield return new WaitForSeconds(Timer);
		
		int Looper = 0;
		while(Looper < Gates.Length)
		{
			Gates[Looper].Rising = false;
			Gates[Looper].PrePos = Gates[Looper].CurPos;
			Looper++;
		}
		
		enabled = false;
	}
}
