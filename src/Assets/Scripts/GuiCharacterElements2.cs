/*
 * Draws a health bar in a 1024x768 layout scaled to the screen. The bar's width is HealthBarSizeX
 * times the health fraction, and its X slides from HealthBarMinX to HealthBarMaxX by that same
 * fraction. Update works out the fraction and position, and OnGUI draws the bar only while health
 * is above 0.
 */
using UnityEngine;

public class GuiCharacterElements2 : MonoBehaviour {
	public int GuiLayerDepth;
	public Texture2D HealthBar;
	public float HealthBarMaxX, HealthBarMinX, HealthBarY, HealthBarSizeX, HealthBarSizeY;
	private float RealX, RealSize, Lerper;
	private int ScrWid, ScreHei;
	private Matrix4x4 matrix;
	private PlayerHeatlhScript HealthChecker;
	private PlayerExperienceTracker ExpChecker;
	public Color ActColor;

	// Use this for initialization
	void Start () {
		HealthChecker = GetComponent<PlayerHeatlhScript>();
		ExpChecker = GetComponent<PlayerExperienceTracker>();	
		float TheResHeight = 768f;
		float TheResWidth = 1024f;
		matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 ((float)Screen.width / TheResWidth, (float)Screen.height / TheResHeight, 1));
	}
	
	// Update is called once per frame
	void Update () {
		ScrWid = Screen.width;
		ScreHei = Screen.height;
		float TheResHeight = 768f;
		float TheResWidth = 1024f;
		matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 ((float)Screen.width / TheResWidth, (float)Screen.height / TheResHeight, 1));
		
		// InverseLerp clamps the value, so 30 of 120 gives 0.25 and health above the maximum gives
		// 1.
		Lerper = Mathf.InverseLerp(0f, (float)HealthChecker.MaxHealth, (float)HealthChecker.CurrentHealth);
		
		if(HealthChecker.CurrentHealth >= HealthChecker.MaxHealth){
			// At full health or above, X is pinned to the maximum position.
			RealX = HealthBarMaxX;
			RealSize = HealthBarSizeX * 1;
		}
		if(HealthChecker.CurrentHealth < HealthChecker.MaxHealth){
			// With HealthBarMinX 100, HealthBarMaxX 200 and a fraction of 0.25, X becomes 125.
			RealX = Mathf.Lerp(HealthBarMinX, HealthBarMaxX, Lerper);
		}
	}
	
	void OnGUI(){
		GUI.depth = GuiLayerDepth;
		GUI.matrix = matrix;
		GUI.color = ActColor;
		if(HealthChecker.CurrentHealth > 0){
			// The width shrinks with the fraction, so at 0.25 the bar is a quarter of
			// HealthBarSizeX.
			GUI.DrawTexture( new Rect( RealX, HealthBarY, HealthBarSizeX * Lerper, HealthBarSizeY), HealthBar);
		}
	}
}
