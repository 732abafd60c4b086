/*
 * Animates a tk2d tiled sprite by switching to sprites named BaseSprtName, a space and a frame
 * number, at FramesPerSec. OnEnable restarts from FirstFrameNumber, and Update moves one frame
 * forward each time the timer passes.
 */
using UnityEngine;
using System.Collections;

public class TiledSpriteAnimator : MonoBehaviour
{
	public int FramesPerSec;

	float FrameTime;
	float TimeHoldert;

	public string BaseSprtName;

	public int NumberOfFrames;
	public int FirstFrameNumber;
	int CurrFrameNumber;

	tk2dTiledSprite Spritter;

	void OnEnable()
	{
		Spritter = GetComponent<tk2dTiledSprite>();

		// At 12 frames per second, each frame lasts 1/12 ≈ 0.083 s.
		FrameTime = 1f / FramesPerSec;
		CurrFrameNumber = FirstFrameNumber;

		TimeHoldert = Time.time + FrameTime;



	}

	void Update()
	{
		if (Time.time > TimeHoldert)
		{
			Spritter.SetSprite(BaseSprtName + " " + CurrFrameNumber);

			// The wrap check runs after the sprite is set, so NumberOfFrames itself is shown:
			// FirstFrameNumber 1 and NumberOfFrames 4 cycle 1, 2, 3, 4, 1.
			if (CurrFrameNumber >= NumberOfFrames)
			{
				CurrFrameNumber = FirstFrameNumber;
			}
			else
			{
				CurrFrameNumber++;
			}

			TimeHoldert = Time.time + FrameTime;
		}
	}

	IEnumerator FrameChanger()
	{
		yield return new WaitForSeconds(FrameTime);
		
		Spritter.SetSprite(BaseSprtName + " " + CurrFrameNumber);

		if (CurrFrameNumber >= NumberOfFrames)
		{
			CurrFrameNumber = FirstFrameNumber;
		}
		else
		{
			CurrFrameNumber++;
		}

		StartCoroutine(FrameChanger());
	}
}
