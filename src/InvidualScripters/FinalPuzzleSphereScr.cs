using UnityEngine;

public class FinalPuzzleSphereScr : MonoBehaviour {

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	public float FastGrowSpeed;
	public float FastBoomSize;
	public float SlowGrowSpeed;
	public Color[] SphereColors;
	float ColorTimeHolder;

	void Start () 
	{
		// Starts at zero scale and only ever grows, with no upper limit.
		transform.localScale = Vector3.zero; //TINNY TEENY TEENY TINNYO TEENIO
	}

	void Update ()
	{
		ColorChangingM(); //KIGBIHBGUJIUH**(&^J
		GrowM(); //Bubble gets bigger yep keyep
	}
	
	void GrowM()
	{
		Vector3 ScaleHolder = transform.localScale;
		// Only x is tested, but all three axes grow by the same amount, so they stay equal.
		if (ScaleHolder.x < FastBoomSize) //decides on whether to go fast or slow
		{
			// For example, FastGrowSpeed 4 adds 4 to the scale per second until FastBoomSize is
			// reached.
			float ScaleGrowth = FastGrowSpeed * Time.deltaTime; //quickly at first
			ScaleHolder = new Vector3(ScaleHolder.x + ScaleGrowth, ScaleHolder.y + ScaleGrowth, ScaleHolder.z + ScaleGrowth);
		}
		else
		{
			float ScaleGrowth = SlowGrowSpeed * Time.deltaTime; //slowly at second
			ScaleHolder = new Vector3(ScaleHolder.x + ScaleGrowth, ScaleHolder.y + ScaleGrowth, ScaleHolder.z + ScaleGrowth);
		}
		transform.localScale = ScaleHolder; //Finito
	}
	
	void ColorChangingM()
	{
		float TimeHold = Time.time;
		
		if (TimeHold > ColorTimeHolder)
		{
		// The result is used as an index, so it has to fall in 0 to SphereColors.Length - 1.
		int ColorSelector = Trackingtong.RandomizerMethod(SphereColors.Length,0,SphereColors.Length * 100,0); //Randomnizes
		
			// If the pick matches the current color, the timer is not reset and another pick runs
			// next frame. The color changes at most every 0.05 s, up to 20 times a second.
			if (renderer.material.color != SphereColors[ColorSelector]) //Changes color, but only if the color changes, no wasting that, add this anywhere else
			{
				renderer.material.color = SphereColors[ColorSelector];
				
				ColorTimeHolder = TimeHold + 0.05f; //INcrease the color changing speed so a community college doesn't curse, because litreally you know how emmergence things with rng things are the same and shit leqal
			}
		}
	}
	
}
