/*
 * Runs one enemy's behaviour in the world and in battle. Start rolls per-spawn chances (shield,
 * cash, masochist), records health and the patrol window, creates object pools and does per-type
 * setup. Update finds the player by name, leaves combat when the player stops fighting, and hands
 * each frame to the non-combat, combat, interacting or spider routine before updating shields and
 * looped sounds. FixedUpdate turns MovementVector into rigidbody velocity outside combat. The
 * sound helpers share the single attached AudioSource and pick its looped clip from InCombat and
 * CurrCombatState.
 */
using System;
using UnityEngine;

public partial class EnemyHealthPointsScript : MonoBehaviour
{
	void Start()
	{
		CurrCombatState = CombatStates.Friendly;
		
		CurrStamina = MaxStamina;
		Spritter = GetComponent<tk2dSprite>();
		EnemyAnimator = GetComponent<tk2dSpriteAnimator>();
		// MaxHp and CompareHP both copy the starting HP, so any later HP below MaxHp means the
		// enemy has been hurt, which Update uses to switch CanTalk off.
		MaxHp = HP;
		CompareHP = HP;
		AttackLimiter = 0;
		
		ObjectPool.CreatePool(ShieldPrefab);
		Shielded = false;
		
		// ShieldChance is a percentage with two decimals: Range(0, 10000) gives 0..9999 and is
		// compared with ShieldChance * 100, so 25 passes on rolls 0..2500. Values below 1 skip the
		// roll and the enemy is never shielded.
		if(ShieldChance >= 1)
		{
			if(UnityEngine.Random.Range(0, 10000) <= ShieldChance * 100)
			{
				Shielded = true;
			}
		}
		YieldsCash =  false;
		// Range(0, 100) gives 0..99, so a MoneyChance of 10 passes on the 11 rolls 0 through 10.
		if(UnityEngine.Random.Range(0, 100) <= MoneyChance)
		{
			YieldsCash = true;
		}
		
		
		
		FirstAttack = false;
		SpawnedShield = false;
		Charging = false;
		InitialX = transform.position.x;
		// The patrol and chase window is centred on the spawn X: with InitialX 5 and DistanceDiff
		// 2 it spans 3 to 7. NormalNonCombatSoundsM reads these bounds.
		MinXChase = InitialX - DistanceDiff;
		MaxXChase = InitialX + DistanceDiff;
		
		Bonuser = GetComponent<BonusValues>();
		ExpTimer = ExpBonusTime;
		ItemTimer = ItemBonusTime;
		// CashTimer depends only on the cash roll above: TimeForCash when cash is yielded,
		// otherwise zero.
		if(YieldsCash == true)
		{
			CashTimer = TimeForCash;
		}
		
		if(YieldsCash == false)
		{
			CashTimer = 0;
		}
		
		// Passes on rolls 0..20 of 0..99 (21 in 100). Masochist is only ever set true here, so
		// otherwise it keeps its serialized value.
		if(UnityEngine.Random.Range(0, 100) <= 20)
		{
			Masochist = true;
		}
		ReturnSpeed = ChaseSpeed / 2;
		LampBounds = false;
		
		
		// The shooter is set on the prefab's own GhostFistFabScript right after its pool is
		// created and before this enemy fires anything.
		if(ProjectilePrefab != null)
		{
			ObjectPool.CreatePool(ProjectilePrefab);
			if(ProjectilePrefab.GetComponent<GhostFistFabScript>())
			{
				ProjectilePrefab.GetComponent<GhostFistFabScript>().Shooter = gameObject;
			}
		}
		if(SecondaryProjectileFab != null)
		{
			ObjectPool.CreatePool(SecondaryProjectileFab);
		}
		
		if(TypeOfEnemy == TypesOfEnemies.ItzySpider)
		{
			// Example with y 2 and HeighDiff 1: BottomPos 1 and TopPos 3.1. HeightUpperDiffer
			// works out to ((y + H) - (y - H)) / 2, which is always HeighDiff itself, here 1.
			BottomPos = transform.position.y - HeighDiff;
			TopPos = transform.position.y + (HeighDiff * 1.1f);
			HeightUpperDiffer = ((transform.position.y + HeighDiff) - BottomPos) / 2;
			StartCoroutine(UpDownTimer());
		}
		
		if(TypeOfEnemy == TypesOfEnemies.DavidBlowie)
		{
			// Slots 4 and 3 keep the starting intensities of the first two enemy lights.
			Values[4].ParamValue = EnemLights[0].intensity;
			Values[3].ParamValue = EnemLights[1].intensity;
			// Blow particles and their sound start off. BlowieHelperMethod switches them on only
			// on specific blow frames.
			if(BlowParticles.activeInHierarchy == true)
			{
				BlowParticles.SetActive(false);
				Trackington.AuSourceStopper(audio);
			}
		}
		if(TypeOfEnemy == TypesOfEnemies.Zompos)
		{
			// Unparenting keeps BlowieNpcObject from following this enemy's transform.
			BlowieNpcObject.transform.parent = null;
		}
		if(TypeOfEnemy == TypesOfEnemies.ElDuro)
		{
			// Slot 24 keeps this enemy's spawn X.
			Values[24].ParamValue = transform.position.x;
		}
		// A CollsDiffer left at zero in the inspector falls back to 0.38.
		if(CollsDiffer == 0f)
		{
			CollsDiffer = 0.38f;
		}
		
		// These calls only create the coroutine objects; none runs until it is passed to
		// StartCoroutine. Types other than these two get no AttackerRutine here.
		switch(TypeOfEnemy)
		{
			case TypesOfEnemies.Aminowanas:
				AttackerRutine = AttackWaitingTimer();
			break;
			case TypesOfEnemies.PvtSalty:
				AttackerRutine = ChargeTimer(ChargeTime);
			break;
		}
		StunnerRutine = StunnerWaiter();				//Always there
	}
	private void FixedUpdate()
	{
		// Velocity is written only outside combat. During combat the rigidbody keeps whatever
		// velocity it already has.
		if(InCombat == false)
		{
			rigidbody.velocity = MovementVector;
		}
		
		// Clearing MovementVector in combat stops stale movement from being applied when combat
		// ends. The spider keeps its vector.
		if(InCombat == true && TypeOfEnemy != TypesOfEnemies.ItzySpider)
		{
			MovementVector = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Casts from the enemy's X, at the player's Y and Z, toward the player for RowDistance, and
	/// lets the first hit set EnemyAhead. If both X values are equal, neither branch runs and
	/// EnemyAhead keeps its old value.
	/// </summary>
	private void ChaserChecker()
	{
		if(Player.transform.position.x < transform.position.x)
		{
			if(Physics.Raycast(new Vector3(transform.position.x, Player.transform.position.y, Player.transform.position.z), 
								Vector3.left, out hits, RowDistance))
			{
				RowRayProcessM(hits);
			}
			else
			{
				EnemyAhead = false;
			}
		}
		if(Player.transform.position.x > transform.position.x)
		{
			if(Physics.Raycast(new Vector3(transform.position.x, Player.transform.position.y, Player.transform.position.z), 
								Vector3.right, out hits, RowDistance))
			{
				RowRayProcessM(hits);
			}
			else
			{
				EnemyAhead = false;
			}
		}
	}
	
	/// <summary>
	/// Another enemy always blocks. The player blocks only when not Exploring, meaning busy in a
	/// fight. Any other hit clears the flag. A Player-tagged collider with no Explore_Movement
	/// throws here.
	/// </summary>
	private void RowRayProcessM(RaycastHit Fed)
	{
		if(Fed.collider.tag == "Enemy")
		{
			EnemyAhead = true;
		}
		else
		if(Fed.collider.tag == "Player")
		{
			if(Fed.collider.gameObject.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Exploring)
			//Meaning it's not fighting.
			{
				EnemyAhead = false;
			}
			else
			{
				EnemyAhead = true;
			}
		}
		else
		{
			EnemyAhead = false;
		}
	}
	void Update()
	{
		
		// AccesHp mirrors CompareHP every frame.
		AccesHp = CompareHP;
		if(HP < MaxHp)
		{
			CanTalk = false;
		}
		// Until an object with this name exists, every other part of Update is skipped that frame.
		if(Player == null)
		{
			Player = GameObject.Find("Main Character(Clone)");
		}
		else
		{
			if(TypeOfEnemy == TypesOfEnemies.DavidBlowie)
			{
				BlowieHelperMethod();
			}
			//As it stands, this script serves to catch initial attack stances and to bring back the enemy's mobility.
			if(Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Fighting &&
				Player.GetComponent<Explore_Movement>().Over_State != Explore_Movement.Player_States.Other && InCombat == true && 
				GetComponent<DialogScript>().enabled == false)
			{
				//Super dirty fix to ensure the collider behaves exactly as it should the moment this enemy exits it's combat state.
				if(GetComponent<BoxCollider>().enabled == false)
				{
					// InCombat is cleared only when the player is in neither Fighting nor Other
					// and this enemy's DialogScript is disabled. The box collider is re-enabled at
					// the same moment.
					GetComponent<BoxCollider>().enabled = true;
				}
				InCombat = false;
			}
			// Interacting, ItzySpider and Monitor never take the non-combat path. Spiders still
			// rotate every frame through ItzyRotterM.
			if(InCombat == false &&
				TypeOfEnemy != TypesOfEnemies.Interacting &&
				TypeOfEnemy != TypesOfEnemies.ItzySpider &&
				TypeOfEnemy != TypesOfEnemies.Monitor)
			{
				//mainly used when no battle mechanics are in play.
				InNonCombatMethod();
			}
			if(InCombat == true && TypeOfEnemy != TypesOfEnemies.Interacting)
			{
				InCombatMethod();
				
			}
			if(TypeOfEnemy == TypesOfEnemies.Interacting)
			{
				InteractingEnemyMethod();
			}
			if(TypeOfEnemy == TypesOfEnemies.ItzySpider)
			{
				ItzyRotterM();
			}
			// These run last, so they see the InCombat value already updated this frame.
			ShieldSpawnModesChecker();
			EnemyLoopedSoundsM();
		}
	}
	
	/// <summary>
	/// Only five types have a looped-sound handler. For every other type this does nothing, and its
	/// AudioSource is not managed here.
	/// </summary>
	private void EnemyLoopedSoundsM()
	{	
		//As a rule of thumb, put here any enemy that has an extensive 1st attack event that may cause their combat states to read wrongly
		//the first of it's hits, thus causing their IdleSound players to stop and their idle ones to play (given that the sound's loop paramater
		//has been cloned). Expand this array when you create an enemy.
		switch(TypeOfEnemy)
		{
		case TypesOfEnemies.Aminowanas:
			AminowanaLoopedSoundsM();
			break;
		case TypesOfEnemies.Mothys:
			MothyLoopedSoundsM();
			break;
		case TypesOfEnemies.AntRovers:
			AntRoversLoopedSoundsM();
			break;
		case TypesOfEnemies.Larvies:
			LarviesLoopedSoundsM();
			break;
		case TypesOfEnemies.PvtSalty:
			PvtSaltyLoopedSoundsM();
			break;
		case TypesOfEnemies.Battys:
			break;
		case TypesOfEnemies.Zompos:
			break;
		case TypesOfEnemies.ItzySpider:
			break;
		case TypesOfEnemies.DavidBlowie:
			break;
		case TypesOfEnemies.PartyGhost:
			break;
		case TypesOfEnemies.Volcanoid:
			break;
		case TypesOfEnemies.ElDuro:
			break;
		case TypesOfEnemies.Monkan:
			break;
		case TypesOfEnemies.Volcarilla:
			break;
		case TypesOfEnemies.Monitor:
			break;
		case TypesOfEnemies.PolaDroid:
			break;
		}
		
	}
	private void LarviesLoopedSoundsM()
	{
		if(InCombat == true)
		{
			// Larvies keep the idle loop in more states than most types, including OtherAttacking
			// and the move-in and move-out states. In any state not listed, each of the four loop
			// clips is stopped if it is the one playing.
			if(CurrCombatState == CombatStates.Friendly || 
					CurrCombatState == CombatStates.Prepping || CurrCombatState == CombatStates.OtherAttacking ||
					CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.MovingOut)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else
			if(CurrCombatState == CombatStates.Stunned)
			{
				MakeIdleSoundPlayerM(StunnedSound);
			}
			else
			if(CurrCombatState == CombatStates.Tired)
			{
				MakeIdleSoundPlayerM(TiredSound);
			}
			else
			{
				StopTheSourceIfPlaying(IdleSound);
				StopTheSourceIfPlaying(ChaseSound);
				StopTheSourceIfPlaying(TiredSound);
				StopTheSourceIfPlaying(StunnedSound);
			}
		}
		else
		{
			NormalNonCombatSoundsM();
		}
	}
	private void PvtSaltyLoopedSoundsM()
	{
		if(InCombat == true)
		{
			// PvtSalty uses the idle loop only while Friendly or Prepping. Any attack or hurt
			// state silences the loops.
			if(CurrCombatState == CombatStates.Friendly || 
					CurrCombatState == CombatStates.Prepping)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else
			if(CurrCombatState == CombatStates.Stunned)
			{
				MakeIdleSoundPlayerM(StunnedSound);
			}
			else
			if(CurrCombatState == CombatStates.Tired)
			{
				MakeIdleSoundPlayerM(TiredSound);
			}
			else
			{
				StopTheSourceIfPlaying(IdleSound);
				StopTheSourceIfPlaying(ChaseSound);
				StopTheSourceIfPlaying(TiredSound);
				StopTheSourceIfPlaying(StunnedSound);
			}
		}
		else
		{
			NormalNonCombatSoundsM();
		}
	}	
	private void AntRoversLoopedSoundsM()
	{
		if(InCombat == true)
		{
			// AntRovers also keep the idle loop while Hinting and while moving in or out.
			if(CurrCombatState == CombatStates.Friendly || 
					CurrCombatState == CombatStates.Prepping || 
						CurrCombatState == CombatStates.Hinting || CurrCombatState == CombatStates.MovingIn ||
							CurrCombatState == CombatStates.MovingOut)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else
			if(CurrCombatState == CombatStates.Stunned)
			{
				MakeIdleSoundPlayerM(StunnedSound);
			}
			else
			if(CurrCombatState == CombatStates.Tired)
			{
				MakeIdleSoundPlayerM(TiredSound);
			}
			else
			{
				StopTheSourceIfPlaying(IdleSound);
				StopTheSourceIfPlaying(ChaseSound);
				StopTheSourceIfPlaying(TiredSound);
				StopTheSourceIfPlaying(StunnedSound);
			}
		}
		else
		{
			NormalNonCombatSoundsM();
		}
	}
	
	private void MothyLoopedSoundsM()
	{
		if(InCombat == true)
		{
			// Mothys also keep the idle loop while Responding.
			if(CurrCombatState == CombatStates.Friendly || 
					CurrCombatState == CombatStates.Prepping || CurrCombatState == CombatStates.Responding)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else
			if(CurrCombatState == CombatStates.Stunned)
			{
				MakeIdleSoundPlayerM(StunnedSound);
			}
			else
			if(CurrCombatState == CombatStates.Tired)
			{
				MakeIdleSoundPlayerM(TiredSound);
			}
			else
			{
				StopTheSourceIfPlaying(IdleSound);
				StopTheSourceIfPlaying(ChaseSound);
				StopTheSourceIfPlaying(TiredSound);
				StopTheSourceIfPlaying(StunnedSound);
			}
		}
		else
		{
			NormalNonCombatSoundsM();
		}
	}
	private void AminowanaLoopedSoundsM()
	{
		if(InCombat == true)
		{
			// Same narrow idle set as PvtSalty: only Friendly and Prepping.
			if(CurrCombatState == CombatStates.Friendly || 
					CurrCombatState == CombatStates.Prepping)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else
			if(CurrCombatState == CombatStates.Stunned)
			{
				MakeIdleSoundPlayerM(StunnedSound);
			}
			else
			if(CurrCombatState == CombatStates.Tired)
			{
				MakeIdleSoundPlayerM(TiredSound);
			}
			else
			{
				StopTheSourceIfPlaying(IdleSound);
				StopTheSourceIfPlaying(ChaseSound);
				StopTheSourceIfPlaying(TiredSound);
				StopTheSourceIfPlaying(StunnedSound);
			}
		}
		else
		{
			NormalNonCombatSoundsM();
		}
	}
	
	private void NormalNonCombatSoundsM()
	{
		// Four combinations are tested, but an enemy that both patrols and chases matches none of
		// them, so its clip is left unchanged.
		if(!Patrols && !CanChase)
		{
			MakeIdleSoundPlayerM(IdleSound);
		}
		else
		if(!Patrols && CanChase)
		{
			if(PlayerInBounds == false)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else
			{
				MakeIdleSoundPlayerM(ChaseSound);
			}
		}
		else
		if(Patrols && !CanChase)
		{
			// A patroller plays the chase clip while still inside its window in the current
			// direction, and idles when blocked or at the edge. Example: MaxXChase 7 going right,
			// x 6.5 gives ChaseSound and x 7 gives IdleSound.
			if(EnemyAhead == true)
			{
				MakeIdleSoundPlayerM(IdleSound);
			}
			else
			if(GoingRight)
			{
				if(transform.position.x < MaxXChase)
				{
					MakeIdleSoundPlayerM(ChaseSound);
				}
				else
				{
					MakeIdleSoundPlayerM(IdleSound);
				}
			}
			else
			{
				if(transform.position.x > MinXChase)
				{
					MakeIdleSoundPlayerM(ChaseSound);
				}
				else
				{
					MakeIdleSoundPlayerM(IdleSound);
				}
			}
		}
	}
	
	/// <summary>
	/// Stops the source only when this exact clip is the one playing, so a different clip, such as
	/// a one-shot attack sound, is left alone. A null clip does nothing.
	/// </summary>
	private void StopTheSourceIfPlaying(AudioClip Sounder)
	{
		if(Sounder != null)
		{
			if(audio.isPlaying == true)
			{
				if(audio.clip == Sounder)
				{
					audio.Stop ();
				}
			}
		}
	}
	
	/// <summary>
	/// Starts Sound as a loop when the source is silent. Swaps clips only when the current clip is
	/// looping, so a non-looping clip finishes and the loop starts on a later frame. A null Sound
	/// stops whatever is playing, one-shots included.
	/// </summary>
	private void MakeIdleSoundPlayerM(AudioClip Sound)
	{
		if(Sound != null)
		{
			if(audio.isPlaying == false)
			{
				GetComponent<AudioSource>().loop = true;
				GetComponent<AudioSource>().clip = Sound;
				GetComponent<AudioSource>().Play ();
			}
			else
			if(audio.loop == true)
			{
				if(audio.clip != Sound)
				{
					GetComponent<AudioSource>().Stop ();
					GetComponent<AudioSource>().clip = Sound;
					GetComponent<AudioSource>().Play ();
				}
			}
		}
		else
		{
			if(audio.isPlaying == true)
			{
				GetComponent<AudioSource>().Stop ();
			}
		}
	}
	
	/// <summary>
	/// BurstHp holds the HP last reported to the player. During a damage window, the loss since
	/// then goes to EnemyAddingStaminaM with MaxHp. Example: BurstHp 50 and HP 42 reports 8, then
	/// BurstHp becomes 42.
	/// </summary>
	private void DamageBurstTrackerM()
	{
		if(TypeOfEnemy == TypesOfEnemies.Aminowanas)
		{
			// Aminowanas detect the damage window from their damage animations instead of the
			// Hurting state.
			if(EnemyAnimator.IsPlaying("Aminowana L Damage") || EnemyAnimator.IsPlaying("Aminowana R Damage"))
			{
				if(BurstHp != HP)
				{
					Player.GetComponent<PlayerBurstEnergyManagerScr>().EnemyAddingStaminaM(BurstHp - HP, MaxHp);
					BurstHp = HP;
				}
			}
			else
			if(BurstHp != HP && Player.GetComponent<Explore_Movement>().Fight_States == Explore_Movement.Fighting_States.Selecting)
			{
				BurstHp = HP;
			}
		}
		else
		//The CombatState.Hurting is when the enemy is sort of being hit.
		if(CurrCombatState == CombatStates.Hurting)
		{
			if(BurstHp != HP)
			{
				Player.GetComponent<PlayerBurstEnergyManagerScr>().EnemyAddingStaminaM(BurstHp - HP, MaxHp);
				BurstHp = HP;
			}
		}
		else
		//The reset checks if you're resting and abides by those rules.
		if(BurstHp != HP && Player.GetComponent<Explore_Movement>().Fight_States == Explore_Movement.Fighting_States.Selecting)
		{
			BurstHp = HP;
		}
	}
	public void ItzyRotterM()
	{
		if(Player == null)
		{
			Trackington.PlayerFindingMethod2(ref Player);
		}
		else
		{
			Vector3 PosR = Player.transform.position;
			// The spider turns toward the player only while the player's X is within plus or minus
			// slot 17 of its own. Otherwise it relaxes back to zero rotation.
			if(PosR.x >= transform.position.x - Values[17].ParamValue &&
				PosR.x <= transform.position.x + Values[17].ParamValue)
			{
				float X = PosR.x - transform.position.x;
				float Y = PosR.y - transform.position.y;
				// Atan2 in degrees is moved into 0..360, then shifted by 90. Example: a player
				// straight to the right gives 0, then 90; a player straight below gives -90, then
				// 270, then 360.
				float Angular = Mathf.Atan2(Y, X) * Mathf.Rad2Deg;
				if(Angular < 0)
				{
					Angular += 360f;
				}
				Angular += 90f;
				ItzyRottToVectM(new Vector3(0, 0, Angular));	
			}
			else
			{
				ItzyRottToVectM(Vector3.zero);
			}
		}
	}
	//Must be called at Update()...
	private void ItzyRottToVectM(Vector3 ToRott)
	{
		// Each call closes a fixed fraction, slot 18, of the remaining angle: 0.1 covers 10% per
		// call. How fast it turns therefore depends on how often this is called.
		transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(ToRott), Values[18].ParamValue);
	}
	private void ItzyMoverM()
	{
		// A spider at zero HP or below does not move at all.
		if(HP>0)
		{
			if(InCombat == false)
			{
				//No changes to the Translate's Time.deltaTime combination.
				transform.Translate(MothLaunchVect * Values[2].ParamValue * Time.deltaTime);
				// When Time.time passes slot 1, a new speed is drawn from slots 12..13 and the
				// next change time is set a random slots 14..15 delay ahead.
				if(Time.time > Values[1].ParamValue)
				{
					Values[2].ParamValue = UnityEngine.Random.Range(Values[12].ParamValue, Values[13].ParamValue);
					Values[1].ParamValue = Time.time + UnityEngine.Random.Range(Values[14].ParamValue, Values[15].ParamValue);
				}
			}
			else
			{
				// In combat the speed depends on the state: attack states use slot 2, Hurting uses
				// slot 16, Responding uses slot 19, and every other state uses zero.
				if(CurrCombatState == CombatStates.Prepping || CurrCombatState == CombatStates.Hinting || CurrCombatState == CombatStates.Attacking)
				{
					ItzyActMoverAndManagerM(Values[2].ParamValue);
				}
				else
				if(CurrCombatState == CombatStates.Hurting)
				{
					ItzyActMoverAndManagerM(Values[16].ParamValue);
				}
				else
				if(CurrCombatState == CombatStates.Responding)
				{
					ItzyActMoverAndManagerM(Values[19].ParamValue);
				}
				else
				if(CurrCombatState == CombatStates.Stunned)
				{
					ItzyActMoverAndManagerM(0f);
				}
				else
				{
					ItzyActMoverAndManagerM(0f);
				}
				// In combat, speed and change time are re-rolled the same way as outside it.
				if(Time.time > Values[1].ParamValue)
				{
					Values[2].ParamValue = UnityEngine.Random.Range(Values[12].ParamValue, Values[13].ParamValue);
					Values[1].ParamValue = Time.time + UnityEngine.Random.Range(Values[14].ParamValue, Values[15].ParamValue);
				}
			}
		}
	}
	
	private void ItzyPosFixerM(Collider CurrColl, Vector3 CurrPooser)
	{
	}
	
	private void BlowieHelperMethod()
	{
		// Outside combat this also keeps PlayerRight and PlayerLeft up to date. During combat
		// those flags are left unchanged.
		if(InCombat == false)
		{
			if(Player.transform.position.x > transform.position.x)
			{
				PlayerRight = true;
				PlayerLeft = false;
				if(Blowing == true)
				{
					// Particles and the looped attack sound appear only on frames 6 and 7 of the
					// facing side's blow animation. They sit 0.056 toward the player and are
					// rotated to point that way.
					if(Spritter.CurrentSprite.name == "Blowie R Blow 6" ||
						Spritter.CurrentSprite.name == "Blowie R Blow 7")
					{
						BlowParticles.transform.position = new Vector3(transform.position.x + 0.056f, 
						transform.position.y + 0.007f, transform.position.z - 0.002f);
						BlowParticles.transform.rotation = Quaternion.Euler(0, 90, 270);
						if(BlowParticles.activeInHierarchy == false)
						{
							BlowParticles.SetActive(true);
						}
						Trackington.PlayLoopedOnSpecific(audio, AttackSound);
					}
					else
					{
						if(BlowParticles.activeInHierarchy == true)
						{
							BlowParticles.SetActive(false);
							Trackington.AuSourceStopper(audio);
						}
					}
				}
				else
				{
					if(BlowParticles.activeInHierarchy == true)
					{
						BlowParticles.SetActive(false);
						Trackington.AuSourceStopper(audio);
					}
				}
			}
			else
			if(Player.transform.position.x < transform.position.x)
			{
				PlayerLeft = true;
				PlayerRight = false;
				if(Blowing == true)
				{
					if(Spritter.CurrentSprite.name == "Blowie L Blow 6" ||
						Spritter.CurrentSprite.name == "Blowie L Blow 7")
					{
						BlowParticles.transform.position = new Vector3(transform.position.x - 0.056f, 
						transform.position.y + 0.007f, transform.position.z - 0.002f);
						BlowParticles.transform.rotation = Quaternion.Euler(180, 90, 270);
						if(BlowParticles.activeInHierarchy == false)
						{
							BlowParticles.SetActive(true);
						}
						Trackington.PlayLoopedOnSpecific(audio, AttackSound);
					}
					else
					{
						if(BlowParticles.activeInHierarchy == true)
						{
							BlowParticles.SetActive(false);
							Trackington.AuSourceStopper(audio);
						}
					}
				}
				else
				{
					if(BlowParticles.activeInHierarchy == true)
					{
						BlowParticles.SetActive(false);
						Trackington.AuSourceStopper(audio);
					}
				}
			}
			// BeatableGhost makes both colliders solid. Otherwise both become triggers, which
			// block nothing. The capsule's trigger flag stands for both colliders, so they change
			// together.
			GhostCheckForHandyInCombat();
			if(BeatableGhost == true)
			{
				//We do not call this trigger making method anywhere else!
				if(GetComponent<CapsuleCollider>().isTrigger == true)
				{
					GetComponent<CapsuleCollider>().isTrigger = false;
					GetComponent<BoxCollider>().isTrigger = false;
				}
			}
			else
			{
				if(GetComponent<CapsuleCollider>().isTrigger == false)
				{
					GetComponent<CapsuleCollider>().isTrigger = true;
					GetComponent<BoxCollider>().isTrigger = true;
				}
			}
		}
		else
		if(CurrCombatState == CombatStates.OtherAttacking)
		{
			if(Player.transform.position.x > transform.position.x)
			{
				if(Blowing == true)
				{
					if(Spritter.CurrentSprite.name == "Blowie R Blow 6" ||
						Spritter.CurrentSprite.name == "Blowie R Blow 7")
					{
						BlowParticles.transform.position = new Vector3(transform.position.x + 0.056f, 
						transform.position.y + 0.007f, transform.position.z - 0.002f);
						BlowParticles.transform.rotation = Quaternion.Euler(0, 90, 270);
						if(BlowParticles.activeInHierarchy == false)
						{
							BlowParticles.SetActive(true);
						}
						Trackington.PlayLoopedOnSpecific(audio, AttackSound);
					}
					else
					{
						if(BlowParticles.activeInHierarchy == true)
						{
							BlowParticles.SetActive(false);
							Trackington.AuSourceStopper(audio);
						}
					}
				}
				else
				{
					if(BlowParticles.activeInHierarchy == true)
					{
						BlowParticles.SetActive(false);
						Trackington.AuSourceStopper(audio);
					}
				}
			}
			else
			if(Player.transform.position.x < transform.position.x)
			{
				if(Blowing == true)
				{
					if(Spritter.CurrentSprite.name == "Blowie L Blow 6" ||
						Spritter.CurrentSprite.name == "Blowie L Blow 7")
					{
						BlowParticles.transform.position = new Vector3(transform.position.x - 0.056f, 
						transform.position.y + 0.007f, transform.position.z - 0.002f);
						BlowParticles.transform.rotation = Quaternion.Euler(180, 90, 270);
						if(BlowParticles.activeInHierarchy == false)
						{
							BlowParticles.SetActive(true);
						}
						Trackington.PlayLoopedOnSpecific(audio, AttackSound);
					}
					else
					{
						if(BlowParticles.activeInHierarchy == true)
						{
							BlowParticles.SetActive(false);
							Trackington.AuSourceStopper(audio);
						}
					}
				}
				else
				{
					if(BlowParticles.activeInHierarchy == true)
					{
						BlowParticles.SetActive(false);
						Trackington.AuSourceStopper(audio);
					}
				}
			}
			GhostCheckForHandyInCombat();
		}
		else
		{
			// Any other combat state forces the particles off and stops the audio source.
			BlowParticles.SetActive(false);
			Trackington.AuSourceStopper(audio);
		}
	}
	
	
	private void PlayerPerfectPosMoverM()
	{
	}
	
	
	/// <summary>
	/// When both X values are equal, neither flag changes.
	/// </summary>
	private void LefterRighterDetectM()
	{
		if(Player.transform.position.x < transform.position.x)
		{
			PlayerRight = false;
			PlayerLeft = true;
		}
		if(Player.transform.position.x > transform.position.x)
		{
			PlayerLeft = false;
			PlayerRight = true;
		}
	}
}
