using UnityEngine;

public class FaderFadeIn : MonoBehaviour {
	public Vector3 TargetPosition;
	public float X_Offset;
	public float FadeInSpeed;
	public bool right;
	public bool left;
	
	private GameObject CameraMan;
	
	/*Function: depending on the camera position it sets a target at a distance in x from the camera, on the
		opposite side of the object, and moves the object towards it, therefore it would pass through the camera.*/
	
	private void Start (){
		CameraMan	= GameObject.Find("Main Camera");
		
		// The target is X_Offset past the camera, on the far side from the object. Equal x sets
		// neither flag, so the object stays put.
		if(CameraMan.transform.position.x < transform.position.x){
			TargetPosition	= new Vector3(CameraMan.transform.position.x + -X_Offset, transform.position.y, transform.position.z);
			left = true;
		} if(CameraMan.transform.position.x > transform.position.x){
			TargetPosition	= new Vector3(CameraMan.transform.position.x + X_Offset, transform.position.y, transform.position.z);
			right = true;
		}
	}
	
	private void Update (){
		if(right){
			if(transform.position.x < TargetPosition.x){
				// Movement stops once the target is reached or passed, so it can overshoot by one
				// frame's step.
				transform.Translate(Vector3.right * Time.deltaTime * FadeInSpeed);
			}
		} if(left){
			if(transform.position.x > TargetPosition.x){
				transform.Translate(Vector3.left * Time.deltaTime * FadeInSpeed);
			}
		}
	}
}
