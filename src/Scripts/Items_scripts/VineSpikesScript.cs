/*
 * Damages the player over time while they touch the vine on its spiky side, and toggles a blocking
 * collider according to the player's state. Each frame, Update finds the player if needed and
 * caches its movement and health components. BlockCollManager then disables BlockColl while the
 * player is climbing or tossed, and enables it otherwise. OnTriggerStay only acts once PlayerS is
 * cached. ContinarDamageM rate-limits the damage, using Values entries as its timer and settings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VineSpikesScript : MonoBehaviour {

	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private PlayerHeatlhScript LifeP;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();
	public BoxCollider BlockColl;
	public enum VineSides{Left, Right};
	public VineSides Side;
	/// <summary>
	/// Index 0 holds the damage, 2 the latest touch time, 3 the next time damage may apply and 4
	/// the interval, so at least five entries are needed.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder> ();

	void OnTriggerStay (Collider Detektor){
		if (Detektor.gameObject == PlayerS){
			switch (Explorer.Over_State){
			case Explore_Movement.Player_States.Exploring:
					switch (Side){
					case VineSides.Left:
						// Left spikes only hurt when this object lies left of its parent and the
						// player is at or left of it.
						if (transform.parent.transform.position.x > transform.position.x){
							if (PlayerS.transform.position.x <= transform.position.x){
								ContinarDamageM();
							}
						}
						break;
					case VineSides.Right:
						if (transform.parent.transform.position.x < transform.position.x){
							if (PlayerS.transform.position.x >= transform.position.x){
								ContinarDamageM();
							}
						}
						break;
					}
				break;
			case Explore_Movement.Player_States.Climbing:
				BlockColl.enabled = false;
				switch (Side){
				case VineSides.Left:
					if (transform.parent.transform.position.x > transform.position.x && Explorer.ClimbSide == Explore_Movement.ClimbingSides.Left){
						ContinarDamageM();
					}
					break;
				case VineSides.Right:
					if (transform.parent.transform.position.x < transform.position.x && Explorer.ClimbSide == Explore_Movement.ClimbingSides.Right){
						ContinarDamageM();
					}
					break;
				}
				break;
			}
		}
	}

	void ContinarDamageM(){
		Values[2].ParamValue = Time.time;
		// For example, with an interval of 1.5 and a hit at time 10.0, the next damage waits until
		// the time passes 11.5.
		if(Values[2].ParamValue > Values[3].ParamValue){
			PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Mathf.RoundToInt(Values[0].ParamValue);
			Values[3].ParamValue = Values[2].ParamValue + Values[4].ParamValue;
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		UberM ();
	}

	void UberM(){
		if (PlayerS == null){
			PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);
		}else{
			if (Explorer == null){
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			if (LifeP == null){
				LifeP = PlayerS.GetComponent<PlayerHeatlhScript>();
			}
			BlockCollManager();
		}
	}

	void BlockCollManager(){
		if (Explorer.Over_State == Explore_Movement.Player_States.Climbing || Explorer.Over_State == Explore_Movement.Player_States.Tossed){
			if (BlockColl.enabled){
				BlockColl.enabled = false;
			}
		}else{
			if (!BlockColl.enabled){
				BlockColl.enabled = true;
			}
		}
	}

	/// <summary>
	/// Applies the damage, freezes rotation and Z, zeroes motion, then pushes the player along
	/// PushVector scaled by PushForce. PlayerResetter returns the player to Exploring 0.35 s later.
	/// </summary>
	void PlayerDamageAndToss(GameObject Player, Explore_Movement Explorer, PlayerHeatlhScript Health, int Damage, Vector3 PushVector, float PushForce){
		Player.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		Health.CurrentHealth = Health.CurrentHealth - Damage;
		Explorer.Over_State = Explore_Movement.Player_States.Tossed;
		Explorer.MovementVector = Vector3.zero;
		Player.rigidbody.velocity = Vector3.zero;
		Player.rigidbody.AddForce(PushVector * PushForce, ForceMode.Impulse);
		StartCoroutine (PlayerResetter (Explorer));
	}

	IEnumerator PlayerResetter (Explore_Movement PlayerStater){
		yield return new WaitForSeconds (0.35f);
		PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
	}
}
