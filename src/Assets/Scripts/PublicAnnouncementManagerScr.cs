using UnityEngine;
using System.Collections.Generic; // allows for lists

/// <summary>
/// Loop: wait a random time, play intro Sounds[0], enable LosTerryblesObjt, wait for it to reach
/// Talking and then Waiting, disable it, play outro Sounds[1], and wait again. Needs at least five
/// Values and two Sounds.
/// </summary>
public class PublicAnnouncementManagerScr : MonoBehaviour {


	// state enum for this espisode
	public enum Staters { Starting, Awaiting, AwaitingLosTerrybles,LosTerryblesTalking, PlayingIntro, PlayingOuttro};
	// current state
	public Staters CurrState;

	// List of floats for alignment with prefs
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	// list of sounds
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();

	// prefabs for gameobjects
	public GameObject LosTerryblesObjt;
	// script for gameobjects
	LosTerryblesBossScr LosTerryblesSCr;


	// Tracking script instance
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();





	// Use this for initialization
	void Start () {
		// save state
		CurrState = Staters.Starting;

		// update references

		// Los terrybles
		LosTerryblesSCr = LosTerryblesObjt.GetComponent<LosTerryblesBossScr>();


		// uodate holders
		Values[2].ParamValue= Time.time;
		Values[1].ParamValue = Values[2].ParamValue;
		// [0] is the deadline, [1] the phase start, [2] the current time, and [3]..[4] the wait
		// range. For example, time 10 with range 30..60 puts the next intro between 40 and 70.
		Values[0].ParamValue =  Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);

		// save state
		CurrState = Staters.Awaiting;

	}

 

	// Update is called once per frame
	void Update () {

		// update time
		Values[2].ParamValue= Time.time;

		// do big switch
		switch(CurrState)
		{
			// Starting has no case; it holds only inside Start.
			case Staters.Awaiting: AwaitingM (); break;
			case Staters.PlayingIntro: PlayingIntroM (); break;
			case Staters.AwaitingLosTerrybles: AwaitingTerryblesM (); break;
			case Staters.LosTerryblesTalking: LosTerryblesTalkingM (); break;
			case Staters.PlayingOuttro: PlayingOutroM (); break;

		}
	 
	}

	void PlayingOutroM ()
	// when outro is done, start waiting again
	{
		// The outro deadline is Sounds[1] length, so the random wait starts after the clip ends.
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			// update time
		Values[2].ParamValue= Time.time;
		Values[1].ParamValue = Values[2].ParamValue;
		Values[0].ParamValue =  Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
	
		// save state
		CurrState = Staters.Awaiting;

 
		}
	}

	void LosTerryblesTalkingM ()
	// when took state change to one of his speeches, disable then start audio outro 
	{
		if (LosTerryblesSCr.CurrState == LosTerryblesBossScr.States.Waiting)
		{
 
			// disable object again
			LosTerryblesObjt.SetActive(false);
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Sounds[1].Clip.length;

		// send sound to tracking tong
			Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip);
 			
			// save state
			CurrState = Staters.PlayingOuttro;

		}
	}

	void AwaitingTerryblesM ()
	// awaits for los to start on this  episode
	{
		// Talking must be seen first, so a Waiting state left over from before does not end the
		// episode early.
		if (LosTerryblesSCr.CurrState == LosTerryblesBossScr.States.Talking)
		{
			CurrState = Staters.LosTerryblesTalking;
		}
	}


	void PlayingIntroM ()
	// wait for intro to play, then enable ;os
	{
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
		
			LosTerryblesObjt.SetActive(true);
			// save state
			CurrState = Staters.AwaitingLosTerrybles;

		}
	}

	void AwaitingM ()
	// handles to wait for intro to play
	{
		 
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			
 			Values[1].ParamValue = Values[2].ParamValue;
			// The intro's own length sets when the object is enabled.
			Values[0].ParamValue = Values[1].ParamValue + Sounds[0].Clip.length;

		// send sound to tracking tong
			Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip);
			// save state
			CurrState = Staters.PlayingIntro;

		}
	}
}
