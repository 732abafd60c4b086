/*
 * Gives the object a new random scale on every enable, with each axis drawn on its own between
 * MinSizer and MaxSizer.
 */
using UnityEngine;

public class SizerRandomizerOnEnable : MonoBehaviour
{
	public Vector3 MinSizer;
	public Vector3 MaxSizer;

	// Use this for initialization
	void OnEnable () {
		transform.localScale = new Vector3 (Random.Range (MinSizer.x, MaxSizer.x),
		                                    Random.Range (MinSizer.y, MaxSizer.y), Random.Range (MinSizer.z, MaxSizer.z));
	}
}
