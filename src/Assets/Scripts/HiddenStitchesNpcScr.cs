/*
 * Slides this NPC between a hidden and an outside local position, depending on whether the
 * assigned DialogScript component is enabled. Each frame DetectM first picks the transition state.
 * UberM then calls LerpToM toward the matching position until it arrives, which sets the resting
 * state, Hidden or Outside.
 */
using UnityEngine;

public class HiddenStitchesNpcScr : MonoBehaviour {
	public Vector2 HidePos;
	public Vector2 OutsidePos;
	public float Speed;
	public float Offset;
	public DialogScript Dialogger;
	
	public enum Staters{
		Hidden,
		Hidding,
		Unhidding,
		Outside
	}
	public Staters CurrState;
	
	// Use this for initialization
	void Start () {
		transform.localPosition = new Vector3 (
					HidePos.x,
					HidePos.y,
					transform.localPosition.z);
		
		CurrState = Staters.Hidden;
	}
	
	// Update is called once per frame
	void Update () {
		UberM ();
	}
	
	void UberM(){
		DetectM ();
		
		switch (CurrState) {
		case Staters.Hidden:
			
			break;
			
			
		case Staters.Hidding:
			LerpToM(HidePos, Staters.Hidden);
			break;
			
			
		case Staters.Outside:
			
			break;
			
			
		case Staters.Unhidding:
			LerpToM(OutsidePos, Staters.Outside);
			break;
		}
	}
	
	void LerpToM(Vector2 TargetPos, Staters ToState){
		Vector3 ActPos = transform.localPosition;
		Vector3 DestPos = new Vector3(TargetPos.x, TargetPos.y, ActPos.z);
		
		
		// Arrival is a strict box test on x and y. With Offset 0.1 and a target x of 2, x must lie
		// between 1.9 and 2.1. An Offset of 0 can never pass, so the resting state would not be
		// reached.
		if(
				ActPos.x > TargetPos.x - Offset && ActPos.x < TargetPos.x + Offset &&
				ActPos.y > TargetPos.y - Offset && ActPos.y < TargetPos.y + Offset
				){
			CurrState = ToState;
		} else {
			// The fraction Speed * deltaTime moves the object a share of the remaining distance,
			// so it slows as it nears the target and relies on the Offset box to finish.
			ActPos = Vector3.Lerp(ActPos, DestPos, Speed * Time.deltaTime);
		}
		
		transform.localPosition = ActPos;
	}
	
	/// <summary>
	/// A transition state is only set when the object is not already heading to, or resting at,
	/// that side, so a move in progress keeps going.
	/// </summary>
	void DetectM(){
		if (Dialogger.enabled) {
			if(CurrState != Staters.Unhidding && CurrState != Staters.Outside){
				CurrState = Staters.Unhidding;
			}
		} else {
			if(CurrState != Staters.Hidden && CurrState != Staters.Hidding){
				CurrState = Staters.Hidding;
			}
		}
	}
}
