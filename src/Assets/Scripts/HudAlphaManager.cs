/*
 * Fades three GUI element components by writing one shared alpha into their ActColor every frame.
 * MakingFadeM picks a rule from Explore_Movement.Over_State and the scene name, and AlphaMakingM
 * then copies AlphaColor.a out. In Values, index 0 is the time until which the HUD stays fully
 * opaque, and 1 is how long a trigger holds it. Indexes 2 and 3 are per-frame fade steps, and 4 is
 * refreshed to Time.time each frame. PreState makes the solid, hidden and fade-start rules act
 * once per state change.
 */
using UnityEngine;
using System.Collections.Generic;

public class HudAlphaManager : MonoBehaviour {
	private	Explore_Movement Explorer;
	private Explore_Movement.Player_States CurrState, PreState;
	
	private PlayerHeatlhScript PlayHealth;
	
	private GuiCharacterElements Color1;
	private GuiCharacterElements2 Color2;
	private GuiCharacterElements3 Color3;
	
	// 0 inicio, 1 delta, 2 div1, 3 div2, 4 time.time
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	public Color AlphaColor;
	
	private bool Dying;
	/// <summary>
	/// Set by SolidHudM2 so a damage hit starts the hold only once. It is cleared on a later frame
	/// without damage.
	/// </summary>
	private bool ExpDamTim;
	
	// Use this for initialization
	void Start () {
		this.Explorer = this.GetComponent<Explore_Movement> ();
		this.PlayHealth = this.GetComponent<PlayerHeatlhScript> ();
		this.CurrState = this.Explorer.Over_State;
		this.PreState = this.CurrState;
		
		this.Color1 = this.GetComponent<GuiCharacterElements> ();
		this.Color2 = this.GetComponent<GuiCharacterElements2> ();
		this.Color3 = this.GetComponent<GuiCharacterElements3> ();
		
		this.AlphaColor.a = 1;
		// Values needs at least five entries, or the index accesses here and in Update throw.
		this.Values [0].ParamValue = Time.time + this.Values [1].ParamValue;
	}
	
	// Update is called once per frame
	void Update () {
		MakingFadeM ();
		AlphaMakingM ();
	}
	
	void MakingFadeM(){
		this.CurrState = this.Explorer.Over_State;
		this.Values [4].ParamValue = Time.time;
		
		switch (this.CurrState) {
			
		case Explore_Movement.Player_States.Exploring:
			ExploringHudM();
			break;
			
		case Explore_Movement.Player_States.Fighting:
			SolidhudM();
			break;
			
		case Explore_Movement.Player_States.Climbing:
			GuiFadesM();
			break;
			
		case Explore_Movement.Player_States.FacePlanting:
			GuiFades2M();
			break;
			
		case Explore_Movement.Player_States.Interacting:
			GuiFades2M();
			break;
			
		case Explore_Movement.Player_States.LooseLess:
			NoGuiM();
			break;
			
		case Explore_Movement.Player_States.Other:
			
			// Fixed scene names override the state's normal rule. Renaming the scene changes which
			// branch runs.
			if(Application.loadedLevelName == "Castle Intro Hallway"){
				NoGuiM();
			} else {
				GuiFades2M();
			}
			
			break;
			
		case Explore_Movement.Player_States.Paused:
			SolidhudM();
			break;
			
		case Explore_Movement.Player_States.Tossed:
			SolidhudM();
			break;
			
		case Explore_Movement.Player_States.Spawning:
			if(Application.loadedLevelName == "Castle Intro Hallway"){
				NoGuiM();
			} else {
				GuiFadesM();
			}
			break;
		}
	}
	
	void ExploringHudM(){
		if (Application.loadedLevelName == "Forest Scene Throne Room") {
			SolidhudM();
		} else {
			// Dying is passed by value and the result is not stored. The test therefore reduces to
			// health being above 0 and below MaxHealth / FractionDanger. For example, MaxHealth
			// 100 with FractionDanger 4 keeps the HUD solid under 25.
			if (this.DangerEnabler2 (this.Dying)) {
				SolidhudM ();
			} else {
				if (this.PlayHealth.Damaged) {
					SolidHudM2();
					
					// The Damaged flag is consumed here, so one hit triggers one hold.
					this.PlayHealth.Damaged = false;
				} else {
					GuiFadesM();
					
					if(this.ExpDamTim ){
						this.ExpDamTim = false;
					}
				}
			}
		}
	}
	
