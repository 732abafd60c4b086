/*
 * Makes a neon sign blink endlessly. Start caches the sprite and launches a coroutine that turns
 * the sprite and light object on, waits a random time, turns them off, waits again, then restarts
 * itself.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class EvilStoreNeonLightScript : MonoBehaviour {
	tk2dSprite Spritter;
	public string OffSprite;
	public string OnSprite;
	public float MinOnTime;
	public float MaxOnTime;
	public float MinOffTime;
	public float MaxOffTime;
	public GameObject NeonLight;
	public AudioClip[] ClickSounds;
	IEnumerator LightWaiter() {
		if (Spritter.CurrentSprite.name != OnSprite) {
		Spritter.SetSprite(OnSprite);
		// Int Random.Range excludes its maximum, so any clip index can be picked. An empty
		// ClickSounds array would throw here.
		this.audio.PlayOneShot(ClickSounds[UnityEngine.Random.Range(0, ClickSounds.Length)]);
		}
		if (!NeonLight.activeInHierarchy) {
			NeonLight.SetActive(true);
		}
		yield return new WaitForSeconds(UnityEngine.Random.Range(MinOnTime, MaxOnTime));
		if (Spritter.CurrentSprite.name != OffSprite) {
		Spritter.SetSprite(OffSprite);
		this.audio.PlayOneShot(ClickSounds[UnityEngine.Random.Range(0, ClickSounds.Length)]);
		}
		if (NeonLight.activeInHierarchy) {
			NeonLight.SetActive(false);
		}
		yield return new WaitForSeconds(UnityEngine.Random.Range(MinOffTime, MaxOffTime));
		// Each cycle ends by starting a fresh coroutine rather than looping.
		StartCoroutine(LightWaiter());
	}
	void Start () {
		// This must be set before the coroutine starts, because the coroutine's first line reads
		// Spritter.
		Spritter = GetComponent<tk2dSprite>();
		StartCoroutine(LightWaiter());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
