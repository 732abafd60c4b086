using UnityEngine;

public class VolcarillaAssTriggerScr : MonoBehaviour
{
	//Volcarilla's behind: a sling stone in it hurts it and makes it turn around.
	public void MakeVolcarillaTurnM()
	{
		GetComponentInParent<EnemyHealthPointsScript>().MakeVolcarillaAssHurtM();
	}
}
