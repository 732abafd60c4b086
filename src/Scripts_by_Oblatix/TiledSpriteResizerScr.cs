/*
 * Pulses a tk2d tiled sprite's x and y scale in a loop. Each cycle of ResizingTime seconds adds
 * SizeOffset times the curve value to the scale captured on enable.
 */
using UnityEngine;

public class TiledSpriteResizerScr : MonoBehaviour
{
	tk2dTiledSprite Spritter;

	float BaseSizeX;
	float BaseSizeY;
	public float SizeOffset;
	public float ResizingTime;
	float StartTime;
	float EndTime;

	public AnimationCurve ResizingCurve;

	void OnEnable()
	{
		Spritter = GetComponent<tk2dTiledSprite>();

		BaseSizeX = Spritter.scale.x;
		BaseSizeY = Spritter.scale.y;

		StartTime = Time.time;
		EndTime = StartTime + ResizingTime;
	}

	void Update()
	{
		ResizerM();
	}

	void ResizerM()
	{
		if (Time.time <= EndTime)
		{
			// Example: base 2, SizeOffset 0.5 and a curve value of 1 at mid-cycle give a scale of
			// 2.5. Once past EndTime, the cycle restarts from the current time.
			float PosModder = SizeOffset * ResizingCurve.Evaluate(Mathf.InverseLerp(StartTime, EndTime, Time.time));
			Spritter.scale = new Vector3(BaseSizeX +  PosModder, BaseSizeY + PosModder, Spritter.scale.z);
		}
		else
		{
			StartTime = Time.time;
			EndTime = StartTime + ResizingTime;
		}
	}
}
