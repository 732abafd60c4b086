/*
 * Runs an NPC's talk prompt and starts its conversations. Each frame, once the player is found, a
 * trigger-based proximity flag and an interaction check decide whether to talk. For JustTalker or
 * WantSomething NPCs it then writes PlayerPrefs, picks a dialog set from DialogsArray, hands it to
 * the DialogScript on the same object, enables it and runs the configured additional actions. The
 * enabled state of that DialogScript is the shared signal: while it is on, the icon is hidden.
 * When it turns off, flips are undone, NpcMoverScript is re-enabled and end-of-dialog object lists
 * fire.
 */
using UnityEngine;
using System.Collections.Generic;

public class NpcConversationScript : MonoBehaviour
{
	/// <summary>
	/// Filled in Start with nine frame names, "NPC Speech bubble 1" to "9" at indexes 0 to 8, only
	/// when the icon has an ActionIconChangerOnInput.
	/// </summary>
	string[] IdleSprites;
	tk2dSprite Spritter;
	/// <summary>
	/// Time.time at which the idle bubble advances to its next frame; Timer adds 0.15 s per frame,
	/// so the nine frames loop in about 1.35 s.
	/// </summary>
	float MaxTimeHolder;
	float Timer = 0.15f;
	string PressIconX;
	string PressIconEnter;
	public GameObject TalkIcon;
	public enum TypeOfNpc {JustTalker, WantSomething, TalksAndWants, BoozeGhost}
	public enum IconState {TransparentIdle, Active, Inactive}
	public enum SpriteLookingTo {Left, Right}
	public enum AdditionalTalkActions {FlipsOnTalk, PowerStopsOnWalk, RoamingStopsOnWalk}
	public enum OffDialogBoxMode {Normal, Off}
	public GameObject[] EnablesOnPref;
	/// <summary>
	/// Alpha used for the icon while idle; the active icon uses full alpha 1.
	/// </summary>
	float Transparency = 0.5f;
	bool PlayerHere;
	Explore_Movement Player;
	GameObject PlayerS;
	public string[] PrefListToCheck;
	/// <summary>
	/// Index into DialogsArray chosen on each talk; it is read again by CheckEnable and
	/// CheckDisable when the dialog ends, so it must hold the same value from start to end.
	/// </summary>
	int DialogToSet;
	public bool LeadsToBattle;
	public List <PrefsBuilderScript> PrefOnTalk = new List<PrefsBuilderScript>();
	public List <DialogPrefChooserScript> DialogsArray = new List<DialogPrefChooserScript>();
	public int IdOfWant;
	public List <PrefsBuilderScript> PrefOfWant = new List<PrefsBuilderScript>();
	public TypeOfNpc TypeOfNPC;
	public SpriteLookingTo LookingTo;
	public AdditionalTalkActions[] AdditActions;
	public IconState CurrIconState;
	public OffDialogBoxMode OffMode;
	int CurrSprite;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();
	/// <summary>
	/// Ended marks that DialogScript was seen enabled; FlippedToTalk and StoppedPower are set by
	/// the talk actions and read after the dialog closes.
	/// </summary>
	bool Ended, FlippedToTalk, StoppedPower;
	/// <summary>
	/// When true, a talk flip is reversed after the dialog and LookingTo is left unchanged.
	/// </summary>
	public bool ReturnsToNormal;

	void OnTriggerEnter (Collider Boxer){
		if (Boxer.gameObject.tag == "Player") {
			PlayerHere = true;
		}
	}
	void OnTriggerExit(Collider Boxer){
		if (Boxer.gameObject.tag == "Player") {
			PlayerHere = false;
		}
	}

