/*
 * Moves a spawned number sprite upward for FloatTime seconds after each enable, then deactivates
 * it. MakeFallM switches it to sink for FallingTime seconds instead, restarting the timer from the
 * call. In the Static state the object neither moves nor times out.
 */
using UnityEngine;

public class BeatNumbersScr : MonoBehaviour
{
	public enum States
	{
		Upping, Failed, Static,
	
	}

	public float FloatTime;
	public float FloatSpeed;
	public float FallingTime;
	public float FallingSpeed;
	float MaxTime;
	public States CurrState;

	void OnEnable()
	{
		CurrState = States.Upping;
		MaxTime = Time.time + FloatTime;
	}


	// Update is called once per frame
	void Update()
	{

		UberM();
	}

	void UberM()
	{

		switch (CurrState) {
		
		case States.Upping:

			FloatingM();
			TimeKillerM();
			break;

		case States.Failed:
			
			FallingM();
			TimeKillerM();
			break;

		}

	}

	void FloatingM()
	{
		transform.Translate(Vector3.up * FloatSpeed * Time.deltaTime);

	}

	void FallingM()
	{
		
		transform.Translate(Vector3.down * FallingSpeed * Time.deltaTime);
	}


	/// <summary>
	/// The state decides the direction of travel; both moving states end the same way once MaxTime
	/// passes.
	/// </summary>
	void TimeKillerM()
	{

		if (Time.time > MaxTime) {

			switch (CurrState) {
			
			case States.Upping:

				gameObject.SetActive(false);

				break;
			
			case States.Failed:

				gameObject.SetActive(false);
				
				break;
			
			}
		}
	}

	public void MakeFallM()
	{

		CurrState = States.Failed;
		MaxTime = Time.time + FallingTime;
	}
}
