/*
 * Serializable attack record: its kind, animation names per phase, the damage frame, the player
 * battle states it hits, and a Hitted flag.
 */
using UnityEngine;
using System;

[Serializable]
public class StitchesAttacksBuilder
{
	public enum TypesOfAttack
	{
		PlainAttack,VulnerabilityAttack,ComboAttack,ExpulsionAttack
	}

	public TypesOfAttack TypeOfAttack;

	public string AttackPrepAnim;
	public string AttackAnim;
	public int AnimDamageFrame;
	public string AttackSuccessAnim;
	public string AttackFailAnims;
	public string AttackRecoveryAnim;

	public Explore_Movement.PlayerBattleStates[] AreasOfHit;

	public bool Hitted;
}
