/*
 * Each frame, turns on exactly one of five dialog objects to match the fight manager's current
 * fight state. It also swaps the pre-portrait dialog for the post-portrait one once the portrait
 * script reports a faded or fading mode. Because this runs in every Update, SetActive calls made
 * elsewhere on these objects are overwritten on the next frame while any of the five states holds.
 */
using UnityEngine;

public class GregDialogSwitchersManager : MonoBehaviour {
	
	public PortraitManagerScript PortraitScr;
	
	public GameObject PrePortrait;
	public GameObject PostPortrait;
	
	public VonGregFightManager GregManagerScr;
	
	public GameObject PreFight;
	public GameObject ZombiePhase;
	public GameObject GhostPhase;
	public GameObject GrandPhase;
	public GameObject PostFight;
	
	void Start () {
	
	}
	void Update () {
		PortraitDiagsManager();
		FightDiagsManager();
	}
	/// <summary>
	/// If the fight state is none of the five listed, nothing is touched and each object keeps its
	/// current activation.
	/// </summary>
	void FightDiagsManager()
	{
		if (GregManagerScr.CurrFightState == VonGregFightManager.FightStates.Waiting)
		{
			PreFight.SetActive(true);
			ZombiePhase.SetActive(false);
			GhostPhase.SetActive(false);
			GrandPhase.SetActive(false);
			PostFight.SetActive(false);
		}
		else if (GregManagerScr.CurrFightState == VonGregFightManager.FightStates.ZombFighting)
		{
			PreFight.SetActive(false);
			ZombiePhase.SetActive(true);
			GhostPhase.SetActive(false);
			GrandPhase.SetActive(false);
			PostFight.SetActive(false);
		}
		else if (GregManagerScr.CurrFightState == VonGregFightManager.FightStates.GhostFighting)
		{
			PreFight.SetActive(false);
			ZombiePhase.SetActive(false);
			GhostPhase.SetActive(true);
			GrandPhase.SetActive(false);
			PostFight.SetActive(false);
		}
		else if (GregManagerScr.CurrFightState == VonGregFightManager.FightStates.GrandFighting)
		{
			PreFight.SetActive(false);
			ZombiePhase.SetActive(false);
			GhostPhase.SetActive(false);
			GrandPhase.SetActive(true);
			PostFight.SetActive(false);
		}
		else if (GregManagerScr.CurrFightState == VonGregFightManager.FightStates.Over)
		{
			PreFight.SetActive(false);
			ZombiePhase.SetActive(false);
			GhostPhase.SetActive(false);
			GrandPhase.SetActive(false);
			PostFight.SetActive(true);
		}
	}
	/// <summary>
	/// The swap is one-way: no branch re-enables PrePortrait, so the post portrait stays shown even
	/// if the mode later leaves Faded or Fading.
	/// </summary>
	void PortraitDiagsManager()
	{
		if (PortraitScr.CurrMode == PortraitManagerScript.Modes.Faded || PortraitScr.CurrMode == PortraitManagerScript.Modes.Fading)
		{
			PrePortrait.SetActive(false);
			PostPortrait.SetActive(true);
		}
	}
}
