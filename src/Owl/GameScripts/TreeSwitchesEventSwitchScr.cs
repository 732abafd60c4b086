/*
 * Makes a switch that the player presses by being over its top; each press appends this switch's
 * id to the manager's CurrInput and sets IdleUsed. The manager resets it through MakeRestoreM. If
 * the player is still on it then, it becomes NonUseable until the player's collision ends, so the
 * stay check cannot press it again under the player.
 */
using UnityEngine;

public class TreeSwitchesEventSwitchScr : MonoBehaviour {
	
	public enum Staters : int
	{
		IdleUnUsed = 0,
		IdleUsed = 1,
		NonUseable = 2,
	};
	
	public TreeSwitchesEventManagerScr Manager;
	
	private tk2dSprite Spritter;
	public string UnUsedSprite;
	public string UsedSprite;
	
	public BoxCollider BigColl;
	public BoxCollider SmallColl;
	private bool PlayerHere;
	
	public AudioClip PressSound;
	public AudioClip RestoreSound;
	
	public TreeSwitchesEventManagerScr.Switches Switch;
	public Staters CurrState;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void OnCollisionEnter (Collision Detektor){
		switch (CurrState){
			case Staters.IdleUnUsed:
				if (Detektor.gameObject.tag=="Player"){
					Explore_Movement PlayerScr = Detektor.gameObject.GetComponent<Explore_Movement>();
					// Needs the player's lowest point plus a ninth of its capsule height to be
					// above the switch top; for example, top 1.0 and height 1.8 needs a bottom
					// above 0.8.
					if (Detektor.collider.bounds.min.y+Detektor.collider.GetComponent<CapsuleCollider>().height/9>collider.bounds.max.y){
						if (Detektor.contacts[0].point.y >= collider.bounds.max.y && PlayerScr.Over_State==Explore_Movement.Player_States.Exploring){
							if ((PlayerScr.Exp_State == Explore_Movement.Exploring_States.Airborne && PlayerScr.Falling == true)||PlayerScr.Exp_State == Explore_Movement.Exploring_States.Grounded){
								UsingM();	
							}
						}
					}
				}
				break;
			case Staters.IdleUsed:
				break;
			case Staters.NonUseable:
				break;
		}
	}
	
	/// <summary>
	/// Repeats the entry test each physics step, so a contact that failed it on entry can still
	/// press the switch later.
	/// </summary>
	void OnCollisionStay (Collision Detektor){
		switch (CurrState){
			case Staters.IdleUnUsed:
				if (Detektor.gameObject.tag=="Player"){
					Explore_Movement PlayerScr = Detektor.gameObject.GetComponent<Explore_Movement>();
					if (Detektor.collider.bounds.min.y+Detektor.collider.GetComponent<CapsuleCollider>().height/9>collider.bounds.max.y){
						if (Detektor.contacts[0].point.y >= collider.bounds.max.y && PlayerScr.Over_State==Explore_Movement.Player_States.Exploring){
							if ((PlayerScr.Exp_State == Explore_Movement.Exploring_States.Airborne && PlayerScr.Falling == true)||PlayerScr.Exp_State == Explore_Movement.Exploring_States.Grounded){
								UsingM();	
							}
						}
					}
				}
				break;
			case Staters.IdleUsed:
				break;
			case Staters.NonUseable:
				break;
		}
	}
	
	void OnCollisionExit (Collision Detektor){	
		if (Detektor.gameObject.tag == "Player"){
			switch (CurrState){
				case Staters.IdleUnUsed:
					PlayerHere=false;
				break;
				case Staters.IdleUsed:
					PlayerHere=false;
				break;
				case Staters.NonUseable:
					// A player leaving a NonUseable switch makes it pressable again.
					CurrState = Staters.IdleUnUsed;
					PlayerHere=false;
				break;
			}
		}
	}
	
	void UsingM (){
		// MakeRestoreM reads this flag to tell whether the player is still on the switch.
		PlayerHere=true;
		Manager.CurrInput.Add(Switch);
		Spritter.SetSprite(UsedSprite);
		BigColl.enabled=false;
		SmallColl.enabled=true;
		
		Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, PressSound);
		
		CurrState = Staters.IdleUsed;
	}
	
	void Start () {
		Spritter=GetComponent<tk2dSprite>();
		Spritter.SetSprite(UnUsedSprite);
		
		BigColl.enabled=true;
		SmallColl.enabled=false;
		
		CurrState = Staters.IdleUnUsed;
	}
	
	public void MakeRestoreM (){
		// Gets the sprite again instead of relying on Start having run.
		Spritter=GetComponent<tk2dSprite>();
		Spritter.SetSprite(UnUsedSprite);
		
		BigColl.enabled=true;
		SmallColl.enabled=false;
		Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, RestoreSound);
		
		if (PlayerHere){
			CurrState = Staters.NonUseable;
		}
		else{
			CurrState = Staters.IdleUnUsed;
		}
	}
}
