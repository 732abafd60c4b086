/*
 * While enabled, flashes a low-health overlay. A coroutine waits TilingTime, plays DangerSound,
 * shows Mask in MaskRect tinted OverColor for TilingOnTime, then starts itself again. Setting
 * Stopping to true stops the coroutines and disables the component.
 */
using UnityEngine;
using System.Collections;

public class LowHealthScript : MonoBehaviour 
{
	public bool Stopping;
	
	public float TilingTime;
	public float TilingOnTime;
	
	public Texture2D Mask;
	public Rect MaskRect;
	
	public Color OverColor;
	
	public AudioClip DangerSound;
	public AudioSource Source;
	
	bool Shower;
	
	void OnEnable()
	{
		// Each enable starts a new loop and clears any earlier stop request.
		StartCoroutine(TilingTimer());
		Stopping = false;
	}
	
	System.Collections.IEnumerator TilingTimer()
	{
		yield return new WaitForSeconds (TilingTime);		
		Source.PlayOneShot(DangerSound);
		Shower= true; 
		yield return new WaitForSeconds (TilingOnTime);
		Shower= false;
		// Starting a fresh coroutine continues the cycle without a loop; StopAllCoroutines ends
		// it.
		StartCoroutine(TilingTimer());
	}
	
	void Update()
	{
		if(Stopping==true)
		{
			StopAllCoroutines();
			this.enabled = false;
		}
	}
	
	void OnGUI ()
	{
		GUI.color= OverColor;
		// Requires a GuiCharacterElements component on the same object, whose matrix scales the
		// overlay.
		GUI.matrix = GetComponent<GuiCharacterElements>().matrix;
		// The depth is set before drawing to place the overlay among other OnGUI layers.
		GUI.depth=18;
		if(Shower==true)
		{
			GUI.DrawTexture(MaskRect, Mask);
		}
	}
}
