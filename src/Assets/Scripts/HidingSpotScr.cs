/*
 * Lets the player hide in this spot. If the player is inside the trigger, exploring and grounded,
 * the use key hides the player's renderer, disables its capsule collider and freezes its
 * rigidbody. The same key in the Using state restores all three. The key is Return or joystick
 * button 2, depending on Explorer.CurrentInput. Each frame UberM first hides the action icon
 * unless the spot is Useable, then DetectionM updates the state from LightImpeeder. Finally the
 * state's sprite is applied from SpriteNames: index 0 for Useable, 1 for Using and 2 for
 * UnUseable.
 */
using UnityEngine;
using System.Collections.Generic;
public class HidingSpotScr : MonoBehaviour {
	public GameObject ActionIcon;
	public GameObject LightImpeeder;
	
	private tk2dSprite Spritter;
	
	private bool PlayerHere;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	
	/// <summary>
	/// Stores the player's rigidbody constraints at use time, so QuitPressM can put back exactly
	/// what was there.
	/// </summary>
	private RigidbodyConstraints Constraints;
	
	public enum Staters{
		Starting,
		Useable,
		Using,
		UnUseable
	}
	public Staters CurrState;
	
	public List<StringsBuilder> SpriteNames = new List<StringsBuilder>();
	
#region Multipurposers
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
#endregion
	
	void OnTriggerEnter(Collider Detektor){
		if (Detektor.gameObject.tag == "Player") {
			if(this.Explorer == null){
				this.PlayerS = Detektor.gameObject;
				this.Explorer = this.PlayerS.GetComponent<Explore_Movement>();
			}
			
			this.PlayerHere = true;
		}
	}
	
	void OnTriggerStay(Collider Detektor){
		if (Detektor.gameObject.tag == "Player") {
			// Sets the same fields as OnTriggerEnter on every physics step of overlap, so
			// PlayerHere is asserted again while the player stays inside.
			if(this.Explorer == null){
				this.PlayerS = Detektor.gameObject;
				this.Explorer = this.PlayerS.GetComponent<Explore_Movement>();
			}
			
			this.PlayerHere = true;
		}
	}
	
	void OnTriggerExit(Collider Detektor){
		if (Detektor.gameObject.tag == "Player") {
			this.PlayerHere = false;
		}
	}
	
	// Use this for initialization
	void Start () {
		this.Spritter = this.GetComponent<tk2dSprite> ();
		
		this.CurrState = Staters.Starting;
	}
	
	// Update is called once per frame
	void Update () {
		UberM ();
	}
	
	void UberM(){
		IconDisablerM ();
		DetectionM ();
		
		switch (CurrState) {
		case Staters.Starting:
			
			break;
			
		case Staters.Useable:
			MakeSpriteM(SpriteNames[0].Text);
			
			UseableM();
			break;
			
		case Staters.UnUseable:
			MakeSpriteM(SpriteNames[2].Text);
			break;
			
		case Staters.Using:
			MakeSpriteM(SpriteNames[1].Text);
			
			UsingM();
			break;
		}
	}
	
	void MakeSpriteM(string MakeName){
		// The sprite is only reset when its name differs, so frames in an unchanged state do no
		// sprite work.
		if (Spritter.CurrentSprite.name != MakeName) {
			Spritter.SetSprite(MakeName);
		}
	}
	
	void UsingM(){
		switch (Explorer.CurrentInput) {
			
		case Explore_Movement.InputType.MouseAndKey:
			if (Input.GetKeyDown (KeyCode.Return)) {
				QuitPressM();
			}
			break;
			
		case Explore_Movement.InputType.PcController:
			if (Input.GetButtonDown ("joystick button 2")) {
				QuitPressM();
			}
			break;
		}
	}
	
	void QuitPressM(){
		this.PlayerS.renderer.enabled = true;
		this.PlayerS.GetComponent<CapsuleCollider>().enabled = true;
		this.PlayerS.rigidbody.constraints = Constraints;
		
		this.Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		
		// GetKeyDown is true for a single frame, and UberM runs only one state case per frame. The
		// press that quits is therefore not seen again by UseableM.
		CurrState = Staters.Useable;
	}
	
	void UseableM(){
		this.Trackingtong.ActionIconEnabler (this.ActionIcon, this.PlayerHere);
		
		if (this.PlayerHere &&
		    this.Explorer.Over_State == Explore_Movement.Player_States.Exploring &&
		    this.Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded) {
			switch (Explorer.CurrentInput) {
				
			case Explore_Movement.InputType.MouseAndKey:
				if (Input.GetKeyDown (KeyCode.Return)) {
					UsePressM();
				}
				break;
				
			case Explore_Movement.InputType.PcController:
				if (Input.GetButtonDown ("joystick button 2")) {
					UsePressM();
				}
				break;
			}	
		}
	}
	
	void UsePressM(){
		this.Explorer.Over_State = Explore_Movement.Player_States.Other;
		
		this.PlayerS.renderer.enabled = false;
		// The constraints are saved before FreezeAll overwrites them. Reversing these two lines
		// would make quitting restore FreezeAll.
		this.Constraints = this.PlayerS.rigidbody.constraints;
		this.PlayerS.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		this.PlayerS.GetComponent<CapsuleCollider>().enabled = false;
		
		CurrState = Staters.Using;
	}
	
	/// <summary>
	/// Using is never overridden here, so an active LightImpeeder does not eject a hiding player.
	/// Without a LightImpeeder the spot becomes Useable, which leaves Starting on the first Update.
	/// </summary>
	void DetectionM(){
		if (LightImpeeder != null) {
			if (LightImpeeder.activeInHierarchy) {
				if(CurrState != Staters.UnUseable && CurrState != Staters.Using){
					CurrState = Staters.UnUseable;
				}
			} else {
				if(CurrState != Staters.Using){
					CurrState = Staters.Useable;
				}
			}
		} else {
			if(CurrState != Staters.Using){
				CurrState = Staters.Useable;
			}
		}
	}
	
	/// <summary>
	/// In Useable, UseableM sets the icon from PlayerHere. In every other state the icon is forced
	/// off here.
	/// </summary>
	void IconDisablerM(){
		if (CurrState != Staters.Useable) {
			this.Trackingtong.ActionIconEnabler(this.ActionIcon, false);
		}
	}
}
