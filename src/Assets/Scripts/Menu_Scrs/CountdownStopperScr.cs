using UnityEngine;

public class CountdownStopperScr : MonoBehaviour {
    public CameraCountDownScr Counter;

	// Use this for initialization
	void Start () {
        // Counter must be assigned; disabling it at Start stops its Update from the first frame.
        Counter.enabled = false;
	}
}
