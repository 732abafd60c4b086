/*
 * Eases this sprite's color each frame toward the sky manager's OtherCurrColor while keeping its
 * own alpha. The blend factor is re-rolled at random intervals, and Values is used as indexed
 * slots, so it needs at least seven entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuizzCloudColorerScr : MonoBehaviour {
	private tk2dSprite Spritter;
	private QuizzSceneSkyColorChangerScr ColorerManager;
	
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	void Start () {
		Spritter = GetComponent<tk2dSprite>();
		ColorerManager = GameObject.Find("SkyBox Color Modder Scr").GetComponent<QuizzSceneSkyColorChangerScr>();
	}
	
	void Update () {
		LerpSpeedChangerM();
		ColorChangingM();
	}
	
	private void LerpSpeedChangerM()
	{
		Values[1].ParamValue = Time.time;
		// Slot 0 holds the next re-roll time and slot 1 the current time. For example, at time 10
		// with slots 2..3 set to 2..3, a factor from the 5..6 range is drawn and the next re-roll
		// falls between 12 and 13.
		if(Values[1].ParamValue > Values[0].ParamValue)
		{
			Values[4].ParamValue = Random.Range(Values[5].ParamValue, Values[6].ParamValue);
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
		}
	}
	
	private void ColorChangingM()
	{
		//If error
		if(ColorerManager == null)
			ColorerManager = GameObject.Find("SkyBox Color Modder Scr").GetComponent<QuizzSceneSkyColorChangerScr>();
		else
		{
			Color Sprite = Spritter.color;
			// Alpha is saved and restored so the lerp changes only RGB.
			float AVal = Sprite.a;
			Sprite = Color.Lerp(Sprite, ColorerManager.OtherCurrColor, Values[4].ParamValue);
			Sprite.a = AVal;
			
			Spritter.color = Sprite;
		}
	}
}
