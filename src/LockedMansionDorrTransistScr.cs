/*
 * Runs a timed fade on this object's sprite and lights, then unlocks the door. The sprite fades in
 * over Values[4] seconds, holds for Values[5] and fades out over Values[6], after which the door
 * becomes PressAndEnter and this object deactivates itself. Values act as a shared timeline: [1]
 * is the phase start time, [0] its end time, [2] the current time and [3] the progress from 0 to
 * 1, which also drives the lights up to intensity Values[7].
 */
using UnityEngine;
using System.Collections.Generic;

public class LockedMansionDorrTransistScr : MonoBehaviour
{
	//Enumerations
	public enum Staters {Starting, FadingIn, Holding, FadingOut, Done};
	
	//Singletons
	public EnterableDoorScript DoorScr;
	public GameObject OtherDoorObjt;
	tk2dSprite OtherDoorSprite;
	tk2dSprite Spritter;
	public Light[] Lights;
	

	public Staters CurrState;
	

	
// Arrayed Lists declaration
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
//List Declaration End
	void Start()
	{
		CurrState= Staters.Starting;
		OtherDoorSprite= OtherDoorObjt.GetComponent<tk2dSprite>();
		Spritter= GetComponent<tk2dSprite>();
		
		// The first phase starts now and ends Values[4] seconds later.
		Values[2].ParamValue= Time.time;
		Values[1].ParamValue= Values[2].ParamValue;
		Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
		
		CurrState= Staters.FadingIn;
	}
	// Update is called once per frame
	void Update ()
	{
		// The current time is refreshed before the lights and the state step, so both use the same
		// frame time.
		Values[2].ParamValue=Time.time;
		LightsSettingM();
		switch(CurrState)
		{
		case Staters.FadingIn:
			FadingInM();
			break;
		case Staters.Holding:
			Holding();
			break;
		case Staters.FadingOut:
			FadingOutM();
			break;
		case Staters.Done:
			break;
		}
	}
	
	void LightsSettingM()
	{
		if(Lights.Length>0)
		{
			for(int i=0;i<Lights.Length; i++)
			{
				if(Lights[i]!= null)
				{
					// During Holding the lights are not updated and keep their last intensity.
					if(CurrState==Staters.FadingIn)
					{
						Lights[i].intensity= Mathf.Lerp(0f,Values[7].ParamValue,Values[3].ParamValue);
					}else if(CurrState==Staters.FadingOut)
					{
						Lights[i].intensity= Mathf.Lerp(0f,Values[7].ParamValue, 1-Values[3].ParamValue);
					}
				}
			}
		}
	}
	
	void FadingOutM()
	{
		// Example: start 5, end 7 and now 6 give progress 0.5 and alpha 0.5; InverseLerp clamps,
		// so the value reaches exactly 1.
		Values[3].ParamValue= Mathf.InverseLerp(Values[1].ParamValue,Values[0].ParamValue,Values[2].ParamValue);
		Spritter.color= new Color(Spritter.color.r,Spritter.color.g,Spritter.color.b,1-Values[3].ParamValue);
		if(Values[3].ParamValue>=1f)
		{
			DoorScr.TypeOfDoor = EnterableDoorScript.DoorTypes.PressAndEnter;
			// Deactivating the object stops its Update, so Done is never processed.
			this.gameObject.SetActive(false);
		}
	}
	
	void Holding()
	{
		// Once the hold time has passed, the fade-out window starts at the current time.
		if(Values[2].ParamValue> Values[0].ParamValue)
		{
			Values[1].ParamValue= Values[2].ParamValue;
			Values[0].ParamValue= Values[1].ParamValue + Values[6].ParamValue;
			CurrState= Staters.FadingOut;
		}
	}
	
	void FadingInM()
	{
		Values[3].ParamValue= Mathf.InverseLerp(Values[1].ParamValue,Values[0].ParamValue,Values[2].ParamValue);
		Spritter.color= new Color(Spritter.color.r,Spritter.color.g,Spritter.color.b,Values[3].ParamValue);
		if(Values[3].ParamValue>=1f)
		{
			Values[1].ParamValue= Values[2].ParamValue;
			Values[0].ParamValue= Values[1].ParamValue + Values[5].ParamValue;
			// At full opacity, the door's handled object gets DoorSprites[0] before the hold
			// begins.
			DoorScr.HandledDoor.GetComponent<tk2dSprite>().SetSprite(DoorScr.DoorSprites[0]);
			CurrState = Staters.Holding;
		}
	}
}
