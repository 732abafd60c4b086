/*
 * A chandelier that shakes when the player touches it, then falls under gravity and deactivates
 * once below DisappearY. Start stores its position and freezes its rigidbody fully. A collision
 * with an object tagged Player, only while Idle, starts the shake timer. Update then runs the
 * shaking or falling step chosen by CurrState.
 */
using UnityEngine;

public class FallingChandellierScr : MonoBehaviour { public enum Staters{ Idle, Shaking, Falling, };

	private Vector3	iniPos;
	
	public float ShakeOffset;
	public AnimationCurve ShakeCurveX;
	public AnimationCurve ShakeCurveY;
	
	public float ShakeTime;
	private float StartTime;
	private float MaxTime;
	
	public Staters CurrState;
	public float DisappearY;
	
	private void OnCollisionEnter(Collision Detektor){
		if(Detektor.gameObject.tag == "Player" && CurrState == Staters.Idle){
			StartTime	= Time.time;
			MaxTime		= StartTime + ShakeTime;
			CurrState	= Staters.Shaking;
		}
	}
	
	private void Start (){
		iniPos	= transform.position;
		
		rigidbody.constraints	= RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
	}
	
	private void Update (){
		UberM();
	}
	
	#region Uber
	private void UberM(){
		switch(CurrState){
			case Staters.Idle:

				break;
			case Staters.Shaking:
				
				ShakingM();
				
				break;
			case Staters.Falling:
				
				FallingM();
				
				break;
		}
	}
	private void FallingM(){
		if(transform.position.y < DisappearY){
			gameObject.SetActive(false);
		}
	}
	private void ShakingM(){
		float	Tonger	= Time.time;
		
		if(Tonger >= MaxTime){
			// After ShakeTime, gravity is switched on and only the Z position and the X and Y
			// rotations stay frozen. The chandelier can then fall and spin about Z.
			rigidbody.useGravity	= true;
			rigidbody.constraints	= RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			
			CurrState	= Staters.Falling;
		} else {
			// The offsets from iniPos are ShakeOffset times each curve, sampled at the shake's
			// progress from 0 to 1. Example: halfway through ShakeTime, both curves are evaluated
			// at 0.5.
			transform.position	= new Vector3(iniPos.x + (ShakeOffset * ShakeCurveX.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, Tonger))), iniPos.y + (ShakeOffset * ShakeCurveY.Evaluate(Mathf.InverseLerp(StartTime, MaxTime, Tonger))),  iniPos.z);
		}
	}
	#endregion
}
