using UnityEngine;

public class StaminaBarAnimScr : MonoBehaviour 
{
	//Grows the stamina bar in when the stamina is being fed in a fight, and shrinks it away after.
	public enum Staters{Idle, Growing, Shown, Shrinking}
	public Staters CurrState;
	public float AnimSpeed = 10f;//How fast it grows or shrinks
	
	private Vector3 FullScale;//The size it has when shown
	
	void Awake()
	{
		FullScale = transform.localScale;
		transform.localScale = Vector3.zero;
		CurrState = Staters.Idle;
	}
	
	void Update() 
	{
		switch (CurrState) 
		{
			case Staters.Growing:
				if (ScaleToM(FullScale)) {CurrState = Staters.Shown;}
			break;
			
			case Staters.Shrinking:
				if (ScaleToM(Vector3.zero)) {CurrState = Staters.Idle;}
			break;
		}
	}
	
	//Lerps the scale to the target and says when it got there
	bool ScaleToM(Vector3 Target)
	{
		transform.localScale = Vector3.Lerp(transform.localScale, Target, AnimSpeed * Time.deltaTime);
		if ((transform.localScale - Target).sqrMagnitude < 0.0001f) 
		{
			transform.localScale = Target;
			return true;
		}
		return false;
	}
	
	public void ActivateM()
	{
		if (CurrState != Staters.Growing && CurrState != Staters.Shown) 
		{
			CurrState = Staters.Growing;
		}
	}
	
	public void DeactivateM()
	{
		if (CurrState != Staters.Idle) 
		{
			CurrState = Staters.Shrinking;
		}
	}
}
