/*
 * Drives a pooled sprite placed behind the player that flickers in opacity while the player's
 * animations at indices 84, 85, 80 or 81 play, then fades out and recycles itself when they stop.
 * Values holds timers and tuning by index, and Update stamps Values[1] with the current time
 * before each state step reads it. StartHold waits for 84 or 85, Waning re-rolls a flicker target
 * at random intervals, and Fading lerps alpha to zero but returns to Waning if the animations
 * resume. ThunderSpawningM spawns pooled thunder every frame regardless of state.
 */
using UnityEngine;
using System.Collections.Generic;

/*									Values
 * 
 * 0 - Flicker Timer.
 * 1 - Current Time.
 * 2 - Min Wait time for Flicking.
 * 3 - Max Wait time for Flicking.
 * 4 - Flicker Min Opacity.
 * 5 - Flicker Max Opacity.
 * 6 - Flicker Number.
 * 7 - Lerp speed for opacity
 * 8 - Lurp Speed for Fading.
 * 9 - Disappearing Threshhold.
 * 10 - Distance infront of Player.
 * 11 - Min time until random thunder.
 * 12 - Max time until random thunder.
 * 13 - Thunder time Placeholder.
 * 
 */
 

public class BurstKiFabScr : MonoBehaviour
{
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private tk2dSpriteAnimator Minator;
	private tk2dSprite Spritter;
	private tk2dSpriteAnimator MyMinator;
	
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	public Component ThunderFab;
	
	public enum Staters { StartHold, Waning, Fading };
	public Staters CurrState;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	// Use this for initialization
	void OnEnable ()
	{
		if(Explorer == null)
		{
			// Setup runs only on the first enable because Explorer is cached afterwards; the
			// thunder pool is created here before any spawn.
			ObjectPool.CreatePool(ThunderFab);
			PlayerS = Trackingtong.PlayerFindingMethod3();
			
			Minator = PlayerS.GetComponent<tk2dSpriteAnimator>();
			Spritter = GetComponent<tk2dSprite>();
			MyMinator = GetComponent<tk2dSpriteAnimator>();
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
			
		// Placed Values[10] units along the player's backward direction; e.g. a value of 2 puts
		// the sprite 2 units opposite the player's forward axis.
		transform.position = PlayerS.transform.position + (-PlayerS.transform.forward * Values[10].ParamValue);
		MyMinator.PlayFromFrame(0);
		
		CurrState = Staters.StartHold;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Values[1].ParamValue = Time.time;
		
		switch(CurrState)
		{
			case Staters.StartHold:
			
				StartHoldM();
			break;
			
			case Staters.Waning:
			
				WaningM();
			break;
			
			case Staters.Fading:
			
				FadingM();
			break;
		}
		
		ThunderSpawningM();
	}
	
	void ThunderSpawningM()
	{
		// Values[13] is not reset on enable. Each spawn schedules the next one between Values[11]
		// and Values[12] seconds later; e.g. at time 5 with a range of 1 to 3, the next thunder
		// falls between 6 and 8.
		if(Values[1].ParamValue > Values[13].ParamValue)
		{
			ObjectPool.Spawn(ThunderFab);
			Values[13].ParamValue = Values[1].ParamValue + Random.Range(Values[11].ParamValue, Values[12].ParamValue);
		}
	}
	
	void FadingM()
	{
		Color X = Spritter.color;
		
		X.a = Mathf.Lerp(X.a, 0, Values[8].ParamValue);
		
		Spritter.color = X;
		
		if(Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text) || Minator.IsPlaying(Explorer.Anims[80].Text) || Minator.IsPlaying(Explorer.Anims[81].Text) )
		{
			CurrState = Staters.Waning;
		}
		else
		{
			// Recycling waits until alpha is within Values[9] of zero, since repeated Lerp steps
			// never reach zero exactly.
			if(X.a <= 0 + Values[9].ParamValue)
				ObjectPool.Recycle<Transform>(transform);
		}
	}
	
	void WaningM()
	{
		if(Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text) || Minator.IsPlaying(Explorer.Anims[80].Text) || Minator.IsPlaying(Explorer.Anims[81].Text) )
		{
			// When the flicker deadline Values[0] passes, a new opacity Values[6] and a new
			// deadline are rolled; between deadlines, alpha eases toward the current Values[6].
			if(Values[1].ParamValue > Values[0].ParamValue)
			{
				Values[6].ParamValue = Random.Range(Values[4].ParamValue, Values[5].ParamValue);
				Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
			}
			else
			{
				Color X = Spritter.color;
		
				X.a = Mathf.Lerp(X.a, Values[6].ParamValue, Values[7].ParamValue);
		
				Spritter.color = X;
			}
		}
		else
		{
			if(Explorer.Over_State == Explore_Movement.Player_States.Tossed || (Explorer.Over_State == Explore_Movement.Player_States.Fighting && Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Damaged) )
			{
				CurrState = Staters.Fading;
			}
			else
			{
				CurrState = Staters.Fading;
			}

		}
	}
	
	void StartHoldM()
	{
		if(Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text) )
		{
			// Seeds the first flicker target and deadline so Waning has valid values when it
			// starts.
			Values[6].ParamValue = Random.Range(Values[4].ParamValue, Values[5].ParamValue);
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
			
			CurrState = Staters.Waning;
		}
	}
}
