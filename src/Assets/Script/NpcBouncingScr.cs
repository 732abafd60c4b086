/*
 * Moves an NPC in the XY plane at a constant speed, set by Values[0] times MoveVector's length.
 * Each collision reflects MoveVector off the contact normal and adds spin scaled by Values[1].
 */
using UnityEngine;
using System.Collections.Generic;

public class NpcBouncingScr : MonoBehaviour {
	
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
		
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	public Vector3 MoveVector;
	tk2dSprite Spritter;
	tk2dSpriteAnimator Amminator;
	
	
	void OnCollisionEnter( Collision Detektor ){
		ContactPoint Kontakt = Detektor.contacts[0];
		Vector3 normalen = Kontakt.point;
		// The reflection keeps the vector's length and drops z; for example, (1,0.5,0) against
		// normal (-1,0,0) becomes (-1,0.5,0).
		MoveVector = new Vector3( Vector3.Reflect( MoveVector, Kontakt.normal ).x,Vector3.Reflect( MoveVector, Kontakt.normal ).y, 0 );
		
		// Atan2(x,y) gives an angle from the +y axis, so the sine gives a torque between -1 and 1
		// times Values[1].
		float angle = Mathf.Atan2(MoveVector.x, MoveVector.y);
		float NewAngleValue = angle+rigidbody.angularVelocity.z;
	    float NewAngleSin = Mathf.Sin(NewAngleValue);	
		rigidbody.AddTorque( new Vector3( 0, 0, NewAngleSin ) * Values[1].ParamValue );
	}
	
	void Start () {
		// Both components fall between 0 and 1, so the start direction is up-right and not
		// normalized, which makes the speed vary up to about 1.41 times Values[0].
		MoveVector = new Vector3( Random.Range(0F, 1F), Random.Range(0F, 1F), 0 );
		
		transform.rotation = Quaternion.Euler(0,0, Random.Range(0F, 360F) );
	}
	
	void FixedUpdate () {
		rigidbody.velocity = new Vector3( MoveVector.x * Values[0].ParamValue,  MoveVector.y * Values[0].ParamValue, 0 );
	}
}
