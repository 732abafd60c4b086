/*
 * Plays a confetti burst at the player's position plus an offset each time it is enabled. After
 * MakeFadeM stops emission, it waits for the remaining particles to die before deactivating.
 */
using UnityEngine;

public class LevelUpConfettiManagerScr : MonoBehaviour {
	
	public enum Staters{Idle, Fading};
	public Staters CurrState;
	public ParticleSystem Particler;
	public Vector3 OffsetFromPlayer;
	private float TimeHolder;
	void OnEnable() {
		// Stop and Clear first drop any particles left from an earlier burst.
		Particler.Stop();
		Particler.Clear();
		Transform PlayerTrans = GameObject.FindWithTag("Player").transform;
		transform.position = PlayerTrans.transform.position + OffsetFromPlayer;
		Particler.Play();
		CurrState = Staters.Idle;
	}
	
	// Update is called once per frame
	void Update () {
		switch(CurrState) {
		case Staters.Idle:
		break;
	case Staters.Fading:
			FadingM();
		
		break;
		}
	}
	
	void FadingM() {
		if(!Particler.IsAlive()) {
			gameObject.SetActive(false);
		}
	}
	
	public void MakeFadeM() {
		Particler.Stop();
		CurrState = Staters.Fading;
	}
}
