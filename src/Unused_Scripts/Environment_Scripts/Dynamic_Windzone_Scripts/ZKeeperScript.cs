using UnityEngine;

//KEEPING Z SCRIPT Sotware Delopment Base Version. Is a handy utility for when the objects slip down or is spawned without the proper matchable z dimension.

public class ZKeeperScript : MonoBehaviour
{
		private float ZZZZ;
		
		void Start ()
		{
				// Z is taken once at Start and forced back every frame; x and y move freely.
				ZZZZ = transform.position.z;
		}

		void Update ()
		{
				transform.position = new Vector3(transform.position.x,transform.position.y,ZZZZ);
		}
}
