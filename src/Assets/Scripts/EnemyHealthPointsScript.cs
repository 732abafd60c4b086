/*
 * Runs per-enemy-type combat behaviour: whether an enemy can be burst in its current state, stun
 * setup and extension, and the state handlers for the party ghost, Blowie, Itzy and Zompo enemies.
 * Most handlers follow one of two patterns. Polling methods compare a deadline in Values[0] with
 * Time.time each call. Other methods register a tk2d AnimationCompleted callback, and that
 * "Delgator" method advances CurrCombatState when the clip ends. The shared state is the Values
 * array of timers and tuning numbers, Anims clips picked by the player's side, AttackLimiter
 * latching one hit per attack, and MothLaunchVect as Itzy's travel direction.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class EnemyHealthPointsScript : MonoBehaviour
{
	/// <summary>
	/// Starts at false, so any enemy type not listed below can never be burst. Some types always
	/// allow it; others only in given states. For example, Larvies allow it only while Prepping and
	/// Monitor only while Tired.
	/// </summary>
	public bool CanDoBurstM() //included ants and spiders
	{
		bool CanBurst = false;
		switch(TypeOfEnemy)
		{
			case TypesOfEnemies.Aminowanas:
			CanBurst = true;
			break;
			
			case TypesOfEnemies.Mothys:
			CanBurst = true;
			break;
			
			case TypesOfEnemies.AntRovers:
				CanBurst = true;
			break;
			
			case TypesOfEnemies.PvtSalty:
			// PvtSalty can be burst in any state except while moving in or out.
			if(CurrCombatState != CombatStates.MovingIn &&  CurrCombatState != CombatStates.MovingOut)//SEGUN SE MUEVE, LO PUEDE INTERRUMPIR!
			{
				CanBurst = true;
			}
			break;
			
			case TypesOfEnemies.Larvies:
			if(CurrCombatState == CombatStates.Prepping) // ignored everything else
			{
				CanBurst = true;
			}
			else
			{
				CanBurst = false;
			}
			break;
			
			case TypesOfEnemies.Battys:
				CanBurst = true;
			break;
			
			case TypesOfEnemies.ItzySpider:
				CanBurst = true;
			break;
			
			case TypesOfEnemies.PartyGhost:
			// The party ghost refuses while in either attack or while friendly.
			if(CurrCombatState != CombatStates.Attacking && CurrCombatState != CombatStates.OtherAttacking && CurrCombatState != CombatStates.Friendly)
			{
				CanBurst = true;
			}
			break;
			
			case TypesOfEnemies.DavidBlowie:
				CanBurst = true;
			break;
			
			case TypesOfEnemies.Zompos:
			// Moving out only counts while the hide state is Outside; prepping, hinting and
			// friendly always count.
			if(CurrCombatState == CombatStates.Prepping || CurrCombatState == CombatStates.Hinting || (CurrCombatState == CombatStates.MovingOut && CurrHideState == HideStates.Outside) || CurrCombatState == CombatStates.Friendly)
			{
				CanBurst = true;
			}
			break;
			
			case TypesOfEnemies.Volcanoid:
			// Volcanoid is judged by PreCombatState, the state recorded before the current one,
			// not by CurrCombatState.
			if(PreCombatState == CombatStates.SecondaryIdle || PreCombatState == CombatStates.Prepping || PreCombatState == CombatStates.Hinting || PreCombatState == CombatStates.Attacking)
			{
				CanBurst = true;
			}
			break;
			
			case TypesOfEnemies.ElDuro:
			if(CurrCombatState != CombatStates.Attacking && CurrCombatState != CombatStates.MovingIn && CurrCombatState != CombatStates.MovingOut && CurrCombatState != CombatStates.OtherAttacking)
			{
				CanBurst = true;
			}
			break;
			
			case TypesOfEnemies.Monkan:
				CanBurst = true;
			break;
			
			case TypesOfEnemies.Volcarilla:
				CanBurst = true;
			break;
			
			case TypesOfEnemies.Monitor:
			if(CurrCombatState == CombatStates.Tired)
			{
				CanBurst = true;
			}
			break;
		}
		
		return CanBurst;
	}
	
	public void StunTheEnemyM()
	{
		// Coroutines are stopped first so none of them can overwrite the stun state set below.
		this.StopAllCoroutines();
		if(TypeOfEnemy == TypesOfEnemies.Monkan)
		{
			// Monkan keeps its interrupted timing by copying the old start and deadline pair into
			// Values[26] and Values[27] before both are overwritten.
			PreCombatState = CurrCombatState;
			Values[26].ParamValue = Values[1].ParamValue;
			Values[27].ParamValue = Values[0].ParamValue;
		}
		else if(TypeOfEnemy == TypesOfEnemies.PartyGhost || TypeOfEnemy == TypesOfEnemies.DavidBlowie)
		{
			PreCombatState = CurrCombatState;
		}
		
		// Values[1] gets the stun start and Values[0] the stun end. For example, at Time.time 10
		// with StunTimes 2..4, the end falls between 12 and 14.
		Values[1].ParamValue = Time.time;
		Values[0].ParamValue = 
			Values[1].ParamValue + Random.Range(StunTimes[0],StunTimes[1]);
		
		// These two types record their previous state above and go to SecondResponding instead of
		// Stunned.
		if(TypeOfEnemy == TypesOfEnemies.PartyGhost || TypeOfEnemy == TypesOfEnemies.DavidBlowie)
		{
			CurrCombatState = CombatStates.SecondResponding;
		}
		else
		{
			CurrCombatState = CombatStates.Stunned;
		}
		
	}
	
	/// <summary>
	/// Moves the stun end to now plus StunTimes[0], the lower stun bound, and leaves the start time
	/// in Values[1] as it is. Every listed type does the same thing; a type missing from the switch
	/// keeps its old deadline.
	/// </summary>
	public void KeepStunnedM()
	{
		switch(TypeOfEnemy)
		{
			case TypesOfEnemies.Aminowanas:
			Values[0].ParamValue = Time.time + StunTimes[0];
			break;
			
			case TypesOfEnemies.Mothys:
			Values[0].ParamValue = Time.time + StunTimes[0];
			break;
			
			case TypesOfEnemies.AntRovers:
				Values[0].ParamValue = Time.time + StunTimes[0];
			break;
			
			case TypesOfEnemies.PvtSalty:
			Values[0].ParamValue = Time.time + StunTimes[0];
			break;
			
			case TypesOfEnemies.Larvies:
			Values[0].ParamValue = Time.time + StunTimes[0];
			break;
			
			case TypesOfEnemies.Battys:
			Values[0].ParamValue = Time.time + StunTimes[0];
			break;
			
			case TypesOfEnemies.ItzySpider:
				Values[0].ParamValue = Time.time + StunTimes[0];
			break;
			
			case TypesOfEnemies.PartyGhost:
				Values[0].ParamValue = Time.time + StunTimes[0];
			break;
			
			case TypesOfEnemies.DavidBlowie:
				Values[0].ParamValue = Time.time + StunTimes[0];
			break;
			
			case TypesOfEnemies.Zompos:
				Values[0].ParamValue = Time.time + StunTimes[0];
			break;
			
			case TypesOfEnemies.Volcanoid:
				Values[0].ParamValue = Time.time + StunTimes[0];
			break;
			
			case TypesOfEnemies.Monkan:
				Values[0].ParamValue = Time.time + StunTimes[0];
			break;
			
			case TypesOfEnemies.ElDuro:
				Values[0].ParamValue = Time.time + StunTimes[0];
			break;
			
			case TypesOfEnemies.Volcarilla:
				Values[0].ParamValue = Time.time + StunTimes[0];
			break;
			
			case TypesOfEnemies.Monitor:
				Values[0].ParamValue = Time.time + StunTimes[0];
			break;
		}
	}
	
	/// <summary>
	/// When both side flags are true, both Play calls run and the right-side clip Anims[4] wins
	/// because it is played last. When neither flag is true, nothing plays.
	/// </summary>
	private void SadPartyGhostM()
	{		
		if(PlayerLeft)
		{
			EnemyAnimator.Play(Anims[5].Text);
		}
		
		if(PlayerRight)
		{
			EnemyAnimator.Play(Anims[4].Text);
		}
	}

	private void ShockedPartyGhostM()
	{		
		// The state change waits for the clip now playing to finish, so the shocked animation is
		// not cut short.
		EnemyAnimator.AnimationCompleted = ShockedPartyGhostDelgator;
	}
	
	/// <summary>
	/// Called by tk2d when the clip ends. It plays the side clip and moves the ghost to Tired. The
	/// callback stays registered until another handler assigns a different one.
	/// </summary>
	private void ShockedPartyGhostDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if(PlayerLeft)
		{	
			EnemyAnimator.Play(Anims[5].Text);
		}
		
		if(PlayerRight)
		{	
			EnemyAnimator.Play(Anims[4].Text);
		}
		
		CurrCombatState = CombatStates.Tired;
	}
	
	public void MakePartyGhostHappyM()
	{
		MakePartyGhostPrepM(true);
		
	}
	
	/// <summary>
	/// No timer is set here, so Values[0] keeps whatever deadline it already had while the ghost is
	/// Stunned.
	/// </summary>
	public void MakePartyGhostSadM()
	{		
		if(PlayerLeft)
		{
			EnemyAnimator.Play(Anims[13].Text);
		}
		
		if(PlayerRight)
		{
			EnemyAnimator.Play(Anims[12].Text);
		}
		
		CurrCombatState = CombatStates.Stunned;
	}

	private void BlowieCombatEnderM()
	{
		// Acts only on a ghost that is not beatable. It turns off the sucking helper if there is
		// one, hands the player back to exploring, and leaves combat as Friendly.
		if(!BeatableGhost)
		{
			if(this.GetComponent<BlowieSuckingHelperScr>())
			{
				BlowieSuckingHelperScr BSHS = this.GetComponent<BlowieSuckingHelperScr>();
				
				BSHS.DeactivatorM();
			}
			
			// Without this, the player's movement would stay in its fighting state after the enemy
			// leaves combat.
			Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;

			CurrCombatState = CombatStates.Friendly;
			InCombat = false;
			
		}
	}

	private void BlowieBlowingM()
	{
		// Leaves combat once the deadline in Values[0] has passed.
		if(Time.time > Values[0].ParamValue)
		{
			CurrCombatState = CombatStates.Friendly;
			InCombat = false;
		}
	}
	
	private void BlowieSleepingM()
	{	
		Explore_Movement BHG_Explorer = Player.GetComponent<Explore_Movement>();
		
		if(BHG_Explorer.IsAttacking && BHG_Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking
		   && BHG_Explorer.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Sword)
		{
		}
	}

	private void SleepPreppingBlowieM()
	{
		EnemyAnimator.AnimationCompleted = SleepPrepBlowieDelgator;
	}
	
	/// <summary>
	/// Sets the sleep length from Values[22]..Values[23]. At time 5 with 3..6, the wake deadline
	/// falls between 8 and 11. The left clip is used only when the player is left and not right;
	/// both or neither fall to the right clip.
	/// </summary>
	private void SleepPrepBlowieDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		Values[1].ParamValue = Time.time;
		Values[0].ParamValue = 
			Values[1].ParamValue + Random.Range(Values[22].ParamValue,
				Values[23].ParamValue);
		
		if(PlayerLeft && !PlayerRight)
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[17].Text);
		}
		else
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[16].Text);
		}
		CurrCombatState = CombatStates.Stunned;
	}
	
	private void MunchingBlowieM()
	{
		EnemyAnimator.AnimationCompleted = MunchingBlowieDelgator;
	}
	
	/// <summary>
	/// When the munch clip ends, the enemy plays the side clip and moves to Hurting.
	/// </summary>
	private void MunchingBlowieDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if(PlayerLeft && !PlayerRight)
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[15].Text);
		}
		else
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[14].Text);
		}
		CurrCombatState = CombatStates.Hurting;
	}

	public void MakeBlowieMunchM()
	{
		if(this.GetComponent<BlowieSuckingHelperScr>())
		{
			BlowieSuckingHelperScr BSHS = this.GetComponent<BlowieSuckingHelperScr>();
			
			// A Filled helper is left Filled so it keeps its contents; any other state drops back
			// to Idle.
			if(BSHS.CurrState != BlowieSuckingHelperScr.Staters.Filled)
			{
				BSHS.CurrState = BlowieSuckingHelperScr.Staters.Idle;
			}
		}

		if(PlayerLeft && !PlayerRight)
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[13].Text);
		}
		else
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[12].Text);
		}
		CurrCombatState = CombatStates.Tired;
	}
	
	/// <summary>
	/// Runs while sucking. After the Values[0] deadline, the helper is reset and the enemy goes
	/// back to prep with a fresh attack timer. Before the deadline, the helper is kept enabled and
	/// in its Sucking state.
	/// </summary>
	private void BlowieSuckingM()
	{
		if(Time.time > Values[0].ParamValue)
		{
			if(this.GetComponent<BlowieSuckingHelperScr>())
			{
				BlowieSuckingHelperScr BSHS = this.GetComponent<BlowieSuckingHelperScr>();
				
				if(BSHS.CurrState != BlowieSuckingHelperScr.Staters.Filled)
				{
					BSHS.CurrState = BlowieSuckingHelperScr.Staters.Idle;
				}
			}
			
			MakeCombatBlowiePrepM(true);
			
		}

		else
		{
			if(this.GetComponent<BlowieSuckingHelperScr>())
			{
	
				BlowieSuckingHelperScr BSHS = this.GetComponent<BlowieSuckingHelperScr>();
				
				// The frame that enables the helper does not also set Sucking; that happens on a
				// later call.
				if(!BSHS.enabled)
				{
					BSHS.enabled = true;
				}
				else
				{
					if(BSHS.CurrState != BlowieSuckingHelperScr.Staters.Sucking)
					{
						BSHS.CurrState = BlowieSuckingHelperScr.Staters.Sucking;
					}
				}
				
				// Sucking also ends early once the player's stamina is zero or below, with the
				// same reset as the timeout.
				if(Player.GetComponent<Explore_Movement>().CurrStamina <= 0)
				{					
					if(BSHS.CurrState != BlowieSuckingHelperScr.Staters.Filled)
					{
						BSHS.CurrState = BlowieSuckingHelperScr.Staters.Idle;
					}
					MakeCombatBlowiePrepM(true);
				}
			}
		}
	}
	
	private void BlowieHintingM()
	{
		EnemyAnimator.AnimationCompleted = BlowieHintingDelgator;
	}
	
	/// <summary>
	/// When the hint clip ends, the attack clip starts and the attack lasts Values[20]..Values[21]
	/// seconds from now, stored in Values[0].
	/// </summary>
	private void BlowieHintingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		if(PlayerLeft && !PlayerRight)
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[11].Text);
		}
		else
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[10].Text);
		}
		
		Values[1].ParamValue = Time.time;
		Values[0].ParamValue = 
			Values[1].ParamValue + Random.Range(Values[20].ParamValue,
				Values[21].ParamValue);
		CurrCombatState = CombatStates.Attacking;
	}
	
	/// <summary>
	/// Waits for the Values[0] deadline. After it, there are three cases. An enabled, non-Filled
	/// helper leads to Hinting. A Filled helper leads to OtherAttacking, lasting
	/// Values[24]..Values[25]. A disabled helper is enabled, and the enemy moves to Hinting.
	/// Without a helper component the enemy stays Prepping.
	/// </summary>
	private void BlowiePreppingM()
	{
		if(Time.time > Values[0].ParamValue)
		{
			if(this.GetComponent<BlowieSuckingHelperScr>())
			{
				
				BlowieSuckingHelperScr BSHS = this.GetComponent<BlowieSuckingHelperScr>();
				
				if(BSHS.enabled)
				{					
					if(BSHS.CurrState != BlowieSuckingHelperScr.Staters.Filled)
					{
						// Zeroing Values[7] makes the float methods re-roll their offsets on their
						// next call, since Time.time is then greater than it.
						Values[7].ParamValue = 0;
						
						if(PlayerLeft && !PlayerRight)
						{
							Trackington.MakeAnimPlay(EnemyAnimator, Anims[9].Text);
						}
						else
						{
							Trackington.MakeAnimPlay(EnemyAnimator, Anims[8].Text);
						}
						
						CurrCombatState = CombatStates.Hinting;
					}
					else
					{
						if(PlayerLeft && !PlayerRight)
						{
							Trackington.MakeAnimPlay(EnemyAnimator, Anims[19].Text);
						}
						else
						{
							Trackington.MakeAnimPlay(EnemyAnimator, Anims[18].Text);
						}
						
						Values[17].ParamValue = 0;
						
						Values[1].ParamValue = Time.time;
						Values[0].ParamValue = 
							Values[1].ParamValue + Random.Range(Values[24].ParamValue,
								Values[25].ParamValue);
						
						CurrCombatState = CombatStates.OtherAttacking;
					}
				}
				else
				{
					Values[7].ParamValue = 0;
					
					
					if(PlayerLeft && !PlayerRight)
					{
						Trackington.MakeAnimPlay(EnemyAnimator, Anims[9].Text);
					}
					else
					{
						Trackington.MakeAnimPlay(EnemyAnimator, Anims[8].Text);
					}
					
					CurrCombatState = CombatStates.Hinting;
					BSHS.enabled = true;
				}
			}
		}
		else
		{
			// While waiting, the enemy plays its idle clip. AttackLimiter latches to 1 when the
			// player swings a sword or hammer and clears when the player is back to selecting.
			if(PlayerLeft && !PlayerRight)
			{
				Trackington.MakeAnimPlay(EnemyAnimator, Anims[1].Text);
			}
			else
			{
				Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
			}
			
			if(Player.GetComponent<Explore_Movement>().IsAttacking)
			{
				if(Player.GetComponent<Explore_Movement>().Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Sword
				   || 
				   Player.GetComponent<Explore_Movement>().Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Hammer)
				{
					if(AttackLimiter == 0)
					{
						AttackLimiter = 1;
					}
				}
			}
			
			if(Player.GetComponent<Explore_Movement>().Fight_States == Explore_Movement.Fighting_States.Selecting && AttackLimiter != 0)
			{
				AttackLimiter = 0;
			}
			
		}
	}
	
	/// <summary>
	/// Values[7] holds the next re-roll time. Each time it passes, new offsets are drawn within
	/// ±Values[12] horizontally and ±Values[13] vertically, and the next re-roll is set
	/// Values[8]..Values[9] later.
	/// </summary>
	private void FarBlowieFloatM()
	{		
		if(SettedPlayerStartPos)
		{
			
			Vector3 PositioningV3 = transform.position;
			
			if(Time.time > Values[7].ParamValue)
			{
				Values[14].ParamValue = Random.Range(-Values[12].ParamValue,
					Values[12].ParamValue);
				Values[15].ParamValue = Random.Range(-Values[13].ParamValue,
					Values[13].ParamValue);
				
				Values[7].ParamValue = Time.time + Random.Range(Values[8].ParamValue,
					Values[9].ParamValue);
			}
			
			// The sign is +1 when the enemy is right of the player and -1 otherwise. It applies
			// only to the horizontal term, so the sideways offset mirrors with the player's side.
			Vector3 TeleportArray = CombatStartPos
				+ transform.up * (Values[11].ParamValue + Values[15].ParamValue)
				+ transform.right * (Values[10].ParamValue + Values[14].ParamValue)
					* (transform.position.x > Player.transform.position.x ? 1 : -1);

			
			// Lerp covers the fraction Values[16] of the remaining gap per call. For example, 0.1
			// closes 10% of the distance each frame, easing toward the target.
			PositioningV3 = Vector3.Lerp(PositioningV3, TeleportArray, Values[16].ParamValue);
			
			transform.position = PositioningV3;
		}
	}
	
	/// <summary>
	/// Same approach as the far float, but with a vertical offset only. Before the start position
	/// is set, the enemy is held still by zeroing its velocity and MovementVector.
	/// </summary>
	private void CloseBlowieFloatM()
	{
		if(SettedPlayerStartPos)
		{
			Vector3 PositioningV3 = transform.position;
			
			if(Time.time > Values[7].ParamValue)
			{
				Values[15].ParamValue = Random.Range(-Values[13].ParamValue,
					Values[13].ParamValue);
				
				Values[7].ParamValue = Time.time + Random.Range(Values[8].ParamValue,
					Values[9].ParamValue);
			}
			
			Vector3 TeleportArray = CombatStartPos
				+ transform.up * Values[15].ParamValue;

			
			PositioningV3 = Vector3.Lerp(PositioningV3, TeleportArray, Values[16].ParamValue);
			
			transform.position = PositioningV3;
		}
		else
		{
			rigidbody.velocity = Vector3.zero;
			MovementVector = Vector3.zero;
		}
	}
	
	private void BlowieDodgingM()
	{
		EnemyAnimator.AnimationCompleted = BlowieDodgeDelgator;
	}

	private void BlowieDodgeDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{		
		// After a dodge from Friendly, a fresh attack timer starts. Otherwise the earlier deadline
		// is kept, so a dodge does not postpone a pending attack.
		if(PreCombatState == CombatStates.Friendly)
		{
			MakeCombatBlowiePrepM(true);
		}
		else
		{
			MakeCombatBlowiePrepM(false);
		}
	}
	
	private void BlowieFriendlyM()
	{
		Explore_Movement BHG_Explorer = Player.GetComponent<Explore_Movement>();
		// Only a non-sword, non-hammer attack turns a friendly Blowie into combat prep; sword and
		// hammer swings leave it friendly.
		if(BHG_Explorer.IsAttacking)
		{
			if(BHG_Explorer.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Sword
			   || BHG_Explorer.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Hammer)
			{
			}
			else
			{
				MakeCombatBlowiePrepM(true);
			}
		}
	}
	
	public void MakeBlowieDodgeM()
	{
		this.collider.isTrigger = false;
		
		if(PlayerLeft && !PlayerRight)
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[7].Text);
		}
		else
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[6].Text);
		}
		
		transform.rotation = Quaternion.Euler(Vector3.zero);

		CurrCombatState = CombatStates.Responding; 
	}
	
	/// <summary>
	/// With Resetter true, Values[1] gets now and Values[0] gets an attack deadline
	/// AttackTimes[0]..AttackTimes[1] later; with false, the old deadline stands. The rotation is
	/// zeroed so the enemy leaves upright.
	/// </summary>
	public void MakeCombatBlowiePrepM(bool Resetter)
	{		
		this.collider.isTrigger = false;
		
		if(PlayerLeft && !PlayerRight)
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[1].Text);
		}
		else
		{
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
		}
		
		if(Resetter)
		{
			Values[1].ParamValue = Time.time;
			Values[0].ParamValue = 
				Values[1].ParamValue + Random.Range(AttackTimes[0],AttackTimes[1]);
		}
		
		transform.rotation = Quaternion.Euler(Vector3.zero);
		CurrCombatState = CombatStates.Prepping;
	}
	
	private void ItzyStuckM()
	{
		EnemyAnimator.Play(Anims[2].Text);
				
		// Itzy's stuck deadline lives in Values[1], set by MakeItzyStuckM from
		// Values[20]..Values[21], not in Values[0].
		if(Time.time > Values[1].ParamValue)
		{
			MakeCombatItzyPrepM(true);
		}
	}  
	
	public void MakeItzyStuckM()
	{	
		Values[1].ParamValue = Time.time + Random.Range(Values[20].ParamValue,
			Values[21].ParamValue);
		CurrCombatState = CombatStates.Responding;
	}
	
	private void ItzyActMoverAndManagerM(float Speeder)
	{
		// MothLaunchVect is normalized when it is chosen, so Speeder acts as the speed in units
		// per second.
		rigidbody.velocity = MothLaunchVect * Speeder;
	}
	
	private void ItzyAttackingM()
	{		
		if(AttackLimiter == 0)
		{
			// Fires once, on the first frame at or past the damage frame; AttackLimiter blocks
			// repeats until the hint callback resets it. Indices up to (Count-1)/2 spawn the
			// primary projectile. With Count 4 that is 0 and 1; with Count 5 it is 0 to 2.
			if(EnemyAnimator.CurrentFrame >= Attacks[AttackNumber].AnimDamageFrame)
			{
				if(AttackNumber <= (Attacks.Count - 1) / 2)
				{
					ObjectPool.Spawn(ProjectilePrefab, DecoyExplosion.transform.position);
				}
				else
				{
					ObjectPool.Spawn(SecondaryProjectileFab, DecoyExplosion.transform.position);
				}
				AttackLimiter = 1;
			}
		}
		
		EnemyAnimator.AnimationCompleted = ItzyAttackingDelgator;
	}
	
	private void ItzyAttackingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		MakeCombatItzyPrepM(true);	
	}
	
	private void ItzyHintingM()
	{
		EnemyAnimator.AnimationCompleted = ItzyHintingDelgator;
	}
	
	private void ItzyHintingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimLeft);
		AttackLimiter = 0;
		CurrCombatState = CombatStates.Attacking;
	}
	
	private void ItzyPreppingM()
	{
		EnemyAnimator.Play(Anims[0].Text);
		
		// Once the deadline passes, the attack is chosen. It is index 0 when the player's fight
		// state is OtherFigthing, otherwise random. Stamina is charged at choice time, before the
		// attack plays.
		if(Time.time > Values[0].ParamValue)
		{
			if(Player.GetComponent<Explore_Movement>().Fight_States == Explore_Movement.Fighting_States.OtherFigthing)
			{
				AttackNumber = 0;
			}
			else
			{
				AttackNumber = Trackington.RandomizerMethod(Attacks.Count,0,Attacks.Count * 1000,0);
			}
			
			CurrStamina -= Attacks[AttackNumber].StaminaConsume;
			
			EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimLeft);
			
			CurrCombatState = CombatStates.Hinting;
		}		
	}
	
	private void FriendlyItzyM()
	{
		EnemyAnimator.Play(Anims[0].Text);
		
		// A trigger collider and a disabled BoxCollider let the player pass through a friendly
		// Itzy. Any player attack starts combat.
		this.collider.isTrigger = true;
		if(this.GetComponent<BoxCollider>().enabled)
		{
			this.GetComponent<BoxCollider>().enabled = false;
		}
		
		if(Player.GetComponent<Explore_Movement>().IsAttacking)
		{
			MakeCombatItzyPrepM(true);
		}
	}
	
	private void MakeCombatItzyPrepM(bool Resetter)
	{		
		EnemyAnimator.Play(Anims[0].Text);
		
		// Unlike the Blowie prep, only Values[0] is set here; Values[1] is left as it was.
		if(Resetter)
		{
			Values[0].ParamValue = 
				Time.time + Random.Range(AttackTimes[0],AttackTimes[1]);
		}
		
		CurrCombatState = CombatStates.Prepping;
	}
	
	/// <summary>
	/// Maps an angle in degrees to an offset whose components are linear InverseLerp fractions
	/// within each 90-degree quadrant, then scales it by Values[11]. For example, 45 gives (0.5,
	/// 0.5) and 300 gives (0.333, -0.667), so the length is not constant.
	/// </summary>
	private Vector3 AnglesPrinterM(float Angle)
	{
		float FloatX = 0, FloatY = 0;
		Vector3 Orientation = new Vector3 (1,1,0);
		
		if(Angle > 0 && Angle <= 90)//left,up
		{
			FloatX = Mathf.InverseLerp(90,0, Angle);
			FloatY = Mathf.InverseLerp(0,90, Angle);
			
			Orientation = new Vector3(Orientation.x * FloatX, Orientation.y * FloatY,0);
		}
		else if(Angle > 90 && Angle <= 180)//right, up
		{
			FloatX = Mathf.InverseLerp(90,180, Angle);
			FloatY = Mathf.InverseLerp(180,90, Angle);
			
			Orientation = new Vector3(Orientation.x * -FloatX, Orientation.y * FloatY,0);
		}
		else if(Angle > 180 && Angle <= 270)//right, down
		{
			FloatX = Mathf.InverseLerp(270,180, Angle);
			FloatY = Mathf.InverseLerp(180,270, Angle);
			
			Orientation = new Vector3(Orientation.x * -FloatX, Orientation.y * -FloatY,0);
		}
		else if(Angle > 270 && Angle <= 360)//left, down
		{
			FloatX = Mathf.InverseLerp(270,360, Angle);
			FloatY = Mathf.InverseLerp(360,270, Angle);
			
			Orientation = new Vector3(Orientation.x * FloatX, Orientation.y * -FloatY,0);
		}
		
		Orientation *= Values[11].ParamValue;
		
		return Orientation;
	}
	
	/// <summary>
	/// Removes only consecutive duplicates by comparing each entry with the last distinct one.
	/// Because the comparison starts from zero, a leading zero vector is dropped too. Removal runs
	/// back to front so the stored indices stay valid: [a,a,b,a] becomes [a,b,a].
	/// </summary>
	private void VectorsCleaningM(ref List<Vector3> ArrVects)
	{
		Vector3 LocalCoords = Vector3.zero;
		List<int> Centinellas = new List<int>();
		for(int i = 0; i < ArrVects.Count; i++)
		{
			if(LocalCoords == ArrVects[i])
			{
				Centinellas.Add(i);
			}
			else
			{
				LocalCoords = ArrVects[i];
			}
		}
		for(int i = Centinellas.Count - 1; i >= 0; i--)
		{
			ArrVects.RemoveAt(Centinellas[i]);
		}
	}
	
	/// <summary>
	/// The method has three stages. With no direction yet, it casts forward Values[3] and picks the
	/// hit object's up or down. After the Values[4] time, it picks any direction other than the
	/// current one. After Values[5], it also rejects the exact reverse and restarts both timers.
	/// </summary>
	private void ItzyMoveVectorFinderM()
	{
		// Holds the current time, not a frame delta; every timer here is compared against it.
		float DeltaTime = Time.time;
		List<Vector3> KeepArrVectors = new List<Vector3>();
		
		if(MothLaunchVect == Vector3.zero)
		{
			if(Physics.Linecast(transform.position, 
					transform.position + transform.forward * Values[3].ParamValue, out hit, CastingMask.value) )
			{					
				FindAndAddItzyVects(ref KeepArrVectors, hit.collider);
				
				int Picker = Trackington.RandomizerMethod(KeepArrVectors.Count, 0, KeepArrVectors.Count * 1000, 0);
				MothLaunchVect = KeepArrVectors[Picker];
				MothLaunchVect = MothLaunchVect.normalized;
				Values[4].ParamValue = DeltaTime + Random.Range(Values[6].ParamValue,
					Values[7].ParamValue);
			}
		}
		else if(DeltaTime > Values[4].ParamValue)
		{
			Vector3 StartPosition = transform.position;
			Vector3 CoordCrafter = new Vector3();
			
			bool Checker = false;
			
			// Samples every Values[10] degrees up to 360; a step of 45 gives 8 probe points. The
			// step must be positive or the loop never ends.
			for(float ArcAngle = Values[10].ParamValue; ArcAngle <= 360; 
				ArcAngle += Values[10].ParamValue)
			{
				CoordCrafter = StartPosition + AnglesPrinterM(ArcAngle);
				
				if(Physics.Linecast(CoordCrafter, 
					CoordCrafter + transform.forward * Values[3].ParamValue, out hit, CastingMask.value) )
				{
					FindAndAddItzyVects(ref KeepArrVectors, hit.collider);
					
					if(!Checker)
					{
						Checker = true;
					}
				}
			}
			
			if(Checker)
			{
				VectorsCleaningM(ref KeepArrVectors);
				
				int Picker = Trackington.RandomizerMethod(KeepArrVectors.Count, 0, KeepArrVectors.Count * 1000, 0);
				
				// If the pick matches the current direction, nothing changes and the timer is not
				// renewed, so the search repeats on the next call.
				if(KeepArrVectors[Picker] != MothLaunchVect)
				{
					MothLaunchVect = KeepArrVectors[Picker];
					MothLaunchVect = MothLaunchVect.normalized;
					Values[4].ParamValue = DeltaTime + Random.Range(Values[6].ParamValue,
						Values[7].ParamValue);
				}
			}
		}
		else if(DeltaTime > Values[5].ParamValue)
		{
			Vector3 StartPosition = transform.position;
			Vector3 CoordCrafter = new Vector3();
			
			bool Checker = false;
			
			for(float ArcAngle = Values[10].ParamValue; ArcAngle <= 360; 
				ArcAngle += Values[10].ParamValue)
			{
				CoordCrafter = StartPosition + AnglesPrinterM(ArcAngle);
				
				if(Physics.Linecast(CoordCrafter, 
					CoordCrafter + transform.forward * Values[3].ParamValue, out hit, CastingMask.value) )
				{
					FindAndAddItzyVects(ref KeepArrVectors, hit.collider);
					
					if(!Checker)
					{
						Checker = true;
					}
				}
			}
			
			if(Checker)
			{
				VectorsCleaningM(ref KeepArrVectors);
				
				int Picker = Trackington.RandomizerMethod(KeepArrVectors.Count, 0, KeepArrVectors.Count * 1000, 0);
				
				// The reverse direction is also rejected, so this stage cannot simply flip the
				// movement.
				if(KeepArrVectors[Picker] != MothLaunchVect && KeepArrVectors[Picker] != -MothLaunchVect)
				{
					MothLaunchVect = KeepArrVectors[Picker];
					MothLaunchVect = MothLaunchVect.normalized;
					Values[4].ParamValue = DeltaTime + Random.Range(Values[6].ParamValue,
						Values[7].ParamValue);
					
					Values[5].ParamValue = DeltaTime + Random.Range(Values[8].ParamValue,
						Values[9].ParamValue);
				}
			}
		}
	}
	
	private void FindAndAddItzyVects(ref List<Vector3> ArrVects, Collider FoundColl)
	{
		Vector3[] DirsArr = ItzyFoundCollDirsTurner(FoundColl.gameObject.transform);
		for(int i = 0; i < DirsArr.Length; i++)
		{
			ArrVects.Add(DirsArr[i]);
		}
	}
	
	/// <summary>
	/// Each hit yields two candidates, its up and down axes, so Itzy always travels parallel to
	/// some hit object's up axis.
	/// </summary>
	private Vector3[] ItzyFoundCollDirsTurner(Transform Formax)
	{	// vector Up Y, Y
		Vector3[] DirArray = new Vector3[2];
		
		DirArray[0] = Formax.up;
		DirArray[1] = -Formax.up;
		
		return DirArray;
	}
	
	/// <summary>
	/// Steps through the hide states. Hidden starts the rising clip once Anims[0] is playing.
	/// RisingDecoy and DecoyHide wait on completion callbacks. DecoySet starts hiding after the
	/// Values[0] deadline.
	/// </summary>
	private void ZompoDecoyM()
	{		
		switch(CurrHideState)
		{
			case HideStates.Hidden:
			if(EnemyAnimator.IsPlaying(Anims[0].Text))
			{
				EnemyAnimator.Play(Anims[4].Text);
				CurrHideState = HideStates.RisingDecoy;
			}
			break;
			
			case HideStates.RisingDecoy:
			
			// The callback is reassigned every call while rising; assigning the same method again
			// only replaces it.
			EnemyAnimator.AnimationCompleted = ZompoDecoyRisingDelegate;
			
			break;
			
			case HideStates.DecoySet:
			if(Time.time > Values[0].ParamValue)
			{
				EnemyAnimator.Play(Anims[6].Text);
				CurrHideState = HideStates.DecoyHide;
			}
			break;
			
			case HideStates.DecoyHide:
			
			EnemyAnimator.AnimationCompleted = ZompoAttackDelgator;
			
			break;
		}
		
		Explore_Movement BHG_Explorer = Player.GetComponent<Explore_Movement>();
		
		// In any hide state, a non-slingshot player attack during the Attacking fight state sets
		// off the explosion and hides the enemy.
		if(BHG_Explorer.IsAttacking && BHG_Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking 
		   && BHG_Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Slingshot)
		{
			// The explosion method also calls MakeHiddenZompoM, so this path hides the enemy twice
			// in a row.
			NewDecoyExplosionDoer();
			MakeHiddenZompoM();
		}
	}

	private void NewDecoyExplosionDoer()
	{
		// The sound plays only when the explosion is first activated, so repeated calls do not
		// replay it; the hiding still runs on every call.
		if(!DecoyExplosion.activeInHierarchy)
		{
			DecoyExplosion.SetActive(true);
			
			Trackington.PlayOneShotOnSpecific(audio, ChargeSound);
		}

		MakeHiddenZompoM();
	}
}
