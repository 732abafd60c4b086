/*
 * Pooled spit projectile. On each enable it launches with an impulse toward the player's side and
 * is recycled after LifeTime seconds. Touching the player or their shield while they duck or stand
 * grounded sticks spit on them, plays ImpactSound and recycles it. Once it has travelled past the
 * player's x position, it grants StaminaRecovery a single time.
 */
using UnityEngine;

public class PvtSaltySpitProjectileScr : MonoBehaviour {
	public float StaminaRecovery;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	
	public float StartSpeed;
	public Vector3 LaunchVect;
	
	public float LifeTime;
	private float StartTime;
	
	public AudioClip ImpactSound;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	public enum Directions
	{
		GoingLeft, GoingRight
	}
	public Directions GoingWhere;
	private bool FeededPlayer;

	void OnTriggerEnter(Collider Detektor)
	{
		if(Detektor.gameObject == PlayerS)
		{
			// In any other battle state the contact is ignored, and the spit keeps flying.
			if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking ||
				Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded)
			{
				Explorer.MakeSpitStuckM();
				Trackingtong.PlayOneShotOnSecondary(ImpactSound);
				ObjectPool.Recycle(transform);
			}
		}
		else if(Detektor.gameObject == Explorer.PlayerShield)
		{
			if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking ||
				Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded)
			{
				Explorer.MakeSpitStuckM();
				Trackingtong.PlayOneShotOnSecondary(ImpactSound);
				ObjectPool.Recycle(transform);
			}
		}
	}
	
	void OnEnable()
	{
		StartTime = Time.time;
		
		// The player lookup runs only on the first enable; later reuses from the pool keep the
		// cached references.
		if(Explorer == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		
		// Clearing velocity makes each launch start from rest, whatever motion was left from an
		// earlier use.
		rigidbody.velocity = Vector3.zero;
		
		// Example: with LaunchVect (3,5,0), StartSpeed 2 and the player to the left, x is mirrored
		// and the impulse is (-6,10,0).
		if(PlayerS.transform.position.x < transform.position.x)
		{
			rigidbody.AddForce(new Vector3(-LaunchVect.x, LaunchVect.y, LaunchVect.z) * StartSpeed, ForceMode.Impulse);
			GoingWhere = Directions.GoingLeft;
		}
		else
		{
			rigidbody.AddForce(LaunchVect * StartSpeed, ForceMode.Impulse);
			GoingWhere = Directions.GoingRight;
		}
		
		// Reset so a reused projectile can grant stamina again.
		FeededPlayer = false;
	}
	
	void Update()
	{
		//Life time stuff
		float TimeVar = Time.time;
		if(TimeVar > StartTime + LifeTime)
		{
			ObjectPool.Recycle(transform);
		}
		
		//Stamina Feeder
		StaminaFeederM();
	}
	
	private void StaminaFeederM()
	{
		if(!FeededPlayer)
		{
			bool BoolLocal = false;
			// The grant fires on the first frame the spit is past the player's x in its own travel
			// direction. FeededPlayer then keeps it from repeating.
			switch(GoingWhere)
			{
			case Directions.GoingLeft:
				if(transform.position.x < PlayerS.transform.position.x)
				{
					BoolLocal = true;
				}
				break;
				
			case Directions.GoingRight:
				if(transform.position.x > PlayerS.transform.position.x)
				{
					BoolLocal = true;
				}
				break;
				
			default:
				break;
			}
			
			if(BoolLocal)
			{
				AttackMissPlayerStaminaRegenM();
				FeededPlayer = true;
			}
		}
	}
	
	private void AttackMissPlayerStaminaRegenM()
	{
		PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRecovery);
	}
}
