/*
 * Ties a particle system to the charging moth queen. It zeroes the start lifetime while the queen
 * is inactive, sets it to 200 while active, and turns the emitter to yaw 270 or 90 depending on
 * the charge side.
 */
using UnityEngine;

public class ScriptParticulasSlidingQueenC : MonoBehaviour {

	ChargingMothQueenScript Checker;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		bool USI = true;

		if (Checker == null) {
			// Looked up by name once and cached; later frames reuse it.
			Checker = GameObject.Find ("Sliding Moth Queen").GetComponent<ChargingMothQueenScript> ();
		}

		var HEY = Checker.Active;

		if (HEY == false) {
			if (GetComponent<ParticleSystem> ().startLifetime != 0) {
				GetComponent<ParticleSystem> ().startLifetime = 0;
			}
		}else if(HEY == USI){
			if(GetComponent<ParticleSystem>().startLifetime != 200){
				GetComponent<ParticleSystem>().startLifetime = 200;
			}

			if(Checker.LeftCharge){
				if(transform.rotation.y != 270){
					transform.rotation = Quaternion.Euler(0,270,0);
				}
			}

			if(Checker.RightCharge){
				if(transform.rotation.y != 90){
					transform.rotation = Quaternion.Euler(0,90,0);
				}
			}
		}
	}
}
