/*
 * Serializable record pairing an enemy name and type with two position offsets.
 */
using UnityEngine;

[System.Serializable]
public class NumberersEnemyOffsetsBuilder {
	public string Enemy;
	public Vector3 Offset = new Vector3 (0,0,0);
	public Vector3 BallonOffset = new Vector3 (0,0,0);
	public EnemyHealthPointsScript.TypesOfEnemies Type;
}
