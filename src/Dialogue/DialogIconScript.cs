/*
 * Draws a single icon texture with immediate-mode GUI, at a position and size given in a 1024x768
 * reference layout. The scale matrix is built in Awake so the first OnGUI already has it, and it
 * is rebuilt every Update so it follows screen-size changes.
 */
using UnityEngine;

public class DialogIconScript : MonoBehaviour 
{
	public int GuiDepth;
	public Texture2D Icon;
	
	public float IconSizeX;
	public float IconSizeY;
	public float IconPosX;
	public float IconPosY;
	
	private int ScrWid;
	private int ScreHei;
	
	public Matrix4x4 matrix;
	
	void Awake()
	{
		float DefHeight = 768f;
		float DefWidth = 1024f;
		
		matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,
				new Vector3(Screen.width / DefWidth, Screen.height / DefHeight, 1)); 
	}
	
	// Update is called once per frame
	void Update () 
	{
		ScrWid = Screen.width;
		ScreHei = Screen.height;
		
		float DefHeight = 768f;
		float DefWidth = 1024f;
		
		matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,
				new Vector3(Screen.width / DefWidth, Screen.height / DefHeight, 1)); 
	}
	
	void OnGUI()
	{
		GUI.depth = GuiDepth;
		GUI.matrix = matrix;
		// Position and size are in reference units; for example, IconPosX 512 on a 2048-pixel-wide
		// screen lands at pixel 1024.
		GUI.DrawTexture(new Rect(IconPosX, IconPosY, IconSizeX, IconSizeY), Icon);
	}
}
