using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tutorial arrow that bobs along its pointing line toward a shown object. [0] cycle end, [1] cycle
/// start, [2] now, [3] z depth, [4] amplitude, [5] current scale, [6] cycle length, [7] progress
/// 0..1, [8] follow fraction.
/// </summary>
public class TutArrowFabScr : MonoBehaviour
{
	// Idle position to come back when not in use
	public Vector3 IdlePos;

	// Target to point at and rotate
	public GameObject TargetObjt;
	
	// Target to show in a certain trunk of space
	private Vector3 ShowPos;
	
	// Starting Show Position to linearly travel to end position
	private Vector3 StartPos;
	
	// Target Force container position to feed the linear travel
	private Vector3 TargetPos;
	
	// Animation Curver to improve effects
	public AnimationCurve Curver;
	
	// Arrow Object States 
	public enum Staters
	{
		Inactive,
		Active,
	};
	
	// State Assinger
	public Staters CurrState;
	
	// To contain variables
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	// Starting to set position to idle position
	void Start ()
	{
		// Start forces Inactive, so a MakeShowM call made before Start runs is undone.
		transform.position = IdlePos;
		CurrState = Staters.Inactive;
	}// End of Start Method
	
	// Controlling current state effects
	void Update ()
	{
		// Only the Active state animates. StopMeM snaps back to IdlePos.
		if (CurrState == Staters.Active)
		{
			WaningM();
		}
	}// End of Update Method
	
	// Stoping advise to go back to idle position again and start again inactive.
	public void StopMeM ()
	{
		// Returning positions back to stating point
		transform.position = IdlePos;
		
		// Changing state
		CurrState = Staters.Inactive;
	}// End of StopState Method
	
	
	// Method to draw attention in to a displayed target
	private void WaningM ()
	{
		// Getting current time
		Values[2].ParamValue = Time.time;
		
		// checking on cycle conditions end
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			// Making current time as new cycle beginning time
			Values[1].ParamValue = Values[2].ParamValue;
			
			// Making two seconds cycle by making laspetime plus current time
			Values[0].ParamValue = Values[1].ParamValue + Values[6].ParamValue;
		}
		else
		{
			// first checking on normal zeroed time of cylce from lifetime to final max lifetime
			Values[7].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
			
			// Making target position as distance between self and showing position
			TargetPos = StartPos - ShowPos;
			
			// for Force length from 0.5f to 0.75f
			Values[5].ParamValue = Values[4].ParamValue * Curver.Evaluate(Values[7].ParamValue);
			// The direction runs from the target out through StartPos. StartPos (2,0), ShowPos
			// (0,0), [4] 0.5 and curve 1 give (1,0) here.
			TargetPos *= Values[5].ParamValue; // Direction * Unitversal Dist Left = Distancer from origin to target
			// …then (3,0): the arrow backs away past StartPos, and negative curve values move it
			// toward the target.
			TargetPos += StartPos; // Adding origina to it
			
			// New Position Lerped to current one
			transform.position = Vector3.Lerp(transform.position, TargetPos,  Values[8].ParamValue);
		}
	}// En of WaningM Method
	
	
	// Make Show Method for script to get into action
	public void MakeShowM (GameObject ToShowObjt, Vector2 Offset)
	{
		// Making showing target likel TargetObjt previous process
		TargetObjt = ToShowObjt;
		
		// Getting the showing position from the object showing ToShowObjt
		ShowPos = ToShowObjt.transform.position;
		// z is fixed before the offset is added, so offsets along a tilted target's right or up
		// can still shift z.
		ShowPos.z = Values[3].ParamValue;//Making it in front of all objects minus camera offset
		
		//Making starding position
		StartPos = ShowPos + (ToShowObjt.transform.right * Offset.x) + (ToShowObjt.transform.up * Offset.y);
		
		// Making it rotated around ToShowObj
		transform.position = StartPos;
		
		// Getting target angle to rotate to and rotating quaternion euler angles on ZAxis only
		float xDiff = ShowPos.x - StartPos.x;
		float yDiff = ShowPos.y - StartPos.y;
		// Angle of the start-to-target vector, so the arrow's x axis points at the target. A
		// target directly to the left gives 180.
		float angle = Mathf.Atan2(yDiff,xDiff) * Mathf.Rad2Deg;
		
		//Correcting angle into Z fashion
		if (angle < 0)
		{
			// Maps -180..0 to 180..360, which is the same rotation.
			angle += 360.0f;
		}
		
		// After Rotating, Keep rotation loop conditions
		transform.rotation = Quaternion.Euler (0,0,angle);

		// Initializing new running condition control building
		
		// Getting current time
		Values[2].ParamValue = Time.time;
		
		// Making current time as new cycle beginning time
		Values[1].ParamValue = Values[2].ParamValue;
		
		// Making two seconds cycle by making laspetime plus current time
		Values[0].ParamValue = Values[1].ParamValue + Values[6].ParamValue;
		
		// Initializing state after all this
		CurrState = Staters.Active;
	}// End of MakeShowM Method
}// End of Script
