/*
 * Serializable camera settings for one enemy type's fights: mode, size, height, player offset.
 */
using UnityEngine;

[System.Serializable]
public class CameraValuesHolder
{
	public EnemyHealthPointsScript.TypesOfEnemies EnemyType;
	public Character_Follow.FightCameraModes FightMode;
	public float CameraSizer;
	public float CameraHeighter;
	public Vector3 PlayerOffset;
}