	/// <summary>
	/// A component disabled in the scene hides its talk icon so no prompt shows for it.
	/// </summary>
	void Awake () {
		if (!enabled) {
			TalkIcon.SetActive (false);
		}
	}
	// Use this for initialization
	void Start () {
		PlayerHere = false;
		if (TalkIcon.GetComponent <tk2dSprite> ()) {
			Spritter = TalkIcon.GetComponent <tk2dSprite> ();
		}
		if (TalkIcon.GetComponent <ActionIconChangerOnInput> ()) {
			CurrSprite = 0;
			IdleSprites = new string[9];
			for (int i = 1; i < 10; i++) {
				IdleSprites[i -1] = "NPC Speech bubble " + i;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Until the player reference is found nothing else runs, including icon handling.
		if (Player == null) {
			Player = Trackingtong.ExploreFiller (Player);
		} else {
			if (PlayerS == null) {
				PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);
			}
			// Post-dialog cleanup runs every frame before a new conversation can start.
			UnflipperAfterTalkMethod ();
			if (PlayerHere) {
				// Only JustTalker and WantSomething start a conversation here; other types fall
				// through with no effect.
				if (Trackingtong.CheckIfCanInteract (Player)) {
					switch (TypeOfNPC) { //switches across the type of npc
						case TypeOfNpc.JustTalker:
								JustTalkerMethod ();
							break;
						case TypeOfNpc.WantSomething:
								WantsSomethingMethod ();
							break;
					}
				}
			}
			// Icon state and end-of-dialog detection run every frame, whether or not the player is
			// near.
			SpriteManagerM ();
			DialogEndAblerM ();
		}
	}

	/// <summary>
	/// Icon state is Inactive while the dialog is open. Otherwise it is Active when the player is
	/// inside the trigger. When the player is away it is TransparentIdle in Normal mode and
	/// Inactive, that is hidden, in Off mode.
	/// </summary>
	void SpriteStaterSetterM () {
		if (GetComponent <DialogScript> ().enabled) {
			if (CurrIconState != IconState.Inactive) {
				CurrIconState = IconState.Inactive;
			}
		} else {
			switch (OffMode) {
				case OffDialogBoxMode.Normal :
					if (PlayerHere) {
											if (CurrIconState != IconState.Active) {
												CurrIconState = IconState.Active;
											}
										} else {
											
											if (CurrIconState != IconState.TransparentIdle) {
												CurrIconState = IconState.TransparentIdle;
											}
										}
					break;
				case OffDialogBoxMode.Off :
					if (PlayerHere) {
						if (CurrIconState != IconState.Active) {
							CurrIconState = IconState.Active;
						}
					} else {
						if (CurrIconState != IconState.Inactive) {
							CurrIconState = IconState.Inactive;
						}
					}
					break;
			}
		}
	}
	void SpriteManagerM () {
		SpriteStaterSetterM ();
		switch (CurrIconState) {
			case IconState.TransparentIdle :
				if (!TalkIcon.activeInHierarchy) {
					TalkIcon.SetActive (true);
				}
				MakeSpritterM (IdleSprites [CurrSprite]);
				// Advances the idle frame once per Timer interval and wraps after the last name:
				// index 8 goes back to 0.
				if (Time.time > MaxTimeHolder) {
					if (CurrSprite >= IdleSprites.Length - 1) {
						CurrSprite = 0;
					} else {
						CurrSprite ++;
					}
					MaxTimeHolder = Time.time + Timer;
				}
				// Color is written only when the alpha differs, so it is not reassigned every
				// frame.
				if (Spritter.color.a != Transparency) {
					Spritter.color = new Color (Spritter.color.r,Spritter.color.g,Spritter.color.b,Transparency);
				}
				// Input-driven icon changes are switched off while idle and back on in the Active
				// case.
				if (TalkIcon.GetComponent <ActionIconChangerOnInput> ().enabled) {
					TalkIcon.GetComponent <ActionIconChangerOnInput> ().enabled = false;
				}
				break;
			case IconState.Active :
				if (!TalkIcon.activeInHierarchy) {
					TalkIcon.SetActive (true);
				}
				switch (Player.GetComponent <Explore_Movement> ().CurrentInput) {
					case Explore_Movement.InputType.MouseAndKey:
						break;
					case Explore_Movement.InputType.PcController:
						break;
				}
				if (Spritter.color.a != 1) {
					Spritter.color = new Color (Spritter.color.r,Spritter.color.g,Spritter.color.b,1f);
				}
				if (!TalkIcon.GetComponent <ActionIconChangerOnInput> ().enabled) {
					TalkIcon.GetComponent <ActionIconChangerOnInput> ().enabled = true;
				}
				break;
			case IconState.Inactive :
				if (TalkIcon.activeInHierarchy) {
					TalkIcon.SetActive (false);
				}
				break;
		}
	}
	/// <summary>
	/// Sets the sprite only when its name differs from the current one.
	/// </summary>
	void MakeSpritterM (string ToMake) {
		if (Spritter.CurrentSprite.name != ToMake) {
			Spritter.SetSprite (ToMake);
		}
	}
	/// <summary>
	/// When the inventory holds IdOfWant, the item is removed and each PrefOfWant entry is written.
	/// EnablesOnPref objects are activated after the last entry, so they activate only if
	/// PrefOfWant is non-empty. The conversation starts whether or not the item was held.
	/// </summary>
	void WantsSomethingMethod () {
		bool CanSet = false;
		PlayerInventory Plyin = PlayerS.GetComponent <PlayerInventory> ();
		CanSet = Plyin.CheckIfInventoryContains (IdOfWant);
		if (CanSet) {
			Plyin.RemoveItem (IdOfWant);
			for (int i = 0; i < PrefOfWant.Count; i++) {
				PlayerPrefs.SetInt (PrefOfWant[i].PrefName, PrefOfWant[i].PrefValue);
				if (i == PrefOfWant.Count -1) {
					if (EnablesOnPref.Length > 0) {
						for (int ii = 0; ii < EnablesOnPref.Length; ii++) {
							EnablesOnPref [ii].SetActive (true);
						}
					}
				}
			}
		}
		// A later flag wins. With PrefListToCheck {"A","B","C"} where A and C are 1, DialogToSet
		// becomes 2. With no flag at 1 it becomes 0.
		bool MadePref = false;
		if (PrefListToCheck.Length > 0) {
			for (int i = 0; i < PrefListToCheck.Length; i++) {
				if (PlayerPrefs.GetInt (PrefListToCheck [i]) == 1) {
					DialogToSet = i;
					MadePref = true;
				}
			}
		}
		if (!MadePref) {
			DialogToSet = 0;
		}
		if (PrefListToCheck.Length == 0) {
			DialogToSet = 0;
		}
		// Clamps to the last dialog entry. For example, index 2 with two entries becomes 1.
		if (DialogToSet > DialogsArray.Count - 1) {
			DialogToSet = DialogsArray.Count - 1;
		}
		// Dialog lines are handed over before DialogScript is enabled.
		GetComponent <DialogScript> ().Dialogs = DialogsArray [DialogToSet].Dialogs;
		// CombatDialog is only ever cleared here; with LeadsToBattle true its current value is
		// kept.
		if (!LeadsToBattle) {	//other wise if it's over it otuts this on because off PDA implementation probably
			GetComponent <DialogScript> ().CombatDialog = false;
		}
		// The chosen entry may also write its own pref as the talk begins.
		if (DialogsArray [DialogToSet].SetsPref) {
			PlayerPrefs.SetInt (DialogsArray [DialogToSet].PrefToSet, DialogsArray [DialogToSet].PrefValue);
		}
		Player.GetComponent <Explore_Movement> ().Over_State = Explore_Movement.Player_States.Interacting;
		GetComponent <DialogScript> ().enabled = true;
		// AtStart lists fire immediately, while AtEnd lists wait for DialogEndAblerM to see the
		// dialog close.
		CheckEnable (DialogScript.SoundDetectTypes.AtStart);
		CheckDisable (DialogScript.SoundDetectTypes.AtStart);
		AdditionalActionsMethod ();
	}
	/// <summary>
	/// Activates the current entry's EnableObjts when its EnableDetect matches the given timing;
	/// null slots are skipped.
	/// </summary>
	void CheckEnable (DialogScript.SoundDetectTypes Detekt) {
		if (DialogsArray [DialogToSet].EnableDetect == Detekt) {
			if (DialogsArray[DialogToSet].EnableObjts.Length > 0) {
				
				for (int i = 0; i < DialogsArray[DialogToSet].EnableObjts.Length; i++) {
					if (DialogsArray [DialogToSet].EnableObjts[i] != null) {
						DialogsArray[DialogToSet].EnableObjts [i].SetActive (true);
					}
				}
			}
		}
	}
	/// <summary>
	/// Mirror of CheckEnable: deactivates DisableObjts when DisableDetect matches.
	/// </summary>
	void CheckDisable (DialogScript.SoundDetectTypes Detekt) {
		if (DialogsArray [DialogToSet].DisableDetect == Detekt) {
			if (DialogsArray[DialogToSet].DisableObjts.Length > 0) {
				for (int i = 0; i < DialogsArray[DialogToSet].DisableObjts.Length; i++) {
					if (DialogsArray [DialogToSet].DisableObjts[i] != null) {
						DialogsArray [DialogToSet].DisableObjts [i].SetActive (false);
					}
				}
			}
		}
	}
	/// <summary>
	/// Prefs are written only if the first PrefOnTalk pref does not already hold its value. For
	/// example, with entry 0 set to ("Met",1), the first talk writes every pref and activates
	/// EnablesOnPref. Later talks break out at i == 0 and skip both.
	/// </summary>
	void JustTalkerMethod () {
		if (PrefOnTalk.Count > 0) {
			for (int i = 0; i < PrefOnTalk.Count; i++) {
				// Only element 0 is compared, and only on the first pass.
				if (PlayerPrefs.GetInt (PrefOnTalk[0].PrefName) == PrefOnTalk[0].PrefValue && i == 0) {
					break;
				}
				PlayerPrefs.SetInt (PrefOnTalk[i].PrefName, PrefOnTalk[i].PrefValue);
				if (i == PrefOnTalk.Count -1) {
					if (EnablesOnPref.Length > 0) {
						for (int ii = 0; ii < EnablesOnPref.Length; ii++) {
							EnablesOnPref [ii].SetActive (true);
						}
					}
				}
			}
		}
		// Dialog choice, clamping and start are the same as in WantsSomethingMethod.
		bool MadePref = false;
		if (PrefListToCheck.Length > 0) {
			for (int i = 0; i < PrefListToCheck.Length; i++) {
				if (PlayerPrefs.GetInt (PrefListToCheck [i]) == 1) {
					DialogToSet = i;
					MadePref = true;
				}
			}
		}
		if (!MadePref) {
			DialogToSet = 0;
		}
		if (PrefListToCheck.Length <= 0) {
			DialogToSet = 0;
		}
		if (DialogToSet > DialogsArray.Count - 1) {
			DialogToSet = DialogsArray.Count - 1;
		}
		GetComponent <DialogScript> ().Dialogs = DialogsArray [DialogToSet].Dialogs;
		if (!LeadsToBattle) {	//other wise if it's over it outs this on because off PDA implementation probably
			GetComponent <DialogScript> ().CombatDialog = false;
		}
		if (DialogsArray [DialogToSet].SetsPref) {
			PlayerPrefs.SetInt (DialogsArray [DialogToSet].PrefToSet, DialogsArray [DialogToSet].PrefValue);
		}
		Player.GetComponent <Explore_Movement> ().Over_State = Explore_Movement.Player_States.Interacting;
		GetComponent <DialogScript> ().enabled = true;
		CheckEnable (DialogScript.SoundDetectTypes.AtStart);
		CheckDisable (DialogScript.SoundDetectTypes.AtStart);
		AdditionalActionsMethod ();
	}
	/// <summary>
	/// Runs every configured action in array order.
	/// </summary>
	void AdditionalActionsMethod () {
		if (AdditActions.Length > 0) {
			for (int i = 0; i < AdditActions.Length; i++) {
				ActionsProcesorMethod	(AdditActions [i]);
			}
		}
	}
	/// <summary>
	/// Once DialogScript is off, a talk flip is reversed only for ReturnsToNormal NPCs. Others keep
	/// facing the player, with LookingTo already updated to match.
	/// </summary>
	void UnflipperAfterTalkMethod () {
		if (FlippedToTalk) {
			if (!GetComponent <DialogScript> ().enabled) {
				if (ReturnsToNormal) { //this is for NPCs that flip to talk but have certain sprite directions that they always show
					GetComponent <tk2dSprite> ().FlipX = !GetComponent <tk2dSprite> ().FlipX;
				}
				FlippedToTalk = false;
			}
		}
		// Re-enables the mover when either stop action is configured.
		if (StoppedPower) { //for stopping movement
			if (!GetComponent <DialogScript> ().enabled) {
				for (int i = 0; i < AdditActions.Length; i++) {
					if (AdditActions [i] == AdditionalTalkActions.PowerStopsOnWalk || AdditActions[i] == AdditionalTalkActions.RoamingStopsOnWalk) {
						GetComponent <NpcMoverScript> ().enabled = true;
						break;
					}
				}
			}
		}
	}
	/// <summary>
	/// Two-phase edge detection: Ended is set on a frame the dialog is seen enabled. On the first
	/// frame it is off again, AtEnd lists for the current DialogToSet fire and the flag resets.
	/// </summary>
	void DialogEndAblerM () {//detect sound that is at the end of dialog
		if (!Ended) {
			if (GetComponent <DialogScript> ().enabled) {
				Ended = true;
			}
		} else {
			if (!GetComponent <DialogScript> ().enabled) {
				
				CheckEnable (DialogScript.SoundDetectTypes.AtEnd);
				CheckDisable (DialogScript.SoundDetectTypes.AtEnd);	
				Ended = false;
			}
		}
	}

	void ActionsProcesorMethod (AdditionalTalkActions Action) {		//this is where you write the method for the effect you want for the action
		switch (Action) {
			case AdditionalTalkActions.FlipsOnTalk:
					// The helper is chosen from the authored facing and the mover's direction. An
					// NPC authored facing left but walking right is already mirrored, so the
					// inversed test applies.
					switch (LookingTo) {
					case SpriteLookingTo.Left:
						if (GetComponent <NpcMoverScript> ()) {
							switch (GetComponent <NpcMoverScript>().State) {
								case NpcMoverScript.MovingStates.Left:
									NormalLeftFlipM ();
									break;
								case NpcMoverScript.MovingStates.Right:
									InversedLeftFlipM ();
									break;
								case NpcMoverScript.MovingStates.Looking:
									NormalLeftFlipM ();
									break;
								case NpcMoverScript.MovingStates.Flipping:
									NormalLeftFlipM ();
									break;
							}
						} else {
							NormalLeftFlipM ();
						}
						break;
					case SpriteLookingTo.Right:
						if (GetComponent <NpcMoverScript> ()) {
							switch (GetComponent <NpcMoverScript>().State) {
								case NpcMoverScript.MovingStates.Left:
									InversedRightFlipM ();
									break;
								case NpcMoverScript.MovingStates.Right:
									NormalRightFlipM ();
									break;
								case NpcMoverScript.MovingStates.Looking:
									NormalRightFlipM ();
									break;
								case NpcMoverScript.MovingStates.Flipping:
									NormalRightFlipM ();
									break;
							}
						} else {
							NormalRightFlipM ();
						}
						break;
					}
					break;
			case AdditionalTalkActions.PowerStopsOnWalk :

				// Stops the body and plays the mover's idle animation. This needs a Rigidbody, a
				// tk2dSpriteAnimator and an NpcMoverScript on this object.
				GetComponent <Rigidbody> ().velocity = Vector3.zero;
				GetComponent <tk2dSpriteAnimator> ().Play (GetComponent <NpcMoverScript> ().IdleAnim);
				StoppedPower = true;
				break;
			case AdditionalTalkActions.RoamingStopsOnWalk :
				// Also cancels the mover's coroutines and sets Resume so a Stopper mover restarts
				// its stroll timer once the dialog is closed.
				GetComponent <NpcMoverScript> ().StopAll ();
				GetComponent <NpcMoverScript>().Resume = true;
				GetComponent <Rigidbody> ().velocity = Vector3.zero;
				GetComponent <tk2dSpriteAnimator> ().Play (GetComponent <NpcMoverScript> ().IdleAnim);
				StoppedPower = true;
				break;
		}
	}
	/// <summary>
	/// Sprite authored right but mirrored by walking left. It flips only when the player is not
	/// left of it: NPC at x 5 and player at 7 flips, player at 3 does not.
	/// </summary>
	void InversedRightFlipM () {
		if (Player.transform.position.x < transform.position.x) {
			FlippedToTalk = false;
		} else {
			GetComponent <tk2dSprite> ().FlipX = !GetComponent <tk2dSprite> ().FlipX;
			if (!ReturnsToNormal) {
				LookingTo = SpriteLookingTo.Left;
			}
			FlippedToTalk = true;
		}
	}
	/// <summary>
	/// Authored right and unmirrored: flips only when the player is strictly left; equal x counts
	/// as already facing.
	/// </summary>
	void NormalRightFlipM () {
		if (Player.transform.position.x >= transform.position.x) {
			FlippedToTalk = false;
		} else {
			GetComponent <tk2dSprite> ().FlipX = !GetComponent <tk2dSprite> ().FlipX;
			if (!ReturnsToNormal) {
				LookingTo = SpriteLookingTo.Left;
			}
			FlippedToTalk = true;
		}
	}
	/// <summary>
	/// Authored left and unmirrored: flips only when the player is strictly to the right.
	/// </summary>
	void NormalLeftFlipM () {
		if (Player.transform.position.x <= transform.position.x) {
			FlippedToTalk = false;
		} else {
			GetComponent <tk2dSprite> ().FlipX = !GetComponent <tk2dSprite> ().FlipX;
			if (!ReturnsToNormal) {
				LookingTo = SpriteLookingTo.Right;
			}
			FlippedToTalk = true;
		}
	}
	/// <summary>
	/// Authored left but mirrored: flips when the player's x is at or left of the NPC's.
	/// </summary>
	void InversedLeftFlipM () {
		if (Player.transform.position.x > transform.position.x) {
			FlippedToTalk = false;
		} else {
			GetComponent <tk2dSprite> ().FlipX = !GetComponent <tk2dSprite> ().FlipX;
			if (!ReturnsToNormal) {
				LookingTo = SpriteLookingTo.Right;
			}
			FlippedToTalk = true;
		}
	}
}
