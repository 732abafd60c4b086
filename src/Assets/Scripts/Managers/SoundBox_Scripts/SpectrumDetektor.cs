// Plain stand-in for the game's beat box, written for this project: the engine stand-in has no sound data to analyse, so it gives a fixed beat.
using UnityEngine;

public class SpectrumDetektor : MonoBehaviour
{
	//Beat box of the music: while its AudioSource plays, Beated is on for BeatDuration at every beat.
	//The beat lasts NumberOfBands / 64 seconds (32 bands, 120 a minute), Allegrante speeds it up.
	
	public bool Beated;
	public int NumberOfBands = 32;
	public float BeatDuration = 0.2f;
	public float Allegrante;
	public bool ComplexCompuation;
	
	private float BeatClock;
	
	void Update ()
	{
		if (audio == null || !audio.isPlaying)
		{
			Beated = false;
			BeatClock = 0f;
			return;
		}
		
		float BeatTime = NumberOfBands / 64f / (1f + Mathf.Clamp01(Allegrante));
		if (BeatTime <= 0f)
		{
			Beated = false;
			return;
		}
		
		Beated = BeatClock < BeatDuration;
		BeatClock += Time.deltaTime;
		while (BeatClock >= BeatTime)
		{
			BeatClock -= BeatTime;
		}
	}
	
	void OnDisable ()
	{
		Beated = false;
	}
}
