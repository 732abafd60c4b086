using UnityEngine;

/// <summary>
/// Serializable so lists of it can be edited in the Inspector. Entries are matched by TypeOfSoil;
/// Soil is only a label.
/// </summary>
[System.Serializable]
public class SoilSoundsBuilder
{
	public string Soil;								//To put it in Inspector, no functional use;
	public Explore_Movement.SoilTypes TypeOfSoil;	//Link what the player type says in Explore_Movement;
	public AudioClip WalkingSound;					//Sound while Momo walking on this soil;
	public AudioClip JumpingSound;					//Sound while Momo take off of this soil;
	public AudioClip LandingSound;					//Sound while Momo land on this soil;
}

/// <summary>
/// Marker component on ground objects, read to pick soil sounds.
/// </summary>
public class SoilTypeHolder : MonoBehaviour
{
	public Explore_Movement.SoilTypes TypeOfSoil;	//For Explore_Movement to know what soil is toched;
}
