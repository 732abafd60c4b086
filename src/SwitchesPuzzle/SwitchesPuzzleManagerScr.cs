/*
 * Start collects the PuzzleSwitchScr children and either restores the solved state from the
 * DonePref PlayerPrefs key or activates every switch. Each SwitchPressM call records the number
 * and deactivates the matching switches. With an order set, a press that differs from CorrectOrder
 * at its position resets all input. Reaching the needed count solves the puzzle, saves the pref
 * and enables EnableOnDone.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchesPuzzleManagerScr : MonoBehaviour {
	//The floor switches below this: solved when they are pressed in the CorrectOrder, or all of them when no order is given.
	public string DonePref;
	public List<int> CorrectOrder = new List<int>();
	public GameObject[] EnableOnDone;
	
	public AudioClip PressSound;
	public AudioClip WrongSound;
	public AudioClip EurekaSound;
	
	public enum Staters
	{
		AwaitingInput, Done
	}
	public Staters CurrState;
	
	private PuzzleSwitchScr[] Switches;
	private List<int> CurrInput = new List<int>();
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void Start () {
		Switches = GetComponentsInChildren<PuzzleSwitchScr>();
		if(PlayerPrefs.GetInt(DonePref) == 1)
		{
			DoneM();
		}
		else
		{
			SwitchesMakerM(PuzzleSwitchScr.Staters.Active);
			CurrState = Staters.AwaitingInput;
		}
	}
	
	public void SwitchPressM(int SwitchNumber)
	{
		if(CurrState == Staters.Done)
			return;
		
		CurrInput.Add(SwitchNumber);
		for(int i = 0; i < Switches.Length; i++)
		{
			if(Switches[i].SwitchNumber == SwitchNumber)
				Switches[i].MakeState(PuzzleSwitchScr.Staters.Inactive);
		}
		
		// For example, CorrectOrder {2,0,1} needs 3 presses, while an empty order needs one press
		// per switch.
		int Needed = CorrectOrder.Count > 0 ? CorrectOrder.Count : Switches.Length;
		// Only the newest press is compared, since every earlier one already matched.
		if(CorrectOrder.Count > 0 && CurrInput[CurrInput.Count - 1] != CorrectOrder[CurrInput.Count - 1])
		{
			//Wrong one, all of them come back up
			Trackingtong.PlayOneShotOnSecondary(WrongSound);
			CurrInput.Clear();
			SwitchesMakerM(PuzzleSwitchScr.Staters.Active);
		}
		else if(CurrInput.Count >= Needed)
		{
			Trackingtong.PlayOneShotOnSecondary(EurekaSound);
			PlayerPrefs.SetInt(DonePref, 1);
			DoneM();
		}
		else
		{
			Trackingtong.PlayOneShotOnSecondary(PressSound);
		}
	}
	
	private void DoneM()
	{
		SwitchesMakerM(PuzzleSwitchScr.Staters.Inactive);
		Trackingtong.ObjectCheckEnabler(EnableOnDone);
		CurrState = Staters.Done;
	}
	
	private void SwitchesMakerM(PuzzleSwitchScr.Staters ToMake)
	{
		for(int i = 0; i < Switches.Length; i++)
		{
			Switches[i].MakeState(ToMake);
		}
	}
}
