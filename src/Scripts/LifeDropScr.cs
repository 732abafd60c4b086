/*
 * A pickup that bobs up and down in repeating random cycles and goes back to the object pool when
 * the player takes it. The Values list holds the timing slots: 0 cycle end, 1 cycle start, 2
 * current time, 3-4 duration range, 5 height, 6-7 height range. It therefore needs at least eight
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class LifeDropScr : MonoBehaviour {

	public int RestoreAmount;
	Vector3 StartPos;
	public AnimationCurve FloatCurve;
	public List <FloatsBuilder> Values = new List <FloatsBuilder>();
	void OnTriggerEnter(Collider Detektor) {
		if(Detektor.gameObject.tag == "Player") {
			// Recycling happens only when LifePickupM returns true.
			if(Detektor.gameObject.GetComponent<Explore_Movement>().LifePickupM(RestoreAmount)) {
				ObjectPool.Recycle<Transform>(transform);
			}
		}
	}

	void OnEnable() {
		transform.position = new Vector3 (transform.position.x, transform.position.y, -0.0923f);
		StartPos = transform.position;
		Values[2].ParamValue = Time.time;
		Values[1].ParamValue = Values[2].ParamValue;
		Values[0].ParamValue = Values[2].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
		Values[5].ParamValue = Random.Range(Values[6].ParamValue, Values[7].ParamValue);
	}

	void Update() {
		Values[2].ParamValue = Time.time;
		if(Values[2].ParamValue > Values[0].ParamValue) {
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[2].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
			Values[5].ParamValue = Random.Range(Values[6].ParamValue, Values[7].ParamValue);
		} else {
			// Example: for a cycle from 10 to 12, time 11 gives 0.5, so y is StartPos.y plus the
			// height times FloatCurve(0.5).
			transform.position = new Vector3(StartPos.x, StartPos.y + Values[5].ParamValue * FloatCurve.Evaluate(Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue)), StartPos.z);
		}
	}
}
