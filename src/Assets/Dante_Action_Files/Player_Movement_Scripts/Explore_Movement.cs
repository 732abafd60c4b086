/*
 * Drives part of the player's per-frame behaviour: skating jumps and ground speed, the pause and
 * inventory toggles, idle look-up and look-down animations, hit effects, the beat multiplier that
 * scales burst damage, and face-plant recovery. Input comes from the keyboard or a joystick,
 * depending on CurrentInput. Most methods write shared fields such as MovementVector, Over_State,
 * PressedPause and PressedInventory, which the rest of the class reads. In burst combat,
 * BurstEnemyHittingMethod either resets the note chain or advances it through NotesEffectsMethod,
 * NoteSoundingM and RaiseTheMultM, and the resulting BeatMult scales later damage rolls through
 * AttackRounderM.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Explore_Movement : MonoBehaviour {
	
	/// <summary>
	/// Starts a skate jump only on the frame the jump input for the current scheme goes down: Space
	/// for keyboard, joystick button 0 for controller.
	/// </summary>
	private void SkatingJumpPressM ( ) {
		switch(CurrentInput){
		case InputType.PcController:
			if(Input.GetButtonDown("joystick button 0")){
				SkatePressM();
			}
			break;
		case InputType.MouseAndKey:
			if(Input.GetKeyDown(KeyCode.Space)){
				SkatePressM();
			}
			break;
		}
	}
	
	/// <summary>
	/// Clearing Jumped sends SkateJumpSpeedM into its rising branch, CurAir keeps the takeoff
	/// height, and the vertical speed is set to the tuned launch value.
	/// </summary>
	private void SkatePressM ( ) {
			Jumped = false;
			CurAir = transform.position.y;
			MovementVector.y = Values[82].ParamValue;
	}
	
	/// <summary>
	/// Called each frame while skating to change MovementVector.y. While Jumped is false, each call
	/// adds Physics.gravity.y times Values[55]. Once Jumped is true, each call subtracts
	/// JumpReductor while the speed is still above gravity.y times AvityMult. For example, with
	/// gravity -9.81 and AvityMult 2 the limit is -19.62, so the speed can only end up below it by
	/// less than one JumpReductor step.
	/// </summary>
	private void SkateJumpSpeedM () {
		
		if(!Jumped){
			if(Input.GetKey(KeyCode.Space) || Input.GetButton("joystick button 0")){
				if(Input.GetKey(KeyCode.Space) && !Input.GetButton("joystick button 0") || (!Input.GetKey(KeyCode.Space) && Input.GetButton("joystick button 0")) && Time.time < Max_Jump_Time){

				} 
			}else{
				if(MovementVector.y > Physics.gravity.y * AvityMult){
				}
			}
			MovementVector.y += Physics.gravity.y * Values[55].ParamValue;
		}else{
			if(MovementVector.y > Physics.gravity.y * AvityMult){
				MovementVector.y -= JumpReductor;
			}
		}
	}
	
	/// <summary>
	/// Picks the skating clip from direction and ground contact: going right uses entry 41 on the
	/// ground and 43 in the air; going left uses 40 and 42.
	/// </summary>
	private void SkatingAnimsManagerM ( ) {
		switch(SkateDirection){
		case SkatingDirections.GoingRight:
			if(GroundBelow){
				Trackingtong.MakeAnimPlay(Animatrix, Anims[41].Text);
			}else{
				Trackingtong.MakeAnimPlay(Animatrix, Anims[43].Text);
			}
			break;
		case SkatingDirections.GoingLeft:
			if(GroundBelow){
				Trackingtong.MakeAnimPlay(Animatrix, Anims[40].Text);
			}else{
				Trackingtong.MakeAnimPlay(Animatrix, Anims[42].Text);
			}
			break;			
		}
	}
	
	/// <summary>
	/// Builds the skating velocity. Its x is the base speed Values[11], signed by SkateDirection,
	/// plus steering Values[12] scaled by input. For example, with base 5, steering 2, going left
	/// and the right arrow held: -5 + 2 = -3. If SkateDirection matches neither case, the zero
	/// vector is returned.
	/// </summary>
	private Vector3 SkatingGroungSpeedM ( ) {
		Vector3 SS = new Vector3();
		switch(CurrentInput){
		case InputType.PcController:
			switch(SkateDirection){
			case SkatingDirections.GoingRight:
				// The controller path keeps the current vertical speed, so jump motion from
				// SkateJumpSpeedM carries through.
				SS = new Vector3(Values[11].ParamValue + Values[12].ParamValue * Input.GetAxis("X axis"), MovementVector.y, 0);						
				break;
			case SkatingDirections.GoingLeft:
				SS = new Vector3(-Values[11].ParamValue + Values[12].ParamValue * Input.GetAxis("X axis"), MovementVector.y, 0);
				break;			
			}
			break;
		case InputType.MouseAndKey:
			// Holding both arrows or neither leaves the steering factor at 0, so only the base
			// speed applies.
			float HorSF = 0;
			if(Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow)){
				HorSF = -1;
			}
			if(!Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow)){
				HorSF = 1;
			}
			switch(SkateDirection){
			case SkatingDirections.GoingRight:
				// The keyboard path replaces vertical speed with a constant downward value,
				// gravity.y times Values[13].
				SS = new Vector3(Values[11].ParamValue + HorSF * Values[12].ParamValue, Physics.gravity.y * Values[13].ParamValue, 0);
				break;
			case SkatingDirections.GoingLeft:
				SS = new Vector3(-Values[11].ParamValue + HorSF * Values[12].ParamValue, Physics.gravity.y * Values[13].ParamValue, 0);
				break;			
			}
			break;
		}
		return SS;
	}
	
	/// <summary>
	/// Toggles the pause menu on Escape, P or joystick button 7 in every scene except the one named
	/// here. PressedPause latches the toggle so a held key acts once until released.
	/// </summary>
	private void PauseMenuOn () {
		if(Application.loadedLevelName != "End Demo Scene"){
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P) || Input.GetButtonDown("joystick button 7")){
				switch(Over_State){
				case Player_States.Paused:
					
					// This block sets PressedPause, which stops the reopen block below from firing
					// in the same frame. Closing restores PrevState and resets the menu to Resume
					// for the next time it opens.
					if(GetComponent<PauseMenuScript>().enabled && !PressedPause){
						if(Pause!=null){
							AuSource2.PlayOneShot(Pause);
						}
						Over_State = PrevState;
						GetComponent<PauseMenuScript>().PauseState = PauseMenuScript.OverPauseMenuStates.Selecting;
						GetComponent<PauseMenuScript>().MenuSelection = PauseMenuScript.StartMenuOptions.Resume;	
						GetComponent<PauseMenuScript>().enabled = false;
						GetComponent<MenuBlackScreenScript>().enabled = false;
						PressedPause = true;
					}
					
					// Paused without the menu, as while the inventory is shown, opens the menu.
					// PrevState is forced to Exploring so closing the menu returns to exploring.
					if(!GetComponent<PauseMenuScript>().enabled && !PressedPause){
						if(Pause!=null){
							AuSource2.PlayOneShot(Pause);
						}
						PrevState = Player_States.Exploring;
						GetComponent<PauseMenuScript>().enabled = true;
						PressedPause = true;
					}
					break;
				case Player_States.Exploring:
					if(!PressedPause){
						if(Pause!=null){
							AuSource2.PlayOneShot(Pause);
						}
						// PrevState is saved before the state changes so the close path can
						// restore it.
						PrevState = Over_State;
						Over_State = Player_States.Paused;
						GetComponent<PauseMenuScript>().enabled = true;
						PressedPause = true;
					}
					break;
				}
			}
			
			// Releasing any pause input clears the latch and allows the next toggle.
			if(Input.GetKeyUp(KeyCode.P) || Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("joystick button 7")){
				PressedPause = false;
			}
		}
	}
	
	private IEnumerator VibTime (float Timerrr) {
		yield return new WaitForSeconds(Timerrr);
		if(CurrentInput==InputType.PcController){
		}
	}
	
	/// <summary>
	/// When CanVib is set and a ControlVibGuard component is present, sets its Starter flag and
	/// starts the VibTime timer for TimerVib seconds. CanVib false starts no timer.
	/// </summary>
	public void RumbleController (bool CanVib, float TimerVib) {
		if(CanVib && GetComponent<ControlVibGuard>()){
			if(!GetComponent<ControlVibGuard>().Starter){
				GetComponent<ControlVibGuard>().Starter = true;
			}
			if(CurrentInput==InputType.PcController){
			}
			StartCoroutine(VibTime(TimerVib));
		}else if(!CanVib){
			if(CurrentInput==InputType.PcController){
			}
		}
	}
	
	/// <summary>
	/// Keeps XButtonLimitter in step with the attack input (A key or joystick button 2), but only
	/// in the Exploring or Fighting states; other states leave it unchanged. A press sets it true;
	/// a release, or a frame with the input not held, sets it false; holding it past the first
	/// frame keeps it true.
	/// </summary>
	private void Xlimittermethod () {
		switch(CurrentInput){
		case InputType.MouseAndKey:
			if(Over_State != Player_States.Other){
				if(Over_State == Player_States.Exploring){
					if(Input.GetKeyDown(KeyCode.A)){
						XButtonLimitter = true;
					}else if(Input.GetKeyUp(KeyCode.A)){
						XButtonLimitter = false;
					}else if(!Input.GetKey(KeyCode.A)){	
						XButtonLimitter = false;
					}			
				}
				if(Over_State == Player_States.Fighting){
					if(Input.GetKeyDown(KeyCode.A)){
						XButtonLimitter = true;
					}else if(Input.GetKeyUp(KeyCode.A)){
						XButtonLimitter = false;
					}else if(!Input.GetKey(KeyCode.A)){	
						XButtonLimitter = false;
					}			
				}
			}			
			break;
		case InputType.PcController:
			if(Over_State != Player_States.Other){
				if(Over_State == Player_States.Exploring){
					if(Input.GetButtonDown("joystick button 2")){
						XButtonLimitter = true;
					}else if(Input.GetButtonUp("joystick button 2")){
						XButtonLimitter = false;
					}else if(!Input.GetButton("joystick button 2")){	
						XButtonLimitter = false;
					}			
				}
				if(Over_State == Player_States.Fighting){
					if(Input.GetButtonDown("joystick button 2")){
						XButtonLimitter = true;
					}else if(Input.GetButtonUp("joystick button 2")){
						XButtonLimitter = false;
					}else if(!Input.GetButton("joystick button 2")){	
						XButtonLimitter = false;
					}			
				}
			}			
			break;
		}
}
	
	/// <summary>
	/// Runs only while PlayerInventory is enabled. It opens the inventory from Exploring and closes
	/// it from Paused, using PressedInventory as a press latch released at the end.
	/// </summary>
	private void InventoryDisplayer (Player_States State) {
		if(GetComponent<PlayerInventory>().enabled){
			// Re-forces Paused on every call while the inventory is displayed, even if another
			// path changed Over_State.
			if(GetComponent<PlayerInventory>().DisplayInventory && Over_State != Player_States.Paused){
				Over_State = Player_States.Paused;
			}
			
			switch(State){
			case Player_States.Exploring:
				switch(CurrentInput){
				case InputType.MouseAndKey:
					// Opening requires standing on the ground, a clear latch, and a scene other
					// than the two intro scenes.
					if(Input.GetKeyDown(KeyCode.I) && !PressedInventory && Exp_State==Exploring_States.Grounded && (Application.loadedLevelName != "Castle Intro Hallway" && Application.loadedLevelName != "Castle Intro Main Room")){
						PressedInventory = true;
						Over_State = Player_States.Paused;
						if(Pause!=null){
							AuSource2.PlayOneShot(Pause);
						}
						GetComponent<PlayerInventory>().BounceStarterM();
						GetComponent<PlayerInventory>().CanDrawInv = true;
						GetComponent<PlayerInventory>().DisplayInventory = true;
					}
					break;
				case InputType.PcController:
					// The controller path also waits until Trackingtong reports that the victory
					// effect has finished.
					if(Input.GetButtonDown("joystick button 6") && !PressedInventory && Exp_State==Exploring_States.Grounded && (Application.loadedLevelName != "Castle Intro Hallway" && Application.loadedLevelName != "Castle Intro Main Room") && Trackingtong.CheckIfVictoryEffectDoneM()){
						PressedInventory = true;
						Over_State = Player_States.Paused;
						if(Pause!=null){
							AuSource2.PlayOneShot(Pause);
						}
						GetComponent<PlayerInventory>().BounceStarterM();
						GetComponent<PlayerInventory>().CanDrawInv = true;
						GetComponent<PlayerInventory>().DisplayInventory = true;
					}
					break;
				}
				break;
			case Player_States.Paused:
				if(GetComponent<PauseMenuScript>().enabled){
				}else if(!GetComponent<PauseMenuScript>().enabled){
					// Closing is only possible while the pause menu is off, so the pause menu
					// takes priority over the inventory.
					if(GetComponent<PlayerInventory>().DisplayInventory){
						switch(CurrentInput){
						case InputType.MouseAndKey:
							if(Input.GetKeyDown(KeyCode.I) && !PressedInventory){
								PressedInventory = true;
								Over_State = Player_States.Exploring;
								if(Pause!=null){
									AuSource2.PlayOneShot(Pause);
								}
								GetComponent<PlayerInventory>().DisplayInventory = false;
							}
							break;
						case InputType.PcController:
							if(Input.GetButtonDown("joystick button 6") && !PressedInventory){
								PressedInventory = true;
								Over_State = Player_States.Exploring;
								if(Pause!=null){
									AuSource2.PlayOneShot(Pause);
								}
								GetComponent<PlayerInventory>().DisplayInventory = false;
							}
							// On the controller, joystick button 1 also closes the inventory. The
							// latch set by the button 6 check above stops a second close in the
							// same frame.
							if(Input.GetButtonDown("joystick button 1") && !PressedInventory){
								PressedInventory = true;
								Over_State = Player_States.Exploring;
								if(Pause!=null){
									AuSource2.PlayOneShot(Pause);
								}
								GetComponent<PlayerInventory>().DisplayInventory = false;
							}
							break;
						}
					}
				}
				break;
			}

			switch(CurrentInput){
			case InputType.MouseAndKey:
				if(Input.GetKeyUp(KeyCode.I) && PressedInventory){
					PressedInventory = false;
				}
				break;
			case InputType.PcController:
				if(Input.GetButtonUp("joystick button 6") && PressedInventory){
					PressedInventory = false;
				}
				break;
			}
		}
	}
	
	private void NoLeftyRigtherMethod () {
		if((Animatrix.IsPlaying(Anims[1].Text) || Animatrix.IsPlaying(Anims[0].Text)) && OnPlatform){
			
		}
	}
	
	/// <summary>
	/// Plays a look-up or look-down clip only while grounded in Exploring and exactly stationary in
	/// x and z. Up uses entry 13 facing right and 12 facing left; down uses 15 and 14. A clip is
	/// started only if it is not already playing, so holding the input does not restart it each
	/// frame.
	/// </summary>
	private void LookUpAndDownMethod () {
		switch(CurrentInput){
		case InputType.MouseAndKey:
			if(rigidbody.velocity.x == 0){
				if(rigidbody.velocity.z == 0){
					if(Over_State == Player_States.Exploring && Exp_State == Exploring_States.Grounded){
						TopLeft = false;
						TopLeft = false;
						if(Input.GetKey(KeyCode.UpArrow)){
							if(right && !Animatrix.IsPlaying(Anims[13].Text)){
								Animatrix.Play(Anims[13].Text);
							}
							if(left && !Animatrix.IsPlaying(Anims[12].Text)){
								Animatrix.Play(Anims[12].Text);				
							}
						}
						if(Input.GetKey(KeyCode.DownArrow)){
							if(right && !Animatrix.IsPlaying(Anims[15].Text)){
								Animatrix.Play(Anims[15].Text);
							}
							if(left && !Animatrix.IsPlaying(Anims[14].Text)){
								Animatrix.Play(Anims[14].Text);
							}
						}
					}				
				}		
			}
			break;
		case InputType.PcController:
			if(rigidbody.velocity.x == 0){
				if(rigidbody.velocity.z == 0){
					if(Over_State == Player_States.Exploring && Exp_State == Exploring_States.Grounded){
						TopLeft = false;
						TopLeft = false;
						// The controller reads vertical stick direction through
						// CheckSimpleForBelowY and CheckSimpleForAboveY instead of the arrow keys.
						if(CheckSimpleForBelowY()){
							if(right && !Animatrix.IsPlaying(Anims[15].Text)){
								Animatrix.Play(Anims[15].Text);
							}
							if(left && !Animatrix.IsPlaying(Anims[14].Text)){
								Animatrix.Play(Anims[14].Text);
							}
						}
						if(CheckSimpleForAboveY()){
							if(right && !Animatrix.IsPlaying(Anims[13].Text)){
								Animatrix.Play(Anims[13].Text);
							}
							if(left && !Animatrix.IsPlaying(Anims[12].Text)){
								Animatrix.Play(Anims[12].Text);				
							}
						}
					}				
				}		
			}
			break;
		}
	}
	
	/// <summary>
	/// Moves the hit light to the impact x at the enemy's height, 0.12 units lower in z than the
	/// enemy, switches it on at full intensity, then spawns the weapon particles. The weapon is
	/// taken from the Attack_HUD_Select field.
	/// </summary>
	private void AttackEffectsMethod (GameObject HittedEnemy, Vector3 ImpactPoint, Attack_HUD_Objects TypeOfAttack, bool RecieverRight) {

		string TheEnemyTag = HittedEnemy.tag;
		
		LightObject.transform.position = new Vector3(ImpactPoint.x, HittedEnemy.transform.position.y, HittedEnemy.transform.position.z - 0.12f);
			bool NotEnough = false;
			LightComp.intensity = 1;
			LightObject.SetActive(true);
			
			AttackParticlesChooserM(HittedEnemy, ImpactPoint);
	}
	
	/// <summary>
	/// Places the particle object 0.03 units lower in z than the enemy, between the enemy and the
	/// light, then activates it and plays it.
	/// </summary>
	private void NormalAttackParticlerAblerM(GameObject Objt, GameObject HittedEnemy, Vector3 ImpactPoint){

		Objt.transform.position = new Vector3(ImpactPoint.x, HittedEnemy.transform.position.y, HittedEnemy.transform.position.z - 0.03f);
			Objt.SetActive(true);
			Objt.particleSystem.Play();		
	}
	
	/// <summary>
	/// Same as AttackEffectsMethod, except the light uses the impact point's own y instead of the
	/// enemy's height.
	/// </summary>
	private void AttackEffectsMetho2 (GameObject HittedEnemy, Vector3 ImpactPoint, Attack_HUD_Objects TypeOfAttack, bool RecieverRight) {

		string TheEnemyTag = HittedEnemy.tag;
		
		LightObject.transform.position = new Vector3(ImpactPoint.x, ImpactPoint.y, HittedEnemy.transform.position.z - 0.12f);
			bool NotEnough = false;
			LightComp.intensity = 1;
			LightObject.SetActive(true);
			
			AttackParticlesChooserM(HittedEnemy, ImpactPoint);
	}
	
	/// <summary>
	/// Slingshot, sword and hammer each map to their own particle object; any other selection
	/// spawns nothing.
	/// </summary>
	private void AttackParticlesChooserM(GameObject HittedEnemy, Vector3 ImpactPoint){

		switch(Attack_HUD_Select){
		case Attack_HUD_Objects.Slingshot:
			NormalAttackParticlerAblerM(SlingParticleObjt,HittedEnemy,ImpactPoint);
			break;
		case Attack_HUD_Objects.Sword:
			NormalAttackParticlerAblerM(SwordParticleObjt,HittedEnemy,ImpactPoint);
			break;
		case Attack_HUD_Objects.Hammer:
			NormalAttackParticlerAblerM(HammerParticleObjt,HittedEnemy,ImpactPoint);
			break;
		}
		
	}

	/// <summary>
	/// Effects for an on-beat hit. NoteSoundingM runs before ActivateBeatNumber because it advances
	/// NotesCounter, so NotesCounter-1 is the number for this hit. For example, the first burst hit
	/// moves the counter from 0 to 2, and beat number index 1 is shown.
	/// </summary>
	private void NotesEffectsMethod (GameObject HittedEnemy, Vector3 ImpactPoint, Attack_HUD_Objects TypeOfAttack, bool RecieverRight) {
		
		string TheEnemyTag = HittedEnemy.tag;
		
		Vector3 ImpactPos = new Vector3(ImpactPoint.x, HittedEnemy.transform.position.y, HittedEnemy.transform.position.z);
		
		LightObject.transform.position = new Vector3(ImpactPos.x, ImpactPos.y, ImpactPos.z - 0.12f);
		Notes1Objt.transform.position = new Vector3(ImpactPos.x, ImpactPos.y, ImpactPos.z - 0.03f);
		Notes2Objt.transform.position = new Vector3(ImpactPos.x, ImpactPos.y, ImpactPos.z - 0.03f);
		
		bool NotEnough = false;
		LightComp.intensity = 1;
		LightObject.SetActive(true);
		NoteSoundingM();

		if(CurrBattleState==PlayerBattleStates.Bursting){
			ActivateBeatNumber(NotesCounter-1, ImpactPos);
		}
		
		Notes1Particles.Play();
		Notes2Particles.Play();
		Trackingtong.MakeLetters(TouchedEnemy, NumberersSpawnerScr.AdditActs.Groovy);

		if(CurrBattleState==PlayerBattleStates.Bursting){
			// GameObject.Find looks the burst particle manager up by name, so a spawned clone with
			// exactly this name must exist during a burst.
			GameObject.Find("Burst Particler Objt(Clone)").GetComponent<BurstKiFabManagerScr>().PlayBeatParticler();
		}
	}
	
	private void NoteSoundingM(){
		if(CurrBattleState==PlayerBattleStates.Bursting){
			BurstNoteSoundingM();
		}else{
			NonBurstNoteSoundingM();
		}
	}
		
	/// <summary>
	/// Outside bursts, every hit plays the first note clip. The multiplier is fixed at 1 +
	/// Values[80] with the first colour, while the counter still advances: from 0 it jumps to 2,
	/// then it grows by 1.
	/// </summary>
	private void NonBurstNoteSoundingM(){
		if(NotesCounter==0){
			Trackingtong.PlayOneShotOnSecondary(NoteSounds[0]);
			NotesCounter+=2;
		}else{
			Trackingtong.PlayOneShotOnSecondary(NoteSounds[0]);			
			NotesCounter++;
		}
		RaiseTheMultM(1 + 1 * Values[80].ParamValue, 0);
	}
	
	/// <summary>
	/// While the counter is inside NoteSounds, plays the clip at its index and advances it. The
	/// first hit plays index 0 and jumps to 2, so index 1 is not reached by this path. Past the
	/// end, the last clip repeats without advancing.
	/// </summary>
	private void BurstNoteSoundingM(){
		
			if(NotesCounter <= NoteSounds.Length-1){
				if(NotesCounter==0){
					Trackingtong.PlayOneShotOnSecondary(NoteSounds[NotesCounter]);
					NotesCounter+=2;
				}else{
					Trackingtong.PlayOneShotOnSecondary(NoteSounds[NotesCounter]);			
					NotesCounter++;
				}
			}else if(NotesCounter >= NoteSounds.Length){
				Trackingtong.PlayOneShotOnSecondary(NoteSounds[NoteSounds.Length-1]);
			}
			// Counts 1 to 10 map to a multiplier of 1 + 0.2 times the count, with colour index
			// count minus 1. For example, count 3 gives 1.6 with colour 2. Counts above 10 leave
			// BeatMult unchanged, so NoteColors needs at least ten entries.
			switch(NotesCounter){
			case 1:
				RaiseTheMultM(1.2f, NotesCounter-1);
				break;
			case 2:
				RaiseTheMultM(1.4f, NotesCounter-1);
				break;
			case 3:
				RaiseTheMultM(1.6f, NotesCounter-1);
				break;
			case 4:
				RaiseTheMultM(1.8f, NotesCounter-1);
				break;
			case 5:
				RaiseTheMultM(2, NotesCounter-1);
				break;
			case 6:
				RaiseTheMultM(2.2f, NotesCounter-1);
				break;
			case 7:
				RaiseTheMultM(2.4f, NotesCounter-1);
				break;
			case 8:
				RaiseTheMultM(2.6f, NotesCounter-1);
				break;
			case 9:
				RaiseTheMultM(2.8f, NotesCounter-1);
				break;
			case 10:
				RaiseTheMultM(3, NotesCounter-1);
				break;
			}
	}
	
	/// <summary>
	/// Hides the previous and the current beat number, moves the current one beside the enemy,
	/// mirroring the x offset when EnemyLeft, and re-enables it. Its z is pulled back 0.0001 per
	/// note so stacked numbers do not share a depth. When neither EnemyRight nor EnemyLeft is set,
	/// it reappears where it was.
	/// </summary>
	private void ActivateBeatNumber (int NumberToAct, Vector3 ImpactPos) {
		
		if(NumberToAct > 0 && BeatMultNumbers[NumberToAct-1].activeInHierarchy == true){
			BeatMultNumbers[NumberToAct-1].SetActive(false);
		}
		if(BeatMultNumbers[NumberToAct].activeInHierarchy == true){
			BeatMultNumbers[NumberToAct].SetActive(false);
		}
		
		if(EnemyRight){
			BeatMultNumbers[NumberToAct].transform.position = new Vector3(ImpactPos.x + NotesImpactOffset.x, ImpactPos.y + NotesImpactOffset.y, ImpactPos.z + NotesImpactOffset.z - 0.0001f*NotesCounter);		
		}else if(EnemyLeft){
			BeatMultNumbers[NumberToAct].transform.position = new Vector3(ImpactPos.x - NotesImpactOffset.x, ImpactPos.y + NotesImpactOffset.y, ImpactPos.z + NotesImpactOffset.z - 0.0001f*NotesCounter);
		}
		BeatMultNumbers[NumberToAct].SetActive(true);
	}
	
	/// <summary>
	/// Sets the damage multiplier and tints both note emitters with the matching colour.
	/// </summary>
	private void RaiseTheMultM(float Val, int ColorNumber){
		BeatMult = Val;
		NotesColorSettingM(NoteColors[ColorNumber]);
	}
	
	/// <summary>
	/// Applies only when the PlayerPrefs integer for the key equals 1; a missing key reads as 0 and
	/// changes nothing.
	/// </summary>
	private void RaiseTheMultM(float Val, int ColorNumber, string PrefToCheck){
		if(PlayerPrefs.GetInt(PrefToCheck)==1){
			BeatMult = Val;
			NotesColorSettingM(NoteColors[ColorNumber]);			
		}
	}
	
	private void NotesColorSettingM(Color ToSet){
		Notes1Particles.startColor = ToSet;
		Notes2Particles.startColor = ToSet;
	}
	
	/// <summary>
	/// The counter and multiplier reset only when UseBeat is set, but every active beat number is
	/// told to fall either way.
	/// </summary>
	public void NoteSoundsResetter(){

		if(UseBeat){
			NotesCounter = 0;
			BeatMult = 1;
		}
		
		foreach(GameObject a in BeatMultNumbers){
			if(a.activeInHierarchy){
				a.GetComponent<BeatNumbersScr>().MakeFallM();
			}
		}
	}
	
	/// <summary>
	/// Scales base damage by BeatMult and rounds to the nearest integer. For example, 7 × 1.4 = 9.8
	/// becomes 10. Mathf.RoundToInt rounds halves to even, so 7.5 becomes 8 and 4.5 becomes 4.
	/// </summary>
	private int AttackRounderM(int BaseAttack){
		int Round = Mathf.RoundToInt(BaseAttack * BeatMult);
		return Round;
	}
	
	/// <summary>
	/// An off-beat hit (BeatBox.Beated false) made while the chain is below 10 does 1 or 2 damage,
	/// because the integer Random.Range excludes its upper bound. It then shows the plain hit
	/// effects, resets the note chain and applies the stamina penalty. Every other hit, including
	/// off-beat ones once the chain reaches 10, takes the scaled branch.
	/// </summary>
	private void BurstEnemyHittingMethod(EnemyHealthPointsScript Enemy, AudioClip HitSound ,int Damager){
		if(BeatBox.Beated == false && NotesCounter < 10){
			int RollDice = Random.Range(Damager - 1, Damager + 2);
			Enemy.HP -= Random.Range(1, 3);
			Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
			if(EnemyRight){
				// The impact point is the left edge of the enemy's collider bounds at their
				// vertical centre.
				AttackEffectsMethod(TouchedEnemy, new Vector3(TouchedEnemy.collider.bounds.min.x, TouchedEnemy.collider.bounds.center.y, TouchedEnemy.transform.position.z),Attack_HUD_Select, true);
			}else{
				AttackEffectsMethod(TouchedEnemy, new Vector3(TouchedEnemy.collider.bounds.min.x, TouchedEnemy.collider.bounds.center.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
			}
			NoteSoundsResetter();
			BurstStaminaPenaltyM();
		}else{
			// The upper bound is exclusive. For example, Damager 4 with BeatMult 1.4 gives
			// Range(7, 8), so the damage is always 7.
			int RollDice = Random.Range(AttackRounderM(Damager+1), AttackRounderM(Damager+2));
			Enemy.HP -= RollDice;
			Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
			if(EnemyRight){
				NotesEffectsMethod(TouchedEnemy, new Vector3(TouchedEnemy.collider.bounds.min.x, TouchedEnemy.collider.bounds.center.y, TouchedEnemy.transform.position.z),Attack_HUD_Select, true);
			}else{
				NotesEffectsMethod(TouchedEnemy, new Vector3(TouchedEnemy.collider.bounds.min.x, TouchedEnemy.collider.bounds.center.y, TouchedEnemy.transform.position.z), Attack_HUD_Select, true);
			}
			BurstPenaltyResetM();
		}
	}

	
	/// <summary>
	/// The first call after Faceplanted is cleared resets ButtonPresses and sets the flag, so the
	/// reset happens once per face plant. While the state is FacePlanting, each jump press attempts
	/// recovery.
	/// </summary>
	private void FacePlantingMethod () {
		if(!Faceplanted){
			ButtonPresses = 0;
			Faceplanted = true;
		}
		if(Over_State == Player_States.FacePlanting){
			switch(CurrentInput){
			case InputType.MouseAndKey:
				if(Input.GetKeyDown(KeyCode.Space)){
					FacePlantingRecoveryMethod();
				}
				break;
			case InputType.PcController:
				if(Input.GetButtonDown("joystick button 0")){
					FacePlantingRecoveryMethod();
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Below three presses, starts the recovery routine from the current x, and the recovering flag
	/// stops further presses from starting more. Otherwise it switches back to Exploring and
	/// performs a ground jump.
	/// </summary>
	private void FacePlantingRecoveryMethod (){
			if(ButtonPresses < 3 && !recovering){
				recovering = true;
				StartCoroutine(FacePlantingRutine(transform.position.x));
			}
			else{
				StopCoroutine("FacePlantingRutine");
				Over_State = Player_States.Exploring;
				GroundJumpingPressMethod();
			}
	}
}
