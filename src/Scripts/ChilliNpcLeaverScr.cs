using UnityEngine;

/// <summary>
/// Once the dialog closes, this plays the leave animation, moves the NPC along the curves, and
/// hides it.
/// </summary>
public class ChilliNpcLeaverScr : MonoBehaviour 
{
	//Curve Variables
	public string MonkanAnim;
	public GameObject ChilliMonkan;
	
	//Script Variables
	public DialogScript Dialogger;
	public AnimationCurve CuverX;
	public AnimationCurve CuverY;
	private Vector3 Vocter;
	
	//States
	public Staters CurrState;
	public enum Staters{Talking, Leaving}
	
	//Data List
	public System.Collections.Generic.List<FloatsBuilder> Values = new System.Collections.Generic.List<FloatsBuilder>();

	// Use this for initialization
	void Start () 
	{
		CurrState = Staters.Talking;
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(CurrState)
		{
			case Staters.Talking:
				if(Dialogger.enabled == false)
				{
					//Play Animation
					ChilliMonkan.GetComponent<tk2dSpriteAnimator>().Play(MonkanAnim);
					
					//Calculate the time vars
					Values[2].ParamValue = Time.time;
					Values[1].ParamValue = Values[2].ParamValue;
					Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
					Values[5].ParamValue = Values[2].ParamValue + Values[6].ParamValue;
					Vocter = Vector3.zero;
					
					//Go to next state
					CurrState = Staters.Leaving;
				}
			break;
			
			case Staters.Leaving:
				//Time Calc
				Values[2].ParamValue = Time.time;
				
				//Hide Monkan
				if(Values[2].ParamValue > Values[5].ParamValue)
				{
					ChilliMonkan.SetActive(false);
				}
			
				// Values[2] is reused as normalized time. InverseLerp clamps it to 0..1, so past
				// the end the curves keep giving their value at 1.
				Values[2].ParamValue = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue,
					                               Values[2].ParamValue);
				
				Vocter = new Vector3(CuverX.Evaluate(Values[2].ParamValue),
				                           CuverY.Evaluate(Values[2].ParamValue),
				                           0);
				
				//Do the Moving		
				ChilliMonkan.transform.Translate(Vocter*Values[4].ParamValue*Time.deltaTime, Space.World);
			break;
		}
	}
}
