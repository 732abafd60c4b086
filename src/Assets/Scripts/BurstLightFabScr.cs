/*
 * A pooled light placed behind the player whose intensity follows the player's animations at
 * indices 84/85 and 80/81, with a sound whose volume tracks that intensity. StartHold waits for 84
 * or 85 and opens a timing window as long as the player's current clip. Waning shapes a target
 * intensity Values[10] with WaneCurve over that window and eases the light toward it. Fading eases
 * to zero and recycles unless those animations resume, and UnAnim marks whether the curve-driven
 * cycle is active.
 */
using UnityEngine;
using System.Collections.Generic;

/*										Values
 * 
 * 0 - Time focused on Fading in and out.
 * 1 - Max time.
 * 2 - Current Time.
 * 3 - Distance infront the player.
 * 4 - Min flickerinessiness.
 * 5 - Max flickererness.
 * 6 - Flickererer Target.
 * 7 - Lerp speed of the fickertrons.
 * 8 - Lerp speed for fading off.
 * 9 - Min threshold fore disapperance.
 * 10 - Curr Anim Target.
 * 11 - Woomer Volume Target.
 * 
 * 
 */



public class BurstLightFabScr : MonoBehaviour
{
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private tk2dSpriteAnimator Minator;
	
	public bool UnAnim;
	
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	public AnimationCurve WaneCurve;
	
	public enum Staters { StartHold, Waning, Fading };
	public Staters CurrState;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	// Use this for initialization
	void OnEnable ()
	{
		if(Explorer == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod3();
			Minator = PlayerS.GetComponent<tk2dSpriteAnimator>();
			// The volume ceiling is read from the SFXVolume preference only on the first enable.
			Values[11].ParamValue = 0.1f * PlayerPrefs.GetFloat("SFXVolume");
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		
		UnAnim = false;
		
		// Intensity restarts at zero on every enable, so the pooled light always ramps up from
		// dark.
		light.intensity = 0;
		transform.position = PlayerS.transform.position + (-PlayerS.transform.forward * Values[3].ParamValue);
		
		if(audio.clip != null)
			audio.Play();
		
		CurrState = Staters.StartHold;
	}
	
	// Update is called once per frame
	void Update ()
	{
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
		
		WoomVolumerM();
	}
	
	void WoomVolumerM()
	{
		// Volume scales with intensity over 0..Values[4]+Values[5]; e.g. with Values[4] 1,
		// Values[5] 2, Values[11] 0.1 and intensity 1.5, F is 0.5 and the volume is 0.05.
		float F = Mathf.InverseLerp(0, Values[4].ParamValue + Values[5].ParamValue, light.intensity);
		audio.volume = Mathf.Lerp(0, Values[11].ParamValue, F);
	}
	
	void FadingM()
	{
		light.intensity = Mathf.Lerp(light.intensity, 0, Values[8].ParamValue);
		
		if(Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text) || Minator.IsPlaying(Explorer.Anims[80].Text) || Minator.IsPlaying(Explorer.Anims[81].Text) )
		{
			UnAnim = false;
			CurrState = Staters.Waning;
		}
		else
		{
			if(light.intensity <= 0 + Values[9].ParamValue)
				ObjectPool.Recycle<Transform>(transform);
		}
	}
	
	void WaningM()
	{
		Values[2].ParamValue = Time.time;
		
		if(Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text) )
		{
			if(UnAnim)
			{
				// When the window ends it restarts with the current clip length, so the curve
				// repeats once per clip.
				if(Values[2].ParamValue > Values[0].ParamValue)
				{
					Values[2].ParamValue = Time.time;
					Values[1].ParamValue = Values[2].ParamValue;
					Values[0].ParamValue = Values[1].ParamValue + Minator.ClipTimeSeconds;
				}
				else
				{
					// Values[6] is Values[5] scaled by WaneCurve at the window's progress, and the
					// target adds it to the base Values[4]; e.g. base 1, max 2 and a curve value
					// of 0.25 give a target of 1.5.
					Values[6].ParamValue = Values[5].ParamValue * WaneCurve.Evaluate(Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue));
				
					Values[10].ParamValue = Values[4].ParamValue + Values[6].ParamValue;
				}
			}
			else
			{
				Values[2].ParamValue = Time.time;
				Values[1].ParamValue = Values[2].ParamValue;
				Values[0].ParamValue = Values[1].ParamValue + Minator.ClipTimeSeconds;	
			}
		}
		else if(Minator.IsPlaying(Explorer.Anims[80].Text) || Minator.IsPlaying(Explorer.Anims[81].Text))
		{
			// Switching to animation 80 or 81 drops the target to the base Values[4] once and
			// clears UnAnim, so the curve branch stops running.
			if(UnAnim)
			{
				Values[10].ParamValue = Values[4].ParamValue;
				UnAnim = false;
			}
		}
		else
		{
			CurrState = Staters.Fading;
		}
		
		// The light eases toward Values[10] on every Waning call, including the call that switches
		// to Fading.
		light.intensity = Mathf.Lerp(light.intensity, Values[10].ParamValue, Values[7].ParamValue);
	}
	
	void StartHoldM()
	{
		if(Minator.IsPlaying(Explorer.Anims[84].Text) || Minator.IsPlaying(Explorer.Anims[85].Text) )
		{
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Minator.ClipTimeSeconds;
			
			UnAnim = true;
			
			CurrState = Staters.Waning;
		}
	}
}
