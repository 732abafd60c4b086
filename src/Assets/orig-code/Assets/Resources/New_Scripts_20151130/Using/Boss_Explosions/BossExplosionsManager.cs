/*
 * Spawns pooled explosion effects around the Boss on a loop. Start creates the pool and begins a
 * cycle. Each cycle spawns one explosion offset by up to ±DiffToCenter on x and y and ±1 on z,
 * waits WaitTimer seconds, then starts the next cycle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossExplosionsManager : MonoBehaviour
{
	public float WaitTimer;
	public int ExplosionAtOnce;
	public float DiffToCenter;
	public GameObject Boss;

	public Component Explosion;

	void Start ()
	{
		ObjectPool.CreatePool<Component>(this.Explosion);

		StartCoroutine (TimeforShots());
	}


	void Update () 
	{
	
	}

	IEnumerator TimeforShots()
	{
		ObjectPool.Spawn<Component>(this.Explosion, 
		                            new Vector3(Boss.transform.position.x + Random.Range(-DiffToCenter,  DiffToCenter),
		            						Boss.transform.position.y + Random.Range(-DiffToCenter,  DiffToCenter),
		                              Random.Range(Boss.transform.position.z - 1.0f, Boss.transform.position.z + 1.0f)));
		yield return new WaitForSeconds(WaitTimer);
		// A fresh coroutine is started instead of looping, so spawning continues until this
		// behaviour's coroutines are stopped or its GameObject is deactivated.
		StartCoroutine(TimeforShots());
	}

	IEnumerator SpawnTimer ()
	{
		yield return new WaitForSeconds(WaitTimer);

		ObjectPool.Spawn<Component>(this.Explosion, 
		                            new Vector3(Boss.transform.position.x + Random.Range(-DiffToCenter,  DiffToCenter),
		            						Boss.transform.position.y + Random.Range(-DiffToCenter,  DiffToCenter),
		                              Random.Range(Boss.transform.position.z - 1.0f, Boss.transform.position.z + 1.0f)));
	}
}
