/*
 * Shows a timed text card during a scene change, then signals the LevelSwitcherScript on the same
 * object. With Sets true the card fades in by 1/FractionOf1 per frame and holds for Timertorter
 * seconds once opaque. WaitOnScreenTime then clears Sets so the card fades back out. Reaching zero
 * alpha sets that script's Done, which lets it load the next scene.
 */
using UnityEngine;
using System.Collections;

public class LevelSwitcherScript2 : MonoBehaviour {
	public string Texter;
	public string Texter2;
	public string Texter3;
	public Texture2D Icon;
	public  GUIStyle Stylus;
	public  GUIStyle Stylus2;
	public Rect Pos;
	public Rect IconRect;
	public Rect Text3Rect;
	public float DiffY;
	public float DiffX;
	public Color GuiColor; 
	public bool Sets;
	public float Timertorter;
	
	private int ScrWid;
private int ScreHei;
private Matrix4x4 matrixt;
PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public float FractionOf1;
	// Use this for initialization
	void Start () {
		// Sets true starts the card invisible so it can fade in.
		switch(Sets) {
		case(false):
		break;
		case(true):
		GuiColor.a = 0;
		break;
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
		matrixt = Trackingtong.ScreenMatrixAdjuster(matrixt);
		
		switch(Sets) {
		case(false):
			if(GuiColor.a > 0) {
				GuiColor.a -= 1.0f/FractionOf1;
			}
			if(GuiColor.a <= 0) {
				GetComponent<LevelSwitcherScript>().Done = true;
			}
		break;
		case(true):
			if(GuiColor.a < 1) {
				GuiColor.a += 1.0f/FractionOf1;
			}
			if(GuiColor.a >= 1) {
				StartCoroutine(WaitOnScreenTime());
			}
		break;
		}
		
		
		
	}
	
	void OnGUI() {
		GUI.depth = (int)1;
		GUI.matrix = matrixt;
		GUI.color = GuiColor;
		if(Texter != string.Empty) {
		GUI.Label(Pos, Texter, Stylus );
		}
		
		if(Texter2 != string.Empty) {
		// The second line reuses the size of Pos, shifted by DiffX and DiffY.
		GUI.Label(new Rect(Pos.x+DiffX, Pos.y+DiffY, Pos.width, Pos.height), Texter2, Stylus );
		}
		if(Texter3 != string.Empty) {
		
		GUI.Label(Text3Rect, Texter3, Stylus2 );
		}
		
		if(Icon != null) {
					GUI.DrawTexture(IconRect, Icon);
					}
		
	}
	
	IEnumerator WaitOnScreenTime() {
		yield return new WaitForSeconds(Timertorter);
		Sets = false;
		
	}
}
