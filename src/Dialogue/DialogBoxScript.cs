/*
 * Draws an animated dialog box by cycling through four loaded box textures, scaled from a 1024x768
 * reference layout to the current screen. Update rebuilds the GUI scale matrix and advances the
 * frame timer, and OnGUI draws the current frame with that matrix.
 */
using UnityEngine;

public class DialogBoxScript : MonoBehaviour 
{
	public int GuiDepth;
	public Texture2D[] Boxes;
	private int CurrBox;
	private float MaxTimer;
	private float PerBoxTime = 0.085f;
	
	public bool GreenBoxes;
	
	public float BoxSizeX;
	public float BoxSizeY;
	public float BoxPosX;
	public float BoxPosY;
	
	private int ScrWid;
	private int ScreHei;
	
	public Matrix4x4 matrix;
	
	void Awake()
	{
		// Replaces any array set in the inspector; textures "Text Box 1" to "Text Box 4" go into
		// slots 0 to 3.
		Boxes = new Texture2D[4];
		for(int i = 1; i < 5; i ++)
		{
			// GreenBoxes picks the "Save " texture set and is read only here, so it must be set
			// before Awake runs.
			Boxes[i - 1] = Resources.Load<Texture2D>("Character Icons/" + 
												(GreenBoxes ? "Save " : string.Empty) + 
												"Text Box " + i.ToString());
		}
		
		CurrBox = 0;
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
		
		// MaxTimer starts at zero, so the first Update moves straight to frame 1; after that the
		// frame changes every PerBoxTime (0.085 s), wrapping from 3 back to 0.
		if(Time.time > MaxTimer)
		{
			if(CurrBox < Boxes.Length - 1)
			{
				CurrBox ++;
			}
			else
			{
				CurrBox = 0;
			}
			
			MaxTimer = Time.time + PerBoxTime;
		}
	}
	
	void OnGUI()
	{
		GUI.depth = GuiDepth;
		// An all-zero matrix means Update has not built the scale yet, so drawing is skipped; on a
		// 1920x1080 screen the scale is 1.875 by 1.40625.
		if(matrix != Matrix4x4.zero)
		{
			GUI.matrix = matrix;
			GUI.DrawTexture(new Rect(BoxPosX, BoxPosY, BoxSizeX, BoxSizeY), Boxes[CurrBox]);
		}
	}
}
