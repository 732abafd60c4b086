/*
 * Runs the player's per-frame movement and mode logic. It first picks the input source and reads
 * the stick axes. It then sorts the exploring substate into Grounded, Airborne or Swinming from
 * GroundBelow and DoGroundChecks, and resets or keeps up the battle HUD depending on Over_State.
 * Outside fighting, it applies vertical motion for the current substate, using PreExpState so
 * transition effects run only on the first frame of a new substate. A final switch on Over_State
 * routes keyboard or controller input to the movement, climbing, fighting, lava-boarding or death
 * handlers. The order matters: Exp_State is set before the vertical block reads it, and
 * MovementVector, PreAir/CurAir, PreWater/CurWater and Jump_Enabler carry over between frames.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public partial class Explore_Movement : MonoBehaviour {		
	
	//Moves player around.
	void Update () {					

		// If joysticks are connected and the first reported name equals the given string,
		// controller mode is chosen. With no joysticks at all, mouse-and-key is chosen. A joystick
		// with any other name leaves CurrentInput as it was last frame.
		if(Input.GetJoystickNames().Length > 0){
			if(Input.GetJoystickNames()[0].Equals("MotioninJoy Virtual Game Controller")){
				CurrentInput = InputType.PcController;
			}
		}else if(Input.GetJoystickNames().Length == 0){
			CurrentInput = InputType.MouseAndKey;
		}



		
		//input manager
		if(CurrentInput == InputType.PcController){
			// Axes are read only in controller mode and are zeroed otherwise. CurrentInput is
			// passed by ref further down, so the mode can still change after these values are read
			// in the same frame.
			XInputter = Input.GetAxis ("X axis");
			YInputter = Input.GetAxis ("Y axis");
		}else{
			XInputter = 0f;
			YInputter = 0f;
		}


		

		// Caches the SpectrumDetektor found on the object tagged BeatBox. The tag lookup repeats
		// each frame only while the cached reference is still null.
		if(BeatBox == null){
			BeatBox = GameObject.FindGameObjectWithTag("BeatBox").GetComponent<SpectrumDetektor>();
		}


		
		// CurrentInput is passed by ref, so this call may overwrite the mode chosen from the
		// joystick names above. Every later branch on CurrentInput sees the result.
		Trackingtong.CheckIfControllerConnectedM(ref CurrentInput);

		// These run before GroundBelow is read for the substate choice below, so any ground data
		// they refresh is current for this frame.
		GroundChecker ();
		StaminaChargeM();


		Xlimittermethod ();
		
		
		
		
		// Exactly one exploring substate is chosen each frame. It is Grounded when GroundBelow is
		// true. Otherwise it is Airborne when DoGroundChecks is true and Swinming when it is
		// false, because the two checks below are complementary on a bool.
		if(GroundBelow){
			
			
			MakeExpStateM(Exploring_States.Grounded);
			
			
		}else{
			
			if(DoGroundChecks){
				
				MakeExpStateM(Exploring_States.Airborne);
				
			}


			

			if(DoGroundChecks == false){
				
				
				MakeExpStateM(Exploring_States.Swinming);
				
				
			}
			
			
			
		}
		
		
		
		//Fighting stuff(battle's over)
		if(Over_State == Player_States.Exploring){
			
			// While exploring, the battle bookkeeping is reset on every frame, not only on leaving
			// a fight. The potion counter component is disabled, HUDs are hidden, the selections
			// go back to Attack and Sword, enemy contact flags are cleared and BeatMult returns to
			// 1. These values therefore stay pinned for as long as the player explores.
			Poisontier.GetComponent<AmountOfPotionsGetter>().enabled = false;
			
			DeactivateNumbers();
			
			Battle_HUD.SetActive(false);
			
			
			Fight_States = Fighting_States.Selecting;
			
			
			Battle_HUD_Select = Battle_HUD_Objects.Attack;
			
			Battle_Attack_HUD.SetActive(false);
			
			Attack_HUD_Select = Attack_HUD_Objects.Sword;
			
			EnemyLeft = false;
			
			EnemyRight = false;
			
			
			TouchedEnemy = null;
			
			
			IsAttacking = false;
			
			CanBribe = false;
			
			Incorruptible = false;
			
			Faceplanted = false;
			
			BeatMult = 1f;

			
			// The shield, interact state and sling are changed only when they are not already at
			// their resting values. This keeps them from being set again every exploring frame.
			if(PlayerShield.activeInHierarchy){
				
				
				Shielder.ShieldState = PlayerShieldScr.ShieldStates.Hidding;
				
				
			}			
			
			if(InteractState != InteractingStates.Normal){
				
				
				InteractState = InteractingStates.Normal;
				
				
			}
			
			
			if(SlingObjts.activeInHierarchy){
				
				
				SlingObjts.SetActive(false);
				
				
			}
			

			
			// The exploring branch passes false here, while the fighting branch below passes true
			// only when GroundBelow holds.
			CombatHudLockerUnlocker(false);


		}
		
		
		
		
		if(Over_State == Player_States.Fighting){
			
			
			
			// The combat HUD lock call with true depends on ground contact in this frame. While
			// airborne in a fight it is not called.
			if(GroundBelow){
				
				CombatHudLockerUnlocker(true);

			}
			
			

			// The dialog is shown only when the touched enemy has an EnemyHealthPointsScript, is
			// in the Friendly or ManualCOntrol combat state, and has CanTalk true. Any other
			// touched enemy hides it. When TouchedEnemy is null or CanTalkUse is false, Dialog and
			// CanDialog keep their previous values.
			if(TouchedEnemy != null && CanTalkUse){
				
				if(TouchedEnemy.GetComponent<EnemyHealthPointsScript>()){
					
					if(TouchedEnemy.GetComponent<EnemyHealthPointsScript>().CurrCombatState == EnemyHealthPointsScript.CombatStates.Friendly || 
					   TouchedEnemy.GetComponent<EnemyHealthPointsScript>().CurrCombatState == EnemyHealthPointsScript.CombatStates.ManualCOntrol){
						
						// CanTalk false and CanTalk true cover every case, so inside a Friendly or
						// ManualCOntrol state exactly one of these two branches runs.
						if(TouchedEnemy.GetComponent<EnemyHealthPointsScript>().CanTalk == false){
							
							Dialog.SetActive(false);
							   
							CanDialog = false;
							
						}else if(TouchedEnemy.GetComponent<EnemyHealthPointsScript>().CanTalk){
							
							Dialog.SetActive(true);
							   
							CanDialog = true;
							
						}		
						
						
						
					}else{
						
						
						Dialog.SetActive(false);
						   
						CanDialog = false;
						
						
					}
					
					
				}else{
					
					
					Dialog.SetActive(false);
					   
					CanDialog = false;
					
					
				}

				
			}
			
			
			// Counts inventory entries whose ItemID is 2, recomputing from zero each fighting
			// frame. For example, three such items give RunCunt 3 and the text "3"; an empty
			// inventory gives "0".
			RunCunt = 0;
			foreach(ItemAspects x in PInventory.Inventory){
				
				
				if(x.ItemID == 2){
					
					RunCunt++;
					
				}
				
				
			}
			
			string CunttoConvert = RunCunt + "";
			
			
			// The label is written only when the count string differs from the shown text. Frames
			// with an unchanged count leave the UI text as it is.
			if(RunnersText.text != CunttoConvert){
				
				
				RunnersText.text = CunttoConvert;
				
				
			}
			

			// These three fight helpers run on every fighting frame, in this order, before the
			// Starting-state jump speed update.
			BattleHudPositionerM();

			BurstInputObjectAblerM();

			BattleEndCheckM();
			

			// In the Starting fight state JumpSpeedM also runs here, in addition to any vertical
			// handling done by the fight handlers.
			if(Fight_States == Fighting_States.Starting){
				
				
				JumpSpeedM();
				
				
			}
			
			
		}
		
		
		
		
		
		// While interacting, both battle HUDs are hidden and the numbers deactivated, but only if
		// the main battle HUD is still active. This keeps the work from repeating once it has been
		// hidden.
		if(Over_State == Player_States.Interacting){
			
			
			if(Battle_HUD.activeInHierarchy){
				
				
				Battle_Attack_HUD.SetActive(false);
				
				Battle_HUD.SetActive(false);
				
				DeactivateNumbers();
				
				
			}
			
			
		}
		
		
		// Vertical motion for exploring substates is skipped entirely during fights. Each substate
		// block first runs its one-time entry logic, guarded by PreExpState, then stores the new
		// substate in PreExpState so that logic does not run again until the substate changes.
		if(Over_State != Player_States.Fighting){
			
			
			if(Exp_State == Exploring_States.Swinming){
				
				
				
				if(PreExpState != Exploring_States.Swinming){
					
					
					// On entering water straight from the ground while InWater and with jump not
					// held, WaterRestrict is set. Entering from the air skips this.
					if(PreExpState == Exploring_States.Grounded){
						
						
						if(InWater){
							
							
							if(!(Input.GetKey(KeyCode.Space) || Input.GetButton("joystick button 0"))){
								
								
								WaterRestrict = true;
								
								
							}
							
							
						}
						
						
					}
					
					PreExpState = Exploring_States.Swinming;

				}

				
									
				// Swimming cancels any jump or fall in progress, so the airborne logic starts
				// fresh when the player next leaves the water.
				Jumped = false;
				
				Falling = false;
				
				// When exploring, SwimSpeedM drives the swim. In other states, holding Down or
				// CheckCompareForBelowY lowers y by JumpReductor*Values[65] per frame until it
				// reaches the floor gravity.y*AvityMult*Values[66]. Otherwise y is pushed toward
				// gravity.y*AvityMult*Values[62] from both sides.
				if(Over_State == Player_States.Exploring){
					
					SwimSpeedM();
					
				}else if(Input.GetKey(KeyCode.DownArrow) || CheckCompareForBelowY()){
					
					if(MovementVector.y > Physics.gravity.y * AvityMult * Values[66].ParamValue){
						
						
						MovementVector.y -= JumpReductor * Values[65].ParamValue;
						
						
					}
					
					
					
				}else{					
		
					
					// Both checks run in the same frame, so one step can overshoot and be partly
					// undone. For example, with gravity -9.81, AvityMult 1 and Values[62] 0.5, the
					// target is -4.905; y = -4.8 minus a 0.2 step gives -5.0, which is below the
					// target, so JumpReductor*Values[67] is added back.
					if(MovementVector.y > Physics.gravity.y * AvityMult * Values[62].ParamValue){
						
						
						MovementVector.y -= JumpReductor * Values[64].ParamValue;
						
						
					}
					
					
					if(MovementVector.y < Physics.gravity.y * AvityMult * Values[62].ParamValue){
						
						
						MovementVector.y += JumpReductor * Values[67].ParamValue;
						
						
					}
					
					
				}
				
				

				// Swim direction is found by comparing the current height with PreWater. PreWater
				// moves only when the height changes, so a still frame keeps the previous
				// direction flags. For example, PreWater 2.0 and a current y of 1.9 set
				// WaterDescend and store 1.9.
				CurWater = transform.position.y;
				

				if(CurWater < PreWater){


					WaterDescend = true;
					
					WaterAscend = false;
					

					PreWater = CurWater;
					
			
				}
				
				
				if(CurWater > PreWater){
					

					WaterDescend = false;
					
					WaterAscend = true;
					
				
					PreWater = CurWater;
					
					
				}
				
				
				// WaterBottom is set while grounded in water. It re-bases the height tracking on
				// the current y, sets MaximunWater to that y plus WaterDiff, and clears both
				// direction flags. The swim movement calls in the input switch need one of those
				// flags, so no horizontal swim call is made in this frame.
				if(WaterBottom){
					
					
					CurWater = transform.position.y;
					
					PreWater = CurWater;
					
					MaximunWater = transform.position.y + WaterDiff;
					
					WaterAscend = false;
					
					WaterDescend = false;
					
					
				}
				
				
			}
			
			
			
			if(Exp_State == Exploring_States.Airborne){
				
				
				
				// Airborne entry logic. On leaving water outside lava boarding, the rising speed
				// is rescaled: AirArc = InverseLerp(0, V54*V61*V73, y), which is clamped to 0..1,
				// and then y = V54*AirArc. For example, V54 10, a product of 20 and y 5 give
				// AirArc 0.25 and y 2.5. A negative y gives 0, and releasing jump forces 0.
				if(PreExpState != Exploring_States.Airborne){
					
					
					if(PreExpState == Exploring_States.Swinming){
						
						
						if(Over_State != Player_States.LavaBoarding && Over_State != Player_States.LavaBoardingDamage){
							

							Jumped = true;
								
								
							float AirArc = Mathf.InverseLerp(0f, Values[54].ParamValue * Values[61].ParamValue * Values[73].ParamValue, MovementVector.y);
								
						
							MovementVector.y = Values[54].ParamValue * AirArc;
								
								
							if(!(Input.GetKey(KeyCode.Space) || Input.GetButton("joystick button 0"))){
								
								
								MovementVector.y = 0f;
								
								
							}
							
							
						}

						
					}else if(PreExpState == Exploring_States.Grounded && Over_State != Player_States.LavaBoarding &&
					         	Over_State != Player_States.LavaBoardingDamage && !GroundBelow && !(Input.GetKey(KeyCode.Space) || 
					         		Input.GetButton("joystick button 0"))){
						
						
						MovementVector.y = 0f;
						
						
					}
					
					PreExpState = Exploring_States.Airborne;

				}
				
				
				
				
				// PreAir holds the highest y reached in this flight and is raised only while
				// ascending. As soon as the current y drops below it, Falling is set. WaterBottom
				// is cleared so that landing in water must set it again.
				CurAir = transform.position.y;
				
				WaterBottom = false;

				
				if(CurAir > PreAir){
					
					
					PreAir = CurAir;
					
					
				}
				
				
				if(CurAir < PreAir){
					
					
					Falling = true;
					
					
				}
				
					

				// Vertical speed while airborne depends on the mode: JumpSpeedM when exploring and
				// SkateJumpSpeedM when lava boarding. Any other mode loses JumpReductor per frame
				// until it reaches gravity.y*AvityMult.
				if(Over_State == Player_States.Exploring){
					
					JumpSpeedM();
					
				}else if(Over_State == Player_States.LavaBoarding || Over_State == Player_States.LavaBoardingDamage){
					
					SkateJumpSpeedM();
					
				}else if(MovementVector.y > Physics.gravity.y * AvityMult){
					

					MovementVector.y -= JumpReductor;
					
					
				}


				// Falling without having jumped, as when walking off a ledge, disables jumping and
				// sets NoJump. The grounded block later uses NoJump to re-enable Jump_Enabler on
				// landing.
				if(Falling && !Jumped)
				{
					
					Jump_Enabler = false;
					
					NoJump = true;
					
				}


				// Dropping through a platform clears Jumped, so the drop counts as an unjumped
				// fall.
				if(DroppedPlatform){
					
					Jumped = false;
					
				}
				

				// Caps downward speed at gravity.y*AvityMult. For example, gravity -9.81 and
				// AvityMult 2 clamp any y at or below -19.62 to exactly -19.62.
				if(MovementVector.y <= Physics.gravity.y * AvityMult){

					MovementVector.y = Physics.gravity.y * AvityMult;

				}
				
				
			}
			
			//Completely Grounded when exploring
			if(Exp_State == Exploring_States.Grounded ){
				
				
				
				// On landing from the air (except in the LooseLess state) or from water, the
				// landing sound CharacterSounds[2], dust on both sides and a 0.2 rumble fire once,
				// because PreExpState is then set to Grounded.
				if(PreExpState != Exploring_States.Grounded){
					

					if(PreExpState == Exploring_States.Airborne){
						
					
						if(Over_State != Player_States.LooseLess){						
						
							Trackingtong.PlayOneShotOnSpecific(audio, CharacterSounds[2].Clip);
							
							SpawnDustersM(Dusters.Both,false);
							
							RumbleController(VibrationOn, 0.2f);
							
						}
						
						
					}else if(PreExpState == Exploring_States.Swinming){
						
					
						
						Trackingtong.PlayOneShotOnSpecific(audio, CharacterSounds[2].Clip);
						
						SpawnDustersM(Dusters.Both,false);
						
						RumbleController(VibrationOn, 0.2f);
						
						
					}
					

					
					PreExpState = Exploring_States.Grounded;

				}
				
				
				
				// While grounded, every frame clears the fall, chute, jump and water-direction
				// flags and snaps the air and water trackers to the current height. The next
				// airborne or swimming entry therefore measures from the last grounded position.
				NoLeftyRigtherMethod();
				
				
				
				Falling = false;
				
				ChuteRelease = false;
				
				CurAir = transform.position.y;
				
				CurWater = transform.position.y;
				
				PreWater = transform.position.y;
				
				WaterAscend = false;
				
				WaterDescend = false;
				
				Jumped = false;
				
				// On a ramp with no horizontal movement, y is zeroed. Moving on a ramp while not
				// lower than PreAir also zeroes y, unless animation 24 or 25 is playing. Moving
				// downhill, or moving off a ramp, sets y to gravity.y, or half of it when InWater.
				// PreAir is updated only after this block, so the comparison uses the previous
				// frame's height.
				if(OnRamp && MovementVector.x == 0){
					
					MovementVector.y = 0f;
					
					
				}else if(OnRamp && MovementVector.x != 0){
					
					
					if(PreAir <= CurAir){
						
						
						if(Animatrix.IsPlaying(Anims[25].Text) == false && Animatrix.IsPlaying(Anims[24].Text) == false){
							
							
							MovementVector.y = 0f;
							
							
						}
						
						
					}else{
						
						
						if(!InWater){
							
							
							MovementVector.y = Physics.gravity.y;
							
							
						}else if(InWater){
							
							
							MovementVector.y = Physics.gravity.y / 2f;
							
							
						}
						
					}
					
					
				}else{
					
					
					if(!InWater){
					
						
						MovementVector.y = Physics.gravity.y;
						
						
					}else if(InWater){
						
						
						MovementVector.y = Physics.gravity.y / 2f;
						
						
					}
					
					
				}
				
				
				
				
				if(PreAir != CurAir){
					
					
					PreAir = CurAir;
					
					
				}
				
				
				
				// Jump_Enabler is re-armed by releasing Space, releasing controller button 0, or
				// landing after an unjumped fall (NoJump). Holding the jump through a landing
				// therefore does not trigger another held jump on the keyboard path.
				if(Input.GetKeyUp(KeyCode.Space)){
					
					
					Jump_Enabler = true;
					
					
				}
				
				if(Input.GetButtonUp("joystick button 0")){
					
					
					Jump_Enabler = true;
					
					
				}
				
				if(NoJump){
					
					
					Jump_Enabler = true;
					
					
					NoJump = false;
					
					
				}
				
				
				// Standing in water marks WaterBottom and lifts WaterRestrict. Standing on dry
				// ground does the reverse, so WaterRestrict stays set until the player next
				// touches bottom in water.
				if(InWater){
					

					WaterBottom = true;
					
					WaterRestrict = false;
					
					
				}else{
					
					
					WaterBottom = false;
					
					WaterRestrict = true;
					
					
				}

				
			}
			
			
		}
		
		
		
		
		// TossedSounder is cleared once the player is no longer tossed, so the next toss plays its
		// damage sound again in the Tossed case below.
		if(Over_State != Player_States.Tossed && TossedSounder){
			
			
			TossedSounder = !TossedSounder;
			
			
		}
		

		
		
		
		// While climbing, PreAir is kept 0.005 below the current height. On the first airborne
		// frame after leaving the vine, CurAir is not below PreAir, so Falling is not set until
		// the height really drops.
		if(Over_State == Player_States.Climbing){
			
			
			CurAir = transform.position.y;
			
			PreAir = transform.position.y - 0.005f;
			
			if(Falling){
				
				
				Falling = false;
				
				
			}
			
			
			
		}


		//Check if the player is in a failsafe position
		PlayerFailSafeRestore();



		// The inventory display is refreshed every frame with the current Over_State, whatever
		// that state is.
		InventoryDisplayer(Over_State);
		
		
		
		
		// Per-state handling. Only one case runs per frame. States without a case here get only
		// the shared logic above.
		switch(Over_State){
				
			case Player_States.FacePlanting:{
				
				
				FacePlantingMethod();
				
				
				
				// Face-planting stops horizontal motion in both MovementVector and the rigidbody
				// velocity, while the rigidbody keeps its y and z velocity.
				MovementVector.x = 0f;
				
				rigidbody.velocity = new Vector3(0f, rigidbody.velocity.y, rigidbody.velocity.z);
				
				IdleAnimsFedM(Anims[114].Text, Anims[115].Text, Anims[114].Text, Anims[115].Text);
				
				
				break;
				
				
			}
				
				
			case Player_States.Teleporting:
				
				
				DeactivateNumbers();
				
				Battle_HUD.SetActive(false);
				
				
				break;
				
			case Player_States.Other:{
				
				
				// Other and Spawning both reassign OtherCompleteDelegate as the animation
				// completion callback on every frame they are active.
				Animatrix.AnimationCompleted = OtherCompleteDelegate;
				
				
				break;
				
			}
			case Player_States.Spawning:{
				
				
				Animatrix.AnimationCompleted = OtherCompleteDelegate;
				
				
				break;
				
			}
				
			case Player_States.Tossed:{
				
				
				
				// The toss animation follows the sign of the horizontal velocity. At exactly zero
				// it falls back to the facing flags; if right and left were both true, both
				// animations are played in turn and the later Anims[3] play is the last call.
				if(rigidbody.velocity.x < 0){
					
					
					Animatrix.Play(Anims[4].Text);
					
				}
				
				if(rigidbody.velocity.x > 0){
					
					
					Animatrix.Play(Anims[3].Text);
					
				}
				
				if(rigidbody.velocity.x == 0){
					
					
					if(right){
						
						
						Animatrix.Play(Anims[4].Text);
						
						
					}
					
					if(left){
						
						
						Animatrix.Play(Anims[3].Text);
						
						
					}
					
				}
				
				
				// The damage sound plays once per toss. TossedSounder blocks repeats until it is
				// cleared after leaving the Tossed state.
				if(!TossedSounder){
					
					
					PlayRandomDamageSound();
					
					
					TossedSounder = true;
					
					
				}

				break;
				
				
			}
			
			
			
			case Player_States.Paused:{
				
				
				// Paused and Interacting both freeze horizontal motion, switch to idle animations
				// and stop the audio source. Only Paused calls PauseMenuOn.
				PauseMenuOn();
				
				
				MovementVector.x = 0f;
				
				
				IdleAnimsMethod();
				
				audio.Stop();
				
				
				break;
				
				
			}
			
			
			case Player_States.Interacting:{

				MovementVector.x = 0f;
				
				
				IdleAnimsMethod();
				
				audio.Stop();
				
				
				break;
				
			}
			
			
			
			//When player is exploring
			case Player_States.Exploring:{
				
				
				// Exploring input is dispatched first by input source, then by exploring substate.
				// The keyboard and controller paths call the same movement helpers under different
				// conditions.
				PauseMenuOn();

				
				switch(CurrentInput){
					
					
					case InputType.MouseAndKey:

						switch(Exp_State){
							
							
							case Exploring_States.Grounded:{
								
								// The hero always runs on arrow keys. Other characters run without
								// Shift and walk with either Shift key, so for them exactly one of
								// the run or walk calls happens per held arrow.
								if(IsHero){
									
									
									if(Input.GetKey(KeyCode.LeftArrow)){
										
										
										GroundMovementMethodLeft();
										
										
									}
									
									
									if(Input.GetKey(KeyCode.RightArrow)){
										
										
										GroundMovementMethodRight();
										
										
									}
									
								}else{
									
									
									if(Input.GetKey(KeyCode.LeftArrow) && (!Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift))){
										
										
										GroundMovementMethodLeft();
										
										
									}
									
									
									if(Input.GetKey(KeyCode.RightArrow) && (!Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift))){
										
										
										GroundMovementMethodRight();
										
										
									}
									
									
									if(Input.GetKey(KeyCode.LeftArrow)){										
										
										if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)){
											
											
											GroundMovementMethodWalkLeft();
											
											
										}
										
									}
									
									
									if(Input.GetKey(KeyCode.RightArrow)){											
										
										if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)){
											
											
											GroundMovementMethodWalkRight();
											
											
										}		
									}
									
									
								}
								
								// Each released arrow gets its own no-input call, so holding one
								// arrow still stops input on the other side. MakeIdle runs only
								// when neither arrow is held.
								if(!Input.GetKey(KeyCode.RightArrow)){
									
									
									NoRightGroundInput();
									
									
								}
								
								if(!Input.GetKey(KeyCode.LeftArrow)){
									
									
									NoLeftGroundInput();
									
									
								}
								
								if(!Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow)){
									
									
									MakeIdle();
									
									
								}
								
								
								// Down plus Space drops through a platform. The jump-press calls
								// below require Down not to be held, so a drop press does not also
								// start a jump.
								if(Input.GetKey(KeyCode.DownArrow) && Input.GetKey(KeyCode.Space)){
									
									
									PlatformDroppingMethod();
									
									
								}
								
								
								LookUpAndDownMethod();
								
								RunningSoundsMethod();
								
								
								// On the ground in water, Space uses the water jump methods. On
								// dry ground it uses the ground press, and the held-jump call also
								// requires Jump_Enabler to be armed.
								if(InWater){
									
									if(Input.GetKeyDown(KeyCode.Space) && !Input.GetKey(KeyCode.DownArrow)){
										
										
										WaterJumpingPressMethod();
										
										
									}
									
									if(Input.GetKey(KeyCode.Space) && !Input.GetKey(KeyCode.DownArrow)){
										
										
										WaterJumpingMethod();
										
										
									}
									
									
								}else{
									
									if(Input.GetKeyDown(KeyCode.Space) && !Input.GetKey(KeyCode.DownArrow)){
										
										
										GroundJumpingPressMethod();
										
										
									}
									
									
									if(Input.GetKey(KeyCode.Space) && Jump_Enabler){
										
										
										JumpingHoldMethod();
										
										
									}
									
								}
								
								
								// Z triggers the talk action from the ground only; the swimming
								// and airborne cases have no talk key.
								if(Input.GetKeyDown(KeyCode.Z)){
									
									
									TalkToElizabethM();
									
									
								}
								
								
								break;
								
								
							}
							
							
							case Exploring_States.Swinming:{
								
								
								// Swimming sideways needs a direction flag as well as the arrow.
								// When neither WaterDescend nor WaterAscend is set, for example
								// right after touching bottom, no horizontal swim call is made.
								if(Input.GetKey(KeyCode.RightArrow) && WaterDescend){
									
									
									WaterDescendMovementRight();
									
									
								}
								
								
								
								if(Input.GetKey(KeyCode.LeftArrow) && WaterDescend){
									
									
									WaterDescendMovementLeft();
									
									
								}
								
								
								
								if(Input.GetKey(KeyCode.RightArrow) && WaterAscend){
									
									
									WaterAscendMovementRight();
									
									
								}
								
								
								
								if(Input.GetKey(KeyCode.LeftArrow) && WaterAscend){
									
									
									WaterAscendMovementLeft();
									
									
								}
								
								
								if(Input.GetKeyDown(KeyCode.Space) && !Input.GetKey(KeyCode.DownArrow)){
									
									
									WaterJumpingPressMethod();
									
									
								}
								
								
								if(Input.GetKey(KeyCode.Space) && !Input.GetKey(KeyCode.DownArrow)){
									
									
									WaterJumpingMethod();
									
									
								}
								
								// Releasing Space underwater calls the water release handler.
								// InWaterStopper runs only with neither arrow held.
								if(Input.GetKeyUp(KeyCode.Space)){
									
									
									WaterJumpReleaseMethod();
									
									
								}
								
								
								if(!Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow)){
									
									
									InWaterStopper();
									
									
								}
								
								
								if(!Input.GetKey(KeyCode.RightArrow)){
									
									
									NoRightGroundInput();
									
									
								}
								
								if(!Input.GetKey(KeyCode.LeftArrow)){
									
									
									NoLeftGroundInput();
									
									
								}

								WaterAnimsManager();
								
								
								break;
								
								
							}
							
							
							case Exploring_States.Airborne:{
								
								
								if(!Input.GetKey(KeyCode.RightArrow)){
									
									
									NoRightGroundInput();
									
									
								}
								
								if(!Input.GetKey(KeyCode.LeftArrow)){
									
									
									NoLeftGroundInput();
									
									
								}
								
								
								// Airborne steering and held-jump calls depend on the keys.
								// AirHoldForceMethod and the animation, chute and sound helpers
								// run every airborne frame whatever the input.
								if(Input.GetKey(KeyCode.RightArrow)){
									
									
									AirRightMovementMethod();
									
									
								}
								
								if(Input.GetKey(KeyCode.LeftArrow)){
									
									
									AirLeftMovementMethod();
									
									
								}
								
								
								if(Input.GetKey(KeyCode.Space)){
									
									
									JumpingHoldMethod();
									
									
								}
								
								
								if(Input.GetKeyUp(KeyCode.Space)){
									
									
									JumpingReleaseMethod();
									
									
								}
								
								
								if(!Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow)){
									
									
									AirNoMovingMethod();
									
								}
								
								
								AirHoldForceMethod();
								
								
								JumpingAnimsControlMethod();
								
								
								JumpingChuteAblingM();
								
								
								ChuttingSoundsMethod();
								
								
								break;
								
							}
							
						}
						
						
						break;
						
						
					case InputType.PcController:
						
						
						switch(Exp_State){
							
							
							case Exploring_States.Grounded:{
								
								if(IsHero){
									
									
									// Controller ground thresholds: |x| > 0.65 runs, and 0.25 <
									// |x| <= 0.65 walks for non-hero characters, while the hero
									// ignores tilts up to 0.65. For example, x = -0.4 makes a
									// non-hero walk left, calls NoRightGroundInput because it is
									// <= 0.25, and skips NoLeftGroundInput because it is below
									// -0.25.
									if(XInputter < -0.65f){
										
										
										GroundMovementMethodLeft();
										
										
									}
									
									
									if(XInputter > 0.65f){
										
										
										GroundMovementMethodRight();
										
										
									}
									
								}else{
									
									
									if(XInputter < -0.65f){
										
										
										GroundMovementMethodLeft();
										
										
									}
									
									
									if(XInputter > 0.65f){
										
										
										GroundMovementMethodRight();
										
										
									}
									
									
									if(XInputter < -0.25f && XInputter >= -0.65f){
										
										
										GroundMovementMethodWalkLeft();
										
										
									}
									
									
									if(XInputter > 0.25f && XInputter <= 0.65f){
										
										
										GroundMovementMethodWalkRight();
										
										
									}
									
									
								}
								
								if(XInputter <= 0.25f){
									
									
									NoRightGroundInput();
									
									
								}
								
								if(XInputter >= -0.25f){
									
									
									NoLeftGroundInput();
									
									
								}
								
								
								// Tilts within ±0.25 inclusive count as idle. These tilts also
								// trigger both no-input calls above.
								if(XInputter <= 0.25f && XInputter >= -0.25f){
									
									
									MakeIdle();
									
									
								}
								
								
								// On the controller, button 0 together with CheckCompareForBelowY
								// drops through a platform. The jump calls require that check to
								// be false, so the same press never both drops and jumps.
								if(Input.GetButton("joystick button 0") && CheckCompareForBelowY()){
									
									
									PlatformDroppingMethod();
									
									
								}									
								
								
								LookUpAndDownMethod();
								
								RunningSoundsMethod();
								
								
								if(InWater){
									
									if(Input.GetButtonDown("joystick button 0") && !CheckCompareForBelowY()){
										
										
										WaterJumpingPressMethod();
										
										
									}
									
									if(Input.GetButton("joystick button 0") && !CheckCompareForBelowY()){
										
										
										WaterJumpingMethod();
										
										
									}
									
									
								}else{
									
									if(Input.GetButtonDown("joystick button 0") && !CheckCompareForBelowY()){
										
										
										GroundJumpingPressMethod();
										
										
									}
									
									
									if(Input.GetButton("joystick button 0") && !CheckCompareForBelowY()){
										
										
										JumpingHoldMethod();
										
										
									}
									
								}
								
								
								// Button 5 is the controller's talk input, the counterpart of the
								// Z key.
								if(Input.GetButtonDown("joystick button 5")){
									
									
									TalkToElizabethM();
									
									
								}
								
								
								break;
								
								
							}
							
							
							case Exploring_States.Swinming:{
								
								
								// Controller swimming uses a 0.5 tilt threshold. InWaterStopper
								// runs only when the axis is exactly 0, while the no-input calls
								// use 0 as the boundary, so a small tilt such as 0.2 stops neither
								// side's stopper and moves nothing.
								if(XInputter > 0.5f && WaterDescend){
									
									
									WaterDescendMovementRight();
									
									
								}
								
								
								
								if(XInputter < -0.5f && WaterDescend){
									
									
									WaterDescendMovementLeft();
									
									
								}
								
								
								
								if(XInputter > 0.5f && WaterAscend){
									
									
									WaterAscendMovementRight();
									
								
								}
								
								
								
								if(XInputter < -0.5f && WaterAscend){
									
									
									WaterAscendMovementLeft();
									
									
								}
								
								
								if(Input.GetButtonDown("joystick button 0") && !CheckCompareForBelowY()){
									
									
									WaterJumpingPressMethod();
									
									
								}
								
								
								if(Input.GetButton("joystick button 0") && !CheckCompareForBelowY()){
									
									
									WaterJumpingMethod();
									
									
								}
								
								if(Input.GetButtonUp("joystick button 0")){
									
									
									WaterJumpReleaseMethod();
									
									
								}
								
								
								if(XInputter == 0){
									
									
									InWaterStopper();
									
									
								}
								
								
								if(XInputter <= 0){
									
									
									NoRightGroundInput();
									
									
								}
								
								if(XInputter >= 0){
									
									
									NoLeftGroundInput();
									
									
								}

								WaterAnimsManager();
								
								
								break;
								
								
							}
								
								
							case Exploring_States.Airborne:{
								
								
								// Airborne controller steering needs more than 0.5 tilt.
								// AirNoMovingMethod runs only at exactly 0, and the always-run air
								// helpers follow as on the keyboard path.
								if(XInputter <= 0){
									
									
									NoRightGroundInput();
									
									
								}
								
								if(XInputter >= 0){
									
									
									NoLeftGroundInput();
									
									
								}
								
								
								
								if(XInputter > 0.5f){
									
									
									AirRightMovementMethod();
									
									
								}
								
								if(XInputter < -0.5f){
									
									
									AirLeftMovementMethod();
									
									
								}
								
								
								
								if(Input.GetButton("joystick button 0")){
									
									
									JumpingHoldMethod();
									
									
								}
								
								
								if(Input.GetButtonUp("joystick button 0")){
									
									
									JumpingReleaseMethod();
									
									
								}
								
								
								if(XInputter == 0){
									
									
									AirNoMovingMethod();
									
								}
								
								
								AirHoldForceMethod();
								
								
								JumpingAnimsControlMethod();
								
								
								JumpingChuteAblingM();
								
								
								ChuttingSoundsMethod();
								
								
								break;
								
							}
							
						}
						
						break;
						
						
				}
				
				
				break;
				
				
			}
				
				
				
			//When player is fighting
			case Player_States.Fighting:{
				
				
				
				// In a fight, CombatOtherObjtsManagerM runs every frame. Bursting uses its own
				// handler, while Grounded, Ducking, Airborne and Damaged all share
				// NonBurstOverCombatM.
				CombatOtherObjtsManagerM();
				
				switch(CurrBattleState){
					
					
					case PlayerBattleStates.Grounded:{
						
						
						NonBurstOverCombatM();
						
						
						break;
						
						
					}
					
					
					case PlayerBattleStates.Ducking:{
						
						
						NonBurstOverCombatM();
						
						
						break;
						
					}
					
					
					case PlayerBattleStates.Airborne:{
						
						
						NonBurstOverCombatM();
						
						
						break;
						
					}
					
					
					case PlayerBattleStates.Damaged:{
						
						
						NonBurstOverCombatM();
						
						
						break;
						
					}
					
					
					case PlayerBattleStates.Bursting:{
						
						
						BurstingOverCombatM();
						
						
						break;
						
						
					}
					
					
				}
				
				
				break;
				
				
			}
			
			
			
			
			
			//When player is climbing
			case Player_States.Climbing:{
				
				
				PauseMenuOn();

				
				// While switching vines, vertical and depth motion are zeroed and horizontal
				// motion is kept.
				if(ClimbState == ClimbingStates.Switching){

					MovementVector = new Vector3(MovementVector.x, 0f, 0f);
				
				}


				switch(CurrentInput){
					
					
					case InputType.MouseAndKey:{
						
						
						// Up alone climbs, Down alone descends, and holding the arrow that matches
						// ClimbSide idles instead. Pressing Up and Down together, or either one
						// while Switching, matches none of these branches, so no vine method runs
						// this frame.
						if(Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.DownArrow) && 
						   ClimbState != ClimbingStates.Switching){
							
							
							switch(ClimbSide){
								
								
								case ClimbingSides.Left:{
									
									
									if(!Input.GetKey(KeyCode.LeftArrow)){
										
										
										VineUppingMethod();
										
										
									}else{
										
										
										VineIdlingMethod();
										
										
									}
									
									
									break;
									
									
								}
								
								case ClimbingSides.Right:{
									
									
									if(!Input.GetKey(KeyCode.RightArrow)){
										
										
										VineUppingMethod();
										
										
									}else{
										
										
										VineIdlingMethod();
										
										
									}
									
									
									break;
									
									
								}
								
							}
							
							
							
						}else if(!Input.GetKey(KeyCode.UpArrow) && Input.GetKey(KeyCode.DownArrow) && 
						         ClimbState != ClimbingStates.Switching){
							
							
							switch(ClimbSide){
								
								
								case ClimbingSides.Left:{
									
									
									if(!Input.GetKey(KeyCode.LeftArrow)){
										
										
										VineDowningMethod();
										
										
									}else{
										
										
										VineIdlingMethod();
										
										
									}
									
									
									break;
									
									
								}
								
								case ClimbingSides.Right:{										
									
									if(!Input.GetKey(KeyCode.RightArrow)){											
										
										VineDowningMethod();
										
										
									}else{
										
										
										VineIdlingMethod();
										
										
									}
									
									
									break;
									
									
								}
								
							}
							
							
							
							
						}else if(!Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.DownArrow) && 
						         ClimbState != ClimbingStates.Switching){
							
							
							
							VineIdlingMethod();
							
							
						}else if(!Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.DownArrow) && 
						         ClimbState == ClimbingStates.Switching){								
							
							
							// During a switch with no vertical key held, pressing the opposite
							// arrow calls VineSwitchHoldM with the other side's animation, idle
							// state and side.
							switch(ClimbSide){
								
								
								case ClimbingSides.Left:{
									
									
									if(Input.GetKey(KeyCode.RightArrow)){
										
										
										VineSwitchHoldM(Anims[34].Text, ClimbingStates.IdlingR, ClimbingSides.Right);
										
										
									}
									
									
									break;
									
									
								}
								
								
								case ClimbingSides.Right:{
									
									
									if(Input.GetKey(KeyCode.LeftArrow)){
										
										
										VineSwitchHoldM(Anims[35].Text, ClimbingStates.IdlingL, ClimbingSides.Left);
										
										
									}
									
									
									break;
									
									
								}
								
							}
							
							
							
						}

						
						// Switching starts on the frame an arrow goes down and is blocked by
						// CantSwitchVine: the right arrow calls VineSwitch1 and the left arrow
						// calls VineSwitch2.
						if(Input.GetKeyDown(KeyCode.RightArrow) && !CantSwitchVine){
							
							
							VineSwitch1();
							
							
						}


						if(Input.GetKeyDown(KeyCode.LeftArrow) && !CantSwitchVine){
							
							
							VineSwitch2();
							
							
						}
						
						// Space leaves the vine through GroundJumpingPressMethod2. The held-jump
						// call then also needs Jump_Enabler.
						if(Input.GetKeyDown(KeyCode.Space)){
							
							
							GroundJumpingPressMethod2();
							
							
						}
						
						
						if(Input.GetKey(KeyCode.Space) && Jump_Enabler){
							
							
							JumpingHoldMethod();
							
							
						}
						
						break;
						
					}
						
						
					case InputType.PcController:{
						
						
						// Controller climbing reads the raw axes, not XInputter. Values[5] is the
						// vertical threshold and Values[6] the sideways one. A Y axis exactly at
						// ±Values[5] fits none of the four branches, so no vine method runs.
						if(Input.GetAxis("Y axis") > Values[5].ParamValue && ClimbState != ClimbingStates.Switching){
							
							
							switch(ClimbSide){
								
								
								case ClimbingSides.Left:{
									
									
									if(Input.GetAxis("X axis") > -Values[6].ParamValue){
										
										
										VineUppingMethod();
										
										
									}else{
										
										
										VineIdlingMethod();
										
										
									}
									
									
									break;
									
									
								}
								
								case ClimbingSides.Right:{
									
									
									if(Input.GetAxis("X axis") < Values[6].ParamValue){
										
										
										VineUppingMethod();
										
										
									}else{
										
										
										VineIdlingMethod();
										
										
									}
									
									
									break;
									
									
								}
								
							}
							
							
							  
						}else if(Input.GetAxis("Y axis") < -Values[5].ParamValue && ClimbState != ClimbingStates.Switching){
							
							
							switch(ClimbSide){
								
								
								case ClimbingSides.Left:{
									
									
									if(Input.GetAxis("X axis") > -Values[6].ParamValue){
										
										
										VineDowningMethod();
										
										
									}else{
										
										VineIdlingMethod();
										
										
									}
									
									
									break;
									
									
								}
								
								case ClimbingSides.Right:{
									
									
									if(Input.GetAxis("X axis") < Values[6].ParamValue){
										
										
										VineDowningMethod();
										
										
									}else{
										
										VineIdlingMethod();
										
										
									}
									
									
									break;
									
									
								}
								
							}
															
							
						}else if(Input.GetAxis("Y axis") < Values[5].ParamValue && Input.GetAxis("Y axis") > -Values[5].ParamValue && ClimbState != ClimbingStates.Switching){
							
							
							
							VineIdlingMethod();
							
							
						}else if(Input.GetAxis("Y axis") < Values[5].ParamValue && Input.GetAxis("Y axis") > -Values[5].ParamValue && ClimbState == ClimbingStates.Switching){							
							
							
							switch(ClimbSide){
								
								
								case ClimbingSides.Left:{
									
									
									if(Input.GetAxis("X axis") > Values[6].ParamValue){

										
										VineSwitchHoldM(Anims[34].Text, ClimbingStates.IdlingR, ClimbingSides.Right);
										
										
									}
									
									
									break;
									
									
								}
								
								
								case ClimbingSides.Right:{
									
									
									if(Input.GetAxis("X axis") < -Values[6].ParamValue){
										
										
									    VineSwitchHoldM(Anims[35].Text, ClimbingStates.IdlingL, ClimbingSides.Left);
										
										
									}
									
									
									break;
									
								}
								
							}
							
							
							
						}


						// Unlike the keyboard's key-down check, the controller switch fires on
						// every frame the stick is held past Values[6] with Y below Values[5],
						// unless CantSwitchVine blocks it.
						if(Input.GetAxis("X axis") > Values[6].ParamValue && Input.GetAxis("Y axis") < Values[5].ParamValue &&
						   !CantSwitchVine){
							
							
							VineSwitch1();
							
							
						}


						if(Input.GetAxis("X axis") < -Values[6].ParamValue && Input.GetAxis("Y axis") < Values[5].ParamValue &&
						   !CantSwitchVine){
							
							
							VineSwitch2();
							
							
						}
						
						// The controller's held-jump call while climbing has no Jump_Enabler
						// condition, unlike the keyboard path.
						if(Input.GetButtonDown("joystick button 0")){
							
							
							GroundJumpingPressMethod2();
							
							
						}
						
						
						if(Input.GetButton("joystick button 0")){
							
							
							JumpingHoldMethod();
							
							
						}
						
						
						
						break;
						
						
					}
					
				}
				
				
				
				break;
				
				
			}
			
			
			
			
			case Player_States.LavaBoarding:{
				
				
				// Ground speed and the jump press apply only with ground below. The skating
				// animations and rotation update every frame, in the air as well.
				if(GroundBelow){
					
					
					MovementVector = SkatingGroungSpeedM();
					
					
					SkatingJumpPressM();
					
					
				}
				
				
				SkatingAnimsManagerM();
				
				
				SkateRottingM();
				
				
				break;
				
				
			}
			
			
			case Player_States.LavaBoardingDamage:{
				
				
				RaycastHit LavaGroundCheck1;
				
				LavaGroundCheck1 = new RaycastHit();
				

				// Damage knockback sends the player along the current skating direction,
				// raycasting 0.5*GroundDiff to the right or 0.7*GroundDiff to the left. Only when
				// nothing is hit, x velocity becomes ±(Values[11] - Values[12]) and z becomes 0;
				// for example, 8 and 3 give 5 to the right or -5 to the left.
				switch(SkateDirection){

					
					case SkatingDirections.GoingRight:{
						
						
						Animatrix.Play(Anims[4].Text);
						
						
						if(!Physics.Raycast(transform.position, Vector3.right, out LavaGroundCheck1, GroundDiff * 0.5f)){
							
							
							rigidbody.velocity = new Vector3(Values[11].ParamValue + Values[12].ParamValue * -1f, rigidbody.velocity.y, 0f);
							
							
						}
						

						break;
						
						
					}
					
					
					case SkatingDirections.GoingLeft:{
						
						
						Animatrix.Play(Anims[3].Text);
						
						

						if(!Physics.Raycast(transform.position, Vector3.left, out LavaGroundCheck1, GroundDiff * 0.7f)){
							
							
							rigidbody.velocity = new Vector3(-Values[11].ParamValue + Values[12].ParamValue * 1f, rigidbody.velocity.y, 0f);
							
							
						}
						

						break;
						
						
					}
					
				}
				
				
				
				
				// Values[18] is compared with Time.time, so it acts as an absolute time stamp.
				// Once that time is reached, the rigidbody's current y speed moves into
				// MovementVector and lava boarding resumes.
				if(Time.time >= Values[18].ParamValue){
					
					
					MovementVector.y = rigidbody.velocity.y;
					
					
					Over_State = Player_States.LavaBoarding;
					
					
				}
				
				
				break;
				
				
			}
			
			
			case Player_States.Dead:{
				
				
				// Death turns off collisions, plays the death animation, hides the battle HUD,
				// zeroes motion, sets z to -3 and clears the completion callback. It then disables
				// the Explore_Movement found on this object, and Unity stops calling Update on a
				// disabled component.
				collider.enabled = false;
				

				Animatrix.Play(Anims[11].Text);
				
				
				Battle_HUD.SetActive(false);
				
				
				MovementVector = Vector3.zero;
				
				transform.position = new Vector3(transform.position.x, transform.position.y, -3f);
				
				
				Animatrix.AnimationCompleted = null;
				
				
				GetComponent<Explore_Movement>().enabled = false;
				
				
				break;
				
				
			}
			
			
		}
		
		
	}	
	
}
