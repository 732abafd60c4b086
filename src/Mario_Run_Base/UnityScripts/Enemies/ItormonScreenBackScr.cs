/*
 * Drives a backdrop sprite from an enemy's combat state. Each frame it sets the sprite's
 * horizontal flip, then picks Black or Epilepsing from the combat state. In Black the sprite is
 * held black; in Epilepsing it is recolored to a random entry of BlinkColors at random intervals.
 * While Epilepsing during OtherAttacking, OnGUI also draws the Filter texture over the whole
 * screen, tinted with the sprite's color at ScreenOppacity alpha. Once the helper reports a broken
 * state, the flip is set one last time and the component disables itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItormonScreenBackScr : MonoBehaviour {
	public tk2dSprite EnemSpritter;

	private tk2dSprite Spritter;

	public EnemyHealthPointsScript EnemScr;
	public ItormonHelperScr HelperScr;

	public Color[] BlinkColors;

	public Texture2D Filter;

	public float ScreenOppacity;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	/// <summary>
	/// Slots used by EpilepsingM: 0 holds the next change time, 1 the last change time, 2 the
	/// current time, and 3 and 4 the minimum and maximum interval, so the list needs at least five
	/// entries.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public enum Staters
	{
		Black,
		Epilepsing
	}

	public Staters CurrState;
	
	void Start () 
	{
		Spritter = GetComponent<tk2dSprite>();
	}

	void Update () 
	{
		SpritterManagerM ();
		StatesSetterM ();

		switch (CurrState) {
		case Staters.Black:
			BlackScreenM ();
			break;
		case Staters.Epilepsing:
			EpilepsingM();
			break;
		}
	}
	
	void OnGUI()
	{
		if (CurrState == Staters.Epilepsing && EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.OtherAttacking) 
		{
			GUI.depth = 4;
			
			Color NewAlpheCol = Spritter.color;
			
			NewAlpheCol.a = ScreenOppacity;
			
			GUI.color = NewAlpheCol;
			
			GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), Filter);
		}
	}

	void StatesSetterM()
	{
		if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting ||
				EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.OtherAttacking) 
		{
			if (CurrState != Staters.Epilepsing)
			{
				CurrState = Staters.Epilepsing;
			}
		} 
		else
		{
			if (CurrState != Staters.Black)
			{
				CurrState = Staters.Black;
			}
		}
	}

	void EpilepsingM()
	{
		Values[2].ParamValue = Time.time;

		if (Values [2].ParamValue > Values [0].ParamValue)
		{
			int SelectingColor = Trackingtong.RandomizerMethod (BlinkColors.Length, 0, BlinkColors.Length*2000, 0);

			MakeColorM(BlinkColors[SelectingColor]);

			Values[1].ParamValue = Values [2].ParamValue;

			// Example: with slots 3 and 4 at 0.05 and 0.2, a color change at time 10 schedules the
			// next one somewhere between 10.05 and 10.2.
			Values [0].ParamValue = Values [1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
		}
	}

	void BlackScreenM()
	{
		MakeColorM (Color.black);
	}

	void MakeColorM(Color ToMake)
	{
		Color Sprited = Spritter.color;

		if (Sprited != ToMake) 
		{	
			// Alpha is forced to 1. The inequality above also compares alpha, so a target color
			// with a lower alpha is rewritten on every call.
			Sprited = new Color(ToMake.r, ToMake.g, ToMake.b, 1f);
			
			Spritter.color = Sprited;
		}

	}

	void SpritterManagerM()
	{
		if (HelperScr.CurrOverState != ItormonHelperScr.OverStaters.BrokenIdle &&
				HelperScr.CurrOverState != ItormonHelperScr.OverStaters.BrokenTalking) 
		{
			if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting) 
			{
				if (EnemScr.PlayerLeft) 
				{
					Spritter.FlipX = true;
				} 
				else 
				{
					Spritter.FlipX = false;
				}
			} 
			else 
			{
				Spritter.FlipX = EnemSpritter.FlipX;
			}
		} 
		else 
		{
			if (HelperScr.FacesLeftBroken) 
			{
				Spritter.FlipX = true;
			} 
			else 
			{
				Spritter.FlipX = false;
			}

			enabled = false;
		}
	}
}
