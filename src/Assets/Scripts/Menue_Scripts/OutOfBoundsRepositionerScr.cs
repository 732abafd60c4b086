/*
 * Moves any object tagged Player that collides with this one back to ResetPos.
 */
using UnityEngine;

public class OutOfBoundsRepositionerScr : MonoBehaviour {

		public Vector3 ResetPos;

		private void OnCollisionEnter(Collision Detektor)
		{
										if(Detektor.gameObject.tag=="Player")
											{
										Detektor.gameObject.transform.position=ResetPos;
											}
		}

}
