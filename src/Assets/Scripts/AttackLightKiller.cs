using UnityEngine;

public class AttackLightKiller : MonoBehaviour 
{
	public float LightKillSpeed;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Intensity drops by a fixed step per frame, not per second. From 1 with a step of 0.05,
		// that takes 20 frames.
		if(light.intensity > 0.0f)
		{
			light.intensity -= LightKillSpeed;
		}
		else if(light.intensity <= 0.0f)
		{
			gameObject.SetActive(false);
		}
	}
}
