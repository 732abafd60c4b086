/*
 * Draws BlackScreen stretched over the whole screen on every GUI pass at GuiDepth; lower GUI.depth
 * values draw on top of higher ones.
 */
using UnityEngine;

public class MenuBlackScreenScript : MonoBehaviour 
{
	int ScrWid;
	int ScreHei;
	private Matrix4x4 matrix;
	public int GuiDepth;
	public Texture2D BlackScreen;
	void Start () 
	{

	}

	void Update ()
	{
		ScrWid = Screen.width;
		ScreHei = Screen.height;
		float baseWidth = 768;
		float baseHeight = 1024;
		matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / baseHeight, Screen.height / baseWidth, 1.0f));
	}
	void OnGUI()
	{
		GUI.depth = GuiDepth;
			GUI.DrawTexture (new Rect (0,0, Screen.width, Screen.height), BlackScreen);
	}

}
