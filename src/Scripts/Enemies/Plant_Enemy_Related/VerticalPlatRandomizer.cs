/*
 * Runs once on Awake, and only if Use is set: it gives the sibling platform mover a random height
 * and starting direction, then removes this component.
 */
using UnityEngine;

public class VerticalPlatRandomizer : MonoBehaviour {

	public bool Use;

	// Use this for initialization
	void Awake () {
		if(Use == true){
			MovingPlatformScript PlatformScript = GetComponent<MovingPlatformScript>();
			transform.position = new Vector3(transform.position.x, Random.Range(PlatformScript.MinY, PlatformScript.MaxY), transform.position.z);
			// The integer range is 0–99, so each direction has even odds.
			if(Random.Range(0, 100) >= 50){
				PlatformScript.MoveUp = false;
				PlatformScript.MoveDown = true;
			}else{
				PlatformScript.MoveUp = true;
				PlatformScript.MoveDown = false;
			}
			Destroy(this);
		}
	}
}
