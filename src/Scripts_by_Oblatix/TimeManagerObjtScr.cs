/*
 * Slows game time briefly on demand. StartCombatSpasm sets a reduced timeScale, and Update
 * restores the scale captured at Start once unscaled time passes the end time.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeManagerObjtScr : MonoBehaviour
{
	public enum Staters
	{
		Idle,
		CombatSpasming,
	}

	public Staters CurrState;

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	void Start()
	{
		Values[0].ParamValue = Time.timeScale;
	}

	void Update()
	{
		// Unscaled time keeps the length of the spasm independent of the slowdown itself.
		Values[1].ParamValue = Time.unscaledTime;

		switch (CurrState)
		{
			case Staters.CombatSpasming:
			{
				if (Values[1].ParamValue > Values[2].ParamValue)
				{
					Time.timeScale = Values[0].ParamValue;
					CurrState = Staters.Idle;
				}
				break;
			}
		}
	}

	public void StartCombatSpasm()
	{
		// The end time is last frame's unscaled time plus Values[3]: at 10 s with 0.2 it ends at
		// 10.2 s. Calling this again mid-spasm pushes the end out.
		Values[2].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
		Time.timeScale = Values[4].ParamValue;
		CurrState = Staters.CombatSpasming;
	}
}
