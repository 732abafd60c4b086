/*
 * While the player is inside this trigger, moves ThePraised horizontally against the camera's x
 * position. This gives a parallax effect that grows toward either bound.
 */
using UnityEngine;

public class SunParallaxerScr : MonoBehaviour {

	[SerializeField] GameObject ThePraised;
	GameObject CameraObj;
	public float CameraOffsetX;
	public float MinBounds;
	public float MaxBounds;
	float Middler;
	bool Useable;
	
	void OnTriggerEnter(Collider Detektor){
		if (Detektor.gameObject.tag == "Player"){
			Useable = true;
		}
	}
	void OnTriggerStay(Collider Detektor){
		if (Detektor.gameObject.tag == "Player"){
			if (!Useable){
				Useable = true;
			}
		}
	}
	void OnTriggerExit(Collider Detektor){
		if (Detektor.gameObject.tag == "Player"){
			Useable = false;
		}
	}
	void Start () {

		CameraObj = GameObject.FindWithTag ("MainCamera");
		// Midpoint of the bounds, where the offset is zero.
		Middler = (MinBounds + MaxBounds)/2.0f;


	}
	
	// Update is called once per frame
	void Update () {
		if (Useable){
			SunMoverM ();

		}
	}
	void SunMoverM(){

		// InverseLerp clamps to 0–1, so the offset never exceeds CameraOffsetX. Example: bounds 0
		// and 100, offset 10 and camera at 75 give t 0.5, so x is 70. With the camera at 25, t is
		// also 0.5, so x is 30.
		if (CameraObj.transform.position.x >= Middler){
			ThePraised.transform.position = new Vector3
				(CameraObj.transform.position.x- (CameraOffsetX *Mathf.InverseLerp(Middler,MaxBounds,CameraObj.transform.position.x)),
					ThePraised.transform.position.y,
					ThePraised.transform.position.z);
			
		}else{
			ThePraised.transform.position = new Vector3
				(CameraObj.transform.position.x+(CameraOffsetX *Mathf.InverseLerp(Middler,MinBounds,CameraObj.transform.position.x)),
					ThePraised.transform.position.y,
					ThePraised.transform.position.z);
			
		}

	}
}
