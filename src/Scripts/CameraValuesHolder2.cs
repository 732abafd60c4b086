/*
 * Serializable camera settings keyed by boss type: mode, size, height, player offset.
 */
using UnityEngine;

[System.Serializable]
public class CameraValuesHolder2
{
	public BossHealthPointsScript.TypesOfBosses BossType;
	public Character_Follow.FightCameraModes FightMode;
	public float CameraSizer;
	public float CameraHeighter;
	public Vector3 PlayerOffset;
}
