/*
 * When Use is set, places the platform at a random x within its MovingPlatformScript range and
 * picks a direction at even odds. It then removes only this component.
 */
using UnityEngine;

public class HorizontalPlatRandomizer : MonoBehaviour {
	public bool Use;
	
	// Use this for initialization
	void Awake () {
		if (Use) {
			MovingPlatformScript Platty = GetComponent<MovingPlatformScript>();
			
			transform.position = new Vector3(Random.Range(Platty.MinX, Platty.MaxX), transform.position.y, transform.position.z);
			
			// The integer Range excludes 100, so 50 of its 100 values move the platform right.
			if(Random.Range(0, 100) >= 50){
				Platty.MoveLeft = false;
				Platty.MoveRight = true;
			} else {
				Platty.MoveLeft = true;
				Platty.MoveRight = false;
			}
			
			Destroy(this);
		}
	}	
}
