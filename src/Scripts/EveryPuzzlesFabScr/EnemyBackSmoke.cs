/*
 * Every frame, while this animator plays either left animation, Play is called for a dust
 * animation on RightSmoke. While it plays either right animation, Play is called for the other
 * dust animation on LeftSmoke. Both smoke animators are fetched on each call.
 */
using UnityEngine;

public class EnemyBackSmoke : MonoBehaviour {
	public GameObject RightSmoke;
	public GameObject LeftSmoke; 
	public string LeftIdle; public string LeftRun;
	public string RightIdle; public string RightRun;

	tk2dSpriteAnimator Anim;
	
	void Start()
	{
		Anim = GetComponent<tk2dSpriteAnimator>();
	}
	
	void Update () {
		if( Anim.IsPlaying( LeftIdle ) ||
			Anim.IsPlaying( LeftRun ) )
		{
			RightSmoke.GetComponent<tk2dSpriteAnimator>().Play( "Door Dust L" );
		}
		
		if( Anim.IsPlaying( RightRun ) ||
			Anim.IsPlaying( RightIdle ) )
		{
			LeftSmoke.GetComponent<tk2dSpriteAnimator>().Play( "Door Dust R" );
		}
	}
}
