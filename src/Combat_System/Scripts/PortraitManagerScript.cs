/*
 * Drives a portrait where the player places four objects (helmet, amulet, ring, hilt) by giving up
 * inventory items 39, 38, 37 and 40, with each placement saved to its own pref. Update finds the
 * player, then UberControlMethod dispatches on CurrMode. Idle waits for a button press inside the
 * trigger, Offering runs the OnGUI picker, and AppearingMemento fades a white overlay in and out
 * over the placed object. Once all four objects are active, Fading darkens every sprite to black
 * and sets OverPref, and Faded starts Transitioner and disables this component. Start restores the
 * saved state.
 */
using UnityEngine;
using System.Collections.Generic;

public class PortraitManagerScript : MonoBehaviour {
	public PrefsBuilderScript T_BurPref;
	public GameObject Transitioner;
	public GameObject AppearParticlerObjt;
	private tk2dSprite Portrait;
	public string OverPref;
	public GameObject HelmetObject;
	public string HelmetPref;
	private tk2dSprite HelmetSpritter;
	public tk2dSprite HelmetWhite;
	public GameObject AmuletObject;
	public string AmuletPref;
	private tk2dSprite AmuletSpritter;
	public tk2dSprite AmuletWhite;
	public GameObject RingObject;
	public string RingPref;
	private tk2dSprite RingSpritter;
	public tk2dSprite RingWhite;
	public GameObject HiltObject;
	public string HiltPref;
	private tk2dSprite HiltSpritter;
	public tk2dSprite HiltWhite;
	/// <summary>
	/// Index 0 is the full-screen backdrop, 1 to 4 are the helmet, amulet, ring and hilt slots, 5
	/// and 6 are selection arrows, and 7 and 8 are the keyboard and controller legends.
	/// </summary>
	public Texture2D[] Icons;
	/// <summary>
	/// Indexes 0 to 3 are slot positions, 4 to 7 are arrow positions in the same order, and 8 is
	/// the legend; all are drawn under the scaled GUI matrix.
	/// </summary>
	public Rect[] IconsRects;
	private bool PlayerHere;
	private GameObject PlayerS;
	private Explore_Movement Explorert;
	private PlayerInventory InventP;
	/// <summary>
	/// Index 0 is the move sound, 1 the placement sound and 3 the flash sound, so the list needs at
	/// least four entries.
	/// </summary>
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
	/// <summary>
	/// Shared timing slots: [0] end time, [1] start time, [2] current Time.time, [3] progress from
	/// 0 to 1, [4] appear duration, [5] unfade duration.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public GameObject InteractingIcon;
	public string HadMementoPref;
	private bool UsedOnce;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	/// <summary>
	/// Colour drop per frame while fading; starting from white (1, 1, 1), it takes 50 frames to
	/// reach black.
	/// </summary>
	private float FadeSpeed = 0.02f;
	private DialogScript Dialogger;
	public Component WhiteFlashFab;
	public enum Modes {Idle, Offering, Fading, Faded, StarTing, Talking, AppearingMemento};
	public Modes CurrMode;
	public enum OfferingSelection {None, Helmet, Amulet, Ring, Hilt};
	public OfferingSelection CurrSelec;
	/// <summary>
	/// Remembers which slot is animating after CurrSelec is cleared on confirm.
	/// </summary>
	private OfferingSelection EnablingSelect;
	public enum OfferingStates {Appearing, Unfading};
	public OfferingStates CurrOfferState;
	private Matrix4x4 Matrixt;
	private bool LimitedSelc;
	/// <summary>
	/// Blocks repeated stick moves until the stick returns inside the ±0.5 dead zone.
	/// </summary>
	private bool LimitedMove;
	
	void OnTriggerEnter(Collider Detektor) {
		if(Detektor.gameObject.tag == "Player") {
			PlayerHere = true;
		}
	}
	/// <summary>
	/// Keeps PlayerHere set while the player stays inside, even if Enter did not set it.
	/// </summary>
	void OnTriggerStay(Collider Detektor) {
		if(Detektor.gameObject.tag == "Player" && !PlayerHere) {
			PlayerHere = true;
		}
	}
	void OnTriggerExit(Collider Detektor) {
		if(Detektor.gameObject.tag == "Player") {
			PlayerHere = false;
		}
	}
	