	bool DangerEnabler2(bool Temper){
		if (this.PlayHealth.CurrentHealth >= this.PlayHealth.MaxHealth / this.PlayHealth.FractionDanger) {
			if (Temper) {
				Values [0].ParamValue = Values [4].ParamValue + Values [1].ParamValue;
				Temper = false;
			}
		} else if(this.PlayHealth.CurrentHealth < this.PlayHealth.MaxHealth / this.PlayHealth.FractionDanger && this.PlayHealth.CurrentHealth > 0){
			if(!Temper){
				Temper = true;
			}
		}else if(this.PlayHealth.CurrentHealth <= 0){
			Temper = false;
		}
		
		return Temper;
	}
	
	void NoGuiM(){
		if (PreState != CurrState) {
			AlphaColor.a = 0;
			PreState = CurrState;
		}
	}
	
	void SolidHudM2(){
		if (!ExpDamTim) {
			AlphaColor.a = 1;
			Values [0].ParamValue = Values [4].ParamValue + Values [1].ParamValue;
			
			ExpDamTim = true;
		}
	}
	
	void SolidhudM(){
		if (PreState != CurrState) {
			AlphaColor.a = 1;
			PreState = CurrState;
		}
	}
	
	void AlphaMakingM(){
		Color1.ActColor = new Color (Color1.ActColor.r, Color1.ActColor.g, Color1.ActColor.b, AlphaColor.a);
		Color2.ActColor = new Color (Color2.ActColor.r, Color2.ActColor.g, Color2.ActColor.b, AlphaColor.a);
		Color3.ActColor = new Color (Color3.ActColor.r, Color3.ActColor.g, Color3.ActColor.b, AlphaColor.a);
	}
	
	void GuiFadesM(){
		if (PreState != CurrState) {
			Values [0].ParamValue = Values[4].ParamValue + Values [1].ParamValue;
			PreState = CurrState;
		}
		
		// Once the hold time in Values[0] passes, alpha drops by Values[2] each frame. With a step
		// of 0.02 it goes from 1 to 0 in 50 frames. It can end slightly below 0 when the step does
		// not divide the remaining alpha.
		if (Time.time <= Values [0].ParamValue) {
			AlphaColor.a = 1;
		} else {
			if(AlphaColor.a > 0){
				AlphaColor.a -= Values [2].ParamValue;
			}
		}
		
		PressToCallHudM ();
	}
	
	void GuiFades2M(){
		if (PreState != CurrState) {
			// Unlike GuiFadesM, no hold is added, so fading starts on the next frame and uses the
			// Values[3] step.
			Values [0].ParamValue = Values[4].ParamValue;
			PreState = CurrState;
		}
		
		if (Time.time <= Values [0].ParamValue) {
			AlphaColor.a = 1;
		} else {
			if(AlphaColor.a > 0){
				AlphaColor.a -= Values [3].ParamValue;
			}
		}
	}
	
	/// <summary>
	/// Values[4] holds the Time.time of the last Update. Setting the hold to it ends any current
	/// hold, so the fade begins.
	/// </summary>
	public void MakeDispM(){
		Values[0].ParamValue = Values[4].ParamValue;
	}
	
	void PressToCallHudM(){
		switch (Explorer.CurrentInput) {
			
		case Explore_Movement.InputType.PcController:
			if (Input.GetButtonDown("joystick button 3")) {
				// The button toggles the HUD. If the hold has expired, the HUD is shown for
				// Values[1] seconds. If the HUD is still held, the hold ends now and the HUD
				// starts fading.
				if(Values[4].ParamValue > Values[0].ParamValue){
					Values [0].ParamValue = Values [4].ParamValue + Values [1].ParamValue;
				} else {
					Values [0].ParamValue = Values [4].ParamValue;
				}
			}
			break;
			
		case Explore_Movement.InputType.MouseAndKey:
			if (Input.GetKeyDown(KeyCode.E)){
				if(Values[4].ParamValue > Values[0].ParamValue){
					Values [0].ParamValue = Values [4].ParamValue + Values [1].ParamValue;
				} else {
					Values [0].ParamValue = Values [4].ParamValue;
				}
			}
			break;
		}
	}
}
