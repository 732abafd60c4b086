/*
 * Plays the appearing animation, then switches to angry idling when that clip finishes. After
 * MakeAttackM is called from outside, it moves each frame along a direction fixed at that call.
 * Trigger contact with the player sets AtPlayer, which stops all movement.
 */
using UnityEngine;
using System.Collections.Generic;

public class FinalStitchPuzzleManScr : MonoBehaviour { 

	public enum Staters
	{
		Appearing,
		AngryIdling,
		AttackingPlayer,
		AtPlayer = 4
	}
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	GameObject PlayerS;
	Explore_Movement Explorer;
	
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	/*
0 AppearingF
1 AngryIdleF
	*/
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/*
0 - FLOAT AttackSpeed
	*/
	
	public GameObject MrStitches;
	
	tk2dSprite Spritter;
	tk2dSpriteAnimator Minator;
	public Staters CurrState;
	
	Vector3 LaunchVect;

	void OnTriggerEnter(Collider Detektor)
	{
	// This runs in any state, so touching the player even while appearing or idling jumps straight
	// to AtPlayer.
	if (Detektor.gameObject == PlayerS)
		{
		CurrState = Staters.AtPlayer;
		}
	}
	
	void Start ()
	{
		Spritter = GetComponent<tk2dSprite>();
		Minator = GetComponent<tk2dSpriteAnimator>();
		// PlayerS must be found here before Explorer is read from it.
		Trackingtong.PlayerFindingMethod2(ref PlayerS);
		Explorer = PlayerS.GetComponent<Explore_Movement>();
		Minator.Play(Anims[0].Text);
		CurrState = Staters.Appearing;
	}

	void Update ()
	{
		UberM();
	}
	
	void UberM()
	{
		switch (CurrState)
		{
		case Staters.Appearing:
			AppearingM();
		break;
		
		case Staters.AngryIdling:
		break;
		
		case Staters.AttackingPlayer:
			AttackingPlayerM();
		break;
		
		case Staters.AtPlayer:
		break;
		}
	}
	
	void AttackingPlayerM()
	{
		transform.Translate(LaunchVect * Values[0].ParamValue * Time.deltaTime); //yor mon doesdjhjbhdszbyudhnzudsndkdsbihjde;y
	}
	
	public void MakeAttackM()
	{
		// The direction is captured once and normalized, so the object keeps a straight line at
		// Values[0] units per second and does not follow a player who moves.
		LaunchVect = (PlayerS.transform.position - transform.position).normalized; //Ayy attacktehdd
		CurrState = Staters.AttackingPlayer;
	}
	
	void AppearingM()
	{
		// This is reassigned every frame while Appearing; the = replaces any other completion
		// handler on this animator.
		Minator.AnimationCompleted = new System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip>(AppearingDelgator);
	}
	
	void AppearingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		Minator.Play(Anims[1].Text);
		CurrState = Staters.AngryIdling;
	}
}
