/*
 * A pooled projectile that moves at Speed along the axis chosen by Directon. It damages and knocks
 * back the first player it touches, and returns itself to ObjectPool after LifeTime seconds.
 * OnEnable resets the hit state for reuse and starts the recycle timer. Update computes the
 * velocity and FixedUpdate applies it.
 */
using UnityEngine;
using System.Collections;

public class HorizontalProjectile : MonoBehaviour {
	public enum Directions{
		Right,
		Left,
		Up,
		Down
	}
	
	public Directions Directon;
	public bool Hitted;
	public float LifeTime;
	public int Damage;
	
	public float Speed;
	private Vector3 MoveVector;
	public Vector3 PushVector;
	public float PushForce;
	
	#region Enumerators
	
	// Waits x time for recycling
	IEnumerator RecicleTime(){
		yield return new WaitForSeconds (LifeTime);
		ObjectPool.Recycle (this);
	}
	
	IEnumerator PlayerResetter(Explore_Movement PlayerStater){
		yield return new WaitForSeconds(0.35f);
		
		PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
	}
	
	#endregion
	
	void OnTriggerEnter(Collider Detektor){
		if (Detektor.gameObject.tag == "Player" && !Hitted) {
			PlayerHeatlhScript DetHealth = Detektor.gameObject.GetComponent<PlayerHeatlhScript>();
			Explore_Movement DetPlayer = Detektor.gameObject.GetComponent<Explore_Movement>();
			
			// Only an object with PlayerHeatlhScript takes the hit, and its Explore_Movement is
			// then used without a null check.
			if (DetHealth != null) {
				DetHealth.CurrentHealth -= Damage;
				DetPlayer.Over_State = Explore_Movement.Player_States.Tossed;
				Detektor.gameObject.rigidbody.AddForce(PushVector * PushForce, ForceMode.Impulse);
				
				// The reset coroutine runs on the player's component, so it still completes after
				// this projectile is recycled and disabled. The player returns to Exploring after
				// 0.35 seconds.
				DetPlayer.StartCoroutine(PlayerResetter(DetPlayer));
				
				// Disabling the collider and setting Hitted limit each life of the projectile to
				// one hit. OnEnable undoes both.
				this.collider.enabled = false;
				this.Hitted = true;
			}
		}
	}
	
	void OnEnable(){
		this.Hitted = false;
		this.collider.enabled = true;
		
		StartCoroutine (RecicleTime ());
	}
	
	void FixedUpdate(){
		rigidbody.velocity = MoveVector;
	}
	
	// Update is called once per frame
	void Update () {
		switch (this.Directon) {
		case Directions.Left:
			MoveVector = new Vector3(-Speed, 0, 0);
			break;
		case Directions.Right:
			MoveVector = new Vector3(Speed, 0, 0);
			break;
		case Directions.Up:
			MoveVector = new Vector3(0, Speed, 0);
			break;
		case Directions.Down:
			MoveVector = new Vector3(0, -Speed, 0);
			break;
		}
	}
}
