/*
 * The ray's length is its local x scale. OnEnable sets it to 0 and starts Growing, Update adds
 * GrowSpeed per second up to MaxLength, and MakeShrinkM takes it back down to 0, where it ends
 * Disabled. A touch pushes the player straight away from the ray's origin in the XY plane and is
 * ignored once Disabled.
 */
using UnityEngine;

public class TBurElectricityScr : MonoBehaviour {
	//One electric ray of the tesla anchor: it grows to MaxLength, hurts the player it touches, and shrinks away when told.
	public float MaxLength;
	public float GrowSpeed;
	public int Damage;
	public float PushForce;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public Staters CurrState;
	public enum Staters {
		Growing,
		Maxed,
		Shrinking,
		Disabled
	}

	void OnEnable() {
		SizerM(0f);
		CurrState = Staters.Growing;
	}

	void OnTriggerEnter(Collider Detektor) {
		if(Detektor.gameObject.tag == "Player" && CurrState != Staters.Disabled) {
			Vector3 Pusher = (Detektor.gameObject.transform.position - transform.position).normalized;
			Trackingtong.PlayerDamageAndToss(Detektor.gameObject, Damage, new Vector3(Pusher.x, Pusher.y, 0f), PushForce);
		}
	}

	void Update () {
		float Step = GrowSpeed * Time.deltaTime;
		switch(CurrState) {
		case Staters.Growing:
			// Clamping makes the >= MaxLength test land exactly. For example, with MaxLength 5, a
			// scale of 4.9 and a step of 0.3 give 5 and the ray becomes Maxed.
			SizerM(Mathf.Clamp(transform.localScale.x + Step, 0f, MaxLength));
			if(transform.localScale.x >= MaxLength) {
				CurrState = Staters.Maxed;
			}
			break;
		case Staters.Shrinking:
			SizerM(Mathf.Clamp(transform.localScale.x - Step, 0f, MaxLength));
			if(transform.localScale.x <= 0f) {
				CurrState = Staters.Disabled;
			}
			break;
		}
	}

	public void MakeShrinkM() {
		CurrState = Staters.Shrinking;
	}

	void SizerM(float Length) {
		transform.localScale = new Vector3(Length, transform.localScale.y, transform.localScale.z);
	}
}
