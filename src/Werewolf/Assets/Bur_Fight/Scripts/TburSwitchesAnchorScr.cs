/*
 * Slides a panel of water switches horizontally between its starting x and OutsideX. When
 * CurrState is set to Unhidding, it eases outward and activates every child switch on arrival;
 * Hidding eases it back and deactivates the switches on each frame of travel.
 */
using UnityEngine;

public class TburSwitchesAnchorScr : MonoBehaviour 
{
	public enum Staters
	{
		Hidden,
		Unhidding,
		Active,
		Hidding
	}

	public float Speed;
	public float OutsideX;
	private float HiddenX;
	private TBurFightWaterSwitch[] SwitchesScrs;
	public Staters CurrState;

	// Use this for initialization
	void Start () 
	{
		HiddenX = this.transform.position.x;
		SwitchesScrs = GetComponentsInChildren<TBurFightWaterSwitch>();
		CurrState = Staters.Hidden;
	}
	
	// Update is called once per frame
	void Update () 
	{
		UberM();
	}

	private void UberM()
	{
		switch(CurrState)
		{
		case Staters.Hidden:
			break;

		case Staters.Unhidding:
			UnhiddingM();
			break;

		case Staters.Active:
			break;

		case Staters.Hidding:
			HiddingM();
			break;
		}
	}
	private void HiddingM()
	{
		if(LerpToPos(new Vector3(HiddenX, this.transform.position.y, 
		                         this.transform.position.z)))
		{
			CurrState = Staters.Hidden;
		}
		else
		{
			for(int D = 0; D < SwitchesScrs.Length; D++)
			{
				SwitchesScrs[D].MakeInactiveM();
			}
		}
	}
	private void UnhiddingM()
	{
		if(LerpToPos(new Vector3(OutsideX, this.transform.position.y, 
		                         this.transform.position.z)))
		{
			CurrState = Staters.Active;
			for(int D = 0; D < SwitchesScrs.Length; D++)
			{
				SwitchesScrs[D].MakeActiveM();
			}
		}
	}

	/// <summary>
	/// Moves a fraction Speed*deltaTime of the remaining gap each frame, so it slows as it nears
	/// the target; Speed 5 at 60 fps closes about 8% per frame. It counts as done once x is within
	/// 0.002.
	/// </summary>
	private bool LerpToPos(Vector3 TargetPos)
	{
		bool Donezo = false;
		if(this.transform.position.x >= TargetPos.x - 0.002f && 
		   this.transform.position.x <= TargetPos.x + 0.002f)
		{
			Donezo = true;
		}
		else
		{
			this.transform.position = Vector3.Lerp(this.transform.position, 
			                                       TargetPos, Speed * Time.deltaTime);
		}
		return Donezo;
	}
}
