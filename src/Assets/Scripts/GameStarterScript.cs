/*
 * Holds Starter true for 0.2 seconds after Start, then a coroutine clears it.
 */
using UnityEngine;
using System.Collections;

public class GameStarterScript : MonoBehaviour {
	
	public bool Starter = true;
	
	private IEnumerator OffStart () {
	yield return new WaitForSeconds(0.2f);
	Starter = false;	
	}
	
	private void Start () 
	{
		StartCoroutine(OffStart());
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
}
