using UnityEngine;

/// <summary>
/// Serializable so instances can be edited and saved as inspector entries.
/// </summary>
[System.Serializable]
public class TBurattacksBuilder  {
	//name for the thing
	public string AttackName;
	//the anim's label
	public string AttackAnim;
	//the attack's type
	public TBurFightManager.Attacks Attack;
	//whatever the attacks should enable or disable
	public bool EnablesWall;
	public bool EnablesCeiling;
	public bool EnablesFloor;
	public bool EnablesTesla;
	public bool EnablesMajor;
	public TburFightScr.Staters TburToState;
}
