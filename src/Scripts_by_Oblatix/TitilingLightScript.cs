/*
 * Makes a light flicker with two coroutines that start each other in turn. The on phase lasts a
 * random time between OnMinTime and OnMaxTime. The light, optional secondary light and Filter then
 * switch off with a random flicker sound, and the off phase reverses this. Start keeps the
 * inspector intensities unless the lights already have positive ones.
 */
using UnityEngine;
using System.Collections;

public class TitilingLightScript : MonoBehaviour
{
	public float OnMinTime;
	public float OnMaxTime;
	public float OffMinTime;
	public float OffMaxTime;

	Light Bulb;

	public float Intensity;
	public GameObject Filter;

	public AudioClip[] FlickeringSounds;

	public Light SecondaryLight;
	public float SecondaryLightIntensity;

	void Start()
	{
		Bulb = GetComponent<Light>();

		// A light that starts at 0 keeps the inspector Intensity, so it can begin dark and still
		// light up when the off phase ends.
		if (Bulb.intensity > 0)
		{
			Intensity = Bulb.intensity;
		}

		if (SecondaryLight != null && SecondaryLight.intensity > 0)
		{
			SecondaryLightIntensity = SecondaryLight.intensity;
		}

		StartCoroutine(Ontimer());
	}

	IEnumerator Ontimer()
	{
		yield return new WaitForSeconds(Random.Range(OnMinTime, OnMaxTime));

		Bulb.intensity = 0;

		if (Filter != null)
		{
			Filter.SetActive(false);
		}

		if (SecondaryLight != null)
		{
			SecondaryLight.intensity = 0;
		}

		if (audio != null)
		{
			audio.PlayOneShot(FlickeringSounds[Random.Range(0, FlickeringSounds.Length)]);
		}

		StartCoroutine(OffTimer());
	}

	IEnumerator OffTimer()
	{
		yield return new WaitForSeconds(Random.Range(OffMinTime, OffMaxTime));

		Bulb.intensity = Intensity;

		if (Filter != null)
		{
			Filter.SetActive(true);
		}

		if (SecondaryLight != null)
		{
			SecondaryLight.intensity = SecondaryLightIntensity;
		}

		if (audio != null)
		{
			audio.PlayOneShot(FlickeringSounds[Random.Range(0, FlickeringSounds.Length)]);
		}

		StartCoroutine(Ontimer());
	}

	void Update()
	{
	}
}
