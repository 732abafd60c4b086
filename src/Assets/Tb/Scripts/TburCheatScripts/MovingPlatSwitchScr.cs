using UnityEngine;

public class MovingPlatSwitchScr : MonoBehaviour {
	//sprite of the lever once it has been pulled
	public string YellowSprite;
}
