/*
 * Runs the player's combat-side behaviour: struggle sequences (web, suck, spit, fall),
 * hold-and-release attacks with hammer, sword and sling, per-frame combat input, shield input,
 * stamina checks, and skating tilt, air speed and jump hold. The methods share state through
 * fields rather than return values, chiefly Fight_States, CurrOtherCombatState, entries of Values
 * and Animatrix.AnimationCompleted. Each *M method reassigns AnimationCompleted so that the next
 * finished clip runs a matching delegator. That delegator then advances the state. Weapons follow
 * the order Combat*UseM (prep clip, Prepping state), then *PreppingM and its delegator (hold loop,
 * Holding state), then *HoldingM, which plays the strike and sets Attacking when the button is let
 * go.
 */
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour {

	/// <summary>
	/// Resets the press counter Values[34] to zero and draws the needed count Values[33] from
	/// Values[38]..Values[39], then enters OtherFigthing with the Fallen sub-state.
	/// </summary>
	public void MakeCombatFallM()
	{
		LimitedPress=false;
		// Only left-without-right picks clip 108; both flags set, or neither, falls to clip 109.
		if(left && !right)
		{
			Animatrix.Play(Anims[108].Text);
		}
		else
		{
			Animatrix.Play(Anims[109].Text);
		}
		// Zeroed before the new target is drawn, so the same Values[34] >= Values[33] test used by
		// the press delegators starts from nothing for this struggle.
		Values[34].ParamValue=0;
	
		Values[33].ParamValue=Random.Range(Values[38].ParamValue,Values[39].ParamValue);
		CurrOtherCombatState=OtherCombatStates.Fallen;
		Fight_States=Fighting_States.OtherFigthing;
	}

	void WebReleasingM()
	{
		// Assignment replaces any earlier handler, so only WebReleasingDelgator runs when the
		// current clip completes.
		Animatrix.AnimationCompleted = WebReleasingDelgator;
	}

	/// <summary>
	/// Moves only from OtherFigthing back to Selecting, so a completion that arrives after another
	/// fight state was entered leaves that state alone.
	/// </summary>
	void WebReleasingDelgator(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper)
	{
		if(Fight_States==Fighting_States.OtherFigthing)
		{
			Fight_States=Fighting_States.Selecting;
		}
	}

	/// <summary>
	/// Each fresh press counts once, because GetButtonDown/GetKeyDown fire on the press frame only.
	/// The struggle clip and sound restart only when neither 76 nor 77 is playing. Mashing faster
	/// than the clip still adds every press to Values[34] but does not restart the clip.
	/// </summary>
	void WebStickedM()
	{		
		CurrBattleState=PlayerBattleStates.Grounded;
		switch(CurrentInput)
		{
		case InputType.PcController:
			if(Input.GetButtonDown("joystick button 0"))
			{
				Values[34].ParamValue+=1;
				if(!Animatrix.IsPlaying(Anims[76].Text) &&!Animatrix.IsPlaying(Anims[77].Text))
				{
					if(left &&!right)
					{
						Animatrix.Play(Anims[76].Text);
					}
					else
					{
						Animatrix.Play(Anims[77].Text);
					}
					Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[20].Clip);
				}
			}
			break;
	
		case InputType.MouseAndKey:
			if(Input.GetKeyDown(KeyCode.UpArrow))
			{
				Values[34].ParamValue+=1;
				if(!Animatrix.IsPlaying(Anims[76].Text) &&!Animatrix.IsPlaying(Anims[77].Text))
				{
					if(left &&!right)
					{
						Animatrix.Play(Anims[76].Text);
					}
					else
					{
						Animatrix.Play(Anims[77].Text);
					}
					Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[20].Clip);
				}
			}
			break;
		}

		// Set on every call, so whichever clip finishes next is judged by WebPressDelgator.
		Animatrix.AnimationCompleted = WebPressDelgator;
	}

	/// <summary>
	/// Example: with target Values[33] = 5, five counted presses give 5 &gt;= 5, so the release
	/// clip 78/79 and sound 21 play and the sub-state becomes WebReleasing. With three presses, the
	/// stuck loop 74/75 is replayed instead. Facing here follows EnemyLeft.
	/// </summary>
	void WebPressDelgator(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper)
	{		
		if(Values[34].ParamValue>=Values[33].ParamValue)
		{
			if(EnemyLeft)
			{
				Animatrix.Play(Anims[78].Text);
			}
			else
			{
				Animatrix.Play(Anims[79].Text);
			}
			Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[21].Clip);
			CurrOtherCombatState = OtherCombatStates.WebReleasing;
		}
		else
		{
			if(EnemyLeft)
			{
				Animatrix.Play(Anims[74].Text);
			}
			else
			{
				Animatrix.Play(Anims[75].Text);
			}
		}
	}

	void SuckReleasingM()
	{
		// Same role as WebReleasingM: returns the fight to Selecting when the current clip ends.
		Animatrix.AnimationCompleted = SuckReleasingDelgator;
	}

	void SuckReleasingDelgator(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper)
	{
		if(Fight_States==Fighting_States.OtherFigthing)
		{
			Fight_States=Fighting_States.Selecting;
		}
	}

	/// <summary>
	/// Same press counting as WebStickedM, using clips 70/71 and no sound.
	/// </summary>
	void SuckStickedM()
	{
		CurrBattleState=PlayerBattleStates.Grounded;
		switch(CurrentInput)
		{
		case InputType.PcController:
			if(Input.GetButtonDown("joystick button 0"))
			{
				Values[34].ParamValue+=1;
				if(!Animatrix.IsPlaying(Anims[70].Text) &&!Animatrix.IsPlaying(Anims[71].Text))
				{
					if(left &&!right)
					{
						Animatrix.Play(Anims[70].Text);
					}
					else
					{
						Animatrix.Play(Anims[71].Text);
					}
				}
			}
			break;
	
		case InputType.MouseAndKey:
			if(Input.GetKeyDown(KeyCode.UpArrow))
			{
				Values[34].ParamValue+=1;
				if(!Animatrix.IsPlaying(Anims[70].Text) &&!Animatrix.IsPlaying(Anims[71].Text))
				{
					if(left &&!right)
					{
						Animatrix.Play(Anims[70].Text);
					}
					else
					{
						Animatrix.Play(Anims[71].Text);
					}
				}
			}
			break;
		}

		Animatrix.AnimationCompleted = SuckPressDelgator;
	}

	/// <summary>
	/// On reaching the target, plays release clip 72/73 and switches to BloodSuckRelease. Otherwise
	/// it replays 68/69, the loop MakeBloodSuckM starts.
	/// </summary>
	void SuckPressDelgator(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper)
	{		
		if(Values[34].ParamValue>=Values[33].ParamValue)
		{
			if(EnemyLeft)
			{
				Animatrix.Play(Anims[72].Text);
			}
			else
			{
				Animatrix.Play(Anims[73].Text);
			}
			CurrOtherCombatState = OtherCombatStates.BloodSuckRelease;
		}
		else
		{
			if(EnemyLeft)
			{
				Animatrix.Play(Anims[68].Text);
			}
			else
			{
				Animatrix.Play(Anims[69].Text);
			}
		}
	}

	void SpitReleasingM()
	{
		// Hooks SpitReleasingDelgator so the end of the release clip returns the fight to
		// Selecting.
		Animatrix.AnimationCompleted = SpitReleasingDelgator;
	}

	void SpitReleasingDelgator(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper)
	{
		if(Fight_States==Fighting_States.OtherFigthing)
		{
			Fight_States=Fighting_States.Selecting;
		}
	}
	
	/// <summary>
	/// Same press counting as WebStickedM, using clips 64/65 and sound 20.
	/// </summary>
	void SpitStickedM()
	{		
		CurrBattleState=PlayerBattleStates.Grounded;
		switch(CurrentInput)
		{
		case InputType.PcController:
			if(Input.GetButtonDown("joystick button 0"))
			{
				Values[34].ParamValue+=1;
				if(!Animatrix.IsPlaying(Anims[65].Text) &&!Animatrix.IsPlaying(Anims[64].Text))
				{
					if(left &&!right)
					{
						Animatrix.Play(Anims[64].Text);
					}
					else
					{
						Animatrix.Play(Anims[65].Text);
					}
					Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[20].Clip);
				}
			}
			break;
	
		case InputType.MouseAndKey:

			if(Input.GetKeyDown(KeyCode.UpArrow))
			{
				Values[34].ParamValue+=1;
				if(!Animatrix.IsPlaying(Anims[65].Text) &&!Animatrix.IsPlaying(Anims[64].Text))
				{
					if(left &&!right)
					{
						Animatrix.Play(Anims[64].Text);
					}
					else
					{
						Animatrix.Play(Anims[65].Text);
					}
					Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[20].Clip);
				}
			}
			break;
		}

		Animatrix.AnimationCompleted = StickyPressDelgator;
	}

	/// <summary>
	/// Facing here follows the left/right flags rather than EnemyLeft. Release is 66/67 with
	/// SpitReleasing. Otherwise 62/63 replays, the loop MakeSpitStuckM starts.
	/// </summary>
	void StickyPressDelgator(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper)
	{		
		if(Values[34].ParamValue>=Values[33].ParamValue)
		{
			if(left &&!right)
			{
				Animatrix.Play(Anims[66].Text);
			}
			else
			{
				Animatrix.Play(Anims[67].Text);
			}
			Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[21].Clip);
			CurrOtherCombatState = OtherCombatStates.SpitReleasing;
		}
		else
		{
			if(left &&!right)
			{
				Animatrix.Play(Anims[62].Text);
			}
			else
			{
				Animatrix.Play(Anims[63].Text);
			}
		}
	}

	/// <summary>
	/// Enters the web struggle by playing the stuck loop 74/75, which WebPressDelgator keeps
	/// replaying until the target is met. The target range Values[38]..Values[39] is the same one
	/// the fall struggle uses.
	/// </summary>
	public void MakeWebStuckM()
	{
		if(left &&!right)
		{
			Animatrix.Play(Anims[74].Text);
		}
		else
		{
			Animatrix.Play(Anims[75].Text);
		}
		Values[34].ParamValue=0;
		Values[33].ParamValue=Random.Range(Values[38].ParamValue,Values[39].ParamValue);
		CurrOtherCombatState=OtherCombatStates.WebStuck;
		Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[19].Clip);
		Fight_States=Fighting_States.OtherFigthing;
	}

	/// <summary>
	/// Spit struggle: same setup as MakeWebStuckM, but the target is drawn from
	/// Values[31]..Values[32].
	/// </summary>
	public void MakeSpitStuckM()
	{
		if(left &&!right)
		{
			Animatrix.Play(Anims[62].Text);
		}
		else
		{
			Animatrix.Play(Anims[63].Text);
		}
		Values[34].ParamValue=0;
		Values[33].ParamValue=Random.Range(Values[31].ParamValue,Values[32].ParamValue);
		CurrOtherCombatState=OtherCombatStates.SpitStuck;
		Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[19].Clip);
		Fight_States=Fighting_States.OtherFigthing;
	}

	/// <summary>
	/// Blood-suck struggle: target drawn from Values[36]..Values[37], with no entry sound.
	/// </summary>
	public void MakeBloodSuckM()
	{
		if(left &&!right)
		{
			Animatrix.Play(Anims[68].Text);
		}
		else
		{
			Animatrix.Play(Anims[69].Text);
		}
		Values[34].ParamValue=0;
		Values[33].ParamValue=Random.Range(Values[36].ParamValue,Values[37].ParamValue);
		CurrOtherCombatState=OtherCombatStates.BloodSucked;	
		Fight_States=Fighting_States.OtherFigthing;
	}

	/// <summary>
	/// Releases only when neither joystick button 1 nor D is held and the hold clip has reached
	/// frame 2. A quick tap therefore keeps holding until frame 2. EnemyLeft and EnemyRight are
	/// tested separately: with both set, both calls run, and with neither set, no clip is started.
	/// </summary>
	void HammerHoldingM()
	{
		if(!Input.GetButton("joystick button 1") && !Input.GetKey(KeyCode.D) && Animatrix.CurrentFrame>=2)
		{
			if(EnemyLeft)
			{
				Trackingtong.MakeAnimPlay(Animatrix,Anims[58].Text);
			}
			if(EnemyRight)
			{
				Trackingtong.MakeAnimPlay(Animatrix,Anims[61].Text);
			}
			Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[38].Clip);
			Fight_States=Fighting_States.Attacking;
		}
		else
		{
			if(EnemyLeft)
			{
				Animatrix.Play(Anims[57].Text);
			}
			if(EnemyRight)
			{
				Animatrix.Play(Anims[60].Text);
			}
		}
	}

	void HammerPreppingM()
	{
		// When the prep clip started by CombatHammerUseM ends, HammerPreppingDelgator switches to
		// the hold loop and HoldingHammer.
		Animatrix.AnimationCompleted = HammerPreppingDelgator;
	}

	void HammerPreppingDelgator(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper)
	{
		if(EnemyLeft)
		{
			Trackingtong.MakeAnimPlay(Animatrix,Anims[57].Text);
		}
		if(EnemyRight)
		{
			Trackingtong.MakeAnimPlay(Animatrix,Anims[60].Text);
		}
		Fight_States=Fighting_States.HoldingHammer;
	}

	/// <summary>
	/// Reached from CombatInputDetectM only after OverCheckIfCanAttack has approved the attack. It
	/// starts ray detection and the prep clip 56/59, clears ThrewSlingStone and HammerSound, spends
	/// stamina, and enters PreppingHammer.
	/// </summary>
	void CombatHammerUseM()
	{
		StartAttackRayDetectionM();
		if(EnemyLeft)
		{
			Animatrix.Play(Anims[56].Text);
		}
		if(EnemyRight)
		{
			Animatrix.Play(Anims[59].Text);
		}
		Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[16].Clip);
		ThrewSlingStone=false;
		HammerSound =false;
		StaminaConsumeOnTypeM();
		CombattingPreStateMaker(PlayerBattleStates.Grounded);	
		Fight_States=Fighting_States.PreppingHammer;
	}

	/// <summary>
	/// Like HammerHoldingM, but it has no minimum frame and plays no release sound.
	/// </summary>
	void SwordHoldingM()
	{
		if(!Input.GetButton("joystick button 2") && !Input.GetKey(KeyCode.A))
		{
			if(EnemyLeft)
			{
				Trackingtong.MakeAnimPlay(Animatrix,Anims[52].Text);
			}
			if(EnemyRight)
			{
				Trackingtong.MakeAnimPlay(Animatrix,Anims[55].Text);
			}
			Fight_States=Fighting_States.Attacking;
		}
		else
		{
			if(EnemyLeft)
			{
				Animatrix.Play(Anims[51].Text);
			}
			if(EnemyRight)
			{
				Animatrix.Play(Anims[54].Text);
			}
		}
	}

	void SwordPreppingM()
	{
		// When the prep clip ends, SwordPreppingDelgator switches to the hold loop 51/54 and
		// HoldingSword.
		Animatrix.AnimationCompleted = SwordPreppingDelgator;
	}

	void SwordPreppingDelgator(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper)
	{
		if(EnemyLeft)
		{
			Trackingtong.MakeAnimPlay(Animatrix,Anims[51].Text);
		}
		if(EnemyRight)
		{
			Trackingtong.MakeAnimPlay(Animatrix,Anims[54].Text);
		}
		Fight_States=Fighting_States.HoldingSword;
	}

	/// <summary>
	/// Sword counterpart of CombatHammerUseM, with prep clip 50/53. It leaves HammerSound
	/// untouched.
	/// </summary>
	void CombatSwordUseM()
	{
		StartAttackRayDetectionM();
		if(EnemyLeft)
		{
			Animatrix.Play(Anims[50].Text);
		}
		if(EnemyRight)
		{
			Animatrix.Play(Anims[53].Text);
		}
		Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[16].Clip);
		ThrewSlingStone=false;
		StaminaConsumeOnTypeM();
		CombattingPreStateMaker(PlayerBattleStates.Grounded);		
		Fight_States=Fighting_States.PreppingSword;
	}

	/// <summary>
	/// On release, computes a unit launch direction from a muzzle point to the aiming arrow.
	/// Example: player at (0,0,0), Values[7] = 1, Values[8] = 0.5, enemy on the left gives Src =
	/// (1,0.5,0.001). An arrow at (4,4.5,z) gives a difference of (3,4,0), which normalises to
	/// (0.6,0.8,0). If neither enemy flag is set, Src stays at the origin.
	/// </summary>
	void SlingHoldingM()
	{
		if(!Input.GetButton("joystick button 3") && !Input.GetKey(KeyCode.W))
		{
			Vector3 Src =new Vector3();
			StoneLaunchVect = Vector3.zero;
			if(EnemyLeft)
			{
				Src = new Vector3(transform.position.x + Values[7].ParamValue,transform.position.y + Values[8].ParamValue,transform.position.z + 0.001f);
			}
			if(EnemyRight)
			{
				Src = new Vector3(transform.position.x - Values[7].ParamValue,transform.position.y+Values[8].ParamValue,transform.position.z + 0.001f);
			}
			Vector3 Destination = SlingObjts.GetComponent<SlingObjtsAnchorScr>().TheArrow.transform.position;
			// Copies Src.z so the vector lies in the XY plane and depth does not shrink the x/y
			// parts after normalising.
			Destination=new Vector3(Destination.x,Destination.y,Src.z);
			StoneLaunchVect =(Destination - Src).normalized;
			if(EnemyLeft)
			{
				Trackingtong.MakeAnimPlay(Animatrix,Anims[46].Text);
			}
			if(EnemyRight)
			{
				Trackingtong.MakeAnimPlay(Animatrix,Anims[49].Text);
			} 
			// Aiming objects are hidden only after the arrow position has been read.
			if(SlingObjts != null)
			{
				SlingObjts.SetActive(false);
			}
			Fight_States=Fighting_States.Attacking;
		}
		else
		{
			if(EnemyLeft)
			{
				Animatrix.Play(Anims[45].Text);
			}
			if(EnemyRight)
			{
				Animatrix.Play(Anims[48].Text);
			}
		}
	}
	
	/// <summary>
	/// Same direction computation as SlingHoldingM, without playing a clip, hiding the aim objects
	/// or changing Fight_States.
	/// </summary>
	public void SlingHolding2M()
	{
		if(!Input.GetButton("joystick button 3") && !Input.GetKey(KeyCode.W))
		{
			Vector3 Src =new Vector3();
			StoneLaunchVect = Vector3.zero;
			if(EnemyLeft)
			{
				Src = new Vector3(transform.position.x + Values[7].ParamValue,transform.position.y + Values[8].ParamValue,transform.position.z + 0.001f);
			}
			if(EnemyRight)
			{
				Src = new Vector3(transform.position.x - Values[7].ParamValue,transform.position.y+Values[8].ParamValue,transform.position.z + 0.001f);

			}
			Vector3 Destination = SlingObjts.GetComponent<SlingObjtsAnchorScr>().TheArrow.transform.position;
			Destination=new Vector3(Destination.x,Destination.y,Src.z);
			StoneLaunchVect =(Destination - Src).normalized;
		}
	}

	void SlingPreppingM()
	{
		// When the prep clip ends, SlingPreppingDelgator shows the aiming objects and enters
		// HoldingSling.
		Animatrix.AnimationCompleted = SlingPreppingDelgator;
	}

	void SlingPreppingDelgator(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper)
	{
		if(SlingObjts != null)
		{
			SlingObjts.SetActive(true);
		}
		if(EnemyLeft)
		{
			Trackingtong.MakeAnimPlay(Animatrix,Anims[45].Text);
		}
		if(EnemyRight)
		{
			Trackingtong.MakeAnimPlay(Animatrix,Anims[48].Text);
		}
		Fight_States=Fighting_States.HoldingSling;
	}

	/// <summary>
	/// Sling counterpart of CombatHammerUseM, with prep clip 44/47.
	/// </summary>
	void CombatSlingUseM()
	{
		StartAttackRayDetectionM();
		if(EnemyLeft)
		{
			Animatrix.Play(Anims[44].Text);
		}
		if(EnemyRight)
		{
			Animatrix.Play(Anims[47].Text);
		}
		Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,CharacterSounds[16].Clip);
		ThrewSlingStone=false;
		StaminaConsumeOnTypeM();
		CombattingPreStateMaker(PlayerBattleStates.Grounded);
		Fight_States=Fighting_States.PreppingSling;
	}

	/// <summary>
	/// Does nothing unless Grounded. Each frame three independent groups run: directional input
	/// (potion, talk, latch reset), attack buttons, and bribe. Within the attack group the else-if
	/// order means at most one of hammer, sling, sword or burst is handled per frame.
	/// </summary>
	void CombatInputDetectM()
	{
		if(CurrBattleState==PlayerBattleStates.Grounded)
		{
			// A stick push sets CombatAxisLimiter, so holding the stick fires once. The arrow keys
			// rely on GetKeyDown and skip the latch.
			if((Input.GetAxis("Combat X") < -0.5 && !CombatAxisLimiter && !LimitedPadD && CanPotionUse)||(Input.GetKeyDown(KeyCode.LeftArrow) && CanPotionUse))
			{			
				CombatAxisLimiter=true;
				Battle_HUD_Select=Battle_HUD_Objects.Potion;
				CombatPotionMethod();
			}
			else if(((Input.GetAxis("Combat X") > 0.5 && !CombatAxisLimiter && !LimitedPadD)|| Input.GetKeyDown(KeyCode.RightArrow)) && CanDialog && Dialog.activeInHierarchy && CanTalkUse)
			{
				CombatAxisLimiter=true;
				Trackingtong.PlayOneShotOnSecondary(CharacterSounds[43].Clip);
				TouchedEnemy.GetComponent<DialogScript>().enabled =true;
				Over_State = Player_States.Interacting;
			}
			else if(Input.GetAxis("Combat X") >= -0.5 && Input.GetAxis("Combat X") <= 0.5 && Input.GetAxis("Combat Y") >= -0.5 && Input.GetAxis("Combat Y") <= 0.5)
			{
				if(LimitedPadD)
				{
					LimitedPadD=false;
				}
				if(CombatAxisLimiter)
				{
					CombatAxisLimiter=false;
				}
			}		
			// OverCheckIfCanAttack runs inside the condition, so it stores the cost or plays the
			// no-stamina sound before CanHammerUse is checked. The HUD selection changes even when
			// the weapon can't be used. The cost Values[22] is rounded to an int.
			if((Input.GetButtonDown("joystick button 1") || Input.GetKeyDown(KeyCode.D)) && !(PlayerShield.activeInHierarchy) && OverCheckIfCanAttack(Mathf.RoundToInt(Values[22].ParamValue)))//Check if have stamina
			{			
				Attack_HUD_Select=Attack_HUD_Objects.Hammer;
				if(CanHammerUse)
				{
					CombatHammerUseM();
				}
			} 
			else if((Input.GetButtonDown("joystick button 3") || Input.GetKeyDown(KeyCode.W)) && !(PlayerShield.activeInHierarchy) && OverCheckIfCanAttack(Mathf.RoundToInt(Values[21].ParamValue)))//Check if have stamina
			{
				Attack_HUD_Select=Attack_HUD_Objects.Slingshot;
				if(CanSlingUse)
				{
					CombatSlingUseM();
				}
			}
			else if((Input.GetButtonDown("joystick button 2") || Input.GetKeyDown(KeyCode.A)) && !(PlayerShield.activeInHierarchy)&& OverCheckIfCanAttack(Mathf.RoundToInt(Values[20].ParamValue)))//Check if have stamina
			{
				Attack_HUD_Select=Attack_HUD_Objects.Sword;
				if(CanSwordUse)
				{
					CombatSwordUseM();
				}
			}
			else if(CurrBattleState==PlayerBattleStates.Grounded && CurrStamina >= MaxStamina && CurrBurstEnergy >= MaxBurstEnergy)
			{
				float CurrTime =0;
				switch(CurrentInput)
				{
				case InputType.MouseAndKey:
					CurrTime = Time.time;
					if(Input.GetKeyDown(KeyCode.Q))
					{
						Values[45].ParamValue = CurrTime + Values[46].ParamValue;
					}
					if(Input.GetKeyDown(KeyCode.E))
					{
						Values[44].ParamValue = CurrTime + Values[46].ParamValue;
					}
					// Values[44] may equal the current time, but Values[45] must exceed it.
					if(Values[44].ParamValue >=CurrTime && Values[45].ParamValue >CurrTime && CanBurstUse)
					{
						BurstModePressM();
					}
					break;
				case InputType.PcController:
					CurrTime = Time.time;
					if(Input.GetButtonDown("joystick button 4"))
					{
						Values[45].ParamValue = CurrTime + Values[46].ParamValue;
					}
					if(Input.GetButtonDown("joystick button 5"))
					{
						Values[44].ParamValue = CurrTime + Values[46].ParamValue;
					}
					if(Values[44].ParamValue >=CurrTime && Values[45].ParamValue >CurrTime && CanBurstUse)
					{
						BurstModePressM();
					}
					break;
				}
			}
			switch(CurrentInput)
			{
			// On keyboard, Escape triggers a bribe as well as B.
			case InputType.MouseAndKey :
				if((Input.GetKeyDown(KeyCode.B) || Input.GetKeyDown((KeyCode.Escape))) && !(PlayerShield.activeInHierarchy) && CanBribeUse && CanBribe)
				{
					CombatBribeInputPressM();
				}
				break;
			case InputType.PcController :
				if(Input.GetButtonDown("joystick button 6") && !(PlayerShield.activeInHierarchy) && CanBribeUse && CanBribe)
				{
					CombatBribeInputPressM();
				}
				break;
			}
		}
	}

	/// <summary>
	/// Spends one coin only when money is above zero, the enemy is not Friendly and Incorruptible
	/// is false. It plays clip 116/117, spawns BribeCoins from the pool and enters Bribing. Any
	/// failed condition only plays the fail sound.
	/// </summary>
	void CombatBribeInputPressM()
	{
		if(GetComponent<PlayerPurseScript>().PlayerMoney>0)
		{
			if(TouchedEnemy.GetComponent<EnemyHealthPointsScript>().CurrCombatState != EnemyHealthPointsScript.CombatStates.Friendly && !(Incorruptible))
			{			
				if(EnemyLeft)
				{
					Trackingtong.MakeAnimPlay(Animatrix,Anims[116].Text);
				}
				else
				{
					Trackingtong.MakeAnimPlay(Animatrix,Anims[117].Text);
				}
				Trackingtong.PlayOneShotOnSecondary(CharacterSounds[44].Clip);
				ObjectPool.Spawn(BribeCoins);
				GetComponent<PlayerPurseScript>().PlayerMoney--;
				Fight_States = Fighting_States.Bribing;
			}
			else
			{
				BribeInputFailM();
			}
		}
		else
		{
			BribeInputFailM();
		}
	}

	void BribeInputFailM()
	{
		Trackingtong.PlayOneShotOnSecondary(CharacterSounds[45].Clip);
	}	

	/// <summary>
	/// Public variant that skips the friendly and incorruptible checks, leaves Fight_States
	/// unchanged and plays no fail sound.
	/// </summary>
	public void PublicCombatBribeInputPressM()
	{
		if(GetComponent<PlayerPurseScript>().PlayerMoney>0)
		{
			if(EnemyLeft)
			{
				Trackingtong.MakeAnimPlay(Animatrix,Anims[116].Text);
			}
			else
			{
				Trackingtong.MakeAnimPlay(Animatrix,Anims[117].Text);
			}
			Trackingtong.PlayOneShotOnSecondary(CharacterSounds[44].Clip);
			ObjectPool.Spawn(BribeCoins);
			GetComponent<PlayerPurseScript>().PlayerMoney--;
		}
	}

	/// <summary>
	/// IsAttacking is true only while one of the six strike clips (46, 49, 52, 55, 58, 61) plays
	/// and ThrewSlingStone is set. Each Combat*UseM clears ThrewSlingStone, so a new attack starts
	/// as not attacking.
	/// </summary>
	void NewCombatAttackDetectM()
	{
		if(Animatrix.IsPlaying(Anims[61].Text) || Animatrix.IsPlaying(Anims[58].Text) 
		   || Animatrix.IsPlaying(Anims[55].Text) || Animatrix.IsPlaying(Anims[52].Text) 
		   || Animatrix.IsPlaying(Anims[49].Text) || Animatrix.IsPlaying(Anims[46].Text) )
		{
			if(ThrewSlingStone)
			{
				IsAttacking = true;
			}
			else
			{
				IsAttacking=false;
			}
		}
		else
		{
			IsAttacking=false;
		}
	}

	/// <summary>
	/// Older check over clips 5 to 10, without the ThrewSlingStone gate.
	/// </summary>
	void CombatAttackDetectM()
	{
		if(Animatrix.IsPlaying(Anims[5].Text) || Animatrix.IsPlaying(Anims[6].Text) ||
		   Animatrix.IsPlaying(Anims[7].Text) || Animatrix.IsPlaying(Anims[8].Text) ||
		   Animatrix.IsPlaying(Anims[9].Text)|| Animatrix.IsPlaying(Anims[10].Text))
		{
			IsAttacking = true;
		}
		else
		{
			IsAttacking=false;			
		}
	}

	/// <summary>
	/// Keyboard invoke is edge-triggered by GetKeyDown. The controller trigger has no edge, so
	/// invoke is instead gated on the shield being inactive. ShieldHoldingM runs every frame the
	/// input is held, including the invoke frame. Release happens once the input is gone while the
	/// shield is active.
	/// </summary>
	void OverShieldFightingM()
	{
		if(CanShieldUse)
		{
			switch(CurrentInput)
			{
			case InputType.MouseAndKey:
				if(Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift))
				{
					if(CurrBattleState==PlayerBattleStates.Grounded)
					{
						ShieldInvokingM();
					}
					
				}				
			
				if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
				{
					if(CurrBattleState==PlayerBattleStates.Grounded)
					{					
						ShieldHoldingM();
					}
				}
				
				if(!Input.GetKey(KeyCode.LeftShift) && !Input.GetKey(KeyCode.RightShift) && PlayerShield.activeInHierarchy)
				{
					ShieldReleaseM();
				}				
				break;
			case InputType.PcController:

				if(Input.GetAxis("RT axis")>0.3 && !(PlayerShield.activeInHierarchy))
				{
					if(CurrBattleState==PlayerBattleStates.Grounded)
					{
						ShieldInvokingM();
					}
				}				
				
				if(Input.GetAxis("RT axis")>0.3)
				{
					if(CurrBattleState==PlayerBattleStates.Grounded)
					{					
						ShieldHoldingM();
					}
				}
				
				if(Input.GetAxis("RT axis")<=0.3 && PlayerShield.activeInHierarchy)
				{
					ShieldReleaseM();
				}
				break;			
			}
		}
	}

	/// <summary>
	/// Example: stamina 5 with cost 8 and NotesCounter 3 returns false and plays the warning. With
	/// NotesCounter at 10 or more it returns true with no stamina check, and AttackStaminaConsume
	/// keeps its previous value.
	/// </summary>
	bool OverCheckIfCanAttack(int StaminaConsume)
	{
		if(NotesCounter < 10)
		{
			if(CurrStamina >= StaminaConsume)
			{
				AttackStaminaConsume = StaminaConsume;
				return true;
			}
			else
			{
				NotEnoughStaminaShowM();
				return false;
			}
		}
		else
		{
			return true;
		}
	}

	void NotEnoughStaminaShowM()
	{
		Trackingtong.PlayOneShotOnSecondary(CharacterSounds[13].Clip);
	}

	/// <summary>
	/// Casts along -transform.up, which follows the tilt set on earlier calls. Flat ground with
	/// normal (0,1,0) reflects to 90° and gives no tilt. A normal of (0.5,0.866) reflects to
	/// (0.866,0.5), which is 30°, snapping to 26 and a z-rotation of -26.
	/// </summary>
	void SkateRottingM()
	{
		RaycastHit hit = new RaycastHit();
		if (Physics.Raycast(transform.position, -transform.up, out hit,GroundDiff)) 
		{			
			Vector3 Proptz= Vector3.Reflect(Vector3.down, hit.normal);		
			float angle = Mathf.Atan2 (Proptz.y,Proptz.x) * Mathf.Rad2Deg;

			if(angle>= 45 && angle < 135)
			{//upwards
				angle = 0;
			}
			else if(angle >=0 && angle < 45) //Ground right
			{
				angle = 26;
			}
			else if(angle >=135 && angle < 315) //Ground left
			{
				angle = -26;
			}
			else if(angle >=315 && angle <360)
			{
				angle = -26;
			}
			transform.rotation = Quaternion.Euler (0, 0, -angle);
		}
		else
		{
			transform.rotation = Quaternion.Euler (0, 0, 0);
		}

	}

	/// <summary>
	/// Controller: base speed Values[11] toward the skate direction plus Values[12] times the
	/// stick, keeping MovementVector.y. Keyboard: base reduced by Values[16], ±Values[12] from the
	/// arrows, and y fixed at gravity times Values[13]. Example: 6, 1 and 2, going left with Right
	/// held, gives -(6-1)+2 = -3. Any other SkateDirection returns the zero vector.
	/// </summary>
	Vector3 SkatingAirSpeedM()
	{
		Vector3 ResultVect =new Vector3();
		switch(CurrentInput)
		{
		case InputType.PcController:
			
			switch(SkateDirection)
			{
			case SkatingDirections.GoingRight:
				ResultVect = new Vector3(Values[11].ParamValue + Values[12].ParamValue*Input.GetAxis("X axis"),MovementVector.y,0);
				break;
			case SkatingDirections.GoingLeft:
				ResultVect = new Vector3(-Values[11].ParamValue + Values[12].ParamValue*Input.GetAxis("X axis"),MovementVector.y,0);
				break;
			}
			break;
		case InputType.MouseAndKey :
			float PlayerMove=0;
			if(Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow))
			{
				PlayerMove=-1;
			}
			else if(!Input.GetKey(KeyCode.LeftArrow) && Input.GetKey(KeyCode.RightArrow))
			{
				PlayerMove=1;
			}
		
			switch(SkateDirection)
			{
			case SkatingDirections.GoingRight:				
				ResultVect = new Vector3((Values[11].ParamValue - Values[16].ParamValue)+PlayerMove*Values[12].ParamValue,Physics.gravity.y*Values[13].ParamValue,0);
				break;
			case SkatingDirections.GoingLeft:
				ResultVect = new Vector3(-(Values[11].ParamValue - Values[16].ParamValue)+PlayerMove*Values[12].ParamValue,Physics.gravity.y*Values[13].ParamValue,0);
				break;
			}
			break;
			
		}
		return ResultVect;
	}

	/// <summary>
	/// Letting go stamps Max_Jump_Time with the current time, closing SkateHold's boost window
	/// early.
	/// </summary>
	void SkateJumpReleaseM()
	{
		switch(CurrentInput)
		{
		case InputType.PcController:
			
			if(Input.GetButtonUp("joystick button 0"))
			{
				Max_Jump_Time = Time.time;
			}
			break;
		case InputType.MouseAndKey:
			if(Input.GetKeyUp(KeyCode.Space) )
			{
				Max_Jump_Time = Time.time;
			}
			break;
		}
	}

	void SkateJumpHoldM()
	{
		switch(CurrentInput)
		{
		case InputType.PcController:
			
			if(Input.GetButton("joystick button 0"))
			{							
				SkateHold();
			}
			break;
		case InputType.MouseAndKey:
			if(Input.GetKey(KeyCode.Space) )
			{				
				SkateHold();
			}
			break;			
		}

	}

	/// <summary>
	/// While Max_Jump_Time &gt;= now, y is held at Values[15]. After that it drops by JumpReductor
	/// per call, with no deltaTime scaling, until it reaches gravity.y*Values[13]. Example: floor
	/// -4.905 and step 1: at -4 the value is still above the floor, so it becomes -5. At -5 it is
	/// no longer above the floor, so it is set to -4.905.
	/// </summary>
	void SkateHold()
	{
		if(Max_Jump_Time >= Time.time)
		{
			MovementVector.y = Values[15].ParamValue;
		}
		else
		{		
			if(MovementVector.y>Physics.gravity.y*Values[13].ParamValue)
			{
				
				MovementVector.y -=JumpReductor;
			}
			else
			{
				
				MovementVector.y =Physics.gravity.y*Values[13].ParamValue;
			}
		}
	}
}
