using UnityEngine;

public class EarthBallMenuScr : MonoBehaviour {

	public enum Staters
	{
		Idle,
		Rotting
	}

	public float RottSpeed;

	public Staters CurrState;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(CurrState)
		{
			case Staters.Idle: 
				{
					
					break;
				}
			
			case Staters.Rotting: 
				{
					// Spins about −z at RottSpeed degrees per second. Idle leaves the object
					// still.
					transform.Rotate(RottSpeed * -Vector3.forward * Time.deltaTime);
					
					break;
				}
		}
		
	}
}