	void Start() {
		// The white overlays start invisible; MemAppearingM raises the alpha of one of them.
		MakeSpritterAlphaColorM(HelmetWhite, 0);
		MakeSpritterAlphaColorM(HiltWhite, 0);
		MakeSpritterAlphaColorM(RingWhite, 0);
		MakeSpritterAlphaColorM(AmuletWhite, 0);
		// When T_BurPref's stored int matches its value, the portrait is shown in its saved layout
		// and this component, its collider and the icon are switched off, so no mode logic runs.
		if(PlayerPrefs.GetInt(T_BurPref.PrefName) == T_BurPref.PrefValue) {
			if(PlayerPrefs.GetInt(HelmetPref) == 1) {
				HelmetObject.SetActive(true);
			}
			if(PlayerPrefs.GetInt(AmuletPref) == 1) {
				AmuletObject.SetActive(true);
			}
			if(PlayerPrefs.GetInt(RingPref) == 1) {
				RingObject.SetActive(true);
			}
			if(PlayerPrefs.GetInt(HiltPref) == 1) {
				HiltObject.SetActive(true);
			}
			CurrMode = Modes.Idle;
			collider.enabled = false;
			InteractingIcon.SetActive(false);
			enabled = false;
		}else{
			CurrMode = Modes.StarTing;
			Portrait = GetComponent<tk2dSprite>();
			HelmetSpritter = HelmetObject.GetComponent<tk2dSprite>();
			AmuletSpritter = AmuletObject.GetComponent<tk2dSprite>();
			RingSpritter = RingObject.GetComponent<tk2dSprite>();
			HiltSpritter = HiltObject.GetComponent<tk2dSprite>();
			Dialogger = GetComponent<DialogScript>();
			if(WhiteFlashFab != null) {
				ObjectPool.CreatePool<Component>(WhiteFlashFab);
			}

			// All four objects are hidden first, and only the Idle branch below shows them again
			// from their prefs.
			HelmetObject.SetActive(false);
			AmuletObject.SetActive(false);
			RingObject.SetActive(false);
			HiltObject.SetActive(false);
			// OverPref 1 means the full fade already happened: the portrait is set to black, and
			// Faded finishes the shutdown on the first Update after the player is found.
			if(PlayerPrefs.GetInt(OverPref) == 1) {
				Transitioner.SetActive(true);
				if(GetComponent<BoxCollider>().enabled) {
					Trackingtong.ActionIconEnabler(InteractingIcon, false);
					GetComponent<BoxCollider>().enabled = false;
				}
				Portrait.color = new Color(0, 0, 0, 1);
				CurrMode = Modes.Faded;
			}else{
				CurrMode = Modes.Idle;
				Transitioner.SetActive(false);
				if(PlayerPrefs.GetInt(HelmetPref) == 1) {
					HelmetObject.SetActive(true);
				}
				if(PlayerPrefs.GetInt(AmuletPref) == 1) {
					AmuletObject.SetActive(true);
				}
				if(PlayerPrefs.GetInt(RingPref) == 1) {
					RingObject.SetActive(true);
				}
				if(PlayerPrefs.GetInt(HiltPref) == 1) {
					HiltObject.SetActive(true);
				}
				// A set HadMementoPref lets later interactions open the picker directly, without
				// checking the inventory.
				if(PlayerPrefs.GetInt(HadMementoPref) == 1) {
					UsedOnce = true;
				}
			}
		}
	}
	void MakeSpritterAlphaColorM(tk2dSprite Pritter, float ToMake) {
		Pritter.color = new Color(Pritter.color.r, Pritter.color.g, Pritter.color.b, ToMake);
	}
	
