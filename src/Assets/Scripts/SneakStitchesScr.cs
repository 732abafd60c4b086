using UnityEngine;

/// <summary>
/// Runs Hidden → Unhidding → Holding → Hidding → Done. Only MakeUnHideM leaves Hidden, and Done is
/// final.
/// </summary>
public class SneakStitchesScr : MonoBehaviour
{
	public enum Staters
	{
		Hidden,
		Unhidding,
		Holding,
		Hidding,
		Done
	}
	public Staters CurrState;
	
	public System.Collections.Generic.List<FloatsBuilder> Values =
		new System.Collections.Generic.List<FloatsBuilder>();
	/* List of 5 floats for uber stuff:
	 * 0 - CoolTime, updated WaitForSeconds. NOT util for ProgressBar radial, that deals
	 * with direct amounts of WaitForSeconds- use sums of 1 and 2 for that;
	 * 1 - PassedTime, time took since last click of 3;
	 * 2 - SwingSpeed, how fast Stitches wings himself to appear;
	 * 3 - DetectorOffset, offset for MoveCamera to check if arrived AND to stop player.
	 * 4 - HoldingTime, how long Stitches stays happy and then disappears
	 */
	
	public Vector3 HiddenPos;			//Hidden Pos, where Stitches initially lies
	public Vector3 OutsidePos;			//Pos, when he appears!
	
	public AudioClip UnHideSound;		//For unhidding
	public AudioClip HideSound;			//For hidding
	
	private PlayerTrackingFunctions Trackingtong=new PlayerTrackingFunctions();

	void Start()
	{
		// Positions are local, so HiddenPos and OutsidePos are relative to the parent.
		transform.localPosition = HiddenPos;
		CurrState = Staters.Hidden;
	}
	
	void Update()
	{
		switch(CurrState)
		{
		case Staters.Hidden:
			break;
			
		case Staters.Unhidding:
			UnhiddingM();
			break;
			
		case Staters.Holding:
			HoldingM();
			break;
			
		case Staters.Hidding:
		    HiddingM();
			break;
			
		case Staters.Done:
		    break;
		}
	}
	
	public void MakeUnHideM()
	{
		Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,UnHideSound);
		CurrState = Staters.Unhidding;
	}
	
	void HiddingM()
	{
		Vector3 MyCurrentPos = transform.localPosition;
		// Only x and y are compared; z never affects arrival.
		if (MyCurrentPos.x >= HiddenPos.x-Values[3].ParamValue &&
		    MyCurrentPos.x <= HiddenPos.x+Values[3].ParamValue &&
		    MyCurrentPos.y >= HiddenPos.y-Values[3].ParamValue &&
		    MyCurrentPos.y <= HiddenPos.y+Values[3].ParamValue)
		{
			CurrState = Staters.Done;
		}
		else
		{
			// Each frame covers a fixed fraction Values[2] of the remaining distance, not scaled
			// by time. For example, 0.1 closes 10% per frame. The position only approaches the
			// target, so it needs Values[3] above 0 to finish.
			MyCurrentPos = Vector3.Lerp(MyCurrentPos, HiddenPos, Values[2].ParamValue);
			transform.localPosition = MyCurrentPos;
		}
	}
	
	void HoldingM()
	{
		Values[1].ParamValue = Time.time;
		if (Values[1].ParamValue > Values[0].ParamValue)
		{
			Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject,HideSound);
			CurrState = Staters.Hidding;
		}
	}
	
	void UnhiddingM()
	{
		Vector3 MyCurrentPos = transform.localPosition;
		if (MyCurrentPos.x >= OutsidePos.x-Values[3].ParamValue &&
		    MyCurrentPos.x <= OutsidePos.x+Values[3].ParamValue &&
		    MyCurrentPos.y >= OutsidePos.y-Values[3].ParamValue &&
		    MyCurrentPos.y <= OutsidePos.y+Values[3].ParamValue)
		{
			Values[1].ParamValue = Time.time;
			// The deadline is now plus HoldingTime. For example, reaching OutsidePos at 4 with
			// HoldingTime 2 starts hiding at 6.
			Values[0].ParamValue= Values[1].ParamValue+Values[4].ParamValue;
			CurrState = Staters.Holding;
		}
		else
		{
			MyCurrentPos = Vector3.Lerp(MyCurrentPos, OutsidePos, Values[2].ParamValue);
			transform.localPosition = MyCurrentPos;
		}
	}
}
