/*
 * Keeps a sprite facing the player by setting FlipX each frame from the player's x relative to
 * this object. SpriteLooks tells which way the unflipped art faces. Nothing happens until the
 * player reference is found.
 */
using UnityEngine;

public class NpcFlipperUnflipper : MonoBehaviour {

	public enum LookingDirs {Left, Right}
	public LookingDirs SpriteLooks;
	GameObject PlayerS;
	tk2dSprite Spritter;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();

	// Use this for initialization
	void Start () {
		Spritter = GetComponent <tk2dSprite> ();
	}
	
	// Update is called once per frame
	void Update () {
		OverM ();
	}

	void OverM () {
		if (PlayerS == null) {
			PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);
		} else {
			switch (SpriteLooks) {
				case LookingDirs.Left:
						if (PlayerS.transform.position.x < transform.position.x) {
							FlipperUnfliperM (false);
						} else {
							FlipperUnfliperM (true);
						}
					break;
				case LookingDirs.Right:
						if (PlayerS.transform.position.x < transform.position.x) {
							FlipperUnfliperM (true);
						} else {
							FlipperUnfliperM (false);
						}
					break;
			}
		}
	}
	/// <summary>
	/// FlipX is written only when it differs.
	/// </summary>
	void FlipperUnfliperM (bool Make) {
		if (Spritter.FlipX != Make) {
			Spritter.FlipX = Make;
		}
	}
}