	void Update() {
		// The player is searched for every frame until found, and the mode logic runs only after
		// that.
		if(PlayerS == null) {
			PlayerS =  Trackingtong.PlayerFindingMethod(PlayerS);
		}else{
			// The components are read once, keyed on InventP being unset.
			if(InventP == null) {
				Explorert = PlayerS.GetComponent<Explore_Movement>();
				InventP = PlayerS.GetComponent<PlayerInventory>();
			}
			UberControlMethod();
		}
	}
	
	void OnGUI() {
		if(CurrMode == Modes.Offering) {
			GuiDrawMethod();
		}
	}
	
	void UberControlMethod() {
		switch(CurrMode) {
		case Modes.Idle:
			IdlingMethod();
		break;
		case Modes.Offering:
			OfferingMethod();
		break;
		case Modes.AppearingMemento:
			MementoAppearingM();
		break;
		case Modes.Fading:
			FadingMethod();
		break;
		case Modes.Faded:
			FadedMethod();
		break;
		
		case Modes.Talking:
			TalkingM();
		break;
		}
	}
	
	void MementoAppearingM() {
		// Time is sampled once per frame into Values[2] and used by both phases.
		Values[2].ParamValue = Time.time;
		switch(CurrOfferState) {
		case OfferingStates.Appearing:
			MemAppearingM();
		break;
		case OfferingStates.Unfading:
			MemFadingM();
		break;
		}
	}
	void MemFadingM() {
		// InverseLerp clamps to the range 0 to 1. For example, start 12, end 13 and now 12.25 give
		// 0.25, so the overlay alpha becomes 0.75.
		Values[3].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
		switch(EnablingSelect) {
		case OfferingSelection.Helmet:
			MakeSpritterAlphaColorM(HelmetWhite, 1 - Values[3].ParamValue);
		break;
		case OfferingSelection.Amulet:
			MakeSpritterAlphaColorM(AmuletWhite, 1 - Values[3].ParamValue);
		break;
		case OfferingSelection.Hilt:
			MakeSpritterAlphaColorM(HiltWhite, 1 - Values[3].ParamValue);
		break;
		case OfferingSelection.Ring:
			MakeSpritterAlphaColorM(RingWhite, 1 - Values[3].ParamValue);
		break;
		}
		// Ends on the first frame after the end time, handing control back to the player; Idle
		// then checks whether all four objects are placed.
		if(Values[2].ParamValue > Values[0].ParamValue) {
			Explorert.Over_State = Explore_Movement.Player_States.Exploring;
			CurrMode = PortraitManagerScript.Modes.Idle;
		}
	}
	void MemAppearingM() {
		// Example: a confirm at time 10 with Values[4] = 2 sets start 10 and end 12, so at time 11
		// the overlay alpha is 0.5.
		Values[3].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue);
		switch(EnablingSelect) {
		case OfferingSelection.Helmet:
			MakeSpritterAlphaColorM(HelmetWhite, Values[3].ParamValue);
		break;
		case OfferingSelection.Amulet:
			MakeSpritterAlphaColorM(AmuletWhite, Values[3].ParamValue);
		break;
		case OfferingSelection.Hilt:
			MakeSpritterAlphaColorM(HiltWhite, Values[3].ParamValue);
		break;
		case OfferingSelection.Ring:
			MakeSpritterAlphaColorM(RingWhite, Values[3].ParamValue);
		break;
		}
		if(Values[3].ParamValue >= 1) {
			switch(EnablingSelect) {
			case OfferingSelection.Helmet:
				HelmetObject.SetActive(true);
				AppearParticlerObjt.transform.position = HelmetWhite.gameObject.transform.position;
			break;
			case OfferingSelection.Amulet:
				AmuletObject.SetActive(true);
				AppearParticlerObjt.transform.position = AmuletWhite.gameObject.transform.position;
			break;
			case OfferingSelection.Hilt:
				HiltObject.SetActive(true);
				AppearParticlerObjt.transform.position = HiltWhite.gameObject.transform.position;
			break;
			case OfferingSelection.Ring:
				RingObject.SetActive(true);
				AppearParticlerObjt.transform.position = RingWhite.gameObject.transform.position;
			break;
			}
			// Moves the particle one unit along -z from the overlay position.
			AppearParticlerObjt.transform.position += Vector3.back;
			Trackingtong.PlayOneShotOnSecondary(AuClips[3].Clip);
			ObjectPool.Spawn(WhiteFlashFab);
			AppearParticlerObjt.particleSystem.Play();
			// Restarts the clock from now for the unfade phase, which lasts Values[5] seconds.
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
			CurrOfferState = OfferingStates.Unfading;
		}
	}
	
	void FadedMethod() {
		if(!Transitioner.activeInHierarchy) {
			// Mutes the music through the object tagged MusicBox, but only when Transitioner is
			// not already active.
			GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>().SceneType = MusicBoxScript.SceneTypes.Muted;
			Transitioner.SetActive(true);
		}
		if(GetComponent<BoxCollider>().enabled) {
			Trackingtong.ActionIconEnabler(InteractingIcon, false);
			GetComponent<BoxCollider>().enabled = false;
		}
		// Disabling the component stops Update calls, so Faded runs once.
		enabled = false;
	}
	
	void FadingMethod() {
		if(GetComponent<BoxCollider>().enabled) {
			Trackingtong.ActionIconEnabler(InteractingIcon, false);
			GetComponent<BoxCollider>().enabled = false;
		}
		// Each channel drops by FadeSpeed while above 0, and alpha is held at 1; the four objects
		// copy the portrait colour so they darken together.
		if(Portrait.color.r > 0) {
			Portrait.color = new Color(Portrait.color.r - FadeSpeed, Portrait.color.g, Portrait.color.b, 1);
		}
		if(Portrait.color.g > 0) {
			Portrait.color = new Color(Portrait.color.r, Portrait.color.g - FadeSpeed, Portrait.color.b, 1);
		}
		if(Portrait.color.b > 0) {
			Portrait.color = new Color(Portrait.color.r, Portrait.color.g, Portrait.color.b - FadeSpeed, 1);
		}
		HelmetSpritter.color = Portrait.color;
		AmuletSpritter.color = Portrait.color;
		RingSpritter.color = Portrait.color;
		HiltSpritter.color = Portrait.color;
		// Only the red channel is checked to end the fade.
		if(Portrait.color.r <= 0) {
			PlayerPrefs.SetInt(OverPref, 1);
			CurrMode = Modes.Faded;
		}
	}
	
	void IdlingMethod() {
		SetForOfferingM();
	}
	
	void SetForOfferingM() {
		// With all four objects placed the fade starts at once, without waiting for input.
		if(HelmetObject.activeInHierarchy && AmuletObject.activeInHierarchy && RingObject.activeInHierarchy && HiltObject.activeInHierarchy) {
			CurrMode = Modes.Fading;
		}else{
			// The interact icon follows PlayerHere on every Idle frame.
			Trackingtong.ActionIconEnabler(InteractingIcon, PlayerHere);
			if(PlayerHere && Explorert.Over_State == Explore_Movement.Player_States.Exploring) {
				if(Input.GetButtonDown("joystick button 2") || Input.GetKeyDown(KeyCode.Return)) {
					if(!UsedOnce) {
						bool Hadone = false;
						// Items 37 to 40 are the four offerable ones; holding any one of them
						// opens the picker, and holding none starts the dialog.
						for(int i = 37; i <= 40; i ++) {
							if(InventP.CheckIfInventoryContains(i)) {
								Hadone = true;
							}
						}
						if(Hadone) {
							PlayerPrefs.SetInt(HadMementoPref, 1);
							UsedOnce = true;
							Explorert.Over_State = Explore_Movement.Player_States.Interacting;
							// Velocity is zeroed so the player does not keep sliding while
							// interacting.
							PlayerS.rigidbody.velocity = Vector3.zero;
							CurrSelec = OfferingSelection.None;
							CurrMode = Modes.Offering;
						}else{
							Explorert.Over_State = Explore_Movement.Player_States.Interacting;
							PlayerS.rigidbody.velocity = Vector3.zero;
							// The dialog runs while Dialogger is enabled, and TalkingM returns to
							// Idle once it is disabled.
							Dialogger.enabled = true;
							CurrSelec = OfferingSelection.None;
							CurrMode = Modes.Talking;
						}
					}else{
						// After the first successful opening, later interactions open the picker
						// even when no items are held.
						Explorert.Over_State = Explore_Movement.Player_States.Interacting;
						PlayerS.rigidbody.velocity = Vector3.zero;
						CurrSelec = OfferingSelection.None;
						CurrMode = Modes.Offering;
					}
				}
			}
		}
	}
	void TalkingM() {
		if(!Dialogger.enabled) {
			CurrMode = Modes.Idle;
		}
	}
	
	void LegendChangerIcon() {
		switch(Explorert.CurrentInput) {
		case Explore_Movement.InputType.MouseAndKey:
			GUI.DrawTexture(IconsRects[8], Icons[7]);
		break;
		case Explore_Movement.InputType.PcController:
			GUI.DrawTexture(IconsRects[8], Icons[8]);
		break;
		}
	}
	
	void GuiDrawMethod() {
		// The backdrop is drawn with the identity matrix so it covers the real screen, then the
		// scaled matrix is applied for the icons.
		Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
		GUI.matrix = Matrix4x4.identity;
		GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), Icons[0]);
		GUI.matrix = Matrixt;
		IconDrawingMethod(HelmetObject, Icons[1], IconsRects[0], 39);
		IconDrawingMethod(AmuletObject, Icons[2], IconsRects[1], 38);
		IconDrawingMethod(RingObject, Icons[3], IconsRects[2], 37);
		IconDrawingMethod(HiltObject, Icons[4], IconsRects[3], 40);
		ArrowDrawingMethod();
		LegendChangerIcon();
	}
	void IconDrawingMethod(GameObject Objecto, Texture2D Icon, Rect Pos, int ItemId) {
		// Slots whose object is already placed are skipped; the others are drawn white if the item
		// is held and black if not.
		if(!Objecto.activeInHierarchy) {
			if(InventP.CheckIfInventoryContains(ItemId)) {
				GUI.color = Color.white;
			}else{
				GUI.color = Color.black;
			}
			GUI.DrawTexture(Pos, Icon);
		}
	}
	void ArrowDrawingMethod() {
		GUI.color = Color.white;
		switch(CurrSelec) {
		case OfferingSelection.None:
		break;
		case OfferingSelection.Helmet:
			GUI.DrawTexture(IconsRects[4], Icons[6]);
		break;
		case OfferingSelection.Amulet:
			GUI.DrawTexture(IconsRects[5], Icons[6]);
		break;
		case OfferingSelection.Ring:
			GUI.DrawTexture(IconsRects[6], Icons[5]);
		break;
		case OfferingSelection.Hilt:
			GUI.DrawTexture(IconsRects[7], Icons[5]);
		break;
		}
	}

	
	void OfferingMethod() {
		// Up, Down, Left and Right map to Helmet, Hilt, Ring and Amulet.
		OfferingSwitchingMethod(OfferingSelection.Helmet, OfferingSelection.Hilt, OfferingSelection.Ring, OfferingSelection.Amulet);
		OfferingSelectMethod();
	}

	void OfferingSelectMethod() {
		switch(CurrSelec) {
		case OfferingSelection.None:
			SelectPressMethod();
		break;
		case OfferingSelection.Helmet:
			// The ids match the slots: helmet 39, amulet 38, ring 37, hilt 40.
			SelectPressMethod(HelmetObject, HelmetPref, 39);
		break;
		case OfferingSelection.Amulet:
			SelectPressMethod(AmuletObject, AmuletPref, 38);
		break;
		case OfferingSelection.Ring:
			SelectPressMethod(RingObject, RingPref, 37);
		break;
		case OfferingSelection.Hilt:
			SelectPressMethod(HiltObject, HiltPref, 40);
		break;
		}
	}
	
	void SelectPressMethod() {
		if(Input.GetKeyDown(KeyCode.Backspace) || Input.GetButtonDown("joystick button 1")) {
			Explorert.Over_State = Explore_Movement.Player_States.Exploring;
			CurrMode = Modes.Idle;
		}
	}
	void SelectPressMethod(GameObject TargetObject, string ObjectPress, int ItemID) {
		// Confirm works only for a held item, and the pref is saved before the item is removed.
		if(InventP.CheckIfInventoryContains(ItemID)) {
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0")) {
				PlayerPrefs.SetInt(ObjectPress, 1);
				InventP.RemoveItem(ItemID);
				Trackingtong.PlayOneShotOnSecondary(AuClips[1].Clip);
				// Starts the appear phase, with start set to now and end set to now plus
				// Values[4].
				Values[2].ParamValue = Time.time;
				Values[1].ParamValue = Values[2].ParamValue;
				Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
				CurrOfferState = OfferingStates.Appearing;
				EnablingSelect = CurrSelec;
				CurrSelec = OfferingSelection.None;
				CurrMode = Modes.AppearingMemento;
			}
		}
		// Cancel is checked even when the item is not held, and it returns control to the player.
		if(Input.GetKeyDown(KeyCode.Backspace) || Input.GetButtonDown("joystick button 1")) {
			Explorert.Over_State = Explore_Movement.Player_States.Exploring;
			CurrMode = Modes.Idle;
		}
	}
	
	bool CheckForLast(bool Turner, GameObject Check1, GameObject Check2, GameObject Check3) {
		Turner = true;
		if(!Check1.activeInHierarchy) {
			Turner = false;
		}
		if(!Check2.activeInHierarchy) {
			Turner = false;
		}
		if(!Check3.activeInHierarchy) {
			Turner = false;
		}
		return Turner;
	}
	
	/// <summary>
	/// Returns true only when all four objects are active in the hierarchy.
	/// </summary>
	bool CheckForLast(GameObject Check1, GameObject Check2, GameObject Check3, GameObject Check4) {
		bool Turner = true;
		if(!Check1.activeInHierarchy) {
			Turner = false;
		}
		if(!Check2.activeInHierarchy) {
			Turner = false;
		}
		if(!Check3.activeInHierarchy) {
			Turner = false;
		}
		if(!Check4.activeInHierarchy) {
			Turner = false;
		}
		return Turner;
	}
	
	void OfferingSwitchingMethod(OfferingSelection Up, OfferingSelection Down, OfferingSelection Left, OfferingSelection Right) {
		// Inside ±0.5 on both axes the stick counts as centred, which allows another move.
		if(Input.GetAxis("Y axis") >= -0.5f && Input.GetAxis("Y axis") <= 0.5f && Input.GetAxis("X axis") >= -0.5f && Input.GetAxis("X axis") <= 0.5f) {
			LimitedMove = false;
		}
		// Arrow keys bypass LimitedMove, and a direction whose object is already placed is
		// ignored. The early returns allow at most one move per frame.
		if(Input.GetAxis("Y axis") > 0.5f && !LimitedMove || Input.GetKeyDown(KeyCode.UpArrow)) {
			if(!HelmetObject.activeInHierarchy) {
				CurrSelec = Up;
				Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
				LimitedMove = true;
				return;
			}
		}
		if(Input.GetAxis("Y axis") < -0.5f && !LimitedMove || Input.GetKeyDown(KeyCode.DownArrow)) {
			if(!HiltObject.activeInHierarchy) {
				CurrSelec = Down;
				Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
				LimitedMove = true;
				return;
			}
		}
		if(Input.GetAxis("X axis") < -0.5f && !LimitedMove || Input.GetKeyDown(KeyCode.LeftArrow)) {
			if(!RingObject.activeInHierarchy) {
				CurrSelec = Left;
				Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
				LimitedMove = true;
				return;
			}
		}
		if(Input.GetAxis("X axis") > 0.5f && !LimitedMove || Input.GetKeyDown(KeyCode.RightArrow)) {
			if(!AmuletObject.activeInHierarchy) {
				CurrSelec = Right;
				Trackingtong.PlayOneShotOnSecondary(AuClips[0].Clip);
				LimitedMove = true;
			}
		}
	}
}
