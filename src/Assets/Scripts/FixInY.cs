/*
 * Pins the object's world y to Posy every frame while Fixeed is set.
 */
using UnityEngine;

public class FixInY : MonoBehaviour {
    public bool Fixeed;
    public float Posy;

	void Update () {
        if (Fixeed) {
            this.transform.position = new Vector3(this.transform.position.x, Posy, this.transform.position.z);
        }
	}
}
