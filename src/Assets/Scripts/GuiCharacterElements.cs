/*
 * Draws a health face mask and the back of a bar in a 1024x768 layout scaled to the real screen.
 * Update picks one of five masks from current health measured in quarters of MaxHealth and
 * rebuilds the matrix. OnGUI tints the mask with the player's status colour and draws nothing once
 * health is 0 or below.
 */
using UnityEngine;

public class GuiCharacterElements : MonoBehaviour {
	public int GuiLayerDepth;
	public Texture2D Mask1, Mask2, Mask3, Mask4, Mask5;
	public float MaskX, MaskY, MaskSizeX, MaskSizeY;
	public Texture2D DisplayMask;
	public Texture2D HealthBarBack;
	public float HealthBarBackX, HealthBarBackY, HealthBarBackSizeX, HealthBarBackSizeY;
	private int ScrWid, ScreHei;
	public Matrix4x4 matrix;
	private PlayerHeatlhScript HealthChecker;
	public Color ActColor;
	public Color[] StatusColors;

	// Use this for initialization
	void Start () {
		HealthChecker = GetComponent<PlayerHeatlhScript>();
	}
	
	// Update is called once per frame
	void Update () {
		ScrWid = Screen.width;
		ScreHei = Screen.height;
		float TheResHeight = 768f;
		float TheResWidth = 1024f;
		// On a 2048x1536 screen both scales are 2, so a rect at x=100 is drawn at 200.
		matrix = Matrix4x4.TRS (new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 ((float)Screen.width / TheResWidth, (float)Screen.height / TheResHeight, 1));

		// With MaxHealth 100 the limits are 75, 50 and 25, so a health of 60 picks Mask2 and a
		// health of 10 picks Mask4.
		if(HealthChecker.CurrentHealth >= (HealthChecker.MaxHealth / 4) * 3){
			DisplayMask = Mask1;
		}
		if(HealthChecker.CurrentHealth >= (HealthChecker.MaxHealth / 4) * 2 && HealthChecker.CurrentHealth < (HealthChecker.MaxHealth / 4) * 3){
			DisplayMask = Mask2;
		}
		if(HealthChecker.CurrentHealth >= (HealthChecker.MaxHealth / 4) * 1 && HealthChecker.CurrentHealth < (HealthChecker.MaxHealth / 4) * 2){
			DisplayMask = Mask3;
		}
		if(HealthChecker.CurrentHealth > 0 && HealthChecker.CurrentHealth < (HealthChecker.MaxHealth / 4) * 1){
			DisplayMask = Mask4;
		}
		if(HealthChecker.CurrentHealth <= 0){
			DisplayMask = Mask5;
		}
	}

	void OnGUI(){
		GUI.depth = GuiLayerDepth;
		GUI.matrix = matrix;
		if(HealthChecker.CurrentHealth > 0){
			// The RGB comes from the status colour and the alpha from ActColor.
			ActColor = new Color(ColorSelectOnStatus(ActColor).r, ColorSelectOnStatus(ActColor).g, ColorSelectOnStatus(ActColor).b, ActColor.a);
			GUI.color = ActColor;
			GUI.DrawTexture( new Rect( MaskX, MaskY, MaskSizeX, MaskSizeY), DisplayMask);
			// The bar back always uses the RGB of the Normal colour, StatusColors[0].
			ActColor = new Color(StatusColors[0].r, StatusColors[0].g, StatusColors[0].b, ActColor.a);
			GUI.color = ActColor;
			GUI.DrawTexture( new Rect( HealthBarBackX, HealthBarBackY, HealthBarBackSizeX, HealthBarBackSizeY), HealthBarBack);
		}
	}

	/// <summary>
	/// For a status outside the three cases the colour passed in is returned unchanged;
	/// StatusColors needs at least three entries.
	/// </summary>
	Color ColorSelectOnStatus(Color Returner){
		switch(HealthChecker.CurrStatus){
		case PlayerHeatlhScript.Statuses.Normal:
			Returner = StatusColors[0];
			break;
		case PlayerHeatlhScript.Statuses.Poisoned:
			Returner = StatusColors[1];
			break;
		case PlayerHeatlhScript.Statuses.Burnt:
			Returner = StatusColors[2];
			break;
		}
		return Returner;
	}
}
