/*
 * Shows a HUD sprite for the direction currently held, using keyboard or controller sprite names
 * depending on Explorer.CurrentInput. Idle detects the first direction. Each direction state
 * returns to Idle only once everything is released, so switching direction always passes through
 * Idle.
 */
using UnityEngine;

public class SupporHudSpriteChangerScr : MonoBehaviour {

	public enum Staters{Idle,Left,Right,Up,Down}
	public Staters CurrState;
	tk2dSprite Spritter;
	[SerializeField] Explore_Movement Explorer;
	public SupportHudScrBuilder ControllerSprittes;
	public SupportHudScrBuilder KeyboardSprittes;
	void OnEnable () {
		if (Spritter == null){
			Spritter = GetComponent<tk2dSprite> ();
		}
		CurrState = Staters.Idle;
	}
	void Update () {
		// Each state first checks for a transition and then applies the sprite for the current
		// state.
		switch (CurrState){
			case Staters.Idle:
				IdlePressDetectM ();
				MakeFeedM (KeyboardSprittes.BaseSprite,ControllerSprittes.BaseSprite);
			break;
			case Staters.Left:
				NullPressDetectM ();
				MakeFeedM (KeyboardSprittes.LeftSprite,ControllerSprittes.LeftSprite);
			break;
			case Staters.Right:
				NullPressDetectM ();
				MakeFeedM (KeyboardSprittes.RightSprite,ControllerSprittes.RightSprite);
			break;
			case Staters.Up:
				NullPressDetectM ();
				MakeFeedM (KeyboardSprittes.UpSprite,ControllerSprittes.UpSprite);
			break;
			case Staters.Down:
				NullPressDetectM ();
				MakeFeedM (KeyboardSprittes.DownSprite,ControllerSprittes.DownSprite);
			break;
		}
	}
	void MakeFeedM(string KeyFeed,string ControlFeed){
		// Any other input type leaves the sprite unchanged.
		switch (Explorer.CurrentInput){
			case Explore_Movement.InputType.MouseAndKey:
				MakeSpritterM(KeyFeed);
			break;
			case Explore_Movement.InputType.PcController:
				MakeSpritterM(ControlFeed);
			break;
		}
	}
	void MakeSpritterM(string ToMake){

		// Compares by name, so SetSprite is called only when the sprite actually changes.
		if (Spritter.CurrentSprite.name != ToMake){
			Spritter.SetSprite (ToMake);
		}
	}
	void IdlePressDetectM(){
		switch (Explorer.CurrentInput){
			case Explore_Movement.InputType.MouseAndKey:
				// On the keyboard, if several arrows are held the priority is Down, Up, Right,
				// Left.
				if (Input.GetKey(KeyCode.DownArrow)){
					CurrState = Staters.Down;
				}else if (Input.GetKey(KeyCode.UpArrow)){
					CurrState = Staters.Up;
				}else if (Input.GetKey(KeyCode.RightArrow)){
					CurrState = Staters.Right;
				}else if (Input.GetKey(KeyCode.LeftArrow)){
					CurrState = Staters.Left;
				}
				break;
			case Explore_Movement.InputType.PcController:
				// On a controller an axis counts once it passes ±0.5; the priority is Left, Right,
				// Down, Up.
				if (Input.GetAxis("Combat X") < -0.5f){
					CurrState = Staters.Left;
				}else if (Input.GetAxis("Combat X") > 0.5f){
					CurrState = Staters.Right;
				}else if (Input.GetAxis("Combat Y") < -0.5f){
					CurrState = Staters.Down;
				}else if (Input.GetAxis("Combat Y") > 0.5f){
					CurrState = Staters.Up;
				}
				break;
			}
	}
	void NullPressDetectM(){
		switch (Explorer.CurrentInput){
		case Explore_Movement.InputType.MouseAndKey:
			if ((!Input.GetKey(KeyCode.DownArrow))&&
			   (!Input.GetKey(KeyCode.UpArrow))&&
			   (!Input.GetKey(KeyCode.RightArrow))&&
			   (!Input.GetKey(KeyCode.LeftArrow))){
				CurrState = Staters.Idle;
			}
			break;
		case Explore_Movement.InputType.PcController:
			// Returns to Idle only when both axes are within ±0.5 inclusive.
			if ((Input.GetAxis("Combat X") >= -0.5f)&&
			    (Input.GetAxis("Combat X") <= 0.5f)&&
			    (Input.GetAxis("Combat Y") >= -0.5f)&&
			    (Input.GetAxis("Combat Y") <= 0.5f)){
				CurrState = Staters.Idle;
			}
			break;
		}
	}
}
