/*
 * Drives one battle HUD button's look each frame from player input: it settles on an idle, pressed
 * or faded state, swaps in the keyboard or controller sprite for that state, eases the sprite
 * alpha toward that state's target, and can snap its local position per input device. Buttons
 * listed in ArrayButtons read each other's CurrState, so a pressed sibling fades idle ones.
 * Because Unity does not fix the Update order between buttons, a sibling's state may be from this
 * frame or the previous one. While the player is Bursting, only the TheOneButton button reacts and
 * the rest stay faded.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleHudButtonManagerScr : MonoBehaviour
{
	tk2dSprite Spritter;
	[SerializeField]
	Explore_Movement Explorer;
	public string UnpressedControlSprite;
	public string PressedControlSprite;
	public string UnpressedKeyboardSprite;
	public string PressedKeyboardSprite;
	public KeyCode KeyBoardKey;
	public KeyCode SecKeyBoardKey;
	public string ButtonName;
	/// <summary>
	/// Target alpha used in the faded state; idle and pressed both aim for 1.
	/// </summary>
	public float FadedAlpha;
	/// <summary>
	/// Lerp factor applied once per frame without deltaTime; Mathf.Lerp clamps it to 0..1, and 1
	/// jumps straight to the target.
	/// </summary>
	public float FadeSpeed;
	public bool TheOneButton;
	/// <summary>
	/// Sibling buttons whose pressed state fades this one; an empty array means this button never
	/// fades from sibling input.
	/// </summary>
	public BattleHudButtonManagerScr[] ArrayButtons;
	/// <summary>
	/// When true, MovingM keeps the local position at KeyBoardPos or ControllerPos, matching the
	/// current input type.
	/// </summary>
	public bool Moves;
	public Vector3 KeyBoardPos;
	public Vector3 ControllerPos;
	public Staters CurrState;
	public SpecialCases PerCase;
	/// <summary>
	/// Set only by RefreshBoolsM; when true, a ShieldNormal button stays faded outside Bursting.
	/// </summary>
	public bool BrokenShield;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public enum Staters
	{
		IdleButton,
		PressedButton,
		FadedButton,

	}

	public enum SpecialCases
	{
		None, ShieldNormal,
	}

	void Start()
	{
		Spritter = GetComponent<tk2dSprite>();
		CurrState = Staters.IdleButton;

	}

	void OnEnable()
	{
		RefreshBoolsM();
	}


	/// <summary>
	/// Runs on each enable, so a change to the stored preference shows up the next time the object
	/// is enabled. PlayerPrefs.GetInt returns 0 for a missing key, so a missing key counts as a
	/// broken shield.
	/// </summary>
	public void RefreshBoolsM()
	{

		switch (PerCase) {

		case SpecialCases.None:
			
			break;

		case SpecialCases.ShieldNormal:
		
			if (PlayerPrefs.GetInt("UnbrokenShield") == 1) {
				BrokenShield = false;
			} else {
				BrokenShield = true;
			}
		
			break;
		}

	}




	// Update is called once per frame
	void Update()
	{

		// Explorer is a serialized reference and is never looked up here, so the button stays
		// inert until it is assigned.
		if (Explorer == null) {

			return;
		}

		// State is settled first so the sprite and alpha steps below use this frame's state.
		StateSetterM();

		SpriteSetterM();

		AlphaSetterM();

		MovingM();


	}

	void MovingM()
	{
		if (Moves) {

			// PsController has no case here, so with that input the position is left where it was.
			switch (Explorer.CurrentInput) {

			case Explore_Movement.InputType.MouseAndKey:


				MakePosM(KeyBoardPos);


				break;

			case Explore_Movement.InputType.PcController:


				MakePosM(ControllerPos);

				break;


			}
		
		
		}


	}

	void MakePosM(Vector3 TargetPos)
	{
		if (transform.localPosition != TargetPos) {

			transform.localPosition = TargetPos;
		
		}
	}

	void AlphaSetterM()
	{
		switch (CurrState) {

		case Staters.IdleButton:
		
			AlphaMakerM(1);

			break;

		case Staters.PressedButton:

			AlphaMakerM(1);
			
			break;

		case Staters.FadedButton:

			AlphaMakerM(FadedAlpha);
			break;
		
		}

	}


	void AlphaMakerM(float ToMake)
	{

		if (Spritter.color.a != ToMake) {
		
			Color Colotong = Spritter.color;

			// Worked example: alpha 1, target 0.3 and FadeSpeed 0.2 give 1 + (0.3 - 1) * 0.2 =
			// 0.86 this frame. Each frame closes the same fraction of the gap that remains.
			Colotong.a = Mathf.Lerp(Colotong.a, ToMake, FadeSpeed);

			Spritter.color = Colotong;


		}


	}

	void SpriteSetterM()
	{

		switch (CurrState) {

		case Staters.IdleButton:

			SetSpritterM(UnpressedControlSprite, UnpressedKeyboardSprite);


			break;

		case Staters.PressedButton:

			SetSpritterM(PressedControlSprite, PressedKeyboardSprite);


			break;

		case Staters.FadedButton:


			SetSpritterM(UnpressedControlSprite, UnpressedKeyboardSprite);


			break;

		}

	}

	void SetSpritterM(string ControlSpriteName, string KeyBoardSpriteName)
	{

		switch (Explorer.CurrentInput) {
		
		case Explore_Movement.InputType.MouseAndKey:

			// Comparing names first means SetSprite runs only when the sprite actually changes.
			if (Spritter.CurrentSprite.name != KeyBoardSpriteName) {
			
				Spritter.SetSprite(KeyBoardSpriteName);
			}

			break;

		case Explore_Movement.InputType.PcController:


			if (Spritter.CurrentSprite.name != ControlSpriteName) {

				Spritter.SetSprite(ControlSpriteName);
			}

			break;

		case Explore_Movement.InputType.PsController:

			if (Spritter.CurrentSprite.name != ControlSpriteName) {
				
				Spritter.SetSprite(ControlSpriteName);
			}

			break;
		
		}

	}




	void StateSetterM()
	{
		if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting) {

			// During Bursting, the sibling logic is bypassed entirely.
			if (TheOneButton) {


				if (CheckIfThisPressed()) {

					CurrState = Staters.PressedButton;
			
				} else {

					CurrState = Staters.IdleButton;
				}
			
			}else {

				CurrState = Staters.FadedButton;
			}


		} else {


			switch (PerCase) {

			case SpecialCases.None:

				NormalInputCheckerM();

				break;

			case SpecialCases.ShieldNormal:

				if (!BrokenShield) {

					NormalInputCheckerM();


				} else {

					if (CurrState != Staters.FadedButton) {

						CurrState = Staters.FadedButton;
					
					}
				
				}

				break;


			
			}
		
		}
	
	}

	void NormalInputCheckerM()
	{

		// Own input beats sibling input when leaving Idle. A faded button returns to Idle as soon
		// as no sibling is pressed, even if its own key is held, and then becomes Pressed on the
		// next frame.
		switch (CurrState) {
		
		case Staters.IdleButton:

			if (CheckIfThisPressed()) {

				CurrState = Staters.PressedButton;

			} else {

				if (CheckIfOthersPressedM()) {
					
					CurrState = Staters.FadedButton;
				
				}
			
			}

			break;

		case Staters.PressedButton:

			if (!CheckIfThisPressed()) {

				CurrState = Staters.IdleButton;
			}


			break;

		case Staters.FadedButton:

			if (!CheckIfOthersPressedM()) {

				CurrState = Staters.IdleButton;
			}


			break;

		}
	
	}

	bool CheckIfOthersPressedM()
	{
		bool Chec = false;
		
		// Returns true on the first sibling found in the pressed state.
		if (ArrayButtons.Length > 0) {
			for (int i = 0; i < ArrayButtons.Length; i++) {
			
				if (ArrayButtons[i].CurrState == Staters.PressedButton) {
				
					Chec = true;
					break;
				
				}
			

			}
		}
	
		return Chec;
	}


	bool CheckIfThisPressed()
	{
		bool Chec = false;

		// The button named "RT axis" is read as an analog axis past 0.5 and also accepts
		// SecKeyBoardKey. Every other button uses KeyBoardKey or the named input button.
		if (ButtonName != "RT axis") {
		
			if (Input.GetKey(KeyBoardKey) || Input.GetButton(ButtonName)) {
			
				Chec = true;
			}
		
		
		
		} else {

			if (Input.GetKey(KeyBoardKey) || Input.GetKey(SecKeyBoardKey) || Input.GetAxis(ButtonName) > 0.5f) {
			

				Chec = true;
			
			}

		
		}

		return Chec;
	}

}
