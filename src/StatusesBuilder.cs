/*
 * Serializable settings for one player status: color, damage, wait time, particles.
 */
using UnityEngine;

[System.Serializable]
public class StatusesBuilder
{
	public PlayerHeatlhScript.Statuses Status;
	public Color StatusColor = Color.white;
	public int StatusDamage;
	public float StatusWaitTime;
	public GameObject StatusParticles;
}
