/*
 * Plays the particle system on every enable and passes this transform to ObjectPool.Recycle once
 * LifeTimer seconds have elapsed.
 */
using UnityEngine;

public class ParticlerRecicleScr : MonoBehaviour {

	public float LifeTimer;
	private float TimeHolder;

	void OnEnable () {
		particleSystem.Play();
		TimeHolder=Time.time+LifeTimer;
	}
    

	
	// Update is called once per frame
	void Update () {

		if(Time.time>TimeHolder)
			{
		ObjectPool.Recycle<Transform>(transform);
		
			}
	}
}
