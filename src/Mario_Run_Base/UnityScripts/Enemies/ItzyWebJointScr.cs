/*
 * When a collider belonging to an ItzySpider enemy enters this web joint, the collider's parent is
 * snapped to the joint's x and y while keeping its own z. The enemy's MothLaunchVect is then set
 * to a randomly chosen entry of PossibleVects.
 */
using UnityEngine;

public class ItzyWebJointScr : MonoBehaviour
{
	public Vector3[] PossibleVects;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.GetComponentInParent<EnemyHealthPointsScript>()) 
		{
			EnemyHealthPointsScript Enemer = Detektor.gameObject.GetComponentInParent<EnemyHealthPointsScript>();

			if (Enemer.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider) 
			{
				Detektor.gameObject.transform.parent.position = new Vector3(transform.position.x, transform.position.y, Detektor.gameObject.transform.parent.position.z);

				int MaxItzyBounce = Trackingtong.RandomizerMethod ( PossibleVects.Length, 0, 
				                                                   PossibleVects.Length*1000, 0);

				Enemer.MothLaunchVect = PossibleVects[MaxItzyBounce];
			}
		}
	}
}
