/*
 * Shows one index of the TopBelts, BottomBelts and StringBelts sets at a time, advancing every
 * ChangeEveryScs seconds and wrapping back to 0. The three arrays are indexed together, so
 * BottomBelts and StringBelts need at least as many entries as TopBelts.
 */
using UnityEngine;
using System.Collections;

public class BeltsManagerScr : MonoBehaviour
{
	public float ChangeEveryScs;
	float TimeHoldert;
	int Act;

	public GameObject[] TopBelts;
	public GameObject[] BottomBelts;
	public GameObject[] StringBelts;

	void OnEnable()
	{
		TimeHoldert = Time.time + ChangeEveryScs;

	}


	// Update is called once per frame
	void Update()
	{
		if (Time.time > TimeHoldert) {
		
			// Example with three top belts: Act goes 0, 1, 2, 0. The first switch after enable
			// lands on 1, and nothing is toggled before it.
			if (Act < TopBelts.Length - 1) {
			
				Act++;
			
			} else {

				Act = 0;
			}

			DisableBut(Act);
			TimeHoldert = Time.time + ChangeEveryScs;
		}
	}

	IEnumerator ChangerWaiter()
	{
		yield return new WaitForSeconds(ChangeEveryScs);

		if (Act < TopBelts.Length - 1) {
			
			Act++;
			
		} else {
			
			Act = 0;
		}

		DisableBut(Act);

		StartCoroutine(ChangerWaiter());
	
	}
	void DisableBut(int LeaveOn)
	{
		for (int i = 0; i < TopBelts.Length; i++) {
		
			TopBelts[i].SetActive(false);
			BottomBelts[i].SetActive(false);
			StringBelts[i].SetActive(false);

			// Every index is switched off first, and then only LeaveOn is switched back on.
			if (i == LeaveOn) {
			
				TopBelts[i].SetActive(true);
				BottomBelts[i].SetActive(true);
				StringBelts[i].SetActive(true);
			}
		
		}

	
	}

}
