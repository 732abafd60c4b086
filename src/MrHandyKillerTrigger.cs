/*
 * Sets the CandleLifeTime of any collider named Mr Handy to zero when it enters or stays in this
 * trigger.
 */
using UnityEngine;

public class MrHandyKillerTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider Detektor) {
		if (Detektor.gameObject.name == "Mr Handy") {
			MrHandyCharacterScript Handy = Detektor.gameObject.GetComponent<MrHandyCharacterScript>();
			if (Handy.CandleLifeTime != 0) {
				Handy.CandleLifeTime = 0;
			}


		}
	}

	/// <summary>
	/// Repeats while it stays inside, so a restored value is zeroed again.
	/// </summary>
	void OnTriggerStay(Collider Detektor) {
		if (Detektor.gameObject.name == "Mr Handy") {
			MrHandyCharacterScript Handy = Detektor.gameObject.GetComponent<MrHandyCharacterScript>();
			if (Handy.CandleLifeTime != 0) {
				Handy.CandleLifeTime = 0;
			}
			
			
		}
	}
}
