/*
 * When the player collides with this border, reverses the skating direction in
 * ButtonsSequenceManager and resets both player states to Skating. It also subtracts
 * AccumulatedReductor from AccumulatedBeats and flips the player's sprite horizontally.
 */
using UnityEngine;

public class IceSkateBorderScript : MonoBehaviour {
	public ButtonsSequenceManager IceManager;
	public int AccumulatedReductor;
	
	void OnCollisionEnter(Collision Detektor){
		if (Detektor.gameObject.tag == "Player") {
			// Going values other than these two are left unchanged, but the sprite still flips.
			if(IceManager.Going == ButtonsSequenceManager.Directions.GoingLeft){
				IceManager.Going = ButtonsSequenceManager.Directions.GoingRight;
			} else if(IceManager.Going == ButtonsSequenceManager.Directions.GoingRight){
				IceManager.Going = ButtonsSequenceManager.Directions.GoingLeft;
			}
			
			IceManager.PrePlayerState = ButtonsSequenceManager.PlayerStates.Skating;
			IceManager.CurrPlayerState = ButtonsSequenceManager.PlayerStates.Skating;
			
			IceManager.AccumulatedBeats -= AccumulatedReductor;
			
			Detektor.gameObject.GetComponent<tk2dSprite>().FlipX = !Detektor.gameObject.GetComponent<tk2dSprite>().FlipX;
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
