/*
 * Holds a rigidbody still for Values[0] seconds after Start, then slides it each physics step. In
 * Sliding, horizontal speed is Values[2] opposite the object's right x, and the z tilt is kept
 * between 0 and 29 degrees.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlideSalserissimoScr : MonoBehaviour
{
		public List<FloatsBuilder> Values = new List<FloatsBuilder>();
		
		PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
		
		GameObject PlayerS;
		Explore_Movement Explorer;
		
		public Staters CurrState;
		public enum Staters
		{
			Frozen,
			Sliding
		}
		// Use this for initialization
		void Start () {
			Values[1].ParamValue = Time.time + Values[0].ParamValue;
		}

		void FixedUpdate () {
			UberM();
		}

		void UberM()
		{
			switch(CurrState)
			{
			case Staters.Frozen:
					FrozenM();
					break;
			case Staters.Sliding:
					SlidingM();
					break;
			}
		}

		void FrozenM()
		{
			if(Time.time>=Values[1].ParamValue)
			{
				CurrState = Staters.Sliding;
			}
		}

		void SlidingM()
		{
			// Vertical velocity is kept so gravity still acts, and z velocity is zeroed to hold
			// the body in a plane.
			rigidbody.velocity = new Vector3(-transform.right.x*Values[2].ParamValue, rigidbody.velocity.y, 0.0f);
			// Euler z is in the range 0 to 360, so values of 180 and above are backward tilts and
			// are snapped to 0. For example, 350 becomes 0, 40 is clamped to 29 and 15 is left
			// alone.
			if(transform.rotation.eulerAngles.z>=180.0f)
			{
				transform.rotation = Quaternion.Euler(0.0f ,0.0f,0.0f);
			}
			else if(transform.rotation.eulerAngles.z < 180.0f)
			{
				if(transform.rotation.eulerAngles.z > 29f)
				{
					transform.rotation = Quaternion.Euler(0.0f ,0.0f,29f);
				}
			}
		}
}
