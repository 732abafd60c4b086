/*
 * Counts down TimerTime seconds from each enable, drawing the remaining time rounded to two
 * decimals while its color shifts from StartColor to EndColor. At zero it calls the manager's
 * PlayerSpewingM and disables itself.
 */
using UnityEngine;

public class SalserissimoCountdownScr : MonoBehaviour {
	
	SalserissimoManagerScr Manager;
	
	float StartTime;
	float EndTime;
	
	public float TimerTime;
	
	public float MaxColorTimeDiff;
	
	public Rect DrawRect;
	
	public int GuiLayer;
	
	public GUIStyle Styler;
	
	public Color StartColor;
	public Color EndColor;
	
	Matrix4x4 Matrixt;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void OnEnable(){
		
		if(Manager == null){
			Manager = GetComponent<SalserissimoManagerScr>();
		}
		
		StartTime = Time.time;
		EndTime = StartTime + TimerTime;
	}
	
	/// <summary>
	/// Halves the remaining time after rounding it to whole seconds. With 7.6 s left, Round gives 8
	/// and EndTime moves back by 4, leaving 3.6 s.
	/// </summary>
	public void HalfTheTimeM(){
		EndTime -= Mathf.Round(EndTime - Time.time) * 0.5f; 
	}
	
	void Update(){
		if(Time.time >= EndTime){
			Manager.PlayerSpewingM();
			enabled = false;
		}else{
			// The color reaches EndColor MaxColorTimeDiff seconds before the end, because
			// InverseLerp clamps to 1 after that point.
			Styler.normal.textColor = Color.Lerp(StartColor, EndColor, Mathf.InverseLerp(StartTime, EndTime - MaxColorTimeDiff, Time.time));
		}
	}
	
	void OnGUI(){
		GUI.depth = GuiLayer;
		
		Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
		 
		GUI.matrix = Matrixt;
		
		GUI.Label(DrawRect, ((Mathf.Round((EndTime - Time.time) * 100)) / 100).ToString(),Styler);
	}
	
}
