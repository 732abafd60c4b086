using UnityEngine;

public class VolcarillaRageBorderScr : MonoBehaviour 
{
	//The border of Volcarilla's rage bar: hidden when Off, throbbing while the rage goes up (On), lit when the bar is Filled.
	public enum Staters
	{
		Off,
		On,
		Filled,
	}
	
	public Staters CurrState;
	
	public float ThrobSpeed;
	public float FadeSpeed;
	
	tk2dSprite Spritter;
	
	void Start()
	{
		Spritter = GetComponent<tk2dSprite>();
	}
	
	void Update()
	{
		float TargetAlpha = 0f;
		
		switch(CurrState)
		{
			case Staters.On:
				TargetAlpha = 0.5f + Mathf.Sin(Time.time * ThrobSpeed) * 0.5f;
				break;
			case Staters.Filled:
				TargetAlpha = 1f;
				break;
		}
		
		Color Colorer = Spritter.color;
		Colorer.a = Mathf.Lerp(Colorer.a, TargetAlpha, FadeSpeed * Time.deltaTime);
		Spritter.color = Colorer;
	}
}
