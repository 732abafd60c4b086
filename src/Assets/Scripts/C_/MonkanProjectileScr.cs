/*
 * A pooled projectile fired at the player. On a hit it damages or dirties the player, and if it
 * passes the player without hitting it gives stamina. On enable it creates pools for its effect
 * prefabs, finds the player once, records which side it came from, and aims its velocity at the
 * player. Any collision spawns the explode effect and recycles the projectile. Each frame, while
 * its collider is on, it checks whether it has passed the player.
 */
using UnityEngine;

public class MonkanProjectileScr : MonoBehaviour 
{
	public enum LaunchSide{FromCenter,FromLeft,FromRight};
	public enum Staters{Launched,Impacted};
	public enum Typers{Banana,Shit};
	//Public Variables
	public int Damage;
	public float Speed;
	public Component ExplodeFab;
	public Component ShitAuxFab;
	/// <summary>
	/// Half-width of the band around the player's x; a launch from inside this band counts as
	/// FromCenter.
	/// </summary>
	public float CenterDetectOffset;
	public float StaminaRegenAmount;
	public Typers ProjectileType;
	public Staters CurrState;
	public LaunchSide Sider;
	//Private Variables
	private GameObject PlayerS;
	private Explore_Movement Explorer;

	/// <summary>
	/// The spawn and recycle at the end run for every collision, not only a hit on the player, so
	/// the projectile is used up by whatever it touches.
	/// </summary>
	void OnCollisionEnter(Collision Detektor)
	{
		if(Detektor.gameObject == PlayerS)
		{
			switch(ProjectileType)
			{
				// A Shit hit covers the player unless they are Ducking or Bursting.
				case Typers.Shit:		
					if(Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Ducking && 
					   Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting)
					{
						ObjectPool.Spawn<Component>(ShitAuxFab ,PlayerS.transform.position);
						Explorer.MakeShitCoveredM();
					}
				break;
					
				case Typers.Banana:
					BananaImpactM();
				break;
			}			
		}
		ObjectPool.Spawn<Component>(ExplodeFab,this.transform.position);
		ObjectPool.Recycle<Transform>(this.transform);
	}
	
	private void BananaImpactM()
	{
		PlayerTrackingFunctions Traketor = new PlayerTrackingFunctions();

		// Countering and defending both take the damage from shield durability and play character
		// sound 8. Otherwise health drops only if the player is not already damaged, bursting, or
		// in the other fight state, and then a combat fall is triggered.
		if(Explorer.Countering)
		{
			PlayerShieldScr ShieldScr = Explorer.PlayerShield.GetComponent<PlayerShieldScr>();
			ShieldScr.ShieldDuability -= Damage;
			Traketor.PlayOneShotOnSecondary(Explorer.CharacterSounds[8].Clip);

		}
		else
		{
			if(Explorer.Defending)
			{
				PlayerShieldScr ShieldScr = Explorer.PlayerShield.GetComponent<PlayerShieldScr>();
				ShieldScr.ShieldDuability -= Damage;
				Traketor.PlayOneShotOnSecondary(Explorer.CharacterSounds[8].Clip);
			}
			else
			{
				if((Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged &&
					Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting) &&
					Explorer.Fight_States != Explore_Movement.Fighting_States.OtherFigthing)
				{
					PlayerS.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Damage;	
					Explorer.MakeCombatFallM();
				}
			}
		}
	}

	void OnEnable()
	{
		if(Explorer == null)
		{
			// Explorer is null only on the first enable, so pool creation and the player lookup
			// happen once per instance and later pooled spawns reuse them.
			ObjectPool.CreatePool<Component>(ExplodeFab);

			if(ShitAuxFab != null)
				ObjectPool.CreatePool<Component>(ShitAuxFab);

			PlayerS = GameObject.FindGameObjectWithTag("Player");
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}

		SideSettingM();
		// The velocity is set only here, pointing at where the player was at launch.
		this.rigidbody.velocity = (PlayerS.transform.position - this.transform.position).normalized * Speed;
		CurrState = Staters.Launched;
	}

	private void SideSettingM()
	{
		Vector3 PlayerPos = PlayerS.transform.position;
		Vector3 ProjectilePos = this.transform.position;

		// Example with an offset of 1 and the player at x 5: a projectile from x 4 to 6 is
		// FromCenter, below 4 is FromLeft, and above 6 is FromRight.
		if(ProjectilePos.x >= (PlayerPos.x - CenterDetectOffset) && ProjectilePos.x <= (PlayerPos.x + CenterDetectOffset))
		{
			Sider = LaunchSide.FromCenter;
		}
		else if(ProjectilePos.x < (PlayerPos.x - CenterDetectOffset))
			{
				Sider = LaunchSide.FromLeft;
			}
			else if(ProjectilePos.x > (PlayerPos.x + CenterDetectOffset))
					{
						Sider = LaunchSide.FromRight;
					}
		// Turns back on the collider that CollKillerM switches off, so each pooled launch can hit
		// and reward again.
		this.collider.enabled = true;
	}

	void Update()
	{
		CollKillerM();
	}
	///////////Custom Methods
	//Behavior Methods	
	private void CollKillerM()
	{		
		if(this.collider.enabled)
		{
			bool Killerator = false;

			switch(Sider)
			{
				// A centre launch never counts as passing the player, so it gives no stamina.
				case LaunchSide.FromCenter:
				break;

				case LaunchSide.FromLeft:
				// From the left, passing means the projectile's left edge has moved beyond the
				// player's left edge. From the right, it means its right edge has moved below the
				// player's right edge.
				if(this.collider.bounds.min.x > PlayerS.collider.bounds.min.x)
				{
					Killerator = true;
				}
				break;

				case LaunchSide.FromRight:
				if(this.collider.bounds.max.x < PlayerS.collider.bounds.max.x)
				{
					Killerator = true;
				}
				break;
			}

			if(Killerator)
			{
				// Turning the collider off grants the stamina only once and stops a projectile
				// that has passed from still hitting the player.
				PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRegenAmount);
				this.collider.enabled = false;
			}
		}
	}	
}
