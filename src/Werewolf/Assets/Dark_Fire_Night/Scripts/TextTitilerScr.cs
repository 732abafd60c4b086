/*
 * Blinks a TextMesh by toggling its alpha between fully opaque and fully transparent every
 * TiltTime seconds; enabling the object restarts the interval.
 */
using UnityEngine;

public class TextTitilerScr : MonoBehaviour 
{
	public float TiltTime;
	private float TimeHolder;
	private TextMesh Texter;

	// Use this for initialization
	void Start () 
	{
		Texter = GetComponent<TextMesh>();
	}

	void OnEnable()
	{
		TimeHolder = Time.time + TiltTime;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time > TimeHolder)
		{
			// Any alpha other than exactly 1 counts as hidden, so a half-visible start becomes
			// opaque first.
			if(Texter.color.a != 1)
			{
				Texter.color = new Color(Texter.color.r, Texter.color.g, 
				                         Texter.color.b, 1f);
			}
			else
			{
				Texter.color = new Color(Texter.color.r, Texter.color.g, 
				                         Texter.color.b, 0f);
			}
			TimeHolder = Time.time + TiltTime;
		}
	}
}
