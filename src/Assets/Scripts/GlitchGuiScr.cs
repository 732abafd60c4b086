/*
 * Sizes and slides a gauge from PlayerTriPosHandler.CurrGlitcher in Update, then draws it under
 * its border in OnGUI with a matrix refreshed each frame.
 */
using UnityEngine;

public class GlitchGuiScr : MonoBehaviour {
	
	/// <summary>
	/// Fetched in Start from the same GameObject.
	/// </summary>
	PlayerTriPosHandler PosHandler;
	
	public Texture2D GuageBorder;
	public Texture2D Guage;
	public Rect GuageBorderRect;
	public Rect GuageRect;
	public float GuageMinX;
	public float GuageMaxX;
	float GuageRealX;
	float GaugeRealSize;
	public int GuiDepth;
	public Color GuiColor;
	Matrix4x4 Matrixty;

	PlayerTrackingFunctions Trackerton = new PlayerTrackingFunctions();
	
	void Start () {
		PosHandler = GetComponent<PlayerTriPosHandler>();
	}
	
	void Update () {
		Matrixty = Trackerton.ScreenMatrixAdjuster(Matrixty);

			if (PosHandler.CurrGlitcher >= 1.0f) {
				GaugeRealSize = GuageRect.width;
				GuageRealX = GuageRect.x;
			} else {
				// InverseLerp over 0..1 clamps the position fraction but the width uses the raw
				// value; width 200 and 0.25 give width 50 and x a quarter of the way from
				// GuageMinX to GuageMaxX.
				float Lerper = Mathf.InverseLerp(0.0f, 1.0f, PosHandler.CurrGlitcher);
				GaugeRealSize = (GuageRect.width * PosHandler.CurrGlitcher) / 1.0f;
				GuageRealX = Mathf.Lerp(GuageMinX, GuageMaxX, Lerper);
			}
	}

	void OnGUI () {
		//GUIDepth
		GUI.depth = GuiDepth;
		
		//GUIColor
		GUI.color = GuiColor;

		//Matrix
		GUI.matrix = Matrixty;
				
		//Render
			GUI.DrawTexture(new Rect(GuageRealX, GuageRect.y, GaugeRealSize, GuageRect.height), Guage);
			// Drawn second so the border sits over the gauge.
			GUI.DrawTexture(GuageBorderRect, GuageBorder);
	}
}
