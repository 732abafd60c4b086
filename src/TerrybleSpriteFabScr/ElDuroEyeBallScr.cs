/*
 * Follows an enemy during combat as an unparented collider object and forwards MakeElDuroFallM to
 * that enemy. It deactivates itself once the enemy is inactive or the enemy's DeadEnemyScript or
 * NpcConversationScript is enabled. Its collider is on only while the enemy is in Prepping with
 * AttackingAll set.
 */
using UnityEngine;

public class ElDuroEyeBallScr : MonoBehaviour {

	[SerializeField]
	private EnemyHealthPointsScript EnemScr;
	private GameObject Enemt;

	
	public Vector3 Offset;

	void Start () {
		Enemt = EnemScr.gameObject;
		transform.parent = null;
	}

	public void MakeElDuroFallM()
	{
		EnemScr.ElDuroMakeFallM();
	}

	void Update () {
		if( Enemt.GetComponent<DeadEnemyScript>().enabled == false
			&& Enemt.GetComponent<NpcConversationScript>().enabled == false )
		{
			if( Enemt.activeInHierarchy )
			{
				if( EnemScr.InCombat )
				{
					// Offset.x flips with the player's side. Example: Offset (2,1,0) places it 2
					// units right of the enemy when PlayerLeft is true and 2 units left otherwise,
					// always 1 unit up.
					transform.position = Enemt.transform.position + new Vector3(  Offset.x * (EnemScr.PlayerLeft ? 1f : -1f),
					                                                            Offset.y,  
					                                                            Offset.z   );
					if( EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Prepping )
					{
						if( EnemScr.AttackingAll && !collider.enabled )
						{
							collider.enabled = !collider.enabled; 
						}
					}
					else
					{
						if( collider.enabled )
						{
							collider.enabled = !collider.enabled;
						}
					}
				}
			}
			else
			{
				gameObject.SetActive( false );
			}
		}
		else
		{
			gameObject.SetActive( false );
		}
	}
}
