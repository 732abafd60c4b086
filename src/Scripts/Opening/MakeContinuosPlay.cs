/*
 * Calls Play with no arguments on the animator whenever a clip completes, re-registering that
 * callback every frame in Update.
 */
using UnityEngine;

public class MakeContinuosPlay : MonoBehaviour 
{
	tk2dSpriteAnimator Amminator;
	void Start()
	{
		Amminator = GetComponent<tk2dSpriteAnimator>();
	}
	void Update()
	{
		Amminator.AnimationCompleted = RepeatClipper;
	}
	public void RepeatClipper (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		Minator.Play();
	}
}
