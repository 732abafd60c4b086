/*
 * Moves this rigidbody at a steady velocity along a random XY direction. On each Normal collision
 * it mirrors that direction off the contact and adds a spin. Start swaps in the Values list of the
 * BoomFishScript on the same object, so Values[0] scales the speed and Values[1] scales the
 * torque.
 */
using UnityEngine;

public class FloatingChilliScr: MonoBehaviour {

public enum TypeOfBounces {

Normal, Aleatorio

}

public TypeOfBounces Bounces;
public System.Collections.Generic.List<FloatsBuilder> Values =  new System.Collections.Generic.List<FloatsBuilder>();
public System.Collections.Generic.List<AudioClipsBuilder> Sounds =  new System.Collections.Generic.List<AudioClipsBuilder>();

private Vector3 MoveVector;

private GameObject WaterPool;

private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnCollisionEnter(Collision Detektor) {

		ContactPoint contact = Detektor.contacts[0];

		Vector3 contactpoint = contact.point;

		switch (Bounces) {

			case TypeOfBounces.Normal:

				MoveVector = Vector3.Reflect (MoveVector, contact.normal);

					// Atan2(x, y) gives radians measured from the +Y axis. After a reflection to
					// (-1, 0) with no spin, it is -π/2, whose sine is -1, so the torque is
					// -Values[1] on Z.
					float angleInDegrees = Mathf.Atan2(MoveVector.x, MoveVector.y);

					float tetta = angleInDegrees + rigidbody.angularVelocity.z;

					float ForceW = Mathf.Sin (tetta);

					rigidbody.AddTorque (new Vector3(0, 0, ForceW)*Values[1].ParamValue);


			break;

		}

	}


	void OnTriggerStay(Collider Detektor) {

		if (Detektor.gameObject.tag == "Water" && WaterPool != Detektor.gameObject) {

			WaterPool = Detektor.gameObject;

		}


	}


	void Start () {

		Values = gameObject.GetComponent<BoomFishScript>().Values;

		MoveVector = new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), 0f);

	}


	void FixedUpdate () {

		// Set again every physics step, so collisions change only MoveVector. The random vector is
		// not normalised, so speed ranges from 0 to about 1.41 times Values[0].
		rigidbody.velocity = new Vector3 (MoveVector.x*Values[0].ParamValue, MoveVector.y*Values[0].ParamValue, 0);

	}


	void Update () {
	
		UberM ();

	}


	void UberM() {

		WaterEdgeBouncer ();

	}

	void WaterEdgeBouncer() {

		if (gameObject.collider && WaterPool != null) {

		}

	}

}


/// <summary>
/// Name and value pair, serializable so whole lists of them can be edited in the inspector.
/// </summary>
[System.Serializable] 
public class FloatsBuilder
{
public string ParamName;

public float ParamValue;
}
