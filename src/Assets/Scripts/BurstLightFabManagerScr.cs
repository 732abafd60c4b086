/*
 * Follows the player with a pooled light effect that ramps FrontLight's intensity up on enable.
 * While the player is bursting in a fight it hands over to LightWanerScr, then ramps intensity
 * down and recycles itself. Values[1] and Values[0] mark the start and end of the current ramp,
 * and Values[2] is refreshed with Time.time every Update. LightLerpingM converts the current
 * time's position in that window into an intensity.
 */
using UnityEngine;
using System.Collections.Generic;

/*										Values
 * 
 * 0 - Time focused on Fading in and out.
 * 1 - Max time.
 * 2 - Current Time.
 * 3 - Min time to show intensity flicker.
 * 4 - Min flickerinessiness.
 * 5 - Max flickererness.
 * 
 * 
 */

public class BurstLightFabManagerScr: MonoBehaviour
{
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	public GameObject FrontLight;
	
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	public enum Staters { Appearing, Waning, Fading };
	public Staters CurrState;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	// Use this for initialization
	void OnEnable ()
	{
		if(Explorer == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		
		transform.position = PlayerS.transform.position;
		
		Values[2].ParamValue = Time.time;
		Values[1].ParamValue = Values[2].ParamValue;
		// The fade-in window length comes from Values[3]; e.g. enabling at time 4 with Values[3]
		// set to 0.5 ramps until 4.5.
		Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
		
		CurrState = Staters.Appearing;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Values[2].ParamValue = Time.time;
		transform.position = PlayerS.transform.position;
		
		switch(CurrState)
		{
			case Staters.Appearing:
			
				AppearingM();
			
			break;
			
			case Staters.Waning:
			
				WanningM();
			break;
			
			case Staters.Fading:
			
				DisappearingM();
			
			break;
		}
	}
	
	void DisappearingM()
	{
		if(Values[2].ParamValue > Values[0].ParamValue)
		{
			ObjectPool.Recycle<Transform>(transform);
		}
		else
		{
			LightLerpingM(FrontLight.light, Values[5].ParamValue, 0);
		}
	}
	
	void WanningM()
	{
		// Equivalent to leaving Waning unless the player is both fighting and bursting.
		if(Explorer.Over_State == Explore_Movement.Player_States.Fighting && Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting || Explorer.Over_State != Explore_Movement.Player_States.Fighting)
		{
			Values[1].ParamValue = Values[2].ParamValue;
			// The fade-out window starts now and lasts Values[4] seconds.
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
			FrontLight.GetComponent<LightWanerScr>().enabled = false;
			
			CurrState = Staters.Fading;
		}
	}
	
	void AppearingM()
	{
		if(Values[2].ParamValue > Values[0].ParamValue)
		{
			FrontLight.GetComponent<LightWanerScr>().enabled = true;
			CurrState = Staters.Waning;
		}
		else
		{
			LightLerpingM(FrontLight.light, 0, Values[5].ParamValue);
		}
	}
	void LightLerpingM(Light ToMod, float From, float To)
	{
		// InverseLerp clamps to 0..1, so intensity holds at To once the window ends; e.g. for a
		// window from 4 to 4.5 at time 4.25 the factor is 0.5, halfway between From and To.
		ToMod.intensity = Mathf.Lerp(From, To, Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue));
	}
}
