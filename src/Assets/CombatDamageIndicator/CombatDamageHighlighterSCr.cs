/*
 * Slides a damage or healing filter texture between OffScreenRect and OnScreenRect while fading
 * it, driven by the player's fight state. Each Update runs the current state's method, then
 * DisablingM, then RectLerperM, and OnGUI draws the resulting rect and colour. The states share
 * Values as times: Values[1] is the start and Values[0] the end of the current move, while
 * Values[2], Values[3] and Values[4] are the show, hold and hide lengths. A Hurting or Healing
 * state moves Hidden through Unhidding, Outside and Hidding back to Hidden. Leaving the Fighting
 * state routes to Done, which disables the component once its hide ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class CombatDamageHighlighterSCr : MonoBehaviour {

	public enum Staters {
		Hidden,
		Unhidding,
		Outside,
		Hidding,
		Done
	}

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	private Color GuiColor = Color.white;
	public Texture2D DamageFilter;
	public int GuiDepther;
    private Matrix4x4 Matrixt;

	private Explore_Movement Explorer;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	private float Tir;
	private float Lerper;
	public Rect OnScreenRect;
	public Rect OffScreenRect;
	private Rect ActDrawRect;

	public Color DamageColor;
	public Color HealingColor;
	[Range(0.0f, 1.0f)]
	public float TargetOppacity;

	public Staters CurrState;

	/// <summary>
	/// Each enable starts invisible at the off-screen rect, so a re-enabled highlighter slides in
	/// from scratch.
	/// </summary>
	private void OnEnable(){
		GuiColor.a = 0;
		ActDrawRect = OffScreenRect;
		CurrState = Staters.Hidden;
	}

	private void Update () {
		Tir = Time.time;
		switch (CurrState){
		case Staters.Hidden:
			HiddenM ();
			break;
		case Staters.Unhidding:
			UnHiddingM ();
			break;
		case Staters.Outside:
			OutsideM ();
			break;
		case Staters.Hidding:
			HiddingM ();
			break;
		case Staters.Done:
			DoneM ();
			break;
		}
		// DisablingM runs after the state method so a fight ending overrides a transition picked
		// this frame; RectLerperM runs last so the drawn rect and alpha match the final state.
		DisablingM ();
		RectLerperM ();
	}

	private void OnGUI () {
	    GUI.depth = GuiDepther;
		GUI.color = GuiColor;
        Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
        GUI.matrix = Matrixt;
		GUI.DrawTexture (ActDrawRect, DamageFilter);
	}

	private void RectLerperM (){
		// Lerper is the clamped 0 to 1 progress of now between Values[1] and Values[0]; start 10,
		// end 10.5 and now 10.2 give 0.4. In Hidden it keeps its last value.
		if (CurrState != Staters.Hidden){
			Lerper = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Tir);
		} 

		switch (CurrState){
		case Staters.Hidden:
			ActDrawRect = OffScreenRect;
			GuiColor.a = 0;
			break;
		case Staters.Unhidding:
			LerpCurrRectM(OffScreenRect, OnScreenRect);
			GuiColor.a = Mathf.Lerp (0, TargetOppacity, Lerper);
			break;
		case Staters.Outside:
			ActDrawRect = OnScreenRect;
			GuiColor.a = TargetOppacity;
			break;
		case Staters.Hidding:
			LerpCurrRectM(OnScreenRect, OffScreenRect);
			// Hiding plays the show motion backwards: at Lerper 0.25 the rect is a quarter of the
			// way off screen and alpha is 75% of TargetOppacity.
			GuiColor.a = Mathf.Lerp (0, TargetOppacity, 1 - Lerper);
			break;
		case Staters.Done:
			LerpCurrRectM(OnScreenRect, OffScreenRect);
			GuiColor.a = Mathf.Lerp (0, TargetOppacity, 1 - Lerper);
			break;
		}
	}


	private void LerpCurrRectM (Rect From, Rect To){
		ActDrawRect = new Rect(Mathf.Lerp(From.x, To.x, Lerper), Mathf.Lerp(From.y, To.y, Lerper), Mathf.Lerp(From.width, To.width, Lerper), Mathf.Lerp(From.height, To.height, Lerper));
	}



	private void DoneM () {
		// The RectLerperM call later this frame still draws Lerper 1, which is the off-screen rect
		// at zero alpha.
		if (Tir > Values[0].ParamValue){
			enabled = false;
		}
	}

	private void HiddingM () {
		// A new hit or heal mid-hide reverses from the current spot: the end is set Values[2]
		// times the old progress ahead, and the start is back-dated so the new Lerper is 1 -
		// Lerper. Lerper 0.3, Values[2] 1 and now 10 give end 10.3, start 9.3 and InverseLerp 0.7.
		if (Explorer.Fight_States == Explore_Movement.Fighting_States.Hurting || Explorer.Fight_States == Explore_Movement.Fighting_States.Healing){
			OnDisplayColorChanger();
			Values[0].ParamValue = Tir + (Values[2].ParamValue * Lerper);
			Lerper = 1 - Lerper;
			Values[1].ParamValue = Tir - (Values[2].ParamValue * Lerper);
			CurrState = Staters.Unhidding;
		}
		if (Tir > Values[0].ParamValue){
			CurrState = Staters.Hidden;
		}
	}

	private void OutsideM () {
		OnDisplayColorChanger();
		// Each new hit or heal while shown restarts the hold, keeping the filter up for Values[3]
		// after the latest event.
		if (Explorer.Fight_States == Explore_Movement.Fighting_States.Hurting || Explorer.Fight_States == Explore_Movement.Fighting_States.Healing){
			Values[1].ParamValue = Tir;
			Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
		}
		if (Tir > Values[0].ParamValue){
			Values[1].ParamValue = Tir;
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
			CurrState = Staters.Hidding;
		}
	}

	private void UnHiddingM () {
		OnDisplayColorChanger();
		if (Tir > Values[0].ParamValue){
			Values[0].ParamValue = Tir + Values[3].ParamValue;
			CurrState = Staters.Outside;
		}
	}

	/// <summary>
	/// Explorer is looked up lazily here and in HiddenM, and no fight-end check runs until it is
	/// found.
	/// </summary>
	private void DisablingM (){
		if (Explorer == null){
		    Explorer = Trackingtong.ExploreFiller(Explorer);
		} else if (Explorer.Over_State != Explore_Movement.Player_States.Fighting) {
			switch (CurrState){
			case Staters.Hidden:
				this.enabled = false;
				break;
			case Staters.Unhidding:
				Values[0].ParamValue = Tir + (Values[4].ParamValue * Lerper);
				Lerper = 1 - Lerper;
				Values[1].ParamValue = Tir - (Values[4].ParamValue * Lerper);
				CurrState = Staters.Done;
				break;
			case Staters.Outside:
				Values[1].ParamValue = Tir;
				Values[0].ParamValue = Tir + Values[4].ParamValue;
				CurrState = Staters.Done;
				break;
			case Staters.Hidding:
				CurrState = Staters.Done;
				break;
			}
		}
	}

	private void HiddenM () {
		if (Explorer == null){
		    Explorer = Trackingtong.ExploreFiller(Explorer);
		} else if (Explorer.Fight_States == Explore_Movement.Fighting_States.Hurting) {
			MakeGuiColorM(DamageColor);
			Values[1].ParamValue = Tir;
			Values[0].ParamValue = Values[1].ParamValue + Values[2].ParamValue;
			CurrState = Staters.Unhidding;
		} else if (Explorer.Fight_States == Explore_Movement.Fighting_States.Healing){
			MakeGuiColorM(HealingColor);
			Values[1].ParamValue = Tir;
			Values[0].ParamValue = Values[1].ParamValue + Values[2].ParamValue;
			CurrState = Staters.Unhidding;
		}
	}

	private void OnDisplayColorChanger (){
		if (Explorer.Fight_States == Explore_Movement.Fighting_States.Hurting){
			if (GuiColor.r != DamageColor.r || GuiColor.g != DamageColor.g){
				MakeGuiColorM(DamageColor);
			}
		} else if (Explorer.Fight_States == Explore_Movement.Fighting_States.Healing){
			if (GuiColor.r != HealingColor.r || GuiColor.g != HealingColor.g){
				MakeGuiColorM(HealingColor);
			}
		}
	}

	private void MakeGuiColorM (Color Tomake){
		GuiColor = new Color(Tomake.r, Tomake.g, Tomake.b, GuiColor.a);
	}
}
