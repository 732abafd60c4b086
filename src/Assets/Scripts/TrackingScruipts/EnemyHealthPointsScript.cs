/*
 * Runs the per-state combat behaviour of several enemy types (Pvt Salty, Larvie and Ant Rover in
 * full, plus hurt and recovery handling for others) and the kill path that ends a fight. Each
 * handler picks a left or right clip from PlayerLeft and PlayerRight and moves CurrCombatState on,
 * either by polling Time.time against a deadline or by setting a tk2d AnimationCompleted callback
 * that switches state when the current clip ends. Values[] slots are shared state: Values[0] is
 * usually the current deadline, Values[1] its start time (or a second deadline), and higher slots
 * are tuning numbers. AttackLimiter acts as a once-per-attack latch, and PreCombatState records
 * the state that hurt handlers return to.
 */
using UnityEngine;

public partial class EnemyHealthPointsScript : MonoBehaviour {
	
	/// <summary>
	/// AnimationCompleted callback: spends stamina, resets the hit latch, records CombatStartPos
	/// and picks the movement state by side; if both side flags are true, the right branch runs
	/// second and wins.
	/// </summary>
	void TacklePreppingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		collider.isTrigger = true;
		// Mathf.RoundToInt rounds halves to even, so a cost of 2.5 takes 2 stamina and 3.5 takes
		// 4.
		CurrStamina -= Mathf.RoundToInt(Values[11].ParamValue);
		AttackLimiter = 0;
		BlowParticles.SetActive(true);
		
		CombatStartPos = transform.position;
		AttackHelper = true;
		
		if(PlayerLeft){
			EnemyAnimator.Play(Anims[12].Text);//Toblows
			CurrCombatState = CombatStates.MovingIn;
		}
		
