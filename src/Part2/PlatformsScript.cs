/*
 * Runs a simpler pass-through platform. Its BoxCollider turns off while the player rises or stands
 * on other ground, and turns on when the player falls with CurAir above the platform's y plus
 * PlatformOffset. PlayerOnThis tracks collisions with the Player tag.
 */
using UnityEngine;

public class PlatformsScript : MonoBehaviour
{
	public Explore_Movement Checker;
	public bool PlayerOnThis;
	public float PlatformOffset;
	
	void OnCollisionEnter (Collision IsOn)
	{
		if (IsOn.gameObject.tag == "Player") {
			PlayerOnThis=true;
		}
	}
	
	void OnCollisionExit (Collision IsOn)
	{
		if (IsOn.gameObject.tag == "Player") {
			PlayerOnThis=false;
		}
	}
	
	void Start ()
	{
		Checker = GameObject.Find ("Main Character(Clone)").GetComponent<Explore_Movement> ();
	}
	
	
	void Update ()
	{
		if (Checker == null) {
			Checker = GameObject.Find ("Main Character(Clone)").GetComponent<Explore_Movement> ();
		}	
		if (Checker.Exp_State == Explore_Movement.Exploring_States.Airborne&&Checker.Falling==false) {
			GetComponent<BoxCollider> ().enabled = false;
		} 
		if (Checker.Exp_State == Explore_Movement.Exploring_States.Grounded&&PlayerOnThis==false) {
			GetComponent<BoxCollider> ().enabled = false;
		} 
		// Falling at or below that height leaves the collider as it was.
		if (Checker.Exp_State == Explore_Movement.Exploring_States.Airborne&&Checker.Falling==true) {
			if (Checker.CurAir > transform.position.y+PlatformOffset) {
				GetComponent<BoxCollider> ().enabled = true;
			}
		}
		
		
		
	}
}
