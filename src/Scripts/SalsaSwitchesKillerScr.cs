/*
 * Returns this object to the pool once it moves past a fixed x limit: 73 normally, or 33.56061
 * when Cauldroner is set.
 */
using UnityEngine;

public class SalsaSwitchesKillerScr : MonoBehaviour {
	public bool Cauldroner;
	// Update is called once per frame
	void Update () {
		switch(Cauldroner){
		case false:
			if((transform.position.x) > 73){
				ObjectPool.Recycle<SalsaSwitchesKillerScr>(this);
			}
			break;
		case true:
			if((transform.position.x) > 33.56061f){
				ObjectPool.Recycle<SalsaSwitchesKillerScr>(this);
			}
			break;
		}
	}
}
