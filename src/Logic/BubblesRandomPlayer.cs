using UnityEngine;
using System.Collections;

/// <summary>
/// Plays "Wind" once. After every completed clip it waits TimeTillNext, then plays "Bubbles" at a
/// random entry of Vectors.
/// </summary>
public class BubblesRandomPlayer : MonoBehaviour {
	public Vector3[] Vectors;
	public float TimeTillNext;
	private tk2dSpriteAnimator Animatoria;

	//Called After Playing the animation
	IEnumerator WaitTillNext () {
		yield return new WaitForSeconds (TimeTillNext);
		//Random the Array
		int SelectPos = Random.Range(0,Vectors.Length);
		transform.position = Vectors[SelectPos];
		//Play Bubble Animation
		Animatoria.Play ("Bubbles");
	}

	//Called when completed a play
	void CompletedPlay (tk2dSpriteAnimator Spriterra, tk2dSpriteAnimationClip clip) {
		StartCoroutine(WaitTillNext());
	}

	//Setting the Animator, and Playing Wind
	void Start () {
		Animatoria = GetComponent<tk2dSpriteAnimator>();
		Animatoria.Play ("Wind");
	}

	//Constantly being Called
	void Update () {
		// Plain assignment keeps exactly one handler, so reassigning every frame never stacks
		// callbacks.
		Animatoria.AnimationCompleted = CompletedPlay;
	}
}
