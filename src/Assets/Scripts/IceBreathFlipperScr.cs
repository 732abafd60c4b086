/*
 * On every enable, sets this sprite's horizontal flip to the Left flag of the cold-breath
 * spawner's manager. The manager is found by object name once and then cached.
 */
using UnityEngine;

public class IceBreathFlipperScr : MonoBehaviour {
	
	private PlayerIceBreathManagerScr Manager;
	
	void OnEnable(){
		if (Manager == null) {
			Manager = GameObject.Find("Player Cold-Breath Spawner").GetComponent<PlayerIceBreathManagerScr>();
		}
		
		this.GetComponent<tk2dSprite>().FlipX = Manager.Left;
	}
}
