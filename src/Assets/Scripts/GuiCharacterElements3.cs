/*
 * Draws text for the player's level, a status word coloured by status, and health as
 * "current/max", all in a 1024x768 layout scaled to the screen. Update rebuilds the matrix each
 * frame so it follows resolution changes. OnGUI draws nothing once health is 0 or below.
 */
using UnityEngine;

public class GuiCharacterElements3 : MonoBehaviour {
	public int GuiLayerDepth;
	public float HealthX, HealthY, LvlX, LvlY, StatusOffsetX, StatusOffsetY;
	public GUIStyle LvlStyle, StatusStyle, NumbersStyle;
	public Color ActColor;
	public Color[] StatusColors;
	private int ScrWid, ScreHei;
	private Matrix4x4 matrix1;
	private PlayerHeatlhScript HealthChecker;
	private PlayerExperienceTracker ExpChecker;

	// Use this for initialization
	void Start () {
		HealthChecker = GetComponent<PlayerHeatlhScript>();
		ExpChecker = GetComponent<PlayerExperienceTracker>();
		float TheResHeight = 768f;
		float TheResWidth = 1024f;
		matrix1 = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 ((float)Screen.width / TheResWidth, (float)Screen.height / TheResHeight, 1));
	}
	
	// Update is called once per frame
	void Update () {
		float TheResHeight = 768f;
		float TheResWidth = 1024f;
		matrix1 = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 ((float)Screen.width / TheResWidth, (float)Screen.height / TheResHeight, 1));
		ScrWid = Screen.width;
		ScreHei = Screen.height;
	}
	
	void OnGUI(){
		GUI.depth = GuiLayerDepth;
		GUI.matrix = matrix1;
		GUI.color = ActColor;
		if(HealthChecker.CurrentHealth > 0){
			GUI.Label(new Rect(LvlX, LvlY, 0,0), ExpChecker.PlayerLevel.ToString(), LvlStyle);
			// The status word is placed relative to the level label by the two offsets.
			StatusDrawerMethod(new Rect(LvlX + StatusOffsetX, LvlY + StatusOffsetY, 0,0));
			// The label reads like "45/100" from the raw health values.
			GUI.Label(new Rect(HealthX, HealthY, 0,0), HealthChecker.CurrentHealth + "/" + HealthChecker.MaxHealth, NumbersStyle);
		}
	}
	
	void StatusDrawerMethod(Rect Coord){
		// The style's text colour is written only when it differs; a status outside the three
		// cases draws no label. StatusColors needs at least three entries.
		switch(HealthChecker.CurrStatus){
		case PlayerHeatlhScript.Statuses.Normal:
			if(StatusStyle.normal.textColor != StatusColors[0]){
				StatusStyle.normal.textColor = StatusColors[0];
			}
			GUI.Label(Coord, "Normal", StatusStyle);
			break;
		case PlayerHeatlhScript.Statuses.Poisoned:
			if(StatusStyle.normal.textColor != StatusColors[1]){
				StatusStyle.normal.textColor = StatusColors[1];
			}
			GUI.Label(Coord, "Poisoned", StatusStyle);
			break;
		case PlayerHeatlhScript.Statuses.Burnt:
			if(StatusStyle.normal.textColor != StatusColors[2]){
				StatusStyle.normal.textColor = StatusColors[2];
			}
			GUI.Label(Coord, "Burnt", StatusStyle);
			break;
		}
	}
}
