/*
 * Holds one splash texture with a randomly rolled press count and placement, and is serialisable
 * so instances can show in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class ScreenShitSplashBuilder {
	public Texture2D SplashTex;
	public float MaxPressesOn;
	
	public float PressesLeft;
	public Rect DrawRect;
	
	public Rect CurrRect;
	
	
	public ScreenShitSplashBuilder(Texture2D FeedTex,
	                               
	                               float MinPresses,
	                               float MaxPresses,
	                               
	                               float MinRectX,
	                               float MaxRectX,
	                               
	                               float MinRectY,
	                               float MaxRectY,
	                               
	                               float MinSizerX,
	                               float MaxSizerX,
	                               
	                               float MinSizerY,
	                               float MaxSizerY){
		
		SplashTex = FeedTex;
		
		// This is a float range, so the press count can be fractional; PressesLeft starts equal to
		// it.
		MaxPressesOn = Random.Range(MinPresses,MaxPresses);	
		
		PressesLeft = MaxPressesOn;
		
		// Position and size are each rolled independently from their own min/max pair. CurrRect
		// starts as an all-zero rect.
		DrawRect = new Rect(Random.Range(MinRectX,MaxRectX),
		                    Random.Range(MinRectY,MaxRectY),
		                    Random.Range(MinSizerX,MaxSizerX),
		                    Random.Range(MinSizerY,MaxSizerY));
		
		CurrRect = new Rect();
	}
}
