using UnityEngine;

public partial class CombatEnderEffectScr : MonoBehaviour {

	//slides the rect up or down by the speed, per second
	private void RectYAdderM (ref Rect Recter, float Speed){
		// Frame-rate independent, so Speed 50 moves the rect 50 units per second.
		Recter.y += Speed * Time.deltaTime;
	}

	private void RectYMakerM (ref Rect Recter, float ToY){
		Recter.y = ToY;
	}
}
