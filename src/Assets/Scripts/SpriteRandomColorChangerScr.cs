/*
 * Keeps a tk2d sprite drifting between random colours from TargetColors, each fade lasting a
 * random time between MinChangeTime and MaxChangeTime.
 */
using UnityEngine;

public class SpriteRandomColorChangerScr : MonoBehaviour
{
	//--Armables--
	private tk2dSprite Spritter;
	public float MinChangeTime;
	public float MaxChangeTime;
	private float StartTimeHolder;
	private float MaxTimeHolder;
	private float Tir;
	public Color[] TargetColors;
	private Color StartColor;
	private Color EndColor;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	//-Engine Functions

	void OnEnable ()
	{
		if(Spritter == null)
		{
			Spritter = GetComponent("tk2dSprite") as tk2dSprite;
		}

		int Randomm = Trackingtong.RandomizerMethod(TargetColors.Length, 0, TargetColors.Length *1000, 0);
		// On the first enable MaxTimeHolder is 0, so the first Update already picks a fade target.
		Spritter.color = StartColor = EndColor = TargetColors[Randomm];
	}


	void Update ()
	{
		Tir = Time.time;

		ColorSetterM();

		ColorChangerM();
	}

	//-Created Functions

	void ColorChangerM ()
	{
		// InverseLerp clamps to 0..1, so the colour holds at EndColor until a new target is set. A
		// fade starting at 10 s with a 2 s length is halfway at 11 s.
		float InversedLerpValue = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);

		Spritter.color = Color.Lerp(StartColor, EndColor, InversedLerpValue);
	}

	void ColorSetterM ()
	{
		if(Tir > MaxTimeHolder)
		{
			int Randomm = Trackingtong.RandomizerMethod(TargetColors.Length, 0, TargetColors.Length *1000, 0);

			// If the draw repeats the current colour, nothing changes and another draw is made
			// next frame.
			if(TargetColors[Randomm] != Spritter.color)
			{
				StartColor = Spritter.color;
				EndColor = TargetColors[Randomm];
				StartTimeHolder = Tir;
				MaxTimeHolder = StartTimeHolder + Random.Range(MinChangeTime, MaxChangeTime);
			}
		}
	}
}
