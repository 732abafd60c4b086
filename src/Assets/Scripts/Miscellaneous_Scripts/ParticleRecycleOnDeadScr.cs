/*
 * Optionally plays the particle system on enable, and passes this transform to ObjectPool.Recycle
 * once the system is no longer alive.
 */
using UnityEngine;

public class ParticleRecycleOnDeadScr : MonoBehaviour {

	public bool PlayParticlerOnEnable=false;

	private void OnEnable()
		{
			if(PlayParticlerOnEnable)
				{
			particleSystem.Play();
				}
		}



	
	// Update is called once per frame
	void Update () {
	
		if(!particleSystem.IsAlive())
			{
		ObjectPool.Recycle <Transform>(transform);
			}
	}
}
