/*
 * A hazard that damages and throws the player on contact. Its moving variants patrol between
 * bounds by setting rigidbody velocity. Awake gives non-static hazards a looping sound whose
 * falloff settings are copied from the AudioSource on the object tagged "Item Database". Start
 * turns the collider into a trigger, which makes OnTriggerEnter the handler that fires from then
 * on. Both contact handlers apply the same damage and toss.
 */
using UnityEngine;
using System.Collections;

public class FallingSceneHazardsScript : MonoBehaviour {

	public enum HazardTypes{
		Static,
		SidewayMover,
		VerticalMover
	}
	public enum MovingStates{
		Left,
		Right,
		Up,
		Down
	}
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	//Variables
	public HazardTypes TypeOfSpike;
	public bool SingleUse;
	public float PushForceX;
	public float PushForceY;
	public int Damage;
	public float Speed;
	public float MinX;
	public float MaxX;
	public float MinY;
	public float MaxY;

	public MovingStates Moving;

	void Awake(){
		if (TypeOfSpike != HazardTypes.Static){
			this.gameObject.AddComponent<AudioSource>();
			this.gameObject.AddComponent<SfxVolumeSetter>();
			AudioSource Refencia = GameObject.FindWithTag("Item Database").audio;
			audio.rolloffMode = Refencia.rolloffMode;
			audio.minDistance = Refencia.minDistance;
			audio.maxDistance = Refencia.maxDistance;
			audio.clip = Resources.Load<AudioClip>("Sounds/Otros/Levels/Doors/Cadena (Reja)");
			audio.loop = true;
			audio.Play();
		}
	}

	void OnTriggerEnter(Collider Pusher){
		if (Pusher.gameObject.tag == "Player"){
			GameObject PlayerMan = Pusher.gameObject;
			Explore_Movement PlayMaster = PlayerMan.GetComponent<Explore_Movement>();
			if (PlayMaster.Over_State == Explore_Movement.Player_States.Exploring){

				// Each axis is pushed away from the hazard's centre with a sign of ±1. The force
				// is the mean of the two push values: with 10 and 6 it is 8.
				Trackingtong.PlayerDamageAndToss(PlayerMan,Damage,new Vector3((PlayerMan.gameObject.transform.position.x > transform.position.x ? 1 : -1),(PlayerMan.gameObject.transform.position.y > transform.position.y ? 1 : -1),0),Mathf.Lerp(PushForceX,PushForceY,0.5f));
			}
			// The collider is disabled on the first player contact even when the player is not
			// exploring.
			if (SingleUse){
				collider.enabled = false;
			}
		}
	}
	
	void OnCollisionEnter(Collision Pusher){
		if (Pusher.gameObject.tag == "Player"){
			GameObject PlayerMan = Pusher.gameObject;
			Explore_Movement PlayMaster = PlayerMan.GetComponent<Explore_Movement>();
			if (PlayMaster.Over_State == Explore_Movement.Player_States.Exploring){
				
				Trackingtong.PlayerDamageAndToss(PlayerMan,Damage,new Vector3((PlayerMan.gameObject.transform.position.x > transform.position.x ? 1 : -1),(PlayerMan.gameObject.transform.position.y > transform.position.y ? 1 : -1),0),Mathf.Lerp(PushForceX,PushForceY,0.5f));
			}
			if (SingleUse){
				collider.enabled = false;
			}
		}
	}

	void ApplyForceM(GameObject Comparer){
		// Applies a VelocityChange push of PushForceY up or down and PushForceX left or right,
		// each pointing away from the hazard.
		Comparer.rigidbody.AddForce(Vector3.up*(PushForceY*(Comparer.gameObject.transform.position.y > transform.position.y ? 1 : -1)),ForceMode.VelocityChange);
		Comparer.rigidbody.AddForce(Vector3.right*(PushForceX*(Comparer.gameObject.transform.position.x > transform.position.x ? 1 : -1)),ForceMode.VelocityChange);
	}

	public IEnumerator PlayerRestore(GameObject Player){
		// After 0.3 seconds the player is returned to the Exploring state.
		yield return new WaitForSeconds(0.3f);
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
	}

	void Start () {
		collider.isTrigger = true;
	}
	
	void Update () {
		switch (TypeOfSpike){
		case HazardTypes.Static:
			if (gameObject.GetComponent<Rigidbody>()){
					rigidbody.velocity = Vector3.zero;
				}
		break;
		case HazardTypes.SidewayMover:
			// At or past MaxX the mover turns left, and at or below MinX it turns right. A Moving
			// value of Up or Down matches neither case, so no x velocity is set until a bound is
			// reached.
			if (transform.position.x >= MaxX){
				Moving = MovingStates.Left;
			}
			if (transform.position.x <= MinX){
				Moving = MovingStates.Right;
			}
	
			switch(Moving){
			case MovingStates.Left:
				// Only the patrol axis is overwritten, and the other velocity components are kept.
				rigidbody.velocity = new Vector3(-Speed,rigidbody.velocity.y,rigidbody.velocity.z);
			break;
			case MovingStates.Right:
				rigidbody.velocity = new Vector3(Speed,rigidbody.velocity.y,rigidbody.velocity.z);
			break;
			}
		break;
		case HazardTypes.VerticalMover:
			// The same bounce between MinY and MaxY, applied to the y velocity.
			if (transform.position.y >= MaxY){
				Moving = MovingStates.Down;
			}
			if (transform.position.y <= MinY){
				Moving = MovingStates.Up;
			}
			
			switch(Moving){
			case MovingStates.Down:
				rigidbody.velocity = new Vector3(rigidbody.velocity.x,-Speed,rigidbody.velocity.z);
			break;
			case MovingStates.Up:
				rigidbody.velocity = new Vector3(rigidbody.velocity.x,Speed,rigidbody.velocity.z);
			break;
			}
		break;
		}
	}
}
