/*
 * Moves the sky vertically with the player. The player's world height is mapped from the
 * MinCharPosY to MaxCharPosY range onto MinOffset to MaxOffset, and x stays at 0 with z at 14.
 */
using UnityEngine;

public class SkatingSkyFollowScr : MonoBehaviour
{
	public float MinOffset;
	public float MaxOffset;
	public float MinCharPosY;
	public float MaxCharPosY;
	
	GameObject PlayerS;
	
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerS==null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod( PlayerS );
		}
		else
		{
			// InverseLerp clamps to 0 to 1, so heights outside the range stop at an end offset.
			// With the range 0 to 10, offsets 2 to 6 and a player at y 5, the sky sits at y 4.
			transform.localPosition = new Vector3(0f, Mathf.Lerp(MinOffset, MaxOffset, Mathf.InverseLerp(MinCharPosY, MaxCharPosY, PlayerS.transform.position.y)), 
			                                      14f);
		}
	}
}
