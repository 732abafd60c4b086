using UnityEngine;

public class AttackLightKiller2 : MonoBehaviour 
{
	public float LightKillSpeed;
	public bool Dies;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(light.intensity > 0.0f)
		{
			light.intensity -= LightKillSpeed;
		}
		else if(light.intensity <= 0.0f && Dies)
		{
			// The light returns to the pool only when Dies is set. Otherwise it stays active at
			// zero intensity.
			ObjectPool.Recycle<AttackLightKiller2>(this);
		}
	}
}
