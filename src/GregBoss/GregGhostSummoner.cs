/*
 * On enable, spawns up to MaxGhost pooled ghosts, one every GhostTime seconds, each flying from
 * one side of this object to the other at OffsetX. Start and end heights are random within
 * SpawnYs. After the last ghost, it sets the ghost boss to fade and move, then deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class GregGhostSummoner : MonoBehaviour {
	
	public Component GhostsFab;
	public int MaxGhost;
	private int Counter;
	private bool Ended;
	
	public float OffsetX;
	public float[] SpawnYs;
	
	public float GhostTime;
	
	public GhostGregFightScript Greg;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void Awake()
	{
		ObjectPool.CreatePool<Component>(GhostsFab);
	}
	void OnEnable () {
		Counter = 0;
		Ended = false;
		StartCoroutine(WaitToGhost());
	}
	IEnumerator WaitToGhost()
	{
		yield return new WaitForSeconds(GhostTime);
		if (Counter < MaxGhost)
		{
			// Chooser sets the direction: 0 flies left to right and 1 flies right to left.
			int Chooser = Trackingtong.RandomizerMethod(2, 0, 200, 0);
			GregFightGhostScript Ghost;
			switch (Chooser)
			{
			case 0:
				Ghost = ObjectPool.Spawn<Component>(GhostsFab, new Vector3(transform.position.x - OffsetX, Random.Range(SpawnYs[0], SpawnYs[1]), -0.091f)).GetComponent<GregFightGhostScript>();
				Ghost.TargetPos = new Vector3(transform.position.x + OffsetX, Random.Range(SpawnYs[0], SpawnYs[1]), 0.0f);
				// Toggling enabled reruns the ghost's OnEnable after TargetPos is set, because the
				// ghost's path is computed there.
				Ghost.enabled = false;
				Ghost.enabled = true;
				break;
				
			case 1:
				Ghost = ObjectPool.Spawn<Component>(GhostsFab, new Vector3(transform.position.x + OffsetX, Random.Range(SpawnYs[0], SpawnYs[1]), -0.091f)).GetComponent<GregFightGhostScript>();
				Ghost.TargetPos = new Vector3(transform.position.x - OffsetX, Random.Range(SpawnYs[0], SpawnYs[1]), 0.0f);
				Ghost.enabled = false;
				Ghost.enabled = true;
				break;
			}
			Counter++;
			// Each wait starts the next coroutine, so Counter counts spawns and the chain stops
			// when it reaches MaxGhost.
			StartCoroutine(WaitToGhost());
		}
		else
		{
			Greg.CurrFade = GhostGregFightScript.GhostMovingStates.Fading;
			Greg.CurrGhostState = GhostGregFightScript.GhostGregStates.Moving;
			gameObject.SetActive(false);
		}
	}
}
