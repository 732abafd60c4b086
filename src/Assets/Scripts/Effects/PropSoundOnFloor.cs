using UnityEngine;

/// <summary>
/// Plays ImpactSound on every new contact with these four tags, so repeated bounces replay it.
/// </summary>
public class PropSoundOnFloor : MonoBehaviour {
	// properties will be tagged sound
	// play sound colding with floor.


	public AudioClip ImpactSound;
	


	void OnCollisionEnter(Collision JumperDetector)
	{
		
		if (JumperDetector.gameObject.tag == "Floor" || JumperDetector.gameObject.tag == "Platform" || JumperDetector.gameObject.tag == "BackPlane" || JumperDetector.gameObject.tag == "BackPlatform" )

		{ 
			 audio.PlayOneShot(ImpactSound); // send sound to one shot
		}
		
	}
	void Start () {

	}
	
	
	void Update () {
		
	}
}
