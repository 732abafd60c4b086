/*
 * Makes a platform the player can pass up through and land on. Each frame Update enables or
 * disables its BoxCollider from the player's overall and exploring states, comparing the player's
 * height with the platform's y plus PlatformOffset. Collisions with the Player tag set
 * PlayerOnThis and switch the SideColls colliders on or off with it. The player is looked up by
 * the name Main Character(Clone) until found.
 */
using UnityEngine;

public class PlatformScript : MonoBehaviour
{
	public Explore_Movement Checker;
	public bool PlayerOnThis;
	public float PlatformOffset;
	public bool PreOffset;

	tk2dSpriteAnimator PlayerMator;

	bool PlayerOnSides;
	
	public Collider[] SideColls;

	void OnCollisionEnter (Collision IsOn)
	{
		if (IsOn.gameObject.tag == "Player") {
			CollsDoerM(true);
			PlayerOnThis=true;
		}
	}

	void OnCollisionExit (Collision IsOn)
	{
		// Leaving only counts while the player is Exploring, so leaving during other states keeps
		// PlayerOnThis and the side colliders on.
		if (IsOn.gameObject.tag == "Player" && Checker != null && Checker.Over_State == Explore_Movement.Player_States.Exploring) {
			CollsDoerM(false);
			PlayerOnThis=false;
		}
	}

	void Start ()
	{
		// PreOffset forces 0.13; otherwise a zero or negative inspector value becomes 0.065.
		if (PreOffset) {
			PlatformOffset = 0.13f;
		}

		if (PlatformOffset <= 0f) {
			PlatformOffset = 0.065f;
		}

		CollsDoerM(false);
	}

	
	void Update ()
	{
		if (PlayerMator == null) {
			PlayerMator = GameObject.Find("Main Character(Clone)").GetComponent<tk2dSpriteAnimator>();
		}

		if (Checker == null) {
			if(GameObject.Find("Main Character(Clone)").activeInHierarchy)
			{
				Checker = GameObject.Find ("Main Character(Clone)").GetComponent<Explore_Movement>();
			}
		} else if (Checker.Over_State == Explore_Movement.Player_States.Climbing) {
			GetComponent<BoxCollider> ().enabled = false;
		} else if (Checker.Over_State == Explore_Movement.Player_States.Exploring || Checker.Over_State == Explore_Movement.Player_States.Interacting||Checker.Over_State== Explore_Movement.Player_States.Other||Checker.Over_State ==Explore_Movement.Player_States.FacePlanting||Checker.Over_State==Explore_Movement.Player_States.Paused) {
			// While swimming, the collider turns off when the player rises with CurWater at or
			// below the platform's y, and turns on when the player sinks with CurWater above it.
			if(Checker.Exp_State==Explore_Movement.Exploring_States.Swinming){
				if(Checker.WaterAscend){
					if(Checker.CurWater<=transform.position.y){
						GetComponent<BoxCollider>().enabled=false;
					}
				}
				if(Checker.WaterDescend){
					if(Checker.CurWater>transform.position.y){
						GetComponent<BoxCollider>().enabled=true;
					}
				}
			}
			if (Checker.Exp_State == Explore_Movement.Exploring_States.Grounded && !PlayerOnThis) {
				GetComponent<BoxCollider> ().enabled = false;
			} 
			if (Checker.Exp_State == Explore_Movement.Exploring_States.Airborne) {
				// With a platform at y 2 and an offset of 0.065, CurAir 2.1 enables the collider
				// unless a jump animation is playing, while CurAir 2.0 disables it.
				if (Checker.CurAir >= transform.position.y + PlatformOffset) {
					if(PlayerMator.IsPlaying("L Jump A")==false&&PlayerMator.IsPlaying("R Jump A")==false)
					{GetComponent<BoxCollider> ().enabled = true;}
				}
			} 
			if (Checker.Exp_State == Explore_Movement.Exploring_States.Airborne) {
				if (Checker.CurAir < transform.position.y + PlatformOffset) {
					GetComponent<BoxCollider> ().enabled = false;
				}
			} 
		} else if (Checker.Over_State == Explore_Movement.Player_States.Tossed) {
			// Tossed players are compared by their actual transform height rather than CurAir.
			if (Checker.transform.position.y >= transform.position.y + PlatformOffset) {
				GetComponent<BoxCollider> ().enabled = true;
			} 
			
			else if (Checker.transform.position.y < transform.position.y + PlatformOffset) {
				GetComponent<BoxCollider> ().enabled = false;
			}
		} else if (Checker.Over_State == Explore_Movement.Player_States.Fighting) {
			if(Checker.Exp_State==Explore_Movement.Exploring_States.Swinming){
				if(Checker.WaterAscend){
					if(Checker.CurWater<=transform.position.y){
						GetComponent<BoxCollider>().enabled=false;
					}
				}
				if(Checker.WaterDescend){
					if(Checker.CurWater>transform.position.y){
						GetComponent<BoxCollider>().enabled=true;
					}
				}
			}
			if (Checker.Exp_State == Explore_Movement.Exploring_States.Grounded && !PlayerOnThis) {
				GetComponent<BoxCollider> ().enabled = false;
			} 
			if (Checker.Exp_State == Explore_Movement.Exploring_States.Airborne) {
				if (Checker.CurAir >= transform.position.y + PlatformOffset) {
					if(PlayerMator.IsPlaying("L Jump A")==false&&PlayerMator.IsPlaying("R Jump A")==false)
					{GetComponent<BoxCollider> ().enabled = true;}
				}
			} 
			if (Checker.Exp_State == Explore_Movement.Exploring_States.Airborne) {
				if (Checker.CurAir < transform.position.y + PlatformOffset) {
					GetComponent<BoxCollider> ().enabled = false;
				}
			}
		} else if (PlayerOnThis) {
			GetComponent<BoxCollider> ().enabled = true;
		} else {
			GetComponent<BoxCollider> ().enabled = false;
		}
	}

	/// <summary>
	/// A null or empty array does nothing, and null entries are skipped.
	/// </summary>
	void CollsDoerM (bool ToMake)
	{
		if (SideColls != null && SideColls.Length >= 1) {
			for (int i = 0; i < SideColls.Length; i++) {
				if(SideColls[i]!=null)
				{
					SideColls[i].enabled = ToMake;
				}
			}
		}
	}
}
