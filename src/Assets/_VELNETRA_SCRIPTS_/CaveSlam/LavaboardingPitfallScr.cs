/*
 * Hurts and launches the player on touching the lava trigger, with the outcome chosen by the
 * player's movement state. On entry, a lava-boarding player enters its damage state for a timed
 * window. An exploring, interacting or paused player is damaged, may be burnt, and becomes Tossed,
 * while an already Tossed player is only relaunched. Entry also spawns a splash at the lava
 * surface. Staying in the trigger repeats the state handling each physics step, but without the
 * burn roll or the splash.
 */
using UnityEngine;

public class LavaboardingPitfallScr : MonoBehaviour {
	
	public int Damage;
	public float DamageTime;
	public float DamageForce;
	public int BurnChance;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	void OnTriggerEnter(Collider Detektor) {
		
		if(Detektor.gameObject.tag == "Player") {
			GameObject Player = Detektor.gameObject;
			
			Explore_Movement ExpMov = Player.GetComponent<Explore_Movement>();
			switch(ExpMov.Over_State) {
			case Explore_Movement.Player_States.LavaBoarding:
					// Values slot 17 gets the hit time and slot 18 the time DamageTime later. For
					// example, a hit at 12.0 s with DamageTime 1.5 gives 13.5.
					ExpMov.Values[17].ParamValue = Time.time;
					ExpMov.Values[18].ParamValue = ExpMov.Values[17].ParamValue + DamageTime;
					Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					ExpMov.Over_State = Explore_Movement.Player_States.LavaBoardingDamage;
					Player.GetComponent<Explore_Movement>().LavaBoardingDamageM(Damage, DamageTime);
					
					// Clearing both velocity and MovementVector first keeps any earlier fall speed
					// or steering from cancelling the upward impulse, so the launch depends only
					// on DamageForce.
					Player.rigidbody.velocity = Vector3.zero;
					ExpMov.MovementVector = Vector3.zero;
					Player.rigidbody.AddForce(Vector3.up*DamageForce, ForceMode.Impulse);
					break;
				case Explore_Movement.Player_States.Exploring:
					Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					// Random.Range with int arguments yields 0 to 99, so BurnChance 30 passes on
					// 31 of the 100 values. Only the Burnt status depends on this roll; the switch
					// to Tossed happens either way.
					if(Random.Range(0,100) <= BurnChance){
					Player.GetComponent<PlayerHeatlhScript>().CurrStatus = PlayerHeatlhScript.Statuses.Burnt;
	}					ExpMov.Over_State = Explore_Movement.Player_States.Tossed;
					

					Player.rigidbody.velocity = Vector3.zero;
					ExpMov.MovementVector = Vector3.zero;
					Player.rigidbody.AddForce(Vector3.up*DamageForce, ForceMode.Impulse);
					break;
				case Explore_Movement.Player_States.Interacting:
					Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					if(Random.Range(0,100) <= BurnChance){
					Player.GetComponent<PlayerHeatlhScript>().CurrStatus = PlayerHeatlhScript.Statuses.Burnt;
	}					ExpMov.Over_State = Explore_Movement.Player_States.Tossed;
					

					Player.rigidbody.velocity = Vector3.zero;
					ExpMov.MovementVector = Vector3.zero;
					Player.rigidbody.AddForce(Vector3.up*DamageForce, ForceMode.Impulse);
					break;
				case Explore_Movement.Player_States.Paused:
					Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					if(Random.Range(0,100) <= BurnChance){
					Player.GetComponent<PlayerHeatlhScript>().CurrStatus = PlayerHeatlhScript.Statuses.Burnt;
	}					ExpMov.Over_State = Explore_Movement.Player_States.Tossed;
					

					Player.rigidbody.velocity = Vector3.zero;
					ExpMov.MovementVector = Vector3.zero;
					Player.rigidbody.AddForce(Vector3.up*DamageForce, ForceMode.Impulse);
					break;
				// A player already Tossed takes no further damage here, only another upward
				// launch.
				case Explore_Movement.Player_States.Tossed:
					
					Player.rigidbody.velocity = Vector3.zero;
					ExpMov.MovementVector = Vector3.zero;
					Player.rigidbody.AddForce(Vector3.up*DamageForce, ForceMode.Impulse);		
					break;
				}
				// The splash sits at the player's x, on the top face of this trigger's collider,
				// and 0.01 further along z than this object.
				Vector3 Splasher = Player.transform.position;
						Splasher.y = collider.bounds.max.y;
						Splasher.z = transform.position.z+0.01f;
			SpawnSplashPartsM(Splasher);
		}
	}
	/// <summary>
	/// Entry has already moved the player to Tossed or the lava-boarding damage state. Later steps
	/// here therefore mostly reach the Tossed case and keep relaunching the player while they
	/// overlap. The damage state has no case and is left alone.
	/// </summary>
	void OnTriggerStay(Collider Detektor) {
		if(Detektor.gameObject.tag == "Player") {
				GameObject Player = Detektor.gameObject;
			
			Explore_Movement ExpMov = Player.GetComponent<Explore_Movement>();
			switch(ExpMov.Over_State) {
			case Explore_Movement.Player_States.LavaBoarding:
					ExpMov.Values[17].ParamValue = Time.time;
					ExpMov.Values[18].ParamValue = ExpMov.Values[17].ParamValue + DamageTime;
					Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					ExpMov.Over_State = Explore_Movement.Player_States.LavaBoardingDamage;
					Player.GetComponent<Explore_Movement>().LavaBoardingDamageM(Damage, DamageTime);
					Player.rigidbody.velocity = Vector3.zero;
					ExpMov.MovementVector = Vector3.zero;
					Player.rigidbody.AddForce(Vector3.up*DamageForce, ForceMode.Impulse);
					break;
				case Explore_Movement.Player_States.Exploring:
					Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					ExpMov.Over_State = Explore_Movement.Player_States.Tossed;
					Player.rigidbody.velocity = Vector3.zero;
					ExpMov.MovementVector = Vector3.zero;
					Player.rigidbody.AddForce(Vector3.up*DamageForce, ForceMode.Impulse);
					break;
				case Explore_Movement.Player_States.Interacting:
					Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					ExpMov.Over_State = Explore_Movement.Player_States.Tossed;
					Player.rigidbody.velocity = Vector3.zero;
					ExpMov.MovementVector = Vector3.zero;
					Player.rigidbody.AddForce(Vector3.up*DamageForce, ForceMode.Impulse);
					break;
				case Explore_Movement.Player_States.Paused:
					Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;
					ExpMov.Over_State = Explore_Movement.Player_States.Tossed;
					Player.rigidbody.velocity = Vector3.zero;
					ExpMov.MovementVector = Vector3.zero;
					Player.rigidbody.AddForce(Vector3.up*DamageForce, ForceMode.Impulse);
					break;
				case Explore_Movement.Player_States.Tossed:
					
					Player.rigidbody.velocity = Vector3.zero;
					ExpMov.MovementVector = Vector3.zero;
					Player.rigidbody.AddForce(Vector3.up*DamageForce, ForceMode.Impulse);		
					break;
				}
		}
	}
		
		public void SpawnSplashPartsM(Vector3 Pooser) {
			Trackingtong.SpawnSalsaSplashFab(Pooser);
		}
} 
