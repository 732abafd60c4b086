/*
 * Rising hazard that moves up at RiseSpeed while Rising and sets the player's health to 0 on
 * contact. After the kill it keeps rising for AfterKillTime and then stops. Only the Rising and
 * Killed states move it.
 */
using UnityEngine;

public class KillerSalsaScr : MonoBehaviour
{
	public float RiseSpeed;

	public float AfterKillTime;

	float Timer;

	public enum Staters
	{
		Waiting,
		Rising,
		Killed,
		Stopped
	}
	
	public Staters CurrState;
		
	void OnTriggerStay(Collider Detektor)
	{
		if (CurrState == Staters.Rising) 
		{
			if (Detektor.gameObject.tag == "Player") 
			{	
				Detektor.gameObject.GetComponent<PlayerHeatlhScript>().CurrentHealth = 0;

				Timer = Time.time + AfterKillTime;

				CurrState = Staters.Killed;
			}
		}
	}

	void OnEnable()
	{
		// On enable, the object deactivates itself unless the CameraCountdownVal pref is above 0
		// or CameraCountdownDone equals 1.
		if (PlayerPrefs.GetFloat ("CameraCountdownVal") > 0) 
		{
			
		} 
		else 
		{
			if (PlayerPrefs.GetInt ("CameraCountdownDone") != 1) 
			{
				gameObject.SetActive (false);
			}
		}
	}

	void Update ()
	{
		UberM();
	}

	void UberM()
	{
		switch (CurrState) 
		{
		case Staters.Waiting:
			break;
		case Staters.Rising:
			transform.Translate(Vector3.up*RiseSpeed*Time.deltaTime);
			break;
		case Staters.Killed:
			transform.Translate (Vector3.up * RiseSpeed * Time.deltaTime);
			if (Time.time >= Timer) 
			{
				CurrState = Staters.Stopped;
			}
			break;
		case Staters.Stopped:
			break;
		}
	}
}
