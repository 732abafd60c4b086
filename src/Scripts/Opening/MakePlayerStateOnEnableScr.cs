/*
 * When enabled, finds the player, copies Stater and the left/right flags onto it, then disables
 * itself so the work runs once per enable.
 */
using UnityEngine;

public class MakePlayerStateOnEnableScr : MonoBehaviour 
{
	public bool Lefter;
	public bool Righter;
	public Explore_Movement.Player_States Stater;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	void OnEnable()
	{

			Explore_Movement Player = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
			Player.Over_State = Stater;
			Player.left = Lefter;
			Player.right = Righter;
			enabled = false;

	}



}
