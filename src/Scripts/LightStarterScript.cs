/*
 * Fades a light in or out by a fixed step each frame. Start records the authored intensity as the
 * target and darkens the light. LampLitter then ramps up to that target, SlowLampKiller ramps down
 * to zero, and LampKiller switches the light off at once.
 */
using UnityEngine;

public class LightStarterScript : MonoBehaviour {

	public Light LightBulb;
	public float TargetIntent;
	public float RiseIntent;
	public bool Litting;
	public bool Killing;
	// Use this for initialization

	void Start () {
		Killing = false;
		LightBulb = GetComponent<Light>();
		TargetIntent = LightBulb.intensity;
		LightBulb.intensity = 0;
	}
	// Update is called once per frame
	void Update () {
		if(Litting) {
			if(LightFeederMethod(LightBulb, RiseIntent, TargetIntent)) {
			}
		} else {
			if(Killing) {
				if(LightFeederMethod2(LightBulb, RiseIntent, 0)) {
				}
			}
		}
	}

	bool LightFeederMethod2(Light Bulb, float Speed, float Target) {
		bool Ader = false;
		if(Bulb.intensity > Target) {
			Bulb.intensity -= Speed;
		} else {
			Ader = true;
		}
		return Ader;
	}

	bool LightFeederMethod(Light Bulb, float Speed, float Target) {
		bool Ader = false;
		// The step is per frame, not per second, and the last step can pass the target: 0.9 rising
		// by 0.3 toward 1 ends at 1.2.
		if(Bulb.intensity < Target) {
			Bulb.intensity += Speed;
		} else {
			Ader = true;
		}
		return Ader;
	}

	public void SlowLampKiller() {
		Litting = false;
		Killing = true;
	}

	public void LampKiller() {
		Litting = false;
		Killing = false;
		LightBulb.intensity = 0;
	}

	public void LampLitter() {
		Litting = true;
		Killing = false;
	}
}
