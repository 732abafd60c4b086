/*
 * Draws one box texture through the immediate-mode GUI in a rectangle laid out for a 1024x768
 * screen. When NewBoxes has entries, Update steps through them every 0.3 seconds and OnGUI draws
 * the current one; otherwise BlackBox is drawn.
 */
using UnityEngine;

public class SaveBoothBlackBox : MonoBehaviour {
	public int GuiDepth;
	public Texture2D BlackBox;
	public Texture2D[] NewBoxes; 
	private int CurrBox;
	private float TimeHolder;
	private float PeroBoxTime=0.3f;
	public int BoxX;
	public int BoxY;
	public int BoxSizeX;
	public int BoxSizeY;
	private int ScrWid;
	private int ScreHei;
	public Matrix4x4 matrix;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		ScrWid = Screen.width;
		ScreHei = Screen.height;
		float Scalery = 768f;
		float Scalerx = 1024f;
		// Scales GUI coordinates from the 1024x768 layout to the real screen, so at 2048x1536 both
		// axes double and the box keeps its place.
		matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(Screen.width / Scalerx, Screen.height / Scalery, 1f));
		if(NewBoxes.Length>0)
		{
			if(Time.time>TimeHolder)
			{
				// Wraps to the first frame after the last, so three boxes run 0, 1, 2, 0.
				if(CurrBox>=NewBoxes.Length-1)
				{
					CurrBox=0;
				}
				else
				{
					CurrBox++;
				}
				TimeHolder = Time.time + PeroBoxTime;
			}
		}
	}

	void OnGUI()
	{
		GUI.depth = GuiDepth;
        GUI.matrix = matrix;
		if(NewBoxes.Length>0)
		{
			GUI.DrawTexture(new Rect(BoxX, BoxY, BoxSizeX, BoxSizeY), NewBoxes[CurrBox]);
		}
		else if(BlackBox!=null)
		{
			GUI.DrawTexture(new Rect(BoxX, BoxY, BoxSizeX, BoxSizeY), BlackBox);
		}
	
	}
}
