/*
 * When enabled, plays the take-off sound and flight animation and rises each frame; after two
 * seconds it enables the named fight manager and recycles itself.
 */
using UnityEngine;
using System.Collections;

public class MoothQueenFightStart : MonoBehaviour
{
	public AudioClip TakeOffSound;

	IEnumerator FightStartTimer()
	{
		yield return new WaitForSeconds(2f);
		GameObject.Find("Moth Queen Fight Manager").GetComponent<MoothQueenFightManager>().enabled = true;
		ObjectPool.Recycle(this);
	}

	void OnEnable()
	{
		audio.PlayOneShot(TakeOffSound);
		GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
		StartCoroutine(FightStartTimer());
	}

	void Update()
	{
		// Moves up two units per second regardless of frame rate.
		transform.Translate(Vector3.up * 2f * Time.deltaTime);
	}

}
