/*
 * Sets this object's light intensity to TargetIntent on every enable.
 */
using UnityEngine;

public class LightIntentEnableSet : MonoBehaviour {

	public float TargetIntent;
	void OnEnable() {
		light.intensity = TargetIntent;
	}
}