		if(PlayerRight){
			EnemyAnimator.Play(Anims[13].Text);//Toblows
			CurrCombatState = CombatStates.MovingOut;
		}
		Trackington.TrySinglePlayOnObjtOrSecond(gameObject, AttackSound);
	}
	
	void PvtSaltyTackleHoldingM(){
		// Values[0] is the deadline set by MakeSaltyPrepM, PvtSaltyIdleM or SpittingDelgator;
		// until Time.time passes it, the idle clip is replayed.
		if(Time.time > Values[0].ParamValue){
			if(PlayerLeft){
				EnemyAnimator.Play(Anims[10].Text);//Unblows
			}
			if(PlayerRight){
				EnemyAnimator.Play(Anims[11].Text);//Unblows
			}
			CurrCombatState = CombatStates.OtherAttacking;
		}else{
			if(PlayerLeft){
				EnemyAnimator.Play(Anims[0].Text);//Idle
			}
			if(PlayerRight){
				EnemyAnimator.Play(Anims[1].Text);//Idle
			}
		}
	}

	void PvtSaltySpittingM(){//Reaction 0:Salty Determintion, 1: Animation, 2: Shield Aiming, 3:Shooting
		// The AttackLimiter latch lets only one projectile spawn per spit, on the first call where
		// the clip has reached frame Values[7].
		if(AttackLimiter == 0 && EnemyAnimator.CurrentFrame >= Values[7].ParamValue){//7
			if(PlayerLeft){
				// The horizontal offset Values[8] is mirrored by side, and the small negative z
				// keeps the projectile's depth apart from the enemy's.
				ObjectPool.Spawn(ProjectilePrefab, transform.position + new Vector3(-Values[8].ParamValue, Values[9].ParamValue, -0.0001f));//8 9
			}
			if(PlayerRight){
				ObjectPool.Spawn(ProjectilePrefab, transform.position + new Vector3(Values[8].ParamValue, Values[9].ParamValue, -0.0001f));
			}
			AttackLimiter = 1;
		}
		// The callback is reassigned on every call, so SpittingDelgator runs when the spit clip
		// finishes.
		EnemyAnimator.AnimationCompleted = SpittingDelgator;
	}

	void SpittingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		Values[1].ParamValue = Time.time;//1
		// Schedules the next decision, for example Time.time 10 with a range of 1 to 3 gives a
		// deadline between 11 and 13 (the float Random.Range includes both ends).
		Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);//5 6
		CurrCombatState = CombatStates.Responding;
	}
	
	void PvtSaltySpitHintingM(){
		// Waits for the hint clip to end, then SpittingPrepDelgator starts the spit.
		EnemyAnimator.AnimationCompleted = SpittingPrepDelgator;
	}
	
	void SpittingPrepDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		if(PlayerLeft){
			EnemyAnimator.Play(Anims[16].Text);//Toblocc
		}
		if(PlayerRight){
			EnemyAnimator.Play(Anims[17].Text);//Toblocc
		}
		Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Sounds[0].Clip);
		// Clears the latch so PvtSaltySpittingM can spawn exactly one projectile during the new
		// clip.
		AttackLimiter = 0;
		CurrCombatState = CombatStates.Attacking;
	}

	void PvtSaltyPreppingM(){//Reaction 0:Salty Determintion, 1: Animation, 2: Shield Aiming, 3:Shooting
		if(Time.time > Values[0].ParamValue){
			// Gives a float from 0 to 100 in hundredths, used as a percentage against Values[17];
			// with Values[17] at 30, a roll of 2500 (25) hints a spit, and 5000 (50) takes the
			// other attack.
			float RanNum = Random.Range(0f, 10000f) * 0.01f;
			if (RanNum <=  Values[17].ParamValue){//17	
				if(PlayerLeft){
					EnemyAnimator.Play(Anims[14].Text);//Toblockc
				}
				if(PlayerRight){
					EnemyAnimator.Play(Anims[15].Text);//Toblockc
				}
				Trackington.TrySinglePlayOnObjtOrSecond(gameObject, ExtraSound);
				CurrCombatState = CombatStates.Hinting;
			}else{
				if(PlayerLeft){
					EnemyAnimator.Play(Anims[10].Text);//Unblocc
				}
				if(PlayerRight){
					EnemyAnimator.Play(Anims[11].Text);//Unblocc
				}
				CurrCombatState = CombatStates.OtherAttacking;
			}
		}else{
			if(PlayerLeft){
				EnemyAnimator.Play(Anims[0].Text);//Idle
			}
			if(PlayerRight){
				EnemyAnimator.Play(Anims[1].Text);//Idle
			}
		}
	}
	
	/// <summary>
	/// Stays idle until the player's start position is set and the player attacks with the sword,
	/// then schedules prepping after a random delay in Values[3] to Values[4].
	/// </summary>
	void PvtSaltyIdleM(){
		if(PlayerLeft){
			EnemyAnimator.Play(Anims[0].Text);//Idle
		}
		if(PlayerRight){
			EnemyAnimator.Play(Anims[1].Text);//Idle
		}
		if(SettedPlayerStartPos){
			Explore_Movement ExploreRef = Player.GetComponent<Explore_Movement>();
			if(ExploreRef.IsAttacking && ExploreRef.Attack_HUD_Select == Explore_Movement.Attack_HUD_Objects.Sword){
				Values[1].ParamValue = Time.time;
				Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);//default 3, 4
				CurrCombatState = CombatStates.Prepping;
			}
		}
	}
	
	//Inter Post Events------------------//
	void GeneralKillM(){
		//Stop Audio Sources------------------//
		if(gameObject.audio){
			// Stops every AudioSource on the object, not just the first one that gameObject.audio
			// returns.
			for(int i = 0; i < GetComponents<AudioSource>().Length ; i ++){
				GetComponents<AudioSource>()[i].Stop();
			}
		}
		
		// A Monitor skips the particles, bonus flags, victory check and switch to Friendly, so its
		// combat state stays as it is.
		if(TypeOfEnemy == TypesOfEnemies.Monitor){
			
		}else{
			if(BlowParticles != null && BlowParticles.particleSystem){
				BlowParticles.particleSystem.Stop();
			}
			//If bonus
			if(ExpTimer > 0){
				Bonuser.BonusExp = true;
			}
			if(ItemTimer > 0){
				Bonuser.BonusItem = true;
			}
			// Cash bonus by remaining CashTimer: with TimeForCash 20, a timer of 12 gives 1, 7
			// gives 2, 3 gives 4, and -1 first gets 4 and is then overwritten with 0 by the last
			// check, so that check must stay last.
			if(CashTimer >= TimeForCash/2){
				Bonuser.CashFraction = 1;
			}
			if(CashTimer >= TimeForCash/4 && CashTimer < TimeForCash/2){
				Bonuser.CashFraction = 2;
			}
			if(CashTimer < TimeForCash/4){
				Bonuser.CashFraction = 4;
			}
			if(CashTimer < 0){
				Bonuser.CashFraction = 0;
			}
			// Runs the victory check before this enemy becomes Friendly.
			VictoryCheckerM();
			CurrCombatState = CombatStates.Friendly;
		}
		
	}//KillMethod
	#region OtherAggregatedMethods
	/// <summary>
	/// Only ItzySpiders can block victory, and only while another ItzySpider tagged Enemy is still
	/// InCombat; every other type ends combat at once, which eases the music and enables the
	/// camera's CombatEnderEffectScr.
	/// </summary>
	void VictoryCheckerM(){//For when Combat enders
		bool VanquishEval = true;
		if(TypeOfEnemy == TypesOfEnemies.ItzySpider){
			GameObject[] AllEnemies = GameObject.FindGameObjectsWithTag("Enemy");
			if(AllEnemies.Length > 0){
				for(int i = 0; i < AllEnemies.Length; i++){
					if(AllEnemies[i] != null && AllEnemies[i].GetComponent<EnemyHealthPointsScript>()){
						EnemyHealthPointsScript AllEnemiesHealthRef = AllEnemies[i].GetComponent<EnemyHealthPointsScript>();
						
						// The gameObject comparison leaves the dying spider out of its own count.
						if(AllEnemiesHealthRef.TypeOfEnemy == TypesOfEnemies.ItzySpider && AllEnemiesHealthRef.gameObject != gameObject && AllEnemiesHealthRef.InCombat){
							VanquishEval = false;
						}
					}
				}
			}
		}
		
		if(VanquishEval){
			//MusicAdjustment------------------//
			Trackington.MakeMusicReduxM(true);
			GameObject.FindWithTag("MainCamera").GetComponent<CombatEnderEffectScr>().enabled = true;	
		}
	}
	#endregion
	
	void LarvieAttackingM(){
		// On the first call at or past the attack frame Values[10], hands the Larvie over to
		// KamikaseDeathScript and then disables this component.
		if(AttackLimiter == 0 && EnemyAnimator.CurrentFrame >= Mathf.RoundToInt(Values[10].ParamValue)){//Currennt frame equal to attacking frame
			GetComponent<KamikaseDeathScript>().Defeated = false;
			GetComponent<KamikaseDeathScript>().enabled = true;
			rigidbody.useGravity = false;
			// Removing the Enemy tag hides this object from FindGameObjectsWithTag("Enemy")
			// lookups such as the one in VictoryCheckerM.
			gameObject.tag = "Untagged";
			if(InCombat){
				// Tosses the player along the normalized direction from the enemy to the player,
				// using Values[8] and Values[9] as the two force values.
				Trackington.PlayerDamageAndTossUp(Player, AttackPower, (Player.transform.position - transform.position).normalized, Values[8].ParamValue, Values[9].ParamValue);//8 9
			}
			AttackLimiter = 1;
			this.enabled = false;	
		}	
	}
	
	void LarvieMovingInM(){
		EnemyAnimator.AnimationCompleted = LarvieMoveInDelgator;
	}
	
	void LarvieMoveInDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		CurrCombatState = CombatStates.Prepping;	
	}
	
	void LarvieTunedAroundM(){//Reaction 0:Larvie Determintion, 1: Horizontal Determination, 2: Circling Animation, 3:Circling
		// Values[1] here is the deadline set by LarvieMoveOutDelgator, not a start time; until it
		// passes, the idle clip plays.
		if(Time.time > Values[1].ParamValue){
			if(PlayerLeft){
				Trackington.MakeAnimPlay(EnemyAnimator, Anims[11].Text);
			}
			if(PlayerRight){
				Trackington.MakeAnimPlay(EnemyAnimator, Anims[10].Text);
			}
			CurrCombatState = CombatStates.MovingIn;
		}else{
			if(PlayerLeft){
				Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
			}
			if(PlayerRight){
				Trackington.MakeAnimPlay(EnemyAnimator, Anims[1].Text);
			}
		}		
	}
	
	void LarvieMovingOutM(){
		EnemyAnimator.AnimationCompleted = LarvieMoveOutDelgator;
	}
	
	void LarvieMoveOutDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		// Sets the wait as now plus a random Values[4] to Values[5] seconds, which
		// LarvieTunedAroundM checks.
		Values[1].ParamValue = Time.time + Random.Range(Values[4].ParamValue, Values[5].ParamValue);//4 5
		CurrCombatState = CombatStates.OtherAttacking;
	}
	
	void LarvieHintingM(){//Reaction 0:Larvie Determintion, 1: Horizontal Determination, 2: Circling Animation, 3:Circling
		EnemyAnimator.AnimationCompleted = LarvieHintingDelgator;		
	}
	
	void LarvieHintingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){//Reaction 0:Larvie Determintion, 1: Horizontal Determination, 2: Circling Animation, 3:Circling
		// Values[6] counts finished hints and Values[7] is the limit; with the count reset to 0
		// and a limit of 2, the first two hints add 1 and go back to prepping, and the third hint
		// charges.
		if(Values[6].ParamValue >= Values[7].ParamValue){//6 7
			if(PlayerLeft){
				EnemyAnimator.Play(Anims[3].Text);//ChargingRight		
			}
			if(PlayerRight){
				EnemyAnimator.Play(Anims[2].Text);//ChargingLeft
			}
			AttackLimiter = 0;
			CurrCombatState = CombatStates.Attacking;
		}else{
			// Restarts the prepping wait, Values[2] to Values[3] seconds from now.
			Values[1].ParamValue = Time.time;//!@1
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue, Values[3].ParamValue);//@0 2 3
			Values[6].ParamValue = Values[6].ParamValue + 1;
			CurrCombatState = CombatStates.Prepping;
		}
	}
	
	void LarviePreppingM(){//Reaction 0:Larvie Determintion, 1: Horizontal Determination, 2: Circling Animation, 3:Circling
		// After the Values[0] deadline, plays the charge wind-up clip and enters Hinting; before
		// it, idles and watches for a sling stone.
		if(Time.time > Values[0].ParamValue){//Horizontal eval!!
			
			if(PlayerLeft){
				EnemyAnimator.Play(Anims[5].Text);//PreLarvieRight
			}
			if(PlayerRight){
				EnemyAnimator.Play(Anims[4].Text);//PreLarvieLeft
			}
			
			Trackington.TrySinglePlayOnObjtOrSecond(gameObject, ChargeSound);
			CurrCombatState = CombatStates.Hinting;
		}else{
			if(PlayerLeft){
				Trackington.MakeAnimPlay(EnemyAnimator, Anims[1].Text);
			}
			if(PlayerRight){
				Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
			}
			
			LarvieStoneTurnDetectM();
		}
	}
	
	void LarvieStoneTurnDetectM(){
		// Finds an instantiated stone by Unity's "(Clone)" name suffix; AttackLimiter works as an
		// edge latch, so the Larvie turns once per stone and re-arms only after no stone exists.
		if(GameObject.Find("Sling Stone(Clone)")){
			if(AttackLimiter == 0){//Turneth yon Larve
				if(PlayerLeft){
					Trackington.MakeAnimPlay(EnemyAnimator, Anims[9].Text);//FromLarvieRight
				}
				if(PlayerRight){
					Trackington.MakeAnimPlay(EnemyAnimator, Anims[8].Text);//FromLarvieLeft
				}
				
				//snd
				Trackington.TrySinglePlayOnObjtOrSecond(gameObject, ExtraSound);
				
				CurrCombatState = CombatStates.MovingOut;//!!!!
				AttackLimiter = 1;
			}
		}else{
			AttackLimiter = 0;
		}
	}
	
	/// <summary>
	/// Idles while stunned, then starts a fresh prepping wait once the Values[0] stun deadline
	/// passes.
	/// </summary>
	void AntRoverStunnedM(){
		if(PlayerLeft){
			EnemyAnimator.Play(Anims[11].Text);//IdleLeft	
		}
		if(PlayerRight){
			EnemyAnimator.Play(Anims[10].Text);//IdleRight
		}
		if(Time.time > Values[0].ParamValue){
			MakeAntRoverCombatPrepM(true);
		}	
	}
	
	void AntRoverTiredM(){
		if(PlayerLeft){
			EnemyAnimator.Play(Anims[7].Text);//TiredLeft		
		}
		if(PlayerRight){
			EnemyAnimator.Play(Anims[6].Text);//TiredRight
		}
		// When the tired deadline passes, stamina is refilled to MaxStamina before recovery runs.
		if(Time.time > Values[0].ParamValue){
			CurrStamina = MaxStamina;
			AntRoverRecoveryM();
		}
	}
	
	void AntRoverMovingInM(){
		if(PlayerLeft){
			EnemyAnimator.Play(Anims[5].Text);//MovingRight		
		}
		if(PlayerRight){
			EnemyAnimator.Play(Anims[4].Text);//MovingLeft
		}
		
		// Moves against MothLaunchVect at Values[4] units per second, the reverse of
		// AntRoverMovingOutM's motion.
		transform.Translate(MothLaunchVect * -Values[4].ParamValue * Time.deltaTime);//4
		// Stops once the rover is as close to the player as the stored CombatStartPos.
		if(Vector3.Distance(Player.transform.position, transform.position) <= Vector3.Distance(Player.transform.position, CombatStartPos)){
			MakeAntRoverCombatPrepM(true);
		}
	}
	
	/// <summary>
	/// Records the latest state so the hurt and recovery handlers can return to it.
	/// </summary>
	void AntRoverPreStaterSetterM(){
		if(PreCombatState != CurrCombatState){
			PreCombatState = CurrCombatState;
		}
	}
	
	void AntRoverOtherAttackingM(){
		float CurrTirader = Time.time;
		// The Values[0] deadline ends the ranged phase: the looped sound stops, and the rover
		// either tires if stamina is spent or moves back in.
		if(CurrTirader > Values[0].ParamValue){
			Trackington.AuSourceStopper(audio);
			if(CurrStamina <= 0){
				MakeAntRoverTiredM();
			}else{
				CurrCombatState = CombatStates.MovingIn;
			}
		}else{
			Trackington.PlayLoopedOnSpecific(audio, AttackSound);
			AntRoverStoningM(CurrTirader);
			// When an attack clip ends during the ranged phase, the callback switches back to the
			// moving clip.
			EnemyAnimator.AnimationCompleted = AntRoverOtherAttackingDamageDelgator;
		}
	}
	
	void AntRoverOtherAttackingDamageDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		if(PlayerLeft){
			EnemyAnimator.Play(Anims[4].Text);//MovingLeft
		}
		if(PlayerRight){
			EnemyAnimator.Play(Anims[5].Text);//MovingRight
		}
	}
	
	void AntRoverStoningM(float Tir){
		// Values[1] is the next throw time; a throw needs that time to have passed and more than
		// Values[9] seconds left before Values[0], for example Tir 10, Values[0] 14 and Values[9]
		// 2 throws (4 > 2), but Values[0] 11.5 does not.
		if(Values[1].ParamValue < Tir && Values[0].ParamValue - Tir > Values[9].ParamValue){//8 9
			ObjectPool.Spawn(ProjectilePrefab, transform.position + new Vector3(PlayerRight ? -Values[10].ParamValue : Values[10].ParamValue, Values[11].ParamValue, 0.002f));//10 11
			// Schedules the next throw Values[8] to Values[9] seconds after this one.
			Values[1].ParamValue = Tir + Random.Range(Values[8].ParamValue, Values[9].ParamValue);//8 9
			Trackington.PlayOneShotOnSecondary(ExtraSound);
		}
	}
	
	void AntRoverMovingOutM(){
		if(PlayerLeft){
			EnemyAnimator.Play(Anims[4].Text);//MovingLeft		
		}
		if(PlayerRight){
			EnemyAnimator.Play(Anims[5].Text);//MovingRight
		}
		
		transform.Translate(MothLaunchVect * Values[4].ParamValue * Time.deltaTime);//4
		// Once farther than Values[5] from the player, starts a ranged phase lasting Values[6] to
		// Values[7] seconds.
		if(Vector3.Distance(Player.transform.position, transform.position) > Values[5].ParamValue){//5
			Values[1].ParamValue = Time.time;
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[6].ParamValue, Values[7].ParamValue);//6 7
			if(PlayerLeft){
				EnemyAnimator.Play(Anims[4].Text);//MovingLeft	
			}
			if(PlayerRight){
				EnemyAnimator.Play(Anims[5].Text);//MovingRight
			}
			CurrCombatState = CombatStates.OtherAttacking;
		}
	}
	
	void AntRoverAttackingM(){
		if(PlayerLeft){
			EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimLeft);
		}
		if(PlayerRight){
			EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimRight);
		}
		
		// The latch applies the hit once, on the attack's damage frame.
		if(AttackLimiter == 0 && EnemyAnimator.CurrentFrame == Attacks[AttackNumber].AnimDamageFrame){
			AntRoverAttackM();	
			AttackLimiter = 1;
		}
		
		EnemyAnimator.AnimationCompleted = AntRoverAttackDelgatingM;
	}
	
	void AntRoverAttackDelgatingM(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		// The check on Attacking stops this callback from overriding a Stunned state set by a
		// countered hit during the clip.
		if(CurrCombatState == CombatStates.Attacking){
			if(CurrStamina <= 0){
				MakeAntRoverTiredM();	
			}else{
				MakeAntRoverCombatPrepM(true);
			}
		}
	}
	
	void MakeAntRoverTiredM(){
		if(PlayerLeft){
			EnemyAnimator.Play(Anims[13].Text);//GoingTiredLeft		
		}
		if(PlayerRight){
			EnemyAnimator.Play(Anims[12].Text);//GoingTiredRight
		}
		Values[1].ParamValue = Time.time;
		// The tired time is drawn from TiredTimes[0] to TiredTimes[1].
		Values[0].ParamValue = Values[1].ParamValue + Random.Range(TiredTimes[0], TiredTimes[1]);
		CurrCombatState = CombatStates.Tired;
	}
	
	void AntRoverAttackM(){
		Explore_Movement EploerRef = Player.GetComponent<Explore_Movement>();
		bool HittedArea = false;
		
		// A hit lands only if the player's current battle state is one of the attack's AreasOfHit.
		for(int i = 0; i < Attacks[AttackNumber].AreasOfHit.Length ; i++){
			if(EploerRef.CurrBattleState == Attacks[AttackNumber].AreasOfHit[i]){
				HittedArea = true;
			}
		}
		
		if(HittedArea){
			// Order of outcomes: a counter stuns the rover, an undefended player takes damage, a
			// defended player loads the shield, and a miss regains stamina.
			if(Player.GetComponent<Explore_Movement>().Countering){
				Values[1].ParamValue = Time.time;
				Values[0].ParamValue = Values[1].ParamValue + Random.Range(StunTimes[0], StunTimes[1]);
				
				ShieldCounterPartsM(Attacks[AttackNumber].StaminaRegenOnMiss);
				Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
				CurrCombatState = CombatStates.Stunned;
			}else if(!Player.GetComponent<Explore_Movement>().Defending){
				
				AttackLimiter = 1;//Determinater
				PlayerHeatlhScript PlayerHealthRef = Player.GetComponent<PlayerHeatlhScript>();
				PlayerHealthRef.CurrentHealth -= Attacks[AttackNumber].Damage;
				// Random.Range(0, 100) yields 0 to 99, so a StatusChance of 25 passes for 26 of
				// the 100 outcomes.
				if(Attacks[AttackNumber].AttackType != PlayerHeatlhScript.Statuses.Normal && Random.Range(0, 100) <= Attacks[AttackNumber].StatusChance){
					PlayerHealthRef.CurrStatus = Attacks[AttackNumber].AttackType;
				}
				
				// The guard keeps a player who is already Damaged from re-entering the hurt state.
				if(EploerRef.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged){
					EploerRef.Fight_States = Explore_Movement.Fighting_States.Hurting;
					EploerRef.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
				}
			}else{
				ShieldDamagingM(Attacks[AttackNumber].Damage);
			}
		}else{
			AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
		}	
	}
	
	void AntRoverHintingM(){
		if(PlayerLeft){
			EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimLeft);
		}
		if(PlayerRight){
			EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimRight);
		}
		
		EnemyAnimator.AnimationCompleted = AntRoverHintingDelgator;
	}
	
	void AntRoverHintingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		// Stamina is charged when the wind-up ends, before the attack clip starts.
		CurrStamina -= Attacks[AttackNumber].StaminaConsume;
		AttackLimiter = 0;
		Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Attacks[AttackNumber].AttackSound);	
		CurrCombatState = CombatStates.Attacking;
	}
	
	void AntRoverPreppingM(){
		if(Time.time > Values[0].ParamValue){
			
			// Picks from Attacks.Count + 1 choices; a result at or beyond Attacks.Count stands for
			// the retreat move, not an index into Attacks.
			AttackNumber = Trackington.RandomizerMethod(Attacks.Count + 1, 0, (Attacks.Count + 1) * 1000, 0);
			if(AttackNumber >= Attacks.Count){
				if(PlayerLeft){
					// The retreat direction points the same way as the side flag, and the move
					// also costs Values[12] stamina.
					MothLaunchVect = transform.right;	
				}
				if(PlayerRight){
					MothLaunchVect = -transform.right;
				}
				CurrStamina -= Mathf.RoundToInt(Values[12].ParamValue);
				CurrCombatState = CombatStates.MovingOut;
			}else{
				if(PlayerLeft){
					EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimLeft);
				}
				if(PlayerRight){
					EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimRight);
				}
				Trackington.TrySinglePlayOnObjtOrSecond(gameObject, Attacks[AttackNumber].HintSound);
				CurrCombatState = CombatStates.Hinting;
			}
		}
	}
	
	void AntRoverFriendlyM(){
		//Ant OTW
		if(Player.GetComponent<Explore_Movement>().IsAttacking){
			// An attack by the player ends the friendly state and blocks talking.
			CanTalk = false;
			MakeAntRoverCombatPrepM(true);
		}
	}
	
	void MakeAntRoverCombatPrepM(bool Resetter){
		if(PlayerLeft){
			EnemyAnimator.Play(Anims[1].Text);//OncomingLeft		
		}
		if(PlayerRight){
			EnemyAnimator.Play(Anims[0].Text);//OncomingRigh
		}
		// Passing false keeps the current Values[0] deadline; every call in this file passes true.
		if(Resetter){
			Values[1].ParamValue = Time.time;
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue, Values[3].ParamValue);//2 3
		}
			
		CurrCombatState = CombatStates.Prepping;
	}
	//------------------------------------------------//
	//High Level Functions---------------------------//
	void MothyHurtingM(){
		if(PlayerLeft){
			EnemyAnimator.Play(Anims[6].Text);//IdleLeft	
		}
		if(PlayerRight){
			EnemyAnimator.Play(Anims[7].Text);//IdleRight
		}
		HurtingRecoveryM();
	}
	
	void ElDuroHurtingM(){
		// The hurt clip depends on whether the enemy was in SecondaryIdle before it was hit.
		if(PreCombatState == CombatStates.SecondaryIdle){
			if(PlayerLeft){
				EnemyAnimator.Play(Anims[16].Text);//snorelefthurt!		
			}
			if(PlayerRight){
				EnemyAnimator.Play(Anims[17].Text);//snorerighthurt!
			}
		}else{
			if(PlayerLeft){
				EnemyAnimator.Play(Anims[14].Text);//SpineLeft
			}
			if(PlayerRight){
				EnemyAnimator.Play(Anims[15].Text);//SpineRight
			}
		}
		
		HurtingRecoveryM();
	}
	
	void AntRoverHurtingM(){
		if(PlayerLeft){
			EnemyAnimator.Play(Anims[17].Text);//IdleLeft	
		}
		if(PlayerRight){
			EnemyAnimator.Play(Anims[16].Text);//IdleRight
		}
		
		HurtingRecoveryM();
	}
	
	void PartyGhostHurtingM(){
		if(PlayerLeft){
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[7].Text);//IdleLeft	
		}
		if(PlayerRight){
			Trackington.MakeAnimPlay(EnemyAnimator, Anims[6].Text);//IdleRight
		}
		HurtingRecoveryM();
	}
	
	void LarvieHurtingM(){
		// Because the previous state picks the hurt clip or the first combat setup, PreCombatState
		// must be recorded before hurting starts.
		switch (PreCombatState){
			case CombatStates.Friendly:
				// When first hit while Friendly, the Larvie starts combat: a prepping deadline, a
				// zeroed hint count and kamikaze mode; the new deadline usually keeps
				// HurtingRecoveryM below from firing in the same call.
				Values[1].ParamValue = Time.time;
				Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
				Values[6].ParamValue = 0;
				CurrCombatState = CombatStates.Prepping;
				Kamikazeing = true;
				break;
			case CombatStates.OtherAttacking://Recovery
				if(PlayerLeft){
					EnemyAnimator.Play(Anims[6].Text);//undownLeft	
				}
				if(PlayerRight){
					EnemyAnimator.Play(Anims[7].Text);//undownRight
				}
				break;
			case CombatStates.Prepping:
				if(PlayerLeft){
					// Prepping uses the opposite left and right clips from OtherAttacking.
					EnemyAnimator.Play(Anims[7].Text);//undownRight
				}
				if(PlayerRight){
					EnemyAnimator.Play(Anims[6].Text);//undownLeft	
				}
				break;
		}
		HurtingRecoveryM();
	}
	
	void MonkanHurtingM(){
		if(PreCombatState == CombatStates.SecondaryIdle){
			if(PlayerLeft){
				EnemyAnimator.Play(Anims[18].Text);//circtakeknockbackLeft
			}
			if(PlayerRight){
				EnemyAnimator.Play(Anims[19].Text);//circtakeknockbackRight
			}
		}else{
			if(PlayerLeft){
				EnemyAnimator.Play(Anims[20].Text);//fighttakeknockbackleft
			}
			if(PlayerRight){
				EnemyAnimator.Play(Anims[21].Text);//fighttakeknockbackright
			}
		}
		// Monkan waits on Values[1] rather than the shared Values[0] deadline before recovering.
		if(Time.time > Values[1].ParamValue){//Matchmacker 1
			MonkanRecoveringM();
		}
	}
	
	void BattyHurtingM(){
		EnemyAnimator.Play(Anims[1].Text);//Leftshed!
		HurtingRecoveryM();
	}
	
	void ItzyHurtingM(){
		EnemyAnimator.Play(Anims[1].Text);
		HurtingRecoveryM();
	}
	
	public void MakeSaltyPrepM(){
		Values[1].ParamValue = Time.time;
		Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
		CurrCombatState = CombatStates.Prepping;
	}
	//Low level functions---------------------------//
	void HurtingRecoveryM(){
		// Nothing happens until the Values[0] deadline passes, then recovery is dispatched by
		// enemy type, and the type decides whether the previous state is restored.
		if(Time.time > Values[0].ParamValue){
			switch(TypeOfEnemy){
				case TypesOfEnemies.Aminowanas:
					
					break;
				case TypesOfEnemies.Mothys:
					MakeCombatMothyPrepM();	
					break;
				case TypesOfEnemies.AntRovers:
					AntRoverRecoveryM();
					break;
				case TypesOfEnemies.Larvies:
					
					// A Larvie recovers only from OtherAttacking or Prepping; any other previous
					// state leaves CurrCombatState unchanged.
					switch (PreCombatState){
						case CombatStates.OtherAttacking://Recovery
							if(PlayerLeft){
								Trackington.MakeAnimPlay(EnemyAnimator, Anims[11].Text);//IdleLeft	
							}
							if(PlayerRight){
								Trackington.MakeAnimPlay(EnemyAnimator, Anims[10].Text);//IdleRight
							}
							CurrCombatState = CombatStates.MovingIn;
							break;
						case CombatStates.Prepping:
							CurrCombatState = CombatStates.Prepping;
							break;
					}
					break;
				case TypesOfEnemies.PvtSalty:
					switch (PreCombatState){
						// A Pvt Salty first hit while Friendly gets a new prepping wait, and other
						// listed states resume as they were.
						case CombatStates.Friendly://Recovery
							Values[1].ParamValue = Time.time;
							Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
							CurrCombatState = CombatStates.Prepping;
							break;
						case CombatStates.Prepping:
							CurrCombatState = CombatStates.Prepping;
							break;
						case CombatStates.Responding:
							CurrCombatState = CombatStates.Responding;
							break;
					}
					break;
				case TypesOfEnemies.PartyGhost:
					switch (PreCombatState){
						// Party Ghost: Friendly resets the prep timer and Prepping keeps the
						// existing one.
						case CombatStates.Friendly:
							MakePartyGhostPrepM(true);
							break;
						case CombatStates.Prepping:
							MakePartyGhostPrepM(false);
							break;
						case CombatStates.Responding:
							
							break;
						case CombatStates.OtherAttacking:
							
							break;
						case CombatStates.MovingOut:
							CurrCombatState = CombatStates.MovingOut;
							break;
						case CombatStates.MovingIn:
							CurrCombatState = CombatStates.MovingIn;
							break;
						case CombatStates.Tired:
							CurrCombatState = CombatStates.Tired;
							break;
					}
					break;
				case TypesOfEnemies.Battys:
					BattyRecoveryM();
					break;
				case TypesOfEnemies.Zompos:
					ZomposRecoveringM();
					break;
				case TypesOfEnemies.ItzySpider:
					ItzyRecoveringM();
					break;
				case TypesOfEnemies.Volcanoid:
					VolcanoidRecoveringM();
					break;
				case TypesOfEnemies.ElDuro:
					ElDuroRecoveringM();
					break;
				case TypesOfEnemies.Monkan:
					MonkanRecoveringM();
					break;
				case TypesOfEnemies.Volcarilla:
					VolcarillaRecoveringM();
					break;
				case TypesOfEnemies.Monitor:
					ItormonRecoveringM();
					break;
			}
		}
	}//HurtingRecoveryM
	
	void MonkanRecoveringM(){
		// Monkan goes back to SecondaryIdle, starts fresh combat if it was Friendly, and otherwise
		// preps.
		if(PreCombatState == CombatStates.SecondaryIdle){
			CurrCombatState = CombatStates.SecondaryIdle;
		}else if(PreCombatState == CombatStates.Friendly){
			MakeCombatMonkanPrepM(true);
		}else{
			CurrCombatState = CombatStates.Prepping;
		}
	}
	
	void ElDuroRecoveringM(){
		// Resumes whatever state was recorded before the hit.
		CurrCombatState = PreCombatState;
	}
	
	void VolcanoidRecoveringM(){
		CurrCombatState = PreCombatState;
	}
	
	void ItzyRecoveringM(){
		// An Itzy hit mid-combat is forced Outside and keeps its current prep deadline; only a
		// first hit from Friendly resets the timer.
		if(PreCombatState == CombatStates.Friendly){
			MakeCombatItzyPrepM(true);
		}else{
			CurrHideState = HideStates.Outside;
			MakeCombatItzyPrepM(false);
		}
	}
	//---------------------------- //End of time
}//EnemyHealthPointsScript
