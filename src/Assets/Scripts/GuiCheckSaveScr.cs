/*
 * Shows a pooled on-screen message: its alpha rises by Values[3] each frame, it holds for
 * Values[4] seconds, then its alpha falls by Values[7] each frame before it returns to the pool.
 * The text is drawn at Values[5], Values[6]. Because the fades step once per frame, their speed
 * depends on the frame rate.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuiCheckSaveScr : MonoBehaviour {
	public string Text;
	public GUIStyle LettersStyle;
	public int GuiDepther;
	private Color GuiColor = Color.white;
	private Matrix4x4 Matrixt;
	public enum Staters {FadingIn, Holding, FadingOut};
	[HideInInspector]
	public Staters CurrState;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	void OnEnable(){
		GuiColor.a = 0.0f;
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		CurrState = Staters.FadingIn;
	}

	void Update () {
		switch(CurrState){
		case Staters.FadingIn:
			if(GuiColor.a < 1.0f){
				// The alpha can overshoot 1; with a step of 0.3 it goes 0, 0.3, 0.6, 0.9, 1.2 and
				// then holding starts.
				GuiColor.a += Values[3].ParamValue;
			}
			else{
				Values[2].ParamValue = Time.time;
				Values[1].ParamValue = Values[2].ParamValue;
				// The hold ends Values[4] seconds after fade-in finishes.
				Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
				CurrState = Staters.Holding;	
			}
			break;
		case Staters.Holding:
			Values[2].ParamValue = Time.time;
			if(Values[2].ParamValue > Values[0].ParamValue){
				CurrState = Staters.FadingOut;
			}
			break;
		case Staters.FadingOut:
			if(GuiColor.a > 0.0f){
				// The alpha can drop below 0 on the last step before the object is recycled.
				GuiColor.a -= Values[7].ParamValue;
			}
			else{
				ObjectPool.Recycle(this.transform);
			}
			break;
		}
	}
	
	void OnGUI(){
		GUI.depth = GuiDepther;
		GUI.color = GuiColor;
		// The matrix is refreshed on every GUI pass, so resolution changes are picked up.
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		GUI.matrix = Matrixt;
		GUI.Label(new Rect(Values[5].ParamValue, Values[6].ParamValue, 1, 1), Text, LettersStyle);	
	}
}
