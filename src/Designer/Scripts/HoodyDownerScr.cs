/*
 * While a player stays in this trigger, exploring, airborne and playing the animation at Anims
 * index 86 or 87, lowers MovementVector.y by DownerSpeed on every physics step.
 */
using UnityEngine;

public class HoodyDownerScr : MonoBehaviour {
	public float DownerSpeed;
	
	void OnTriggerStay(Collider Detektor){
		if (Detektor.gameObject.tag == "Player") {
			Explore_Movement Stater = Detektor.gameObject.GetComponent<Explore_Movement>();
			
			if(Stater.Over_State == Explore_Movement.Player_States.Exploring){
				if(Stater.Exp_State == Explore_Movement.Exploring_States.Airborne){
					if(Stater.Animatrix.IsPlaying(Stater.Anims[86].Text) ||
					   Stater.Animatrix.IsPlaying(Stater.Anims[87].Text)){
						Stater.MovementVector.y -= DownerSpeed;
					}
				}
			}
		}
	}
	
}
