/*
 * Grows the object's local scale toward FinalSizer each frame while in Growing, then switches to
 * Done and leaves the scale alone from then on.
 */
using UnityEngine;

public class FinalGlitchWallScr : MonoBehaviour {

	public enum Staters
	{
	Growing,
	Done
}
	public Vector3 FinalSizer;
	public float WidthLerpSpeed;
	public float HeighLerpSpeed;
	public float DetectOffset;
	public Staters CurrState;

    void Start()
	{
		CurrState = Staters.Growing;
	}

	void Update()
	{
	switch (CurrState)
	{
	case Staters.Growing:
		Vector3 LocalScaleHolder = transform.localScale;
		
		// Only y and z are tested, each strictly within DetectOffset of its target; x keeps pace
		// but never decides when growth ends.
		if (LocalScaleHolder.y > FinalSizer.y - DetectOffset && LocalScaleHolder.y < FinalSizer.y + DetectOffset && LocalScaleHolder.z > FinalSizer.z - DetectOffset && LocalScaleHolder.z < FinalSizer.z + DetectOffset)
		{
			CurrState = Staters.Done;
		}
		else
		{
			// Each frame closes a fraction of the remaining gap, e.g. speed 2 at 0.02 s moves 4%
			// of the way, so scale only approaches FinalSizer.
			LocalScaleHolder = new Vector3(Mathf.Lerp(LocalScaleHolder.x, FinalSizer.x, WidthLerpSpeed * Time.deltaTime), Mathf.Lerp(LocalScaleHolder.y, FinalSizer.y, HeighLerpSpeed * Time.deltaTime), Mathf.Lerp(LocalScaleHolder.z, FinalSizer.z, WidthLerpSpeed * Time.deltaTime));
			transform.localScale = LocalScaleHolder;
		}
		break;
	}
	}
}
