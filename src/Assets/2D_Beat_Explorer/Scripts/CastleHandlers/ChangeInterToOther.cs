/*
 * While DialogScript is enabled, puts the player into the Other state and plays a facing-dependent
 * clip. Update finds the player, caches its animator and movement on a later frame, then checks
 * each frame after that.
 */
using UnityEngine;

public class ChangeInterToOther : MonoBehaviour {

	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private tk2dSpriteAnimator Amminator;
	
	public string[] SpecialAnim;
	
	public DialogScript Dialogger;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	// Update is called once per frame
	void Update () {
		
		if(PlayerS == null){
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}
		else if(Explorer == null){
			Amminator = PlayerS.GetComponent<tk2dSpriteAnimator>();
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		else if(Dialogger.enabled && Explorer.Over_State != Explore_Movement.Player_States.Other){
			
			Explorer.Over_State = Explore_Movement.Player_States.Other;
		    
			// Plays SpecialAnim[0] when the player faces left, otherwise SpecialAnim[1], so a
			// non-empty array needs two entries.
			if(SpecialAnim.Length > 0){
				if(Explorer.left)
					Amminator.Play(SpecialAnim[0]);
				else
					Amminator.Play(SpecialAnim[1]);
			}
		}
	}
}
