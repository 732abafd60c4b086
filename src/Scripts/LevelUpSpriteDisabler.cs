/*
 * Each enable plays the sprite animator and hides this object again after Timer seconds, so
 * re-enabling restarts the display.
 */
using UnityEngine;
using System.Collections;

public class LevelUpSpriteDisabler : MonoBehaviour {

	public float Timer;

	IEnumerator DispTimer() {
		yield return new WaitForSeconds(Timer);
		this.gameObject.SetActive(false);
	}
	
	void OnEnable() {
		StartCoroutine(DispTimer());
		GetComponent<tk2dSpriteAnimator>().Play();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
