/*
 * Tracks hit points for one boss object and reacts in ways chosen by the Boss type. Other scripts
 * lower CurrentHp. Each frame Update compares it with CompareHp, shows damage numbers and feeds
 * player stamina from the difference, and plays hurt reactions. It then runs per-boss timing logic
 * and, while CurrentHp is zero or below, a per-boss death routine. The Values list is shared
 * tuning and scratch storage whose slot meanings differ by boss: for the Moth Queen, slots 2 and 3
 * hold the current time and the time her grounded spell ends, and for the knight pieces slot 1
 * counts spawned explosions. Update calls the death routines on every frame, so they guard
 * one-time work with YieldedXp and StartedBoom.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossHealthPointsScript : MonoBehaviour {
	
	/// <summary>
	/// Experience added to the player's level and total, once, by the Moth Queen, Gray Kid and
	/// knight piece death routines.
	/// </summary>
	public int XpAmount;

	public AudioClip BoomSound;
	
	/// <summary>
	/// Read by position, so the list must be long enough for every index the chosen boss uses: up
	/// to 3 for the Moth Queen and up to 6 for the ghost knight and knight pieces.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	public int MaxHp;
	
	public int CurrentHp;
	
	/// <summary>
	/// Last hp value Update reacted to; any difference from CurrentHp means damage landed since the
	/// previous frame, and Update copies CurrentHp back here after reacting.
	/// </summary>
	public int CompareHp;
	
	public GameObject Numberer;
	
	public GameObject Sparks;
	
	private tk2dSpriteAnimator BossMaitor;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public GameObject PlayerS;
	
	/// <summary>
	/// Keeps experience from being granted on every frame that hp stays at or below zero.
	/// </summary>
	private bool YieldedXp;
	/// <summary>
	/// Set when the Moth Queen lands or touches the player, so Update starts checking her grounded
	/// deadline; cleared when she takes off.
	/// </summary>
	private bool HelperBool;
	public bool Defending;
	
	/// <summary>
	/// Set by DeathBoomers after the last explosion; the death routines then install the callback
	/// that recycles this object when the final clip ends.
	/// </summary>
	public bool Delgates;
	public bool StartedBoom;
	
	/// <summary>
	/// Pooled explosion prefab spawned by DeathBoomers; Start creates its pool only when one is
	/// assigned.
	/// </summary>
	public Component Booms;
	
	public TypesOfBosses Boss;
	public enum TypesOfBosses{MothQueen, ZombieKnight, GhostKnight, KnightPiece, ElFuegoDragon, Abomination, TheBoss, TheEndsMan, GrayKid}

	/// <summary>
	/// Lets the 0.3 second knockback play out, then returns the tossed player to Exploring.
	/// </summary>
	public IEnumerator PlayerRestore(GameObject Player){
		yield return new WaitForSeconds(0.3f);
		Player.GetComponent <Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
	}

	/// <summary>
	/// Resets a stun deadline. For the Moth Queen the deadline becomes the last recorded time plus
	/// a quarter of the grounded duration: with Values[2]=10 and Values[0]=4 she stays down until
	/// 11. For the Gray Kid it works on that fight script's own list, copying slot 34 into 33 and
	/// setting 32 to that value plus slot 12.
	/// </summary>
	public void KeepStunnedM(){
		switch (Boss){
		case TypesOfBosses.MothQueen:
			Values[3].ParamValue = Values[2].ParamValue + (Values[0].ParamValue / 4);
			break;
		case TypesOfBosses.GrayKid:
			GrayKidFightScript GraySet = GetComponent<GrayKidFightScript>();
			GraySet.Values[33].ParamValue = GraySet.Values[34].ParamValue;
			GraySet.Values[32].ParamValue = GraySet.Values[33].ParamValue + GraySet.Values[12].ParamValue;
			break;
		}
	}

	/// <summary>
	/// Waits the grounded duration, then runs the same take-off steps as Update's deadline check:
	/// disable the collider, untag, clear markers, switch the manager to Flying, show the shadow,
	/// and release a fighting player to Exploring.
	/// </summary>
	private IEnumerator MothQueenTakeOffTime(Explore_Movement Player){
	    yield return new WaitForSeconds(Values [0].ParamValue);
		this.collider.enabled = false;
		gameObject.tag = "Untagged";
		GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().GoMarkerClearer();
		GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().CurrentState = MoothQueenFightManager.MothQueenFightState.Flying;
		GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().FlyingQueenShadow.SetActive(true);
		if (Player.Over_State == Explore_Movement.Player_States.Fighting){
			Player.Over_State = Explore_Movement.Player_States.Exploring;	
		}
	}

    
	/// <summary>
	/// Bobs the camera's explore height 0.1 units up and back down five times, at 0.1 seconds per
	/// step, and ends on the height it read at the start.
	/// </summary>
	private IEnumerator CameraShakeGroundingb(){
		Character_Follow CameraMan = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
		float NorHeigh = CameraMan.Heigh_for_Explore;
		float UpHeigh = NorHeigh + 0.1f;
			CameraMan.Heigh_for_Explore = UpHeigh;
			yield return new WaitForSeconds(0.1f);
			CameraMan.Heigh_for_Explore = NorHeigh;
			yield return new WaitForSeconds(0.1f);
			CameraMan.Heigh_for_Explore = UpHeigh;
			yield return new WaitForSeconds(0.1f);
			CameraMan.Heigh_for_Explore = NorHeigh;
			yield return new WaitForSeconds(0.1f);
			CameraMan.Heigh_for_Explore = UpHeigh;
			yield return new WaitForSeconds(0.1f);
			CameraMan.Heigh_for_Explore = NorHeigh;
			yield return new WaitForSeconds(0.1f);
			CameraMan.Heigh_for_Explore = UpHeigh;
			yield return new WaitForSeconds(0.1f);
			CameraMan.Heigh_for_Explore = NorHeigh;
			yield return new WaitForSeconds(0.1f);
			CameraMan.Heigh_for_Explore = UpHeigh;
			yield return new WaitForSeconds(0.1f);
			CameraMan.Heigh_for_Explore = NorHeigh;
	}


	/// <summary>
	/// Animator completion callback; while Defending is set, every finished clip is followed by the
	/// tired clip facing the player (right-facing when the x positions are equal).
	/// </summary>
	private void MothQueenDamageDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
		if (Defending == true){
			if (PlayerS.transform.position.x < transform.position.x){
				BossMaitor.Play("Moth Queen L Tired");
			}
			else{
				BossMaitor.Play("Moth Queen R Tired"); 	
						}
		}
		else{}
	}

	private void OnCollisionEnter(Collision Bollision){
		switch (Boss){
		
		case TypesOfBosses.MothQueen:
			
			MoothQueenFightManager MothMan = GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>();

			// A floor hit counts as a landing only while the manager is mid-stomp. The landing
			// makes the queen hittable through the Enemy tag, shakes the camera, explodes the
			// larvae and requests a rumble.
			if (Bollision.gameObject.tag == "Floor" && MothMan.CurrentState == MoothQueenFightManager.MothQueenFightState.Stomping && MothMan.CurrStomper == MoothQueenFightManager.StompingStates.Stomping){
				MothMan.FlyingQueenShadow.SetActive(false);
				Trackingtong.ShakeTheCamM();
				MothMan.FuzzyManager.ExplodeThemLarviesM();
				bool RumbleOn = false;
				// The rumble call is made either way; the flag passes on whether the player
				// preference enables vibration.
				if (PlayerPrefs.GetInt("ControllerVib") == 1){RumbleOn = true;}
				PlayerS.GetComponent<Explore_Movement>().RumbleController(RumbleOn, 0.2f);

				MothMan.CurrentState = MoothQueenFightManager.MothQueenFightState.Grounded;
				gameObject.tag = "Enemy";
				
				// When the x positions are equal, neither clip plays here.
				if (PlayerS.transform.position.x < transform.position.x){
					BossMaitor.Play("Moth Queen L Tired");
				}
				if (PlayerS.transform.position.x > transform.position.x){
					BossMaitor.Play("Moth Queen R Tired"); 	
				}


				// Starts the grounded timer: landing at time 20 with Values[0]=3 sets take-off for
				// 23, which Update checks while HelperBool is true.
				Values[2].ParamValue = Time.time;
				Values[3].ParamValue = Values[2].ParamValue + Values[0].ParamValue;
				HelperBool = true;
	
			}
			
			
			if (Bollision.gameObject.tag == "Player"){
				GameObject Player = Bollision.gameObject;
				
				if (MothMan.CurrentState == MoothQueenFightManager.MothQueenFightState.Stomping && MothMan.CurrStomper == MoothQueenFightManager.StompingStates.Stomping){
					// Damage from Values[1] is rounded to whole hit points and applies only during
					// a stomp; other touches only restart the timer below.
					Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Mathf.RoundToInt(Values[1].ParamValue);
				
					// Shuts off the player's dialog components if a conversation is active when
					// the stomp hits.
					if (Player.GetComponent<DialogScript>().enabled == true){
						Player.GetComponent<DialogIconScript>().enabled = false;
						Player.GetComponent<DialogBoxScript>().enabled = false;
						Player.GetComponent<DialogScript>().enabled = false;
					}

				
					// Pushes the player away from the queen with an impulse of 8; a player level
					// with her in x goes left because of the <= test.
					if (Player.transform.position.x <= transform.position.x){
						Player.GetComponent <Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
						Player.rigidbody.AddForce(Vector3.left * 8, ForceMode.Impulse);
						StartCoroutine(PlayerRestore(Player));
	
					}
					if (Player.transform.position.x > transform.position.x){
						Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
						Player.rigidbody.AddForce(Vector3.right * 8, ForceMode.Impulse);
						StartCoroutine(PlayerRestore(Player));

					}
				}
				
				// Every player contact, stomping or not, restarts the grounded timer and calls the
				// manager's platform routine.
				Values[2].ParamValue = Time.time;
				Values[3].ParamValue = Values[2].ParamValue + Values[0].ParamValue;
				MothMan.PlatsKillerM();
				HelperBool = true;
			}
			break;
		
		case TypesOfBosses.TheEndsMan:
			
			// Tells the player's movement script which side the enemy is on, based on the head's
			// facing, and puts the head into combat idle.
			if (Bollision.gameObject.tag == "Player"){
				GameObject Player = Bollision.gameObject;
				Explore_Movement PlayerOver = Player.GetComponent<Explore_Movement>();
				PuzzleHeadFightScr PuzzleBody = GetComponent<PuzzleHeadFightScr>();
				
				switch (PuzzleBody.FacingDirection){
					
				case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
					PlayerOver.EnemyLeft = true;
					PlayerOver.EnemyRight = false;
					break;
				
				case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
					PlayerOver.EnemyLeft = false;
					PlayerOver.EnemyRight = true;
					break;
				}
				
				PuzzleBody.CurrState = PuzzleHeadFightScr.Staters.InCombatIdle;
			}
				
			
			
			break;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Caches the animator used by every clip play and callback in this class.
		BossMaitor = GetComponent<tk2dSpriteAnimator>();
		HelperBool = false;
		YieldedXp = false;
		
		Delgates = false;
		
		CurrentHp = MaxHp;
		// Starting equal means the first frame shows no damage number.
		CompareHp = MaxHp;
		if (Booms != null){
			// The pool must exist before DeathBoomers spawns from it.
			ObjectPool.CreatePool<Component>(Booms);
			StartedBoom = false;
		}
		switch (Boss){
			
		case TypesOfBosses.MothQueen:
			break;
		}
		
	}
	
	// Update is called once per frame
	void Update () {

		if (PlayerS == null){
			// Looks the spawned player up by its clone name on each frame until it exists.
			PlayerS = GameObject.Find("Main Character(Clone)");
		}

		if (CompareHp != CurrentHp){


			// Damage is CompareHp minus CurrentHp: going from 50 to 42 shows "8" and passes 8,
			// with MaxHp, to the player's burst energy manager.
			Trackingtong.MakeDamageNumbers(gameObject, (CompareHp - CurrentHp).ToString());
			Trackingtong.PlayerFindingMethod3().GetComponent<PlayerBurstEnergyManagerScr>().EnemyAddingStaminaM(CompareHp - CurrentHp, MaxHp);
			
			CompareHp = CurrentHp;
			
			switch (Boss){
				
				case TypesOfBosses.MothQueen:
					if (PlayerS.transform.position.x < transform.position.x){
					BossMaitor.Play("Moth Queen L Damage");
					}
					if (PlayerS.transform.position.x > transform.position.x){
						BossMaitor.Play("Moth Queen R Damage");
					}
					break;
				
				case TypesOfBosses.ElFuegoDragon:
					Trackingtong.MakeAnimPlay(BossMaitor, "Appendage Damage");
					break;
				
				case TypesOfBosses.TheEndsMan:
					PuzzleHeadFightScr PuzHead = GetComponent<PuzzleHeadFightScr>();
					// Entering Hurting only when not already there avoids reassigning the state on
					// repeated hits.
					if (PuzHead.CurrState != PuzzleHeadFightScr.Staters.Hurting){
						PuzHead.CurrState = PuzzleHeadFightScr.Staters.Hurting;
					}
					break;
			}
		}
	
		switch (Boss){
				
				case TypesOfBosses.MothQueen:
				// The completion callback is reassigned every frame, replacing any other callback
				// on this animator.
				BossMaitor.AnimationCompleted = MothQueenDamageDelegate;
					
					// Deadline check: Values[2] follows the clock, and once it passes Values[3]
					// the queen takes off. The hp test keeps a defeated queen from lifting.
					if (HelperBool == true && CurrentHp > 0){
						Values[2].ParamValue = Time.time;
						if (Values[2].ParamValue > Values[3].ParamValue){
							this.collider.enabled = false;
							gameObject.tag = "Untagged";
							GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().GoMarkerClearer();
							GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().CurrentState = MoothQueenFightManager.MothQueenFightState.Flying;
							GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().FlyingQueenShadow.SetActive(true);
							if (Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting){
								Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;	
							}
							HelperBool = false;
						}
					}
					break;
		case TypesOfBosses.ElFuegoDragon:
			// The dragon appendage replays its damage clip every frame while defending or while
			// the player is fighting and actively attacking; otherwise it queues the idle clip to
			// follow the current one.
			if (Defending == true){
				Trackingtong.MakeAnimPlay(BossMaitor, "Appendage Damage");	
			}
			else if (PlayerS.GetComponent<Explore_Movement>().Over_State == Explore_Movement.Player_States.Fighting){
				Explore_Movement Overer = PlayerS.GetComponent<Explore_Movement>();
				if (Overer.Fight_States == Explore_Movement.Fighting_States.Attacking){
					if (Overer.IsAttacking){
						Trackingtong.MakeAnimPlay(BossMaitor, "Appendage Damage");	
					}
				}
				else {
					BossMaitor.AnimationCompleted = AppendAageDelgatorM;
				}
			
			}
			else {
				BossMaitor.AnimationCompleted = AppendAageDelgatorM;
			}
			break;
		}
		
		// The death routines run on every frame while hp is zero or below; the dragon and end boss
		// have no death handling here.
		if (CurrentHp <= 0){
			switch (Boss){
				
				case TypesOfBosses.MothQueen:
				MothQueenDeath();
					break;
				
				case TypesOfBosses.GrayKid:
				GrayKidDeath();
					break;
				
				case TypesOfBosses.KnightPiece:
					KnightPieceDeath();

					break;
					
				case TypesOfBosses.GhostKnight:
					GhostKnightDeath();
					break;
				
				case TypesOfBosses.ElFuegoDragon:
					break;
				
				case TypesOfBosses.TheEndsMan:
					break;
			}
		}
		
	}
	
	
	/// <summary>
	/// Pins the ghost knight upright, stops and disables its fight script and colliders, then
	/// starts the explosion chain once. This routine grants no experience.
	/// </summary>
	private void GhostKnightDeath(){
		rigidbody.velocity = Vector3.zero;
		rigidbody.useGravity = false;
		// Constraints are cleared before the rotation reset and then fully frozen, so the body
		// cannot move or turn while it explodes.
		rigidbody.constraints = RigidbodyConstraints.None;
		transform.rotation = Quaternion.Euler(Vector3.zero);
		rigidbody.constraints = (RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ);

		GhostGregFightScript GhostGhost = GetComponent<GhostGregFightScript>();
		GhostGhost.StopAllCoroutines();
		GhostGhost.enabled = false;
		
		Collider[] GhostAllColls = GetComponents<Collider>();
		foreach (Collider Coll in GhostAllColls){
			Coll.enabled = false;
		}
		
		if (StartedBoom == false){
			// Resets the explosion counter that DeathBoomers compares with Values[2].
			Values[1].ParamValue = 0;
			audio.Stop();
			// Moves the body to a fixed depth before explosions spawn around it.
			transform.position = new Vector3(transform.position.x, transform.position.y, -0.093f);
			StartCoroutine(DeathBoomers(Values[2].ParamValue, Values[0].ParamValue, Values[6].ParamValue, Values[3].ParamValue, Values[4].ParamValue, Values[5].ParamValue));
			StartedBoom = true;
		}
		
		// Takes effect on the first call after DeathBoomers sets Delgates.
		if (Delgates == true){
			BossMaitor.AnimationCompleted = KnightPieceDelgator;
		}


	}
	
	/// <summary>
	/// Handles whichever body part component is present, tested in order torso, arm, leg, lance,
	/// head. The head is only disabled and untagged, with no explosion chain.
	/// </summary>
	private void KnightPieceDeath(){
		rigidbody.velocity = Vector3.zero;
		rigidbody.useGravity = false;
		rigidbody.constraints = RigidbodyConstraints.None;
		transform.rotation = Quaternion.Euler(Vector3.zero);
		rigidbody.constraints = (RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ);

		
		if (GetComponent<GranGregTorso>()){
			
			GetComponent<GranGregTorso>().AllStopper();
			GetComponent<GranGregTorso>().enabled = false;
			
			Collider[] TorsoAllColls = GetComponents<Collider>();
			foreach (Collider Coll in TorsoAllColls){
				Coll.enabled = false;
			}
			
			if (StartedBoom == false){
				Values[1].ParamValue = 0;
				audio.Stop();
				StartCoroutine(DeathBoomers(Values[2].ParamValue, Values[0].ParamValue, Values[6].ParamValue, Values[3].ParamValue, Values[4].ParamValue, Values[5].ParamValue));
				StartedBoom = true;
			}

		}

		
		else if (GetComponent<GranGregArm>()){
			
			GetComponent<GranGregArm>().AllStopper();
			GetComponent<GranGregArm>().enabled = false;
			
			Collider[] ArmsAllColls = GetComponents<Collider>();
			foreach (Collider Coll in ArmsAllColls){
				Coll.enabled = false;
			}
			
			if (StartedBoom == false){
				
				Values[1].ParamValue = 0;
				audio.Stop();
				StartCoroutine(DeathBoomers(Values[2].ParamValue, Values[0].ParamValue, Values[6].ParamValue, Values[3].ParamValue, Values[4].ParamValue, Values[5].ParamValue));
				StartedBoom = true;
			}

		}


		else if (GetComponent<GranGregLeg>()){
			
			GetComponent<GranGregLeg>().AllStopper();
			GetComponent<GranGregLeg>().enabled = false;
			
			Collider[] LegsAllColls = GetComponents<Collider>();
			foreach (Collider Coll in LegsAllColls){
				Coll.enabled = false;
			}
			
			if (StartedBoom == false){
				Values[1].ParamValue = 0;
				audio.Stop();
				StartCoroutine(DeathBoomers(Values[2].ParamValue, Values[0].ParamValue, Values[6].ParamValue, Values[3].ParamValue, Values[4].ParamValue, Values[5].ParamValue));
				StartedBoom = true;
			}

		}

		else if (GetComponent<GranGregLance>()){
			
			GetComponent<GranGregLance>().AllStopper();
			GetComponent<GranGregLance>().enabled = false;
			
			Collider[] LanceAllColls = GetComponents<Collider>();
			foreach (Collider Coll in LanceAllColls){
				Coll.enabled = false;
			}
			
			if (StartedBoom == false){
				Values[1].ParamValue = 0;
				audio.Stop();
				StartCoroutine(DeathBoomers(Values[2].ParamValue, Values[0].ParamValue, Values[6].ParamValue, Values[3].ParamValue, Values[4].ParamValue, Values[5].ParamValue));
				StartedBoom = true;
			}

		}

		else if (GetComponent<GranGregHead>()){
			
			GetComponent<GranGregHead>().enabled = false;
			
			Collider[] HeadAllColls = GetComponents<Collider>();
			foreach (Collider Coll in HeadAllColls){
				Coll.enabled = false;
			}
			gameObject.tag = "Untagged";

		}
		
		// Granted once per object even though this runs on many frames: XpAmount 30 adds 30 to
		// both the level and the total.
		if (YieldedXp == false){
			PlayerS.GetComponent<PlayerExperienceTracker>().Retained = true;
			PlayerS.GetComponent<PlayerExperienceTracker>().LevelEXP = PlayerS.GetComponent<PlayerExperienceTracker>().LevelEXP + XpAmount;
			PlayerS.GetComponent<PlayerExperienceTracker>().TotalEXP = PlayerS.GetComponent<PlayerExperienceTracker>().TotalEXP + XpAmount;
			YieldedXp = true;
		}
		
		if (Delgates == true){
		BossMaitor.AnimationCompleted = KnightPieceDelgator;
		}
	}

	
	/// <summary>
	/// Explosion chain. Each call drifts up by Upper times the frame time and waits Timer seconds.
	/// While the counter in Values[1] is below Maxer, it spawns one pooled explosion at a random
	/// offset, starts the next call and increments the counter. With Values[2]=5, five explosions
	/// appear, then the final clip and sound play and Delgates is set.
	/// </summary>
	private IEnumerator DeathBoomers(float Maxer, float Timer, float Upper, float DiffX, float DiffY, float DiffZ){
		transform.Translate(Vector3.up * Upper * Time.deltaTime);
		yield return new WaitForSeconds(Timer);
		if (Values[1].ParamValue < Maxer){
			// The z offset is subtracted, so each explosion spawns at a smaller z than the boss.
			ObjectPool.Spawn<Component>(Booms, new Vector3(transform.position.x + Random.Range(-DiffX, DiffX), transform.position.y + Random.Range(-DiffY, DiffY), transform.position.z - Random.Range(0.000001f, DiffZ)));
			
			StartCoroutine(DeathBoomers(Values[2].ParamValue, Values[0].ParamValue, Values[6].ParamValue, Values[3].ParamValue, Values[4].ParamValue, Values[5].ParamValue));
			// Incrementing after starting the next call still works, because that call reads the
			// counter only after its wait.
			Values[1].ParamValue = Values[1].ParamValue + 1;
		}
		else {
			Delgates = true;
			BossMaitor.Play("Death Boom2");
			audio.PlayOneShot(BoomSound);
		}
	}
	
	
	/// <summary>
	/// Runs when the final death clip completes: sets the Grand Greg manager back to moving and
	/// all-idle, then returns this object to its pool.
	/// </summary>
	private void KnightPieceDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		GrandGregFightScript GG = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
		GG.CurrIdle = GrandGregFightScript.IdleStates.Moving;
		GG.CurrState = GrandGregFightScript.ManagerStates.AllIdle;
		ObjectPool.Recycle<BossHealthPointsScript>(this);
	}

	private void MothQueenDeath(){
		// Marks the fight Defeated on every frame hp stays at zero; experience is granted only
		// once.
		GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().CurrentState = MoothQueenFightManager.MothQueenFightState.Defeated;
		
		if (YieldedXp == false){
			PlayerS.GetComponent<PlayerExperienceTracker>().Retained = true;
			PlayerS.GetComponent<PlayerExperienceTracker>().LevelEXP = PlayerS.GetComponent<PlayerExperienceTracker>().LevelEXP + XpAmount;
			PlayerS.GetComponent<PlayerExperienceTracker>().TotalEXP = PlayerS.GetComponent<PlayerExperienceTracker>().TotalEXP + XpAmount;
			YieldedXp = true;
		}
	}
	
	/// <summary>
	/// Halts the body and grants experience. On the same first call it stops and disables the fight
	/// script and its colliders, faces the player, plays the first clip in the fight script's Anims
	/// list and puts the player in Interacting. All of this sits inside the YieldedXp check, so it
	/// runs once.
	/// </summary>
	private void GrayKidDeath(){
		rigidbody.velocity = Vector3.zero;
		rigidbody.useGravity = false;
		// Replaces any earlier constraints so that only Z rotation is frozen.
		rigidbody.constraints = RigidbodyConstraints.FreezeRotationZ;
		
		
		if (YieldedXp == false){
			PlayerS.GetComponent<PlayerExperienceTracker>().Retained = true;
			PlayerS.GetComponent<PlayerExperienceTracker>().LevelEXP = PlayerS.GetComponent<PlayerExperienceTracker>().LevelEXP + XpAmount;
			PlayerS.GetComponent<PlayerExperienceTracker>().TotalEXP = PlayerS.GetComponent<PlayerExperienceTracker>().TotalEXP + XpAmount;
			YieldedXp = true;
			
			
			

		PlayerS.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
		
		GrayKidFightScript GrayKid = GetComponent<GrayKidFightScript>();
		GrayKid.StopEverything();
		GrayKid.enabled = false;
			

		GrayKid.NonCaps.enabled = false;
		GrayKid.CapsColl.enabled = false;
		GetComponent<BoxCollider>().enabled = false;

		// Flip is derived from the two x positions through the tracking helper.
		GetComponent<tk2dSprite>().FlipX = Trackingtong.SpriteHorizontalFlip(transform.position.x, PlayerS.transform.position.x, false);
		GetComponent<tk2dSpriteAnimator>().Play(GrayKid.Anims[0].Text);
		
		PlayerS.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
		
		}

	}
	
	/// <summary>
	/// Completion callback that returns the appendage to its idle clip after the current clip
	/// finishes.
	/// </summary>
	private void AppendAageDelgatorM(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper){
		
		Trackingtong.MakeAnimPlay(BossMaitor, "Appendage Idle");
	}
	
}
