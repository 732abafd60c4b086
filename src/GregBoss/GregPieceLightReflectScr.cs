/*
 * Scales both lights by the target's XY distance: full start intensity at MaxDistance or beyond,
 * falling linearly to zero as the target reaches this object. Example: with MaxDistance 4 and a
 * distance of 1, each light gets a quarter of its intensity. When the target is missing or
 * inactive, both lights are zeroed and this object deactivates.
 */
using UnityEngine;

public class GregPieceLightReflectScr : MonoBehaviour {
	
	public GameObject TargetObjt;
	public float MaxDistance;
	private float Lerper;
	private float Dister;
	
	public Light FrontLight;
	private float FrontLightIntent;
	public Light BackLight;
	private float BackLightIntent;
	
	void Start () {
		FrontLightIntent = FrontLight.intensity;
		BackLightIntent = BackLight.intensity;
	}
	void Update () {
		if (TargetObjt == null)
		{
			KillMeM();
		}
		else if (!TargetObjt.activeInHierarchy)
		{
			KillMeM();
		}
		else
		{
			Dister = Vector2.Distance(new Vector2(transform.position.x, transform.position.y),
			                          new Vector2(TargetObjt.transform.position.x, TargetObjt.transform.position.y));
			
			if (Dister > MaxDistance)
			{
				Lerper = 1.0f;
			}
			else
			{
				Lerper = Mathf.InverseLerp(0.0f, MaxDistance, Dister);
			}
			FrontLight.intensity = Mathf.Lerp(0.0f, FrontLightIntent, Lerper);
			BackLight.intensity = Mathf.Lerp(0.0f, BackLightIntent, Lerper);
		}
	}
	void KillMeM()
	{
		FrontLight.intensity = 0.0f;
		BackLight.intensity = 0.0f;
		gameObject.SetActive(false);
	}
}
