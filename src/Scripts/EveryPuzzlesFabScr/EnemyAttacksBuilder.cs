/*
 * Serializable inspector record for one enemy attack. It holds the left and right wind-up and
 * strike animations with their sounds, the damage frame, damage and status chance, and stamina
 * values. It also lists the player battle states the attack hits and the player attacks that
 * cancel or negate it.
 */
using UnityEngine;
using System;

[Serializable]  
public class EnemyAttacksBuilder
{
	public enum TypesOfAttack
	{
		NormalAttack,HeavyAttack
	}

	public string AttackName;
	 					
	public string PreAttackAnimLeft;
	public string PreAttackAnimRight;
	public AudioClip HintSound;
	
	public string AttackAnimLeft;
	public string AttackAnimRight;
	public int AnimDamageFrame;
	public AudioClip AttackSound;
	
	public TypesOfAttack TypeOfAttack;
	
	public int Damage;
	public float StaminaRegenOnMiss;
	
	public PlayerHeatlhScript.Statuses AttackType;
	public int StatusChance;
	
	public Explore_Movement.PlayerBattleStates[] AreasOfHit;
	public Explore_Movement.Attack_HUD_Objects[] CancellingAttacks;
	public Explore_Movement.Attack_HUD_Objects[] NegatingAttacks;
	
	public int StaminaConsume;
}
