/*
 * Handles an enemy's death. On start it freezes the body and disables its colliders. A real enemy
 * plays the death animation that faces the player and its death sound, and grants experience when
 * Defeated and the player is below the XP level cap. It then disables itself when the animation
 * completes. Any other enemy passes Defeated on to DeadEnemyScript, enables that script and
 * disables itself at once.
 */
using UnityEngine;

public class KamikaseDeathScript : MonoBehaviour {
	public bool RealEnemy    ;
	public bool Defeated;
	public string DeathLeft  ;
	public string DeathRight ;
	public AudioClip DeathSound   ;


	private GameObject Player;
	private tk2dSpriteAnimator Animals;
	
	void animodelegate( tk2dSpriteAnimator sprite , tk2dSpriteAnimationClip clip ){
		this.enabled = false;
	}
	// Use this for initialization
	void Start () {
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		collider.enabled = false;
		GetComponent<BoxCollider>().enabled=false;
		GetComponent<CapsuleCollider>().enabled=false;
		Player = GameObject.Find("Main Character(Clone)");
		Animals = GetComponent<tk2dSpriteAnimator>();
		if(RealEnemy){
			if(Player.transform.position.x > this.transform.position.x){
				Animals.Play (DeathRight);
			}
			// The two checks cover every position: a player at or left of the enemy's x gets
			// DeathLeft.
			if(Player.transform.position.x <= this.transform.position.x){
				Animals.Play (DeathLeft);
			}
			this.audio.loop = false;
			this.audio.Stop();
			if(DeathSound != null)this.audio.PlayOneShot(DeathSound);
			
			if (Defeated)
			{
				PlayerExperienceTracker EXP_Tracker;
				
				EXP_Tracker = GameObject.Find ("Main Character(Clone)").GetComponent<PlayerExperienceTracker> ();
				
				// Example: with CapForXP at 10, a player at level 10 or above gains no experience.
				if (EXP_Tracker.PlayerLevel < GetComponent<DeadEnemyScript> ().CapForXP) 
				{
					EXP_Tracker.LevelEXP = EXP_Tracker.LevelEXP + GetComponent<DeadEnemyScript> ().GivenEXP;	
					EXP_Tracker.TotalEXP = EXP_Tracker.TotalEXP + GetComponent<DeadEnemyScript> ().GivenEXP;
				}
			}
			Animals.AnimationCompleted = animodelegate;
		}else{
			if(Defeated){
				GetComponent<DeadEnemyScript>().Defeated = true;
			}else{
				GetComponent<DeadEnemyScript>().Defeated = false;
			}
			collider.enabled = false;
			GetComponent<BoxCollider>().enabled=false;
			GetComponent<CapsuleCollider>().enabled=false;
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			GetComponent<DeadEnemyScript> ().enabled = true;
			this.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Cancels any velocity that appears while the death plays, keeping the body in place.
		if(rigidbody.velocity != Vector3.zero){
			rigidbody.velocity = Vector3.zero;
			collider.enabled = false;
		}
	}
}
