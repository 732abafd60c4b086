using UnityEngine;
using UnityEngine.UI;

public class BurstMeterFillerScr : MonoBehaviour
{
	[SerializeField]
	private Explore_Movement Explorer;
	private Image ImageScr;
	
	public Color UnfilledColor;
	public Color[] FilledColors;
	private int CurrColor; //Changing color.
	private int TargetColor; //Target changing color.
	
	
	public float MinChangeColor; //Smallest amount of time from color change.
	public float MaxChangeColor; //Max amount of time until new color.
	private float MaxTimeHolder; //Max time for color.
	
	public float LerpSpeed; //Color change speed.
	
	// Use this for initialization
	void Start ()
	{
		ImageScr = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// InverseLerp clamps, so the fill stays within 0..1. For example, 30 of 120 energy gives
		// 0.25.
		ImageScr.fillAmount = Mathf.InverseLerp(0, Explorer.MaxBurstEnergy, Explorer.CurrBurstEnergy);
		
		if(Explorer.CurrBurstEnergy < Explorer.MaxBurstEnergy)
		{
			ImageScr.color = UnfilledColor;
			// Reset while unfilled, so a new colour pair is picked on the first full frame.
			MaxTimeHolder = 0;
		}
		else
		{
			if(Time.time > MaxTimeHolder)
			{
				// The old target becomes the new base colour before a new target is drawn.
				CurrColor = TargetColor;
				TargetColor = Random.Range(0, FilledColors.Length - 1);
				MaxTimeHolder = Time.time + Random.Range(MinChangeColor, MaxChangeColor);
			}
			
			// LerpSpeed is a fixed blend between the two colours, not an accumulating fade. At 0.3
			// the colour sits 30% of the way to the target.
			ImageScr.color = Color.Lerp(FilledColors[CurrColor], FilledColors[TargetColor], LerpSpeed);
		}
	}
}
