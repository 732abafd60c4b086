/*
 * Loops the light intensity from its starting value up by ModOffset along WaneCurve over WaneTime
 * seconds, then restarts the cycle. The attached particle systems follow the same curve and raise
 * their emission rate in step.
 */
using UnityEngine;

public class LightWanerScr : MonoBehaviour {

	public float Offset;
	float Tir;
	float BaseIntent;
	public float ModOffset;
	public float WaneTime;
	float StartTime;
	float MaxTime;
	public ParticleSystem[] WaneParticles;
	float[] ParticleBasers;
	float[] ParticlesOffsits;
	public AnimationCurve WaneCurve;
	float Lerper;
	void Start () {
		Tir = Time.time;
		BaseIntent = light.intensity;
		if(WaneParticles.Length > 0) {
			ParticleBasers = new float[WaneParticles.Length];
			ParticlesOffsits = new float[WaneParticles.Length];
			for(int i=0; i<WaneParticles.Length; i++) {
				ParticleBasers[i] = WaneParticles[i].emissionRate;
				// The particle boost shrinks as ModOffset nears BaseIntent. With base 2 and
				// ModOffset 0.5, InverseLerp gives 0.25, so emission can rise by 75%.
				ParticlesOffsits[i] = ParticleBasers[i] * (1 - Mathf.InverseLerp(0, BaseIntent, ModOffset));
			}
		}
		StartTime = Tir;
		MaxTime = StartTime + WaneTime;
	}
	
	void Update () {
		// Offset shifts only Update's clock; Start used plain Time.time.
		Tir = Time.time + Offset;
		if(Tir <= MaxTime) {
			Lerper = Mathf.InverseLerp(StartTime, MaxTime, Tir);
			Lerper = WaneCurve.Evaluate(Lerper);
			light.intensity = BaseIntent + ModOffset * Lerper;
			if(WaneParticles.Length > 0) {
				for(int i=0; i<WaneParticles.Length; i++) {
					WaneParticles[i].emissionRate = ParticleBasers[i] + ParticlesOffsits[i] * Lerper;
				}
			}
		} else {
			StartTime = Tir;
			MaxTime = StartTime + WaneTime;
		}

	}
}
