/*
 * Controls a puzzle-giver NPC. Trigger enter and exit track whether the player is nearby, which
 * decides whether the talk icon shows. An animation state machine idles, then plays a random act
 * after a random wait. When the act completes, the NPC returns to idle and the camera is pointed
 * at Puzzletarget. Presenting cancels pending waits and plays PresentingAnim.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PuzzlemamPuzzle1Script : MonoBehaviour {
	public GameObject TalkIcon;
	private GameObject Player;
	public GameObject Puzzletarget;
	
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	private bool PlayerHere;
	
	public string IdleAnim;
	public string[] RandomAnims;
	public float MinTime;
	public float MaxTime;
	public string PresentingAnim;
	public string GoodbyeAnim;
	public tk2dSpriteAnimator Animatoria;
	public Character_Follow CameraMan;

	public PuzzleStates CurrentPuzzleState;
	public enum PuzzleStates
	{
		/// <summary>
		/// AtPuzzle is given 2, the same value as Presenting, so the two compare equal and Solved
		/// becomes 3.
		/// </summary>
		Waiting, Talking, Presenting, AtPuzzle = 2, Solved
	}
	
	public AnimStates CuurAnimState;
	public enum AnimStates
	{
		Idling, Acting, Presenting, Farewell
	}
	
	void OnTriggerEnter(Collider Detektor)
	{
		if(Detektor.gameObject == Player)
			PlayerHere = true;
	}
	
	void OnTriggerExit(Collider Detektor)
	{
		if(Detektor.gameObject == Player)
			PlayerHere = false;
	}

	void Start () {
		Animatoria = GetComponent<tk2dSpriteAnimator>();
		PlayerHere = false;
	}
	
	void Update () {
	}
	
	private void AnimsAdministratorMethod()
	{
		switch(CuurAnimState)
		{
		case AnimStates.Idling:
			// The IsPlaying check keeps idle and its wait coroutine from restarting on every call.
			if(!Animatoria.IsPlaying(IdleAnim))
			{
				Animatoria.Play(IdleAnim);
				StartCoroutine(WaitToActMethod());
			}
			break;
			
		case AnimStates.Acting:
			// Assignment replaces any earlier completion handler instead of adding to it.
			Animatoria.AnimationCompleted = ActingCompleteDelegate;
			break;
			
		case AnimStates.Presenting:
			if(!Animatoria.IsPlaying(PresentingAnim))
			{
				// Cancels a pending WaitToActMethod so a random act can't interrupt the
				// presentation.
				StopAllCoroutines();
				Animatoria.Play(PresentingAnim);
			}
			break;
		}
	}
	
	private void PresentingCompleteDelegate(tk2dSpriteAnimator pritter, tk2dSpriteAnimationClip clipper)
	{
		CuurAnimState = AnimStates.Idling;
	}
	
	private void ActingCompleteDelegate(tk2dSpriteAnimator pritter, tk2dSpriteAnimationClip clipper)
	{
		CuurAnimState = AnimStates.Idling;
		CameraMan.OtherToFollow = Puzzletarget;
		CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
	}
	
	private IEnumerator WaitToActMethod()
	{
		yield return new WaitForSeconds(Random.Range(MinTime, MaxTime));
		
		CuurAnimState = AnimStates.Acting;
		// Both arguments are int, so Random.Range excludes the max, and the index stays within
		// 0..Length-1.
		Animatoria.Play(RandomAnims[(int)Random.Range(0, RandomAnims.Length)]);
	}
	
	private void IconActivatorMethod()
	{
		// BoolLocal is always true, so the icon is toggled only when its active state differs from
		// PlayerHere.
		bool BoolLocal = true;
		switch(PlayerHere)
		{
		case false:
			if(TalkIcon.activeInHierarchy == BoolLocal)
				TalkIcon.SetActive(false);
			break;
			
		case true:
			if(TalkIcon.activeInHierarchy != BoolLocal)
				TalkIcon.SetActive(true);
			break;
		}
	}
}
