/*
 * Runs a floor switch with two states. Active shows UseableSprite and enables the first
 * BoxCollider; Inactive shows PressedSprite and enables the second. Update reapplies these every
 * frame from CurrState. Landing on top while exploring and falling, grounded, or descending in
 * water presses the switch, making it Inactive. Only an outside MakeState(Active) call returns it
 * to Active.
 */
using UnityEngine;

public class BreadCrumbSwitchScr : MonoBehaviour {
	//funcs
	private tk2dSprite Spritter;
	private BoxCollider SmallColl;
	private BoxCollider BigColl;
	public string UseableSprite;
	public string PressedSprite;
	
	public enum Staters{Inactive, Active};
	public enum SwitchSides {LeftSwitch, RightSwitch};
	
	public Staters CurrState;
	public SwitchSides Side;
	public bool Used;

	void OnCollisionEnter(Collision Detektor){
		// Reacts only while the useable sprite shows, which is the Active state.
		if(Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == UseableSprite){
			if(Used == false){
				Explore_Movement Pressured = Detektor.gameObject.GetComponent<Explore_Movement>();
				// The player's centre is above the collider top and the first contact point is at
				// or above it, so only contact from above counts.
				if(Detektor.gameObject.transform.position.y > this.collider.bounds.max.y){
					if(Detektor.contacts[0].point.y >= this.collider.bounds.max.y){
						if(Pressured.Over_State == Explore_Movement.Player_States.Exploring){
							if(((Pressured.Exp_State == Explore_Movement.Exploring_States.Airborne && Pressured.Falling == true)) ||(Pressured.Exp_State == Explore_Movement.Exploring_States.Grounded) || (Pressured.Exp_State == Explore_Movement.Exploring_States.Swinming && Pressured.WaterDescend == true) || (Pressured.Exp_State == Explore_Movement.Exploring_States.Grounded && Pressured.WaterBottom == true)){
								PressM();
								Used = true;
							}
						}
					}
				}
			}
		}
	}
	
	
	void OnCollisionExit(Collision Detektor){
		// After a press the sprite becomes PressedSprite, so this check fails and exit no longer
		// clears Used; MakeState(Active) clears it instead.
		if(Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == UseableSprite){
			if(Used == true){
				Explore_Movement Pressured = Detektor.gameObject.GetComponent<Explore_Movement>();
				if(Detektor.gameObject.transform.position.y > this.collider.bounds.max.y){
					if(Detektor.contacts[0].point.y >= this.collider.bounds.max.y){
						if(Pressured.Over_State == Explore_Movement.Player_States.Exploring){
							if(((Pressured.Exp_State == Explore_Movement.Exploring_States.Airborne && Pressured.Falling == true)) ||(Pressured.Exp_State == Explore_Movement.Exploring_States.Grounded) || (Pressured.Exp_State == Explore_Movement.Exploring_States.Swinming && Pressured.WaterDescend == true) || (Pressured.Exp_State == Explore_Movement.Exploring_States.Grounded && Pressured.WaterBottom == true)){
								Used = false;
							}
						}
					}
				}
			}
		}
	}
	
	
	// Use this for initialization
	void Start () {
		Spritter = this.GetComponent<tk2dSprite>();
		this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y , -0.091f);
		// Needs at least two BoxColliders; their GetComponents order decides which is big and
		// which is small.
		BoxCollider[] Boxers = this.GetComponents<BoxCollider>();
		BigColl = Boxers[0];
		SmallColl = Boxers[1];
	}
	
	// Update is called once per frame
	void Update () {
		UberM();
	}
	
	void UberM(){
		DetectionM();
		switch(CurrState){
			case Staters.Active:
				ActiveM();
			break;
			case Staters.Inactive:
				InactiveM();
			break;
		}
	}
	
	void PressM(){
		CurrState = Staters.Inactive;
	}
	
	void DetectionM(){
		
	}
	
	public void MakeState(Staters ToMake){
		if(ToMake == Staters.Active){
			// Clearing Used lets the switch be pressed again after reactivation.
			Used = false;
		}
		CurrState = ToMake;
	}
	
	void ActiveM(){
		BigColl.enabled = true;
		SmallColl.enabled = false;
		if(Spritter.CurrentSprite.name != UseableSprite){
			Spritter.SetSprite(UseableSprite);
		}
	}
	
	void InactiveM(){
		BigColl.enabled = false;
		SmallColl.enabled = true;
		if(Spritter.CurrentSprite.name != PressedSprite){
			Spritter.SetSprite(PressedSprite);
		}
	}
}
