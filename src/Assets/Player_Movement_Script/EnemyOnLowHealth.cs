/*
 * Activates EnemyOnStandBy once the watched enemy's AccesHp falls to HealthMin or below, then
 * disables itself so this happens only once.
 */
using UnityEngine;

public class EnemyOnLowHealth : MonoBehaviour {
	public EnemyHealthPointsScript MeasureEnemy;
	public int HealthMin;
	public GameObject EnemyOnStandBy;

	void Update () {
		if(MeasureEnemy.AccesHp <= HealthMin){
			EnemyOnStandBy.SetActive(true);
			enabled = false;
		}
	}
}
