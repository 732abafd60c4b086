using UnityEngine;
using System.Collections;

public class WindRandomScript : MonoBehaviour
{
		//This script makes a Wind animtion and its sound happen at random time, position and animation clip
		public Vector3[] Vectors; //Set up positions for random locations to spawn from
		public float TimeTillNext; //How Long till next animation show up
		public AudioClip WindSound; //Sound
		private tk2dSpriteAnimator Animatoria; //ANimator Reference

		private IEnumerator WaitTillNext()
		{
				//Wait for a random amount of time, change pos the and play the animation
				yield return new WaitForSeconds(TimeTillNext);
				int SelectPos =Random.Range(0,Vectors.Length);
				// The position changes only here, so the first play in Start happens at the placed
				// position.
				transform.position = Vectors[SelectPos];
				Animatoria.Play("Wind");
				// Each play ends in CompletedPlay, which starts the next wait, so the cycle
				// repeats.
				audio.PlayOneShot(WindSound);
				
		}
		void CompletedPlay(tk2dSpriteAnimator Spriterra,tk2dSpriteAnimationClip clip)
		{
				//This is a delegate. It triggers the timing system to start the next wait
				StartCoroutine(WaitTillNext());
		}
		
		
		void Start ()
		{
				//Starting Animation Engine and starting the process of ANimation looping
				Animatoria = GetComponent<tk2dSpriteAnimator>();
				Animatoria.Play("Wind");
				audio.PlayOneShot(WindSound);
		}

		void Update ()
		{
				//Registers CompletedPlay() to be called when the animation finishes
				Animatoria.AnimationCompleted = CompletedPlay;
		}
}
