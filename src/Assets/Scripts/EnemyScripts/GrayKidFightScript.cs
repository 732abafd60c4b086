/*
 * Runs a two-dimensional boss fight as a per-frame state machine. Update calls OverManagermethod
 * while the player has health; that method stamps the current time into Values[34], runs shared
 * collider, tag and flag bookkeeping, and then dispatches on CurrMode to one handler per mode.
 * Collision and trigger callbacks move the boss into InCombat whenever the player touches it
 * during a grounded or wind-up mode, and they handle landings for the dive attacks. Timed waits
 * compare Values[34] against a deadline in Values[32], with the start of the wait in Values[33].
 * tk2d animation-completed callbacks end wind-ups and pick the next attack, and AcceleratorMethod
 * makes the tuning values harsher each time boss health falls past the next threshold.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GrayKidFightScript : MonoBehaviour {
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private PlayerHeatlhScript PlayerHealth;
	private BossHealthPointsScript HealthScript;
	/// <summary>
	/// CurrSpeed counts acceleration stages from 1, and ComparationValue is the health level that
	/// triggers the next stage; Start replaces both initial values. NumberOfCharges counts finished
	/// attack passes and is compared with Values[19]. AttacksCounter counts cuts or pogo dives
	/// within the current attack.
	/// </summary>
	private int CurrSpeed,NumberOfCharges,AttacksCounter,ComparationValue = 20000;
	/// <summary>
	/// Boss health at or below this value makes ChargeEndM and PreJumpDelegator take their
	/// jump-heavy selection paths; Start sets it from MaxHp.
	/// </summary>
	private int SameChargeThresh = 20000;
	/// <summary>
	/// Dive direction computed at the pogo apex. PogoThrustMethod reuses it every frame, and it
	/// also serves as the push vector when the dive hits the player.
	/// </summary>
	private Vector3 AirThrustVector;
	/// <summary>
	/// JumpTop is the absolute target height of the current jump. FloorBase is the takeoff height
	/// of a sky dive, and landing snaps the boss back to it.
	/// </summary>
	private float JumpTop,FloorBase;
	/// <summary>
	/// Attacked allows one cut per cut interval and is cleared whenever the mode is not Cutting.
	/// ProcessedDamage limits each thrust or dive to one hit on the player.
	/// </summary>
	private bool Attacked,ProcessedDamage;
	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Amminator;
	public CapsuleCollider CapsColl;
	public CapsuleCollider NonCaps;
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	/// <summary>
	/// Animation that the boss returns to after a block or hit reaction; CombatAnimsDelgater and
	/// InternStateM replay it.
	/// </summary>
	private string PreAnim;
	/// <summary>
	/// Latch that lets one block or hit reaction play per player attack; the combat handlers clear
	/// it once the player's fight state leaves Attacking.
	/// </summary>
	public bool LimitedAnim;
	/// <summary>
	/// Animation names are looked up by fixed index up to 21, so the list needs at least 22
	/// entries.
	/// </summary>
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	/// <summary>
	/// Top-level modes dispatched by OverManagermethod. A mode with no case there, such as Waiting
	/// or Inactive, only gets the shared per-frame bookkeeping.
	/// </summary>
	public enum AttackModes{Idling,InCombat,Moving,Waiting,PreThrusting,Thrusting,PreJumping,PogoJump,PogoThrust,HighJump,SkyDive,Cutting,Stuck,Inactive,InternState,PreCutting,OutOfBoundsIntern}
	/// <summary>
	/// Mode that was active when combat started. InternStateM and the repel timing use it to decide
	/// where to resume, and Stuck gets shorter waits.
	/// </summary>
	private AttackModes PreState;
	/// <summary>
	/// Family of the last attack chosen. CheckIfAttackIsNotPrev rejects a choice equal to it, so
	/// the same family cannot be picked twice in a row.
	/// </summary>
	public enum AttackModers{None,Slashing,Pogo,Tackling,SkyDiving}
	/// <summary>
	/// Tuning values and timer slots addressed by index. Slot 34 holds the current time, 33 the
	/// start of a wait, 32 its deadline and 41 the player-release deadline. The highest index used
	/// is 50, so at least 51 entries are needed.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/// <summary>
	/// Angle in degrees from the boss to the player, in the range 0 to 360, captured at the pogo
	/// apex and applied as the sprite rotation during PogoThrust.
	/// </summary>
	private float Rotter;
	/// <summary>
	/// MinX and MaxX are the arena edges the boss walks to. HoldX is the x position that
	/// HoldTheXerM pins the boss to in stationary modes.
	/// </summary>
	public float MinX,MaxX,HoldX;
	/// <summary>
	/// Pooled projectile prefabs. CuttingMethod configures every entry and spawns index 0 or 1, so
	/// at least two are needed.
	/// </summary>
	public Component[] Projectiles;
	public GameObject Explosion;
	public enum StandingPos{Left,Right}
	/// <summary>
	/// Edge the boss is on or heading to. Left means MinX, where it faces right and thrusts and
	/// cuts toward the right.
	/// </summary>
	public StandingPos CurrStand;
	public AttackModes CurrMode;
	public enum InCombatStates{Awaiting,Attacking,Stunned,Stuck,Hinting}
	public InCombatStates CurrCombatState;
	public enum CloseCombatAttacks{HorizontalAttack,VerticalAttack}
	public CloseCombatAttacks CombatAttack;
	public AttackModers PrevAttack;
	/// <summary>
	/// Object that carries the Light and ParticleSystem used for the block flash; Start reads both
	/// from it.
	/// </summary>
	public GameObject BlockEffects;
	/// <summary>
	/// Pooled effect spawned at the pogo apex, rotated toward the player.
	/// </summary>
	public Component DoubleJumpFab;
	public float LightIntesity;
	/// <summary>
	/// Each block flash picks every colour channel at random between these two colours.
	/// </summary>
	public Color EffectColor1,EffectColor2;
	private Light EffectLight;
	private ParticleSystem EffectsParticles;
	private Vector3 MoveVector;
	private bool CombatLeaved,CombatProcessed,HittedHim,Started,AttackStarted;
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
	/// <summary>
	/// Spawn offset of cut projectiles from the boss centre. CuttingMethod flips the sign of the x
	/// part to match the facing direction.
	/// </summary>
	private float CutsOffsetX = 0.15f;
	private float CutsOffsetY = -0.01f;

	// Use this for initialization
	void Start () {
		PrevAttack = AttackModers.None;
		// Resolves the player object. Explorer and PlayerHealth below are read from it and used
		// every frame without null checks.
		PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);
		Explorer = PlayerS.GetComponent<Explore_Movement>(); 
		PlayerHealth = PlayerS.GetComponent<PlayerHeatlhScript>(); 
		HealthScript = GetComponent<BossHealthPointsScript>();
		// The pools must exist before SpawnDoubleJumpFab and CuttingMethod spawn from them.
		ObjectPool.CreatePool<Component> (DoubleJumpFab);
		CurrSpeed = 1;
		// First health threshold for acceleration. For example, MaxHp 1000 and Values[14] of 4
		// give 1000 - 250 * 1 = 750. Values[14] must floor to a nonzero integer, or the integer
		// division fails.
		ComparationValue = HealthScript.MaxHp - (HealthScript.MaxHp / Mathf.FloorToInt (Values [14].ParamValue)) * CurrSpeed;
		// Low-health threshold for attack selection. For example, MaxHp 1000 and Values[16] of 5
		// give 200.
		SameChargeThresh = HealthScript.MaxHp / Mathf.FloorToInt (Values [16].ParamValue);
		NumberOfCharges = 0;
		AttacksCounter = 0;
		Spritter = GetComponent<tk2dSprite> ();
		Amminator = GetComponent<tk2dSpriteAnimator> ();
		for(int Counter = 0;Counter<Projectiles.Length;Counter++){
			ObjectPool.CreatePool<Component> (Projectiles[Counter]);
		}
		EffectLight = BlockEffects.GetComponent<Light> ();
		EffectsParticles = BlockEffects.GetComponent<ParticleSystem> ();
	}
	/// <summary>
	/// Handles solid contacts and reacts according to the current mode. In grounded and wind-up
	/// modes, touching the player switches to InCombat. In attack modes it damages the player once
	/// and handles landings.
	/// </summary>
	void OnCollisionEnter(Collision Detektor){

		switch (CurrMode) {
		case AttackModes.Idling:
			// Contact is ignored while the player is Tossed, which is the state
			// PlayerDamageAndToss sets right after a hit, so a knockback does not immediately
			// restart combat.
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				// Stored so that combat can resume this mode when it ends.
				PreState = CurrMode;
				// Stops any coroutine started on this component so that it cannot change CurrMode
				// during combat.
				StopAllCoroutines ();
				// Arms the combat wait: the deadline is now plus Values[12]. CombatWaitingM starts
				// the attack telegraph when it passes.
				StartCombatRepelM();
				// Pins the boss here while in combat; HoldTheXerM and the X position freeze keep
				// it still.
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;

		case AttackModes.InCombat:
			// Already in combat, so only the waiting timer is restarted. PreState is kept so the
			// original resume target survives.
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				StopAllCoroutines ();
				StartCombatRepelM();
				CurrCombatState = InCombatStates.Awaiting;
			}
			break;
		
		case AttackModes.Moving:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				// The walking or wind-up animation is replaced with the idle animation at once.
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.PreThrusting:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.Thrusting:
			// One hit per thrust. The push goes away from the standing side: a boss on the left
			// charges right, so it pushes toward +x and upward.
			if ((Detektor.gameObject == PlayerS) && !ProcessedDamage) {
				switch (CurrStand) {
				case StandingPos.Left:
					PlayerDamageAndToss (Mathf.FloorToInt(Values[26].ParamValue), new Vector3 (1.0f, 1.5f, 0.0f), Values[9].ParamValue);
					break;
				case StandingPos.Right:
					PlayerDamageAndToss (Mathf.FloorToInt(Values[26].ParamValue), new Vector3 (-1.0f, 1.5f, 0.0f), Values[9].ParamValue);
					break;
				}
				ProcessedDamage = true;
			}
			break;
			
		case AttackModes.PreCutting:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.Cutting:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.PreJumping:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.PogoThrust:
			if ((Detektor.gameObject == PlayerS) && !ProcessedDamage) {
				// Pushes along the dive direction. The capsule becomes a trigger so the boss
				// passes through the player for the rest of the dive.
				PlayerDamageAndToss(Mathf.FloorToInt(Values[48].ParamValue), AirThrustVector, Values[9].ParamValue);
				CapsColl.isTrigger = true;
				ProcessedDamage = true;
			}
			else if(Detektor.gameObject.tag == "Floor" || Detektor.gameObject.tag == "ForestLeaves"){
				if(AttacksCounter < Mathf.CeilToInt (Values[17].ParamValue)){
					// Clears the vertical flip that BoolsManagerMethod may have set during the
					// dive.
					FlipperUnflipper2(false);
					CurrMode = AttackModes.PogoJump;
					Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[10].Clip);
				}
				else if(AttacksCounter >= Mathf.CeilToInt (Values[17].ParamValue)){
					FlipperUnflipper2(false);
					// A finished pogo sequence counts as one charge toward the Values[19] quota.
					NumberOfCharges ++;
					CurrMode = AttackModes.Moving;
				}
			}
			break;
			
		case AttackModes.SkyDive:
			if ((Detektor.gameObject == PlayerS) && !ProcessedDamage) {
				// The push goes toward the side the player is on; a tie pushes right.
				if(PlayerS.transform.position.x >= transform.position.x){
					PlayerDamageAndToss(Mathf.FloorToInt(Values[49].ParamValue), Vector3.right, Values[9].ParamValue);
				}
				else{
					PlayerDamageAndToss(Mathf.FloorToInt(Values[49].ParamValue), Vector3.left, Values[9].ParamValue);
				}
				ProcessedDamage = true;
			}
			else if(Detektor.gameObject.tag == "Floor"){
				// Landing ends the dive: the boss stops, snaps to its takeoff height, shakes the
				// camera, starts the stuck timer from Values[8] and shows the explosion.
				rigidbody.velocity = Vector3.zero;
				transform.position = new Vector3(transform.position.x,FloorBase,transform.position.z);
				Trackingtong.ShakeTheCamM();
				StartStuckTime();
				ActivateBoom();
				HoldX = transform.position.x;
				Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
				Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[9].Clip);
				CurrMode = AttackModes.Stuck;
			}
			break;
			
		case AttackModes.Stuck:
			// Any contact while stuck, by the player or anything else, enters combat in the Stuck
			// sub-state, where the boss takes hits instead of blocking.
			PreState = CurrMode;
			StopAllCoroutines ();
			StartCombatRepelM();
			CurrCombatState = InCombatStates.Stuck;
			CurrMode = AttackModes.InCombat;
			break;
		}
	}
	/// <summary>
	/// Applies largely the same per-mode responses to trigger contacts, such as the capsule after
	/// it becomes a trigger, so hits and landings register with either kind of collider.
	/// </summary>
	void OnTriggerEnter(Collider Detektor){
		switch (CurrMode) {
		case AttackModes.Idling:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
		
		case AttackModes.InCombat:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				StopAllCoroutines ();
				StartCombatRepelM();
				CurrCombatState = InCombatStates.Awaiting;
			}
			break;
		
		case AttackModes.Moving:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.PreThrusting:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.Thrusting:
			if ((Detektor.gameObject == PlayerS) && !ProcessedDamage) {
				switch (CurrStand) {
				case StandingPos.Left:
					PlayerDamageAndToss (Mathf.FloorToInt(Values[26].ParamValue), new Vector3 (1.0f, 1.5f, 0.0f), Values[9].ParamValue);
					break;
				case StandingPos.Right:
					PlayerDamageAndToss (Mathf.FloorToInt(Values[26].ParamValue), new Vector3 (-1.0f, 1.5f, 0.0f), Values[9].ParamValue);
					break;
				}
				ProcessedDamage = true;
			}
			break;
			
		case AttackModes.PreCutting:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.Cutting:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.PreJumping:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.PogoThrust:
			if ((Detektor.gameObject == PlayerS) && !ProcessedDamage) {
				PlayerDamageAndToss(Mathf.FloorToInt(Values[48].ParamValue), AirThrustVector, Values[9].ParamValue);
				ProcessedDamage = true;
			}
			else if(Detektor.gameObject.tag == "Floor" || Detektor.gameObject.tag == "ForestLeaves"){
				if(AttacksCounter < Mathf.CeilToInt (Values[17].ParamValue)){
					FlipperUnflipper2(false);
					CurrMode = AttackModes.PogoJump;
					Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[10].Clip);
				}
				else if(AttacksCounter >= Mathf.CeilToInt (Values[17].ParamValue)){
					FlipperUnflipper2(false);
					NumberOfCharges ++;
					CurrMode = AttackModes.Moving;
				}
			}
			break;
			
		case AttackModes.SkyDive:
			if ((Detektor.gameObject == PlayerS) && !ProcessedDamage) {
				if(PlayerS.transform.position.x >= transform.position.x){
					PlayerDamageAndToss(Mathf.FloorToInt(Values[49].ParamValue), Vector3.right, Values[9].ParamValue);
				}
				else{
					PlayerDamageAndToss(Mathf.FloorToInt(Values[49].ParamValue), Vector3.left, Values[9].ParamValue);
				}
				ProcessedDamage = true;
			}
			else if(Detektor.gameObject.tag == "Floor"){
				rigidbody.velocity = Vector3.zero;
				transform.position = new Vector3(transform.position.x,FloorBase,transform.position.z);
				Trackingtong.ShakeTheCamM();
				StartStuckTime();
				ActivateBoom();
				Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
				Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[9].Clip);
				CurrMode = AttackModes.Stuck;
			}
			break;
			
		case AttackModes.Stuck:
			PreState = CurrMode;
			StopAllCoroutines ();
			StartCombatRepelM();
			HoldX = transform.position.x;
			CurrCombatState = InCombatStates.Stuck;
			CurrMode = AttackModes.InCombat;
			break;
		}
	}
	/// <summary>
	/// Repeats the combat entry checks on every physics step of continued contact. A touch that
	/// began during a mode with no entry case, such as Thrusting, still starts combat once the mode
	/// changes. InCombat has no case here, so holding contact does not keep restarting the combat
	/// timer.
	/// </summary>
	void OnCollisionStay(Collision Detektor){
		switch (CurrMode) {
		case AttackModes.Idling:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.Moving:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.PreThrusting:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.PreCutting:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.Cutting:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.PreJumping:
			if ((Detektor.gameObject == PlayerS) && (Explorer.Over_State != Explore_Movement.Player_States.Tossed)) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.PogoThrust:
			// Continued contact with the ground also ends a pogo dive, in case the entry callback
			// arrived before PogoThrust was set.
			if(Detektor.gameObject.tag == "Floor" || Detektor.gameObject.tag == "ForestLeaves"){
				if(AttacksCounter < Mathf.CeilToInt (Values[17].ParamValue)){
					FlipperUnflipper2(false);
					CurrMode = AttackModes.PogoJump;
					Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[10].Clip);
				}
				else if(AttacksCounter >= Mathf.CeilToInt (Values[17].ParamValue)){
					FlipperUnflipper2(false);
					NumberOfCharges ++;
					CurrMode = AttackModes.Moving;
				}
			}
			break;
		}
	}
	/// <summary>
	/// Unlike the other contact handlers, this one has no Tossed check, so staying inside a trigger
	/// enters combat even while the player is being knocked back.
	/// </summary>
	void OnTriggerStay(Collider Detektor){
		switch (CurrMode) {
		case AttackModes.Idling:
			if (Detektor.gameObject == PlayerS) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
		
		case AttackModes.Moving:
			if (Detektor.gameObject == PlayerS) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.PreThrusting:
			if (Detektor.gameObject == PlayerS) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.PreCutting:
			if (Detektor.gameObject == PlayerS) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.Cutting:
			if (Detektor.gameObject == PlayerS) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.PreJumping:
			if (Detektor.gameObject == PlayerS) {
				PreState = CurrMode;
				StopAllCoroutines ();
				StartCombatRepelM();
				Amminator.Play (Anims [0].Text);
				HoldX = transform.position.x;
				CurrCombatState = InCombatStates.Awaiting;
				CurrMode = AttackModes.InCombat;
			}
			break;
			
		case AttackModes.PogoThrust:
			if(Detektor.gameObject.tag == "Floor" || Detektor.gameObject.tag == "ForestLeaves"){
				if(AttacksCounter < Mathf.CeilToInt (Values[17].ParamValue)){
					FlipperUnflipper2(false);
					CurrMode = AttackModes.PogoJump;
					Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[10].Clip);
				}
				else if(AttacksCounter >= Mathf.CeilToInt (Values[17].ParamValue)){
					FlipperUnflipper2(false);
					NumberOfCharges ++;
					CurrMode = AttackModes.Moving;
				}
			}
			break;
		}
	}
	void FixedUpdate () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The state machine runs only while the player is alive. On death the boss freezes and
		// switches to Idling once; the mode check keeps this from repeating every frame.
		if (PlayerHealth.CurrentHealth > 0) {
			OverManagermethod ();
		} else {
			if (CurrMode != AttackModes.Idling) {
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				StopAllCoroutines ();
				CurrMode = AttackModes.Idling;
			}
		}
	}
	void OverManagermethod(){
		// Publishes the current time into the slot that every timer compares against its deadline
		// in Values[32].
		Values[34].ParamValue = Time.time;
		// Collider, flag and tag bookkeeping runs before dispatch, so it sees the mode left by the
		// previous frame and the collision callbacks.
		CapsuleForThrustManager ();
		BoolsManagerMethod ();
		CombatLeavingM ();
		switch (CurrMode) {
		case AttackModes.Idling:
			IdlingMethod();
			break;
			
		case AttackModes.InCombat:
			// Stationary modes are pinned to HoldX before their handler runs.
			HoldTheXerM();
			InCombatMethod ();
			break;
			
		case AttackModes.InternState:
			HoldTheXerM();
			InternStateM ();
			break;
			
		case AttackModes.OutOfBoundsIntern:
			HoldTheXerM();
			InternState2M ();
			break;

		case AttackModes.Moving:
			MovingMethod();
			break;
			
		case AttackModes.PreThrusting:
			HoldTheXerM();
			PreThrustingMethod ();
			break;
			
		case AttackModes.Thrusting:
			ThrustingMethod ();
			break;
			
		case AttackModes.PreJumping:
			HoldTheXerM();
			JumpingPrepMethod ();
			break;
			
		case AttackModes.PreCutting:
			HoldTheXerM();
			CuttingPrepMethod();
			break;
			
		case AttackModes.Cutting:
			HoldTheXerM();
			CuttingMethod ();
			break;
			
		case AttackModes.PogoJump:
			PogoJumpingMethod ();
			break;
			
		case AttackModes.PogoThrust:
			PogoThrustMethod ();
			break;
			
		case AttackModes.HighJump:
			HighJumpMethod ();
			break;
			
		case AttackModes.SkyDive:
			SkyDiveMethod ();
			break;
			
		case AttackModes.Stuck:
			HoldTheXerM();
			StuckMethod ();
			break;
		}
		// Constraints are applied after dispatch, so a mode entered this frame gets its
		// constraints right away.
		RigidbodyConstraintsM ();
	}
	void HoldTheXerM(){
		// Overrides only x. Gravity still moves the boss vertically while it is pinned.
		transform.position = new Vector3(HoldX,transform.position.y,transform.position.z);
	}
	void RigidbodyConstraintsM(){
		// InCombat also freezes X, so the player cannot shove the boss. Every other mode frees X
		// for walking and thrusting.
		if (CurrMode == AttackModes.InCombat) {
			rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		} else {
			rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		}
	}
	void IdlingMethod(){
		// While idling, the boss faces the player and keeps only its vertical velocity. When the
		// charge deadline passes it picks the next attack.
		CheckIfFlip();
		rigidbody.velocity = new Vector3(0.0f,rigidbody.velocity.y,0.0f);
		if ((Values[34].ParamValue > Values[32].ParamValue)  && (PlayerHealth.CurrentHealth > 0)) {
			ChargeEndM();
		}
	}
	void CombatLeavingM(){
		// Fires once after the release deadline Values[41]. It returns a player who is still
		// Fighting to Exploring, but only if the boss has not re-entered combat.
		if (CombatLeaved && (Values [34].ParamValue > Values [41].ParamValue)) {
			if((CurrMode != AttackModes.InCombat) && (Explorer.Over_State == Explore_Movement.Player_States.Fighting)){
				Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			}
			CombatLeaved = false;
		}
	}
	
	/// <summary>
	/// Ends combat when the boss stands strictly inside the arena. It sets a pause before resuming,
	/// a later release of the player and a side to walk to. Outside the arena it switches to
	/// OutOfBoundsIntern and starts a new attack instead.
	/// </summary>
	void MakeCombatLeaveM(){
		if (transform.position.x > MinX) {
			if (transform.position.x < MaxX) {
				if (PreState == AttackModes.Stuck) {
					Values[34].ParamValue = Time.time;
					// After Stuck the pause is zero, because the deadline equals now. Otherwise it
					// lasts Values[2]. For example, at time 10 with Values[2] 1.5 and Values[40]
					// 2, InternState lasts until 11.5 and the player is released at 13.5.
					Values[33].ParamValue = Values[34].ParamValue;
					Values[32].ParamValue = Values[33].ParamValue;
					Values[41].ParamValue = Values[32].ParamValue + Values[40].ParamValue;
				} else {
					Values[34].ParamValue = Time.time;
					Values[33].ParamValue = Values[34].ParamValue;
					Values[32].ParamValue = Values[33].ParamValue + Values[2].ParamValue;
					Values[41].ParamValue = Values[32].ParamValue + Values[40].ParamValue;
				}
				// The boss picks the edge away from the player: a player at or left of the boss
				// makes it head right.
				if (PlayerS.transform.position.x <= transform.position.x) {
					CurrStand = StandingPos.Right;
				} else {
					CurrStand = StandingPos.Left;
				}
				CombatLeaved = true;
				CurrMode = AttackModes.InternState;
			} else {
				OutOfBoundCombatLeaver ();
			}
		} else {
			OutOfBoundCombatLeaver ();
		}
	}
	/// <summary>
	/// Same as MakeCombatLeaveM, except that the player is released at once and after half of
	/// Values[40], and the boss walks away immediately by switching to Moving instead of pausing in
	/// InternState.
	/// </summary>
	void MakeCombatLeave2M(){
		if (transform.position.x > MinX) {
			if (transform.position.x < MaxX) {
				if (PreState == AttackModes.Stuck) {
					Values[34].ParamValue = Time.time;
					Values[33].ParamValue = Values[34].ParamValue;
					Values[32].ParamValue = Values[33].ParamValue;
					Values[41].ParamValue = Values[32].ParamValue + (Values[40].ParamValue * 0.5f);
				} else {
					Values[34].ParamValue = Time.time;
					Values[33].ParamValue = Values[34].ParamValue;
					Values[32].ParamValue = Values[33].ParamValue + Values[2].ParamValue;
					Values[41].ParamValue = Values[32].ParamValue + (Values[40].ParamValue * 0.5f);
				}
				if (PlayerS.transform.position.x <= transform.position.x) {
					CurrStand = StandingPos.Right;
				} else {
					CurrStand = StandingPos.Left;
				}
				CombatLeaved = true;
				Explorer.Over_State = Explore_Movement.Player_States.Exploring;
				CurrMode = AttackModes.Moving;
			} else {
				OutOfBoundCombatLeaver ();
			}
		} else {
			OutOfBoundCombatLeaver ();
		}
	}
	void OutOfBoundCombatLeaver(){
		// Waits Values[50], then InternState2M picks a new attack without returning to PreState.
		Values[32].ParamValue = Time.time + Values[50].ParamValue;
		Trackingtong.MakeAnimPlay(Amminator,Anims[0].Text);
		CurrMode = AttackModes.OutOfBoundsIntern;
	}
	/// <summary>
	/// Combat frame: cancels horizontal velocity and clears MoveVector, faces the player, runs the
	/// current sub-state, and then checks whether combat should end.
	/// </summary>
	void InCombatMethod(){
		rigidbody.velocity = new Vector3(0.0f,rigidbody.velocity.y,0.0f);
		MoveVector = Vector3.zero;
		CheckIfFlip();
		switch(CurrCombatState){
		case InCombatStates.Awaiting:
			CombatWaitingM();
			break;
			
		case InCombatStates.Stuck:
			CombatStuck ();
			break;
			
		case InCombatStates.Hinting:
			CombatHintingM ();
			break;
			
		case InCombatStates.Attacking:
			CombatAttackingM ();
			break;
			
		case InCombatStates.Stunned:
			CombatStunnedM ();
			break;
		}
		CombatFailsafeM ();
	}
	
	void CombatFailsafeM(){
		// Fraction of the current wait that has elapsed, clamped between 0 and 1; it is 0 when
		// start and deadline are equal. For example, start 10, deadline 12 and time 10.8 give 0.4,
		// which exceeds 0.35, so combat ends if the player is no longer Fighting.
		float Ficekein = Mathf.InverseLerp (Values[33].ParamValue, Values[32].ParamValue, Time.time);
		if ((Ficekein >  0.35f) && (Explorer.Over_State != Explore_Movement.Player_States.Fighting)) {
			MakeCombatLeaveM();
		}
	}
	/// <summary>
	/// Stunned sub-state: the boss stops defending and loops the stun animation until the random
	/// stun deadline, then walks away through MakeCombatLeave2M.
	/// </summary>
	void CombatStunnedM(){
		if (HealthScript.Defending) {
			HealthScript.Defending = !HealthScript.Defending;
		}
		if (Values[34].ParamValue > Values[32].ParamValue) {
			MakeCombatLeave2M ();
		} 
		else {
			if(!Amminator.IsPlaying(Anims[20].Text)){
				Amminator.Play (Anims[20].Text);
			}
		}
	}
	/// <summary>
	/// Attack sub-state. On the frames before resolution it waits until the attack animation
	/// reaches the hit frame from Values[35] or Values[36] and then resolves the hit once. After
	/// that it only waits for the clip to finish.
	/// </summary>
	void CombatAttackingM(){
		if(!CombatProcessed){
			PreAnim = Anims[0].Text;
			int HittableFrame = 0;
			List<Explore_Movement.PlayerBattleStates> DetectableAreas = new List<Explore_Movement.PlayerBattleStates>();
			switch(CombatAttack){
			case CloseCombatAttacks.HorizontalAttack:
				HittableFrame = Mathf.RoundToInt (Values[35].ParamValue);
				// The horizontal swing misses an airborne player; the vertical swing reaches
				// grounded, ducking and airborne players.
				DetectableAreas.Add(Explore_Movement.PlayerBattleStates.Grounded);
				DetectableAreas.Add(Explore_Movement.PlayerBattleStates.Ducking);
				break;
				
			case CloseCombatAttacks.VerticalAttack:
				HittableFrame = Mathf.RoundToInt (Values[36].ParamValue);
				DetectableAreas.Add(Explore_Movement.PlayerBattleStates.Grounded);
				DetectableAreas.Add(Explore_Movement.PlayerBattleStates.Ducking);
				DetectableAreas.Add(Explore_Movement.PlayerBattleStates.Airborne);
				break;
			}
			if(Amminator.CurrentFrame >= HittableFrame){
				ProcessAttackM(DetectableAreas);
				CombatProcessed = true;
			}
		}
		else{
			// Set repeatedly while the attack clip plays, so the last assignment wins when it
			// completes.
			Amminator.AnimationCompleted = CombatAttackingDelgatoria;
		}
	}
	/// <summary>
	/// Resolves a swing against the player's battle state. A reachable player who blocks loses
	/// shield durability, a reachable player who counters stuns the boss, and an unblocked player
	/// takes damage. A missed swing instead grants the player Values[39] stamina.
	/// </summary>
	void ProcessAttackM(List<Explore_Movement.PlayerBattleStates> DetectAreas){
		bool Ifer = false;
		for(int Counter = 0;Counter<DetectAreas.Count;Counter++){
			if(DetectAreas[Counter] == Explorer.CurrBattleState){
				Ifer = true;
				break;
			}
		}
		if (Ifer) {
			// Rounded here, while DamageHimM floors the same value, so fractional tuning values
			// can give different numbers on the two paths.
			int Damager = Mathf.RoundToInt (Values [24].ParamValue);
			if (Explorer.Defending) {
				if(!Explorer.Countering){
					ShieldDamagingM (Damager);
				}
				else{
					StunMeM();
				}
			}
			else{
				DamageHimM();
			}
		} 
		else {
			PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(Values[39].ParamValue);
		}
	}
	/// <summary>
	/// Runs when the attack clip ends. A hit ends combat. A miss or a block returns to Awaiting
	/// with a fresh repel timer and the idle animation.
	/// </summary>
	void CombatAttackingDelgatoria(tk2dSpriteAnimator Minatoriat,tk2dSpriteAnimationClip Clippert){
		if (HittedHim) {
			MakeCombatLeaveM ();
		} 
		else {
			StartCombatRepelM ();
			Amminator.Play (Anims[0].Text);
			CurrCombatState = InCombatStates.Awaiting;
		}
	}
	void DamageHimM(){
		// An unflipped sprite faces right, so the push goes toward +x and upward.
		if (!Spritter.FlipX) {
			PlayerDamageAndToss (Mathf.FloorToInt (Values [24].ParamValue), new Vector3 (1.0f, 1.0f, 0.0f), Values [9].ParamValue);
		} else {
			PlayerDamageAndToss (Mathf.FloorToInt (Values [24].ParamValue), new Vector3 (-1.0f, 1.0f, 0.0f), Values [9].ParamValue);
		}
		Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[0].Clip);
		HittedHim = true;
	}
	/// <summary>
	/// Counter response: the player gets half of Values[39] stamina and a sound, and the boss is
	/// stunned for a random time between Values[37] and Values[38].
	/// </summary>
	void StunMeM(){
		ShieldCounterPartsM (Values [39].ParamValue * 0.5f);
		Trackingtong.PlayOneShotOnSecondary(PlayerS.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
		Values [34].ParamValue = Time.time;
		Values [33].ParamValue = Values [34].ParamValue;
		Values [32].ParamValue = Values [33].ParamValue + Random.Range (Values[37].ParamValue, Values[38].ParamValue);
		CurrCombatState = InCombatStates.Stunned;
	}
	public void ShieldCounterPartsM(float StaminaRegenAmount){
		// The amount is floored. For example, 7.5 gives 7.
		float MoraleAssebler = Mathf.Floor (StaminaRegenAmount);
		PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingNoLettersM(MoraleAssebler);
		PlayerShieldScr SheldKey = PlayerS.GetComponent<Explore_Movement>().PlayerShield.GetComponent<PlayerShieldScr>();
		SheldKey.MakeCounterEffects ();
	}
	void ShieldDamagingM(int Damager){
		PlayerShieldScr SheldKey = PlayerS.GetComponent<Explore_Movement>().PlayerShield.GetComponent<PlayerShieldScr>();
		// Subtracts the raw damage here, while PlayerDamageAndToss takes three times the damage
		// from a blocking player.
		SheldKey.ShieldDuability -= Damager;
	}
	/// <summary>
	/// Telegraph sub-state. The boss still blocks player attacks with a random block animation, and
	/// the completion callback is set every frame. Any clip that finishes, including a block
	/// reaction, therefore starts the attack through CombatHintingDelgator.
	/// </summary>
	void CombatHintingM(){
		if (Explorer.IsAttacking && !LimitedAnim && (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking) && (Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Slingshot) && 
		    !Amminator.IsPlaying(Anims[1].Text) && !Amminator.IsPlaying(Anims[2].Text) && !Amminator.IsPlaying(Anims[3].Text) && !Amminator.IsPlaying(Anims[4].Text)) {
			LimitedAnim = true;
			// The integer Random.Range excludes its upper bound, so this picks block animation 1,
			// 2 or 3.
			int Randomize = Random.Range(1,4);
			Amminator.Play (Anims[Randomize].Text);
			EffectsParticlesMethod();
		} 
		else if (!Explorer.IsAttacking && (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)) {
			LimitedAnim = false;
		}
		AcceleratorMethod();
		Amminator.AnimationCompleted = CombatHintingDelgator;
	}
	/// <summary>
	/// Starts the attack animation that matches the telegraphed attack and resets the
	/// once-per-swing flags so CombatAttackingM resolves a fresh hit.
	/// </summary>
	void CombatHintingDelgator(tk2dSpriteAnimator Minatoriax,tk2dSpriteAnimationClip Clippert){
		switch(CombatAttack){
		case CloseCombatAttacks.HorizontalAttack:
			Amminator.Play(Anims[11].Text);
			break;

		case CloseCombatAttacks.VerticalAttack:
			Amminator.Play(Anims[12].Text);
			break;
		}
		CombatProcessed = false;
		HittedHim = false;
		CurrCombatState = InCombatStates.Attacking;
	}
	void MakeCloseAttackHintM(){
		// Results 0 and 1 pick the horizontal attack and 2 to 4 the vertical one; any other result
		// keeps the previous CombatAttack.
		int CombatHintChoose = Trackingtong.RandomizerMethod (5, 0, 25000, 0);
		switch (CombatHintChoose) {
		case 0:
			CombatAttack = CloseCombatAttacks.HorizontalAttack;
			break;
			
		case 1:
			CombatAttack = CloseCombatAttacks.HorizontalAttack;
			break;
			
		case 2:
			CombatAttack = CloseCombatAttacks.VerticalAttack;
			break;
			
		case 3:
			CombatAttack = CloseCombatAttacks.VerticalAttack;
			break;
			
		case 4:
			CombatAttack = CloseCombatAttacks.VerticalAttack;
			break;
		}
		switch (CombatAttack) {
		case CloseCombatAttacks.HorizontalAttack:
			Amminator.Play(Anims[18].Text);
			break;

		case CloseCombatAttacks.VerticalAttack:
			Amminator.Play(Anims[19].Text);
			break;
		}
		CurrCombatState = InCombatStates.Hinting;
	}
	/// <summary>
	/// Stuck sub-state: the boss stops defending and plays one hit reaction per player attack until
	/// the stuck deadline, then leaves combat. PreAnim points to the stuck animation so the
	/// reaction returns to it.
	/// </summary>
	void CombatStuck(){
		if (HealthScript.Defending) {
			HealthScript.Defending = !HealthScript.Defending;
		}
		if (Values[34].ParamValue > Values[32].ParamValue) {
			MakeCombatLeaveM();
		} 
		else {
			PreAnim = Anims[13].Text;
			if (!Amminator.IsPlaying(Anims[5].Text)) {
				if (Explorer.IsAttacking && !LimitedAnim && (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking) && (Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Slingshot)) {
					LimitedAnim = true;
					Amminator.Play (Anims[5].Text);
				}
				if (Explorer.Fight_States != Explore_Movement.Fighting_States.Attacking) {
					LimitedAnim = false;
				}
			} 
			else if (Explorer.Fight_States != Explore_Movement.Fighting_States.Attacking) {
				LimitedAnim = false;
			}
			AcceleratorMethod();
			Amminator.AnimationCompleted = CombatAnimsDelgater;
		}
	}
	/// <summary>
	/// Lets other components force the hit reaction and set the latch.
	/// </summary>
	public void DoDamageAnimsM(){
		LimitedAnim = true;
		Amminator.Play (Anims[5].Text);
	}
	/// <summary>
	/// Awaiting sub-state: the boss defends and plays one block reaction per player attack. When
	/// the repel deadline passes it begins the attack telegraph.
	/// </summary>
	void CombatWaitingM(){
		if (!HealthScript.Defending) {
			HealthScript.Defending = !HealthScript.Defending;
		}
		if (Values[34].ParamValue > Values[32].ParamValue) {
			MakeCloseAttackHintM();
		} 
		else {
			// Stops any looped movement or attack sound while the boss waits.
			Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
			PreAnim = Anims[0].Text;
			if (!Amminator.IsPlaying(Anims[1].Text) && !Amminator.IsPlaying(Anims[2].Text) && !Amminator.IsPlaying(Anims[3].Text) && !Amminator.IsPlaying(Anims[4].Text)) {
				if (Explorer.IsAttacking && !LimitedAnim && (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking) && (Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Slingshot)) {
					DoBlockingAnimsM();
				}
				if (Explorer.Fight_States != Explore_Movement.Fighting_States.Attacking) {
					LimitedAnim = false;
				}
			} 
			else if (Explorer.Fight_States != Explore_Movement.Fighting_States.Attacking) {
				LimitedAnim = false;
			}
			AcceleratorMethod();
			Amminator.AnimationCompleted = CombatAnimsDelgater;
		}
	}
	public void DoBlockingAnimsM(){
		LimitedAnim = true;
		int Randomizer = Random.Range (1, 4);
		Amminator.Play (Anims[Randomizer].Text);
		EffectsParticlesMethod();
	}
	void CombatRepelM(){
		// Picks an integer from 0 to 99; 0 to 50 gives the upward push and 51 to 99 the flat push.
		int RepelChooser = Random.Range (0, 100);
		if (RepelChooser <= 50) {
			MakeIfNotPlaying(Anims[11].Text);
			if (!Spritter.FlipX) {
				PlayerDamageAndToss (Mathf.FloorToInt (Values [24].ParamValue), new Vector3 (1.0f, 1.0f, 0.0f), Values [9].ParamValue);
			} else {
				PlayerDamageAndToss (Mathf.FloorToInt (Values [24].ParamValue), new Vector3 (-1.0f, 1.0f, 0.0f), Values [9].ParamValue);
			}
		}
		if (RepelChooser > 50) {
			MakeIfNotPlaying(Anims[12].Text);
			if (!Spritter.FlipX) {
				PlayerDamageAndToss (Mathf.FloorToInt (Values [24].ParamValue), new Vector3 (1.0f, 0.0f, 0.0f), Values [9].ParamValue);
			} else {
				PlayerDamageAndToss (Mathf.FloorToInt (Values [24].ParamValue), new Vector3 (-1.0f, 0.0f, 0.0f), Values [9].ParamValue);
			}
		}
		Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[0].Clip);
		// After Stuck the boss resumes after 0.3 seconds. Otherwise the InternState pause lasts
		// Values[2].
		if (PreState == AttackModes.Stuck) {
			Values[34].ParamValue = Time.time;
			Values[33].ParamValue = Values[34].ParamValue;
			Values[32].ParamValue = Values[33].ParamValue + 0.3f;
		} else {
			Values[34].ParamValue = Time.time;
			Values[33].ParamValue = Values[34].ParamValue;
			Values[32].ParamValue = Values[33].ParamValue + Values[2].ParamValue;
		}
		CurrMode = AttackModes.InternState;
	}
	/// <summary>
	/// Single-state combat loop that repels after the deadline and chooses between a block reaction
	/// and a hit reaction by the Defending flag.
	/// </summary>
	void OldCombatM(){
		rigidbody.velocity = new Vector3(0.0f,rigidbody.velocity.y,0.0f);
		CheckIfFlip();
		if (Values[34].ParamValue > Values[32].ParamValue) {
			CombatRepelM ();
		} 
		else {
			if (HealthScript.Defending) {
				Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
				PreAnim = Anims[0].Text;
				if (Explorer.IsAttacking && !LimitedAnim && (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking) && 
				    !Amminator.IsPlaying(Anims[1].Text) && !Amminator.IsPlaying(Anims[2].Text) && !Amminator.IsPlaying(Anims[3].Text) && !Amminator.IsPlaying(Anims[4].Text)) {
					LimitedAnim = true;
					int Randomize = Random.Range(1,4);
					Amminator.Play (Anims[Randomize].Text);
					EffectsParticlesMethod();
				} 
				else if (!Explorer.IsAttacking && (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)) {
					LimitedAnim = false;
				}
			} 
			else {
				PreAnim = Anims[13].Text;
				if (Explorer.IsAttacking && !LimitedAnim && (Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking) && 
				    !Amminator.IsPlaying(Anims[5].Text)) {
					LimitedAnim = true;
					Amminator.Play (Anims[5].Text);
				} 
				else if (!Explorer.IsAttacking && (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)) {
					LimitedAnim = false;
				}
			}
			AcceleratorMethod();
			Amminator.AnimationCompleted = CombatAnimsDelgater;
		}
	}
	/// <summary>
	/// Pause after combat: the boss loops PreAnim until the deadline, then resumes PreState. A boss
	/// that was stuck resumes as Moving.
	/// </summary>
	void InternStateM(){
		if (Values[34].ParamValue > Values[32].ParamValue) {
			if(PreState == AttackModes.Stuck){
				PreState = AttackModes.Moving;
				CurrMode = PreState;
			}
			else{
				if((PreState == AttackModes.Cutting) || (PreState == AttackModes.PreCutting)){
					// Restarts the cut timer so resumed cutting gets a full interval before its
					// next cut.
					RestartCuttingTimeM();
				}
				CurrMode = PreState;
			}
		} 
		else {
			if(!Amminator.IsPlaying(PreAnim)){
				Amminator.Play(PreAnim);
			}
		}
	}
	/// <summary>
	/// Picks a new attack after an out-of-bounds combat exit. If the pick repeats the previous
	/// attack family, the mode stays unchanged and the next frame rerolls, because the deadline has
	/// already passed.
	/// </summary>
	void InternState2M(){
		if (Values[34].ParamValue > Values[32].ParamValue) {
			int AttackChooser = Trackingtong.RandomizerMethod (6, 0, 60000, 0);
			if ((AttackChooser == 0) || (AttackChooser == 1)) {
				if(CheckIfAttackIsNotPrev(AttackModers.Tackling,ref AttackStarted)){
					ProcessedDamage = false;
					CurrMode = AttackModes.Thrusting;
				}
			} else if ((AttackChooser == 2) || (AttackChooser == 3)) {
				if(CheckIfAttackIsNotPrev(AttackModers.Slashing,ref AttackStarted)){
					AttacksCounter = 0;
					CurrMode = AttackModes.PreCutting;
					Amminator.Play (Anims [21].Text);
				}
			} else if ((AttackChooser == 4) || (AttackChooser == 5)) {
				if(CheckIfAttackIsNotPrev(AttackModers.Pogo,ref AttackStarted)){
					AttacksCounter = 0;
					// Pogo height grows with each acceleration stage. For example, y 0 with
					// Values[27] 2, Values[28] 0.5 and CurrSpeed 2 gives 3.
					JumpTop = transform.position.y + (Values [27].ParamValue + (Values [28].ParamValue * CurrSpeed));
					CurrMode = AttackModes.PogoJump;
				}
			}
			StopAllCoroutines ();
		}
	}
	/// <summary>
	/// Places the block flash at the edge of NonCaps that the boss faces, turns it outward and
	/// gives the light a random colour.
	/// </summary>
	void EffectsParticlesMethod(){
		if (Spritter.FlipX) {
			BlockEffects.transform.position = new Vector3 (NonCaps.bounds.min.x, transform.position.y, transform.position.z - 0.1f);
			BlockEffects.transform.rotation = Quaternion.Euler (0.0f, 270.0f, 0.0f);
		} else {
			BlockEffects.transform.position = new Vector3 (NonCaps.bounds.max.x, transform.position.y, transform.position.z - 0.1f);
			BlockEffects.transform.rotation = Quaternion.Euler (0.0f, 90.0f, 0.0f);
		}
		float Col1 = Random.Range (EffectColor1.r, EffectColor2.r);
		float Col2 = Random.Range (EffectColor1.g, EffectColor2.g);
		float Col3 = Random.Range (EffectColor1.b, EffectColor2.b);
		EffectLight.color = new Color (Col1, Col2, Col3, 1.0f);
		EffectLight.intensity = LightIntesity;
		EffectsParticles.Play ();  
	}
	/// <summary>
	/// Walks toward the edge named by CurrStand. Beyond Values[43] from the edge it walks with
	/// animation and sound. Inside that zone it only keeps pushing. At the edge it holds still, and
	/// when the charge timer expires it picks an attack through ChargeEndM.
	/// </summary>
	void MovingMethod(){
		switch (CurrStand) {
		case StandingPos.Left:
			if(transform.position.x <= MinX){
				Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
				// Started makes the charge timer start once per arrival. Walking clears it again.
				if(!Started){
					StartChargeTime ();
					Started = true;
				}
				if(Amminator.IsPlaying (Anims [0].Text)){
					rigidbody.velocity = new Vector3 (0.0f, rigidbody.velocity.y, 0.0f);
					if (Values[34].ParamValue > Values[32].ParamValue) {
						ChargeEndM ();
					}
				}
				FlipperUnflipper(false);
				MakeIfNotPlaying (Anims [0].Text);
				HoldX = transform.position.x;
				// Reaching the edge also releases a player who is still Fighting.
				if(Explorer.Over_State == Explore_Movement.Player_States.Fighting){
					Explorer.Over_State = Explore_Movement.Player_States.Exploring;
				}
			}
			else if(transform.position.x > (MinX + Values[43].ParamValue)){
				Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),AuClips[1].Clip);
				// Acceleration is added only while the speed is below Values[1], which works as a
				// soft speed cap.
				if(rigidbody.velocity.x > -Values[1].ParamValue){
					rigidbody.AddForce (Vector3.left * Values[1].ParamValue,ForceMode.Acceleration);
				}
				FlipperUnflipper(true);
				MakeIfNotPlaying (Anims [10].Text);
				Started = false;
			}
			else if(rigidbody.velocity.x > -Values[1].ParamValue){
					rigidbody.AddForce (Vector3.left * Values[1].ParamValue,ForceMode.Acceleration);
			}
			break;

		case StandingPos.Right:
			if(transform.position.x >= MaxX){
				Trackingtong.AuSourceStopper(GetComponent<AudioSource>());
				if(!Started){
					StartChargeTime ();
					Started = true;
				}
				if(Amminator.IsPlaying (Anims [0].Text)){
					rigidbody.velocity = new Vector3 (0.0f, rigidbody.velocity.y, 0.0f);
					if (Values[34].ParamValue > Values[32].ParamValue) {
						ChargeEndM ();
					}
				}
				FlipperUnflipper(true);
				MakeIfNotPlaying (Anims [0].Text);
				HoldX = transform.position.x;
				if(Explorer.Over_State == Explore_Movement.Player_States.Fighting){
					Explorer.Over_State = Explore_Movement.Player_States.Exploring;
				}
			}
			else if (transform.position.x < (MaxX-Values[43].ParamValue)){
				Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),AuClips[1].Clip);
				if(rigidbody.velocity.x < Values[1].ParamValue){
					rigidbody.AddForce (Vector3.right * Values[1].ParamValue,ForceMode.Acceleration);
				}	
				FlipperUnflipper(false);
				MakeIfNotPlaying (Anims [10].Text);
				Started = false;
			} 
			else if(rigidbody.velocity.x < Values[1].ParamValue){
					rigidbody.AddForce (Vector3.right * Values[1].ParamValue,ForceMode.Acceleration);
			}
			break;
		}
	}
	/// <summary>
	/// Thrust wind-up: the boss faces away from its edge and plays the wind-up. PreThrustDelegator
	/// starts the thrust when the wind-up completes.
	/// </summary>
	void PreThrustingMethod(){
		switch(CurrStand){
		case StandingPos.Left:
			FlipperUnflipper(false);
			break;
			
		case StandingPos.Right:
			FlipperUnflipper(true);
			break;
		}
		Amminator.Play (Anims [9].Text);
		Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[2].Clip);
		Amminator.AnimationCompleted = PreThrustDelegator;
	}
	void MakeIfNotPlaying(string Anim){
		if (!Amminator.IsPlaying(Anim)) {
			Amminator.Play(Anim);
		}
	}
	/// <summary>
	/// Charges across the arena and stops one eighth of the width short of the far edge. For
	/// example, MinX 0 and MaxX 8 stop a left-side thrust at x 7. The vertical velocity is set to
	/// gravity so the boss stays grounded.
	/// </summary>
	void ThrustingMethod(){
		Amminator.Play (Anims [14].Text);
		Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),AuClips[3].Clip);
		switch (CurrStand) {
		case StandingPos.Left:
			if(transform.position.x < (MaxX - ((MaxX-MinX)/8))){
				rigidbody.velocity = new Vector3 (Values[3].ParamValue, Physics.gravity.y, 0.0f);
			}
			else{
				// The boss slows to a sixth of the thrust speed and walks on to a random edge; 0
				// to 50 out of 0 to 99 picks Left.
				rigidbody.velocity = new Vector3 (Values[3].ParamValue/6, rigidbody.velocity.y, 0.0f);
				int StandedCasualist = Random.Range(0,100);
				if(StandedCasualist <= 50){
					CurrStand = StandingPos.Left;
				}
				else{
					CurrStand = StandingPos.Right;
				}
				CurrMode = AttackModes.Moving;
			}
			break;
			
		case StandingPos.Right:
			if(transform.position.x > (MinX + ((MaxX-MinX)/8))){
				rigidbody.velocity = new Vector3 (-Values[3].ParamValue, Physics.gravity.y, 0.0f);
			}
			else{
				rigidbody.velocity = new Vector3 (-(Values[3].ParamValue/6), rigidbody.velocity.y, 0.0f);
				int StandedCasualist = Random.Range(0,100);
				if(StandedCasualist <= 50){
					CurrStand = StandingPos.Left;
				}
				else{
					CurrStand = StandingPos.Right;
				}
				CurrMode = AttackModes.Moving;
			}
			break;
		}
	}
	/// <summary>
	/// Jump wind-up: the boss faces away from its edge, and when the wind-up completes
	/// PreJumpDelegator decides which jump attack follows.
	/// </summary>
	void JumpingPrepMethod(){
		switch(CurrStand){
		case StandingPos.Left:
			FlipperUnflipper(false);
			break;
			
		case StandingPos.Right:
			FlipperUnflipper(true);
			break;
		}
		Amminator.Play (Anims [8].Text);
		Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[4].Clip);
		Amminator.AnimationCompleted = PreJumpDelegator;
	}
	void CuttingPrepMethod(){
		MakeIfNotPlaying (Anims [21].Text);
		Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[4].Clip);
		// When the wind-up completes, PreCuttingDelegator switches to Cutting.
		Amminator.AnimationCompleted = PreCuttingDelegator;
	}
	/// <summary>
	/// Fires one projectile per cut interval from Values[11], up to ceil(Values[17]) cuts, and then
	/// picks where to go next. The deadline clears Attacked and restarts the interval, and each cut
	/// sets Attacked again.
	/// </summary>
	void CuttingMethod(){
		rigidbody.velocity = new Vector3 (0.0f, Physics.gravity.y, 0.0f);
		if (Values[34].ParamValue > Values[32].ParamValue) {
			Attacked = false;
			RestartCuttingTimeM();
		} 
		else {
			// Only before the first cut of an attack, the facing, the spawn offset sign and every
			// projectile prefab are set to point away from the boss's edge.
			if(AttacksCounter == 0){
				switch (CurrStand) {
				case StandingPos.Left:
					FlipperUnflipper(false);
					if(CutsOffsetX < 0.0f){
						CutsOffsetX *= -1;
					}
					for(int Counter = 0;Counter<Projectiles.Length;Counter++){
						if(Projectiles[Counter].GetComponent<tk2dSprite>().FlipX){
							Projectiles[Counter].GetComponent<tk2dSprite>().FlipX = false;
						}
						HorizontalProjectile Horper = Projectiles[Counter].GetComponent<HorizontalProjectile>();
						// Damage, push and speed are written to the pooled prefab entries before
						// the first cut spawns from them.
						Horper.PushVector = new Vector3(1.0f,1.0f,1.0f);
						Horper.PushForce = Values[9].ParamValue;
						Horper.Damage = Mathf.FloorToInt( Values[25].ParamValue);
						Horper.Speed = Values[10].ParamValue;
						Horper.Directon = HorizontalProjectile.Directions.Right;
					}
					break;
					
				case StandingPos.Right:
					FlipperUnflipper(true);
					if(CutsOffsetX > 0.0f){
						CutsOffsetX *= -1;
					}
					for(int Counter = 0;Counter<Projectiles.Length;Counter++){
						if(!Projectiles[Counter].GetComponent<tk2dSprite>().FlipX){
							Projectiles[Counter].GetComponent<tk2dSprite>().FlipX = true;
						}
						HorizontalProjectile Horper = Projectiles[Counter].GetComponent<HorizontalProjectile>();
						Horper.PushVector = new Vector3(-1.0f,1.0f,1.0f);
						Horper.PushForce = Values[9].ParamValue;
						Horper.Damage = Mathf.FloorToInt( Values[25].ParamValue);
						Horper.Speed = Values[10].ParamValue;
						Horper.Directon = HorizontalProjectile.Directions.Left;
					}
					break;
				}
			}
			if (!Attacked && AttacksCounter < Mathf.CeilToInt (Values[17].ParamValue)) {
				Attacked = true;
				AttacksCounter ++;
				// Random.Range(0,200) yields 0 to 199, so 0 to 100 spawns projectile 0 and 101 to
				// 199 projectile 1.
				int ProjType = Random.Range(0,200);
				
				if(ProjType <= 100){
					MakeIfNotPlaying(Anims[17].Text);
					Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[0].Clip);
					ObjectPool.Spawn<Component>(Projectiles[0],new Vector3(transform.position.x+CutsOffsetX,transform.position.y + CutsOffsetY,transform.position.z));
				}
				else if(ProjType > 100){
					MakeIfNotPlaying(Anims[16].Text);
					Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[0].Clip);
					ObjectPool.Spawn<Component>(Projectiles[1],new Vector3(transform.position.x+CutsOffsetX,transform.position.y + CutsOffsetY,transform.position.z));
				}
			} 
			else if (!Attacked && AttacksCounter >= Mathf.CeilToInt (Values[17].ParamValue)) {
				int CutChooser = Random.Range(0,100);
				if(CutChooser <= 50){
					switch (CurrStand) {
					case StandingPos.Left:
						StartChargeTime ();
						NumberOfCharges ++;
						CurrMode = AttackModes.Idling;
						break;
						
					case StandingPos.Right:
						CurrStand = StandingPos.Left;
						NumberOfCharges ++;
						CurrMode = AttackModes.Moving;
						break;
					}
				}
				else{
					switch (CurrStand) {
					case StandingPos.Right:
						StartChargeTime ();
						NumberOfCharges ++;
						CurrMode = AttackModes.Idling;
						break;
						
					case StandingPos.Left:
						CurrStand = StandingPos.Right;
						NumberOfCharges ++;
						CurrMode = AttackModes.Moving;
						break;
					}

				}
			}
		}
		// Any clip that completes during cutting returns to the idle animation.
		Amminator.AnimationCompleted = CutsDelegator;
	}
	/// <summary>
	/// Rises toward JumpTop with gravity off, then at the apex aims a dive at the player and
	/// switches to PogoThrust.
	/// </summary>
	void PogoJumpingMethod(){
		MakeIfNotPlaying (Anims [7].Text);
		Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[5].Clip);
		if (transform.position.y < (JumpTop - Values[44].ParamValue)) {
			if(rigidbody.useGravity){
				rigidbody.useGravity = false;
				rigidbody.velocity =Vector3.zero;
			}
			Vector3 DestVector = new Vector3(transform.position.x,JumpTop,transform.position.z);
			// Moves the fraction Values[45] of the remaining distance each frame, so the rise
			// depends on frame rate. For example, y 0, target 3 and 0.1 give 0.3.
			transform.position = Vector3.Lerp (transform.position, DestVector, Values[45].ParamValue);
		}
		else {
			float VectorsDif = PlayerS.transform.position.x - transform.position.x;
			float VectorsDif2 = PlayerS.transform.position.y - transform.position.y;
			// Angle to the player in degrees, shifted into the range 0 to 360.
			float Rotting = Mathf.Atan2 (VectorsDif2,VectorsDif) * (180/Mathf.PI);
			if (Rotting < 0) {
				Rotting += 360;
			} 
			Rotter = Mathf.Clamp (Rotter,225,315);
			Rotter = Rotting;
			SpawnDoubleJumpFab (Rotter - 90);
			AirThrustVector = new Vector3(PlayerS.transform.position.x,PlayerS.transform.position.y,transform.position.z) - transform.position;
			// An upward component becomes slightly downward, so a dive never climbs.
			if(AirThrustVector.y > 0.0f){
				AirThrustVector.y = -0.05f;
			}
			AirThrustVector = AirThrustVector.normalized;
			// The downward component is kept between -1 and -0.25 after normalising. For example,
			// a level target gives (1, 0), which becomes (1, -0.25), so the speed can change
			// slightly.
			AirThrustVector = new Vector3(Mathf.Clamp( AirThrustVector.x,-1.0f,1.0f),Mathf.Clamp( AirThrustVector.y,-1.0f,-0.25f),AirThrustVector.z);
			AttacksCounter ++;
			ProcessedDamage = false;
			rigidbody.useGravity = true;
			CurrMode = AttackModes.PogoThrust;
		}
	}
	void PogoThrustMethod(){
		MakeIfNotPlaying(Anims[15].Text);
		Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),AuClips[3].Clip);
		// Moves at constant velocity along the dive vector scaled by Values[5]; the contact
		// callbacks end the dive on landing.
		rigidbody.velocity = new Vector3(AirThrustVector.x * Values[5].ParamValue,AirThrustVector.y * Values[5].ParamValue,0);
	}
	void HighJumpMethod(){
		MakeIfNotPlaying(Anims[7].Text);
		Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[6].Clip);
		// Rises at Values[6] until JumpTop, then dives straight down.
		if (transform.position.y < JumpTop) {
			rigidbody.velocity = new Vector3 (0.0f, Values[6].ParamValue, 0.0f);
		} 
		else {
			ProcessedDamage = false;
			CurrMode = AttackModes.SkyDive;
		}
	}
	void SkyDiveMethod(){
		MakeIfNotPlaying(Anims[6].Text);
		Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),AuClips[7].Clip);
		rigidbody.velocity = new Vector3 (0.0f, -Values[7].ParamValue, 0.0f);
		// The boss tracks the player's x only while in the top quarter of the jump. For example,
		// FloorBase 0 and JumpTop 8 track while y is at least 6.
		if (transform.position.y >= (JumpTop - ((JumpTop - FloorBase)/8)*2)) {
			transform.position = new Vector3(PlayerS.transform.position.x,transform.position.y,transform.position.z);
			StopAllCoroutines();
		}
	}
	void StuckMethod(){
		// Stays stuck until the deadline set on landing, then walks to a random edge.
		if (Values[34].ParamValue > Values[32].ParamValue) {
			StuckEnderM();
		} 
		else {
			MakeIfNotPlaying(Anims[13].Text);
			Trackingtong.PlayLoopedOnSpecific(GetComponent<AudioSource>(),AuClips[8].Clip);
		}
	}
	/// <summary>
	/// Per-frame flags that follow the mode. The boss defends except while Stuck. InCombat leaves
	/// Defending to the combat sub-states. Stray cut flags are cleared, NonCaps is disabled while
	/// rising, the sprite rotation follows the dive angle, and the tag changes with the mode.
	/// </summary>
	void BoolsManagerMethod(){
		if (CurrMode == AttackModes.Stuck) {
			if (HealthScript.Defending) {
				HealthScript.Defending = false;
			}
		} 
		else if(CurrMode == AttackModes.InCombat) {
			HealthScript.Defending = HealthScript.Defending;
		}
		else {
			if (!HealthScript.Defending) {
				HealthScript.Defending = true;
			}
		}
		if (CurrMode != AttackModes.Cutting) {
			if(Attacked){
				Attacked = false;
			}
		}
		if (CurrMode == AttackModes.PogoJump || CurrMode == AttackModes.HighJump) {
			if (NonCaps.enabled) {
				NonCaps.enabled = false;
			}
		} 
		else {
			if (!NonCaps.enabled) {
				NonCaps.enabled = true;
			} 
		}
		if (CurrMode != AttackModes.PogoThrust) {
			if (transform.rotation.z != 0) {
				transform.rotation = Quaternion.Euler (0.0f, 0.0f, 0.0f);
			}
		}
		else{
			if (transform.rotation.z != Rotter) {
				// Chooses the sprite flips by the quadrant of the dive angle. From 90 to 180 it
				// flips in x, from 180 to 270 it flips in y, and otherwise it uses no flip.
				if(Rotter >= 0 && Rotter < 90){
					FlipperUnflipper(false);
					FlipperUnflipper2(false);
				}
				else if(Rotter >= 90 && Rotter < 180){
					FlipperUnflipper(true);
					FlipperUnflipper2(false);
				}
				else if(Rotter >= 180 && Rotter < 270){
					FlipperUnflipper(false);
					FlipperUnflipper2(true);
				}
				else if(Rotter >= 270 && Rotter < 360){
					FlipperUnflipper(false);
					FlipperUnflipper2(false);
				}
				transform.rotation = Quaternion.Euler (0.0f, 0.0f, Rotter);
			}
		}
		// In combat the box collider is off. Otherwise it follows NonCaps.
		if (CurrMode == AttackModes.InCombat) {
			GetComponent<BoxCollider>().enabled = false;
		}
		else if(NonCaps.enabled){
			GetComponent<BoxCollider>().enabled = true;
		} 
		else {
			GetComponent<BoxCollider>().enabled = false;
		}
		
		// Grounded, telegraph and cutting modes are tagged Enemy. Jumps, dives, thrusts and both
		// intern states are Untagged.
		if ((CurrMode == AttackModes.Idling) || (CurrMode == AttackModes.Moving) || (CurrMode == AttackModes.Stuck)
		    || (CurrMode == AttackModes.PreJumping) || (CurrMode == AttackModes.PreThrusting) || (CurrMode == AttackModes.PreCutting)
		    || (CurrMode == AttackModes.Cutting) || (CurrMode == AttackModes.InCombat)) {
			if (gameObject.tag != "Enemy") {
				gameObject.tag = "Enemy";
			}
		} 
		else {
			if (gameObject.tag != "Untagged") {
				gameObject.tag = "Untagged";
			}
		}
		
	}
	/// <summary>
	/// Advances one acceleration stage per call once health reaches the threshold. It runs only
	/// from the combat sub-states, so a drop past two thresholds takes two calls. For example,
	/// MaxHp 1000 and Values[14] 4 give stages at 750, 500 and 250. The fourth threshold, 0, is
	/// never met because of the check that health is above 0.
	/// </summary>
	void AcceleratorMethod(){
		if ((HealthScript.CurrentHp <= ComparationValue) && HealthScript.CurrentHp >0) {
			Values [1].ParamValue *= Values[0].ParamValue;
			Values [2].ParamValue -= Values[22].ParamValue;
			Values [3].ParamValue *= Values[0].ParamValue;
			Values[45].ParamValue += Values [46].ParamValue;
			Values [5].ParamValue *= Values[47].ParamValue;
			Values [6].ParamValue *= Values[0].ParamValue;
			Values [7].ParamValue *= Values[0].ParamValue;
			Values [8].ParamValue -= Values[22].ParamValue;
			Values [10].ParamValue *= Values[0].ParamValue;
			Values [11].ParamValue -= Values[23].ParamValue;
			Values [13].ParamValue *= Values[0].ParamValue;
			Values [17].ParamValue += Values[18].ParamValue;
			Values [19].ParamValue += Values[20].ParamValue;
			CurrSpeed ++;
			ComparationValue = HealthScript.MaxHp - (HealthScript.MaxHp / Mathf.FloorToInt (Values [14].ParamValue)) * CurrSpeed;
		}
	}
	/// <summary>
	/// The capsule is active only during thrusts and pogo dives. It is offset 0.2 toward the facing
	/// side, and its trigger flag is reset on disable so the next thrust starts solid.
	/// </summary>
	void CapsuleForThrustManager(){
		if ((CurrMode != AttackModes.PogoThrust) && (CurrMode != AttackModes.Thrusting)) {
			if(CapsColl.enabled){
				if(CapsColl.isTrigger){
					CapsColl.isTrigger = false;
				}
				CapsColl.enabled = false;
			}
		} else {
			if (!CapsColl.enabled) {
				CapsColl.enabled = true;
			}
			if (!Spritter.FlipX) {
				if(CapsColl.center != new Vector3 (0.2f,0.003f,0.0f)){
					CapsColl.center = new Vector3 (0.2f, 0.003f, 0.0f);
				}
			} else {
				if(CapsColl.center != new Vector3 (-0.2f,0.003f,0.0f)){
					CapsColl.center = new Vector3 (-0.2f, 0.003f, 0.0f);
				}
			}
		}
	}
	/// <summary>
	/// Sets FlipX only when it differs from the requested value.
	/// </summary>
	void FlipperUnflipper(bool Flip){
		switch (Flip) {
		case false:
			if (Spritter.FlipX) {
				Spritter.FlipX = false;
			}
			break;
			
		case true:
			if(!Spritter.FlipX){
				Spritter.FlipX = true;
			}
			break;
		}
	}
	void FlipperUnflipper2(bool Flip){
		switch (Flip) {
		case false:
			if (Spritter.FlipY) {
				Spritter.FlipY = false;
			}
			break;
			
		case true:
			if(!Spritter.FlipY){
				Spritter.FlipY = true;
			}
			break;
		}
	}
	/// <summary>
	/// Faces the player; when the positions are equal the sprite is flipped to face left.
	/// </summary>
	void CheckIfFlip(){
		if ((PlayerS.transform.position.x > transform.position.x) && (Spritter.FlipX)) {
			Spritter.FlipX = false;
		} 
		else if ((PlayerS.transform.position.x <= transform.position.x) && (!Spritter.FlipX)) {
			Spritter.FlipX = true;
		}
	}
	void ActivateBoom(){
		if (!Explosion.activeInHierarchy) {
			Explosion.SetActive(true);
		}
	}
	/// <summary>
	/// Starts the stuck wait, which lasts Values[8].
	/// </summary>
	void StartStuckTime(){
		Values[34].ParamValue = Time.time;
		Values[33].ParamValue = Values[34].ParamValue;
		Values[32].ParamValue = Values[33].ParamValue + Values[8].ParamValue;
	}
	void StuckEnderM(){
		int StandedRandomized = Random.Range (0, 100);
		if (StandedRandomized <= 50) {
			CurrStand = StandingPos.Left;
		} else {
			CurrStand = StandingPos.Right;
		}
		CurrMode = AttackModes.Moving;
	}
	/// <summary>
	/// Coroutine form of the stuck timeout: after Values[8] seconds it walks to a random edge.
	/// </summary>
	IEnumerator WaitToUnstuck(){
		yield return new WaitForSeconds(Values[8].ParamValue);
		int Seker = Random.Range(0,100);
		if(Seker<=50){
			CurrStand = StandingPos.Left;
		}
		else{
			CurrStand = StandingPos.Right;
		}
		CurrMode = AttackModes.Moving;
	}
	/// <summary>
	/// Starts the combat wait, which lasts Values[12].
	/// </summary>
	void StartCombatRepelM(){
		Values[34].ParamValue = Time.time;
		Values[33].ParamValue = Values[34].ParamValue;
		Values[32].ParamValue = Values[33].ParamValue + Values[12].ParamValue;
	}
	/// <summary>
	/// Coroutine form of CombatRepelM. It waits Values[12], pushes the player, and resumes PreState
	/// after 0.22 seconds if PreState was Stuck, or after Values[2] otherwise.
	/// </summary>
	IEnumerator WaitToCombatRepel(){
		yield return new WaitForSeconds(Values[12].ParamValue);
		int Chooser = Random.Range (0,100);
		
		if(Chooser <= 50){
			MakeIfNotPlaying(Anims[11].Text);
			if (!Spritter.FlipX) {
				PlayerDamageAndToss (Mathf.FloorToInt (Values [24].ParamValue), new Vector3 (1.0f, 1.0f, 0.0f), Values [9].ParamValue);
			} else {
				PlayerDamageAndToss (Mathf.FloorToInt (Values [24].ParamValue), new Vector3 (-1.0f, 1.0f, 0.0f), Values [9].ParamValue);
			}
		}
		if(Chooser > 50){
			MakeIfNotPlaying(Anims[12].Text);
			if (!Spritter.FlipX) {
				PlayerDamageAndToss (Mathf.FloorToInt (Values [24].ParamValue), new Vector3 (1.0f, 0.0f, 0.0f), Values [9].ParamValue);
			} else {
				PlayerDamageAndToss (Mathf.FloorToInt (Values [24].ParamValue), new Vector3 (-1.0f, 0.0f, 0.0f), Values [9].ParamValue);
			}
		}
		Trackingtong.PlayOneShotOnSpecific(GetComponent<AudioSource>(),AuClips[0].Clip);
		if (PreState == AttackModes.Stuck) {
			yield return new WaitForSeconds (0.22f);
			PreState = AttackModes.Moving;
			CurrMode = PreState;
		} 
		else {
			yield return new WaitForSeconds (Values[2].ParamValue);
			if((PreState == AttackModes.Cutting) || (PreState == AttackModes.PreCutting)){
				RestartCuttingTimeM();
			}
			CurrMode = PreState;
		}
	}
	/// <summary>
	/// Returns to the animation that the current combat state treats as its rest pose.
	/// </summary>
	void CombatAnimsDelgater(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper){
		Amminator.Play(PreAnim);
	}
	void PreThrustDelegator(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper){
		// A thrust counts as a charge, and the hit flag is cleared so the thrust can damage once.
		NumberOfCharges ++;
		ProcessedDamage = false;
		CurrMode = AttackModes.Thrusting;
	}
	void CutsDelegator(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper){
		Amminator.Play(Anims[0].Text);
	}
	void PreCuttingDelegator(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper){
		AttacksCounter = 0;
		Amminator.Play(Anims[0].Text);
		CurrMode = AttackModes.Cutting;
	}
	/// <summary>
	/// Chooses the jump attack after the wind-up. Below the charge quota, high health mostly picks
	/// between pogo and sky dive, and low health uses a wider pick. Once the quota is reached, a
	/// sky dive is forced and the charge count resets.
	/// </summary>
	void PreJumpDelegator(tk2dSpriteAnimator Minator,tk2dSpriteAnimationClip Clipper){
		AttackStarted = false;
		if (NumberOfCharges < Mathf.FloorToInt(Values[19].ParamValue)) {
			if(HealthScript.CurrentHp > SameChargeThresh){
				int Chooser = Trackingtong.RandomizerMethod (5, 0, 25000, 0);
				// Results 0 to 2 try the pogo, and anything else tries the sky dive.
				if((Chooser == 0) || (Chooser == 1) || (Chooser == 2)){
					if(CheckIfAttackIsNotPrev(AttackModers.Pogo,ref AttackStarted)){
						AttacksCounter = 0;
						JumpTop = transform.position.y + (Values [27].ParamValue + (Values [28].ParamValue * CurrSpeed));
						CurrMode = AttackModes.PogoJump;
					}
				}
				else{
					if(CheckIfAttackIsNotPrev(AttackModers.SkyDiving,ref AttackStarted)){
						NumberOfCharges = 0;
						FloorBase = transform.position.y;
						JumpTop = transform.position.y + (Values [29].ParamValue + (Values [30].ParamValue * CurrSpeed));
						CurrMode = AttackModes.HighJump;
					}
				}
				StopAllCoroutines ();
			}
			else{
				int Chooser = Trackingtong.RandomizerMethod (7, 0, 70000, 0);
				if((Chooser == 0) || (Chooser == 1)){
					if(CheckIfAttackIsNotPrev(AttackModers.Tackling,ref AttackStarted)){
						ProcessedDamage = false;
						CurrMode = AttackModes.Thrusting;
					}
				}
				else if((Chooser == 2) || (Chooser == 3)){
					if(CheckIfAttackIsNotPrev(AttackModers.Slashing,ref AttackStarted)){
						AttacksCounter = 0;
						CurrMode = AttackModes.PreCutting;
						Amminator.Play (Anims [21].Text);
					}
				}
				else if((Chooser == 4) || (Chooser == 5)){
					if(CheckIfAttackIsNotPrev(AttackModers.Pogo,ref AttackStarted)){
						AttacksCounter = 0;
						JumpTop = transform.position.y + (Values [27].ParamValue + (Values [28].ParamValue * CurrSpeed));
						CurrMode = AttackModes.PogoJump;
					}
				}
				else {
					// This high jump is guarded against Pogo as the previous attack, and a
					// successful check records Pogo in PrevAttack.
					if(CheckIfAttackIsNotPrev(AttackModers.Pogo,ref AttackStarted)){
						NumberOfCharges = 0;
						FloorBase = transform.position.y;
						JumpTop = transform.position.y + (Values [29].ParamValue + (Values [30].ParamValue * CurrSpeed));
						CurrMode = AttackModes.HighJump;
					}
				}
				StopAllCoroutines ();
			}
		}
		else {
			PrevAttack = AttackModers.SkyDiving;
			AttackStarted = true;
			NumberOfCharges = 0;
			FloorBase = transform.position.y;
			JumpTop = transform.position.y + (Values [29].ParamValue + (Values [30].ParamValue * CurrSpeed));
			CurrMode = AttackModes.HighJump;
			StopAllCoroutines();
		}
		// If every pick was rejected as a repeat, replaying the wind-up from frame 0 makes this
		// callback run again and reroll.
		if (!AttackStarted) {
			Minator.PlayFromFrame (0);
		}
	}
	/// <summary>
	/// A blocking player loses three times the damage from shield durability; otherwise health
	/// drops by the damage. Either way the player is tossed with an impulse.
	/// </summary>
	void PlayerDamageAndToss(int Damage,Vector3 PushVector,float PushForce){
		if (Explorer.Defending) {
			Explorer.PlayerShield.GetComponent<PlayerShieldScr>().ShieldDuability -= Mathf.RoundToInt (Damage * 3);
			Explorer.Over_State = Explore_Movement.Player_States.Tossed;
			PlayerS.rigidbody.AddForce(PushVector * PushForce, ForceMode.Impulse);
			// Started on Explorer, so StopAllCoroutines on the boss does not cancel the reset.
			Explorer.StartCoroutine(PlayerResetter(Explorer));
		} 
		else {
			PlayerHealth.CurrentHealth -= Damage;
			Explorer.Over_State = Explore_Movement.Player_States.Tossed;
			PlayerS.rigidbody.AddForce(PushVector * PushForce, ForceMode.Impulse);
			Explorer.StartCoroutine(PlayerResetter(Explorer));
		}
	}
	IEnumerator PlayerResetter(Explore_Movement PlayerStater){
		yield return new WaitForSeconds(0.35f);
		// Resets only if nothing else changed the player's state during the 0.35-second wait.
		if(PlayerStater.Over_State == Explore_Movement.Player_States.Tossed)
			PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
	}
	/// <summary>
	/// Starts a charge wait that lasts Values[2]; the overload below takes an explicit delay.
	/// </summary>
	void StartChargeTime(){
		Values[34].ParamValue = Time.time;
		Values[33].ParamValue = Values[34].ParamValue;
		Values[32].ParamValue = Values[33].ParamValue + Values[2].ParamValue;
	}
	void StartChargeTime(float Retrier){
		Values[34].ParamValue = Time.time;
		Values[33].ParamValue = Values[34].ParamValue;
		Values[32].ParamValue = Values[33].ParamValue + Retrier;
	}
	/// <summary>
	/// Picks the next attack when a charge wait ends. Below the quota and at high health, results 0
	/// to 3 choose thrust, slash or a jump. Low health or a met quota always chooses the jump
	/// wind-up.
	/// </summary>
	void ChargeEndM(){
		AttackStarted = false;
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		rigidbody.velocity = new Vector3(0.0f,rigidbody.velocity.y,0.0f);
		if (NumberOfCharges < Mathf.FloorToInt(Values[19].ParamValue)) {
			if(HealthScript.CurrentHp > SameChargeThresh)
			{
				int Chooser = Trackingtong.RandomizerMethod (4, 0, 16000, 0);
				switch(Chooser){
				case 0:
					if(CheckIfAttackIsNotPrev(AttackModers.Tackling,ref AttackStarted)){
						CurrMode = AttackModes.PreThrusting;
					}
					break;
					
				case 1:
					if(CheckIfAttackIsNotPrev(AttackModers.Slashing,ref AttackStarted)){
						AttacksCounter = 0;
						CurrMode = AttackModes.PreCutting;
						Amminator.Play (Anims [21].Text);
					}
					break;

				case 2:
					// Both the sky dive and the pogo must differ from the previous attack. This
					// check does not record PrevAttack; PreJumpDelegator records it when it picks
					// the jump.
					if(CheckIfAttackIsNotPrev2(AttackModers.SkyDiving,ref AttackStarted) && CheckIfAttackIsNotPrev2(AttackModers.Pogo,ref AttackStarted))
					{
						CurrMode = AttackModes.PreJumping;
					}
					break;
					
				case 3:
					if(CheckIfAttackIsNotPrev2(AttackModers.SkyDiving,ref AttackStarted) && CheckIfAttackIsNotPrev2(AttackModers.Pogo,ref AttackStarted))
					{
						CurrMode = AttackModes.PreJumping;
					}
					break;
				}
			}
			else{
				AttackStarted = true;
				CurrMode = AttackModes.PreJumping;
			}
		} 
		else {
			AttackStarted = true;
			CurrMode = AttackModes.PreJumping;
		}
		StopAllCoroutines ();
		// A rejected pick leaves the mode unchanged and retries. In Idling the retry comes after
		// 0.1 seconds. In Moving, clearing Started makes MovingMethod restart the full Values[2]
		// wait.
		if (!AttackStarted) {
			StartChargeTime (0.1f);
			Started = false;
		}
	}
	/// <summary>
	/// Returns true and records Compare as the previous attack when it differs. Checker is only
	/// ever set to true here, never cleared.
	/// </summary>
	bool CheckIfAttackIsNotPrev(AttackModers Compare,ref bool Checker){
		bool Check = false;
		if (Compare != PrevAttack) {
			Checker = true;
			Check = true;
			PrevAttack = Compare;
		}
		return Check;
	}
	/// <summary>
	/// Same test as CheckIfAttackIsNotPrev but without recording, so two checks can be combined
	/// before committing.
	/// </summary>
	bool CheckIfAttackIsNotPrev2(AttackModers Compare,ref bool Checker){
		bool Check = false;
		if (Compare != PrevAttack) {
			Checker = true;
			Check = true;
		} 
		return Check;
	}
	/// <summary>
	/// Coroutine form of the charge wait: the boss is frozen for Values[2], then a weighted pick
	/// from 0 to 209 gives thrust for 75 results, cut for 70 and jump for 65.
	/// </summary>
	IEnumerator WaitToChargeTime(){
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		yield return new WaitForSeconds(Values[2].ParamValue);
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		rigidbody.velocity = new Vector3(0.0f,rigidbody.velocity.y,0.0f);
		if (NumberOfCharges < Mathf.FloorToInt(Values[19].ParamValue)) {
			if(HealthScript.CurrentHp > SameChargeThresh)
			{
				int Chooser = Random.Range (0, 210);
				if (Chooser < 75) {
					CurrMode = AttackModes.PreThrusting;
				} 
				else if (Chooser >= 75 && Chooser < 145) {
					AttacksCounter = 0;
					CurrMode = AttackModes.PreCutting;
					Amminator.Play (Anims [21].Text);
				}
				else if (Chooser >= 145) {
					CurrMode = AttackModes.PreJumping;
				}
			}
			else{
				CurrMode = AttackModes.PreJumping;
			}
		} 
		else {
			CurrMode = AttackModes.PreJumping;
		}
		StopAllCoroutines ();
	}
	/// <summary>
	/// Starts the cut interval, which lasts Values[11].
	/// </summary>
	void RestartCuttingTimeM(){
		Values[34].ParamValue = Time.time;
		Values[33].ParamValue = Values[34].ParamValue;
		Values[32].ParamValue = Values[33].ParamValue + Values[11].ParamValue;
	}
	IEnumerator WaitToCut(){
		yield return new WaitForSeconds(Values[11].ParamValue);
		Attacked = false;
		StopAllCoroutines ();
	}
	/// <summary>
	/// Raises and restores the camera height by 0.1 three times at 0.1-second intervals and ends at
	/// the original height.
	/// </summary>
	IEnumerator CameraShakeGroundingb(){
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
	}
	/// <summary>
	/// Lets other components cancel every coroutine running on this component.
	/// </summary>
	public void StopEverything(){
		StopAllCoroutines ();
	}
	/// <summary>
	/// The parameter hides the field of the same name; the effect is rotated about z by the value
	/// passed in.
	/// </summary>
	void SpawnDoubleJumpFab(float Rotter){
		ObjectPool.Spawn<Component> (DoubleJumpFab,new Vector3(transform.position.x,transform.position.y,transform.position.z+0.002f),Quaternion.Euler(new Vector3(0.0f,0.0f,Rotter)));
	}
}
