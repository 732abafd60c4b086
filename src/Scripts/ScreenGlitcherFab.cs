/*
 * Shows a one-off glitch effect over a captured screenshot, then returns its object to the pool.
 * OnEnable starts a screenshot coroutine and sets a frame deadline. Update then drives a
 * three-state machine from Booting to Glitching, where GlitchPrepM rolls random tinted screenshot
 * pieces, coloured bars and eight-digit binary labels from the Values ranges, and finally to
 * Drawing. In Drawing, OnGUI paints those pieces every frame, and Update recycles the transform
 * once the rolled frame count has passed. ScreenFrame is the frame deadline that each state
 * checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenGlitcherFab : MonoBehaviour {

	public int GuiDepth;
	public Color GuiColor;

	public Texture2D WhiteFilter;
	public Texture2D ScreenImager;

	private int ScreenFrame;
	private int GlitchCounter;

	private Color[] GlitchColorHolder;
	private Texture2D[] GlitchScreens;
	private Rect[] RectsHolders;

	private Color[] LinesColorHolder;
	private Rect[] LinesRects;


	private string[] BinariesStrings;
	private Rect[] BinariesRects;
	private Color[] BinariesColors;


	public GUIStyle LettersStyle;

	private Rect HeartbeatRect;

	public Color[] GlitchScreenColors;
	public Color[] GlitchPixelColors;


	/// <summary>
	/// Min/max pairs read by index: 0–1 drawing frames, 2–3 piece count, 4–5 piece size as a
	/// fraction of the screenshot, 6–7 position margin (also added to bar length), 8–9 bar count,
	/// 10 minimum bar length, 11–12 bar thickness, 13–14 label count.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder> ();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();


	public enum Staters{
		Booting,
		Glitching,
		Drawing,
	}

	public Staters CurrState;


	void OnEnable(){		
		// ScreenImager is assigned only when the coroutine calls back, so the state machine waits
		// at least two frames in Booting before anything reads it.
		StartCoroutine (Trackingtong.ScreenShotM (Shot => ScreenImager = Shot));
		ScreenFrame = Time.frameCount+2;
		CurrState = Staters.Booting;
	}

	void Update(){		
		UberM ();
	}

	void OnGUI(){		
		GUI.depth = GuiDepth;
		GUI.color = GuiColor;


		switch (CurrState) {
		
		case Staters.Drawing:
			GlitchedDrawM ();
			break;

		}
	}



	void GlitchedDrawM(){
		// Resets the colour that OnGUI applies at the start of the next pass. The layers below are
		// painted in order: full screenshot, tinted pieces, binary labels, then bars on top.
		GuiColor = Color.white;

		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),
		                ScreenImager);


		if(RectsHolders.Length>0){
			for(int i=0;i<RectsHolders.Length;i++){
				GUI.color = GlitchColorHolder[i];
				ScreenRandomPieceDrawerM(ScreenImager,
				                         RectsHolders[i]);	
			}
		}


		if(BinariesStrings.Length>0){
			for(int i=0;i<BinariesStrings.Length;i++){
				GUI.color = BinariesColors[i];

				ScreenRandomStringDrawerM(BinariesStrings[i],
				                         BinariesRects[i]);
			}
		}


		if(LinesColorHolder.Length>0){
			for(int i=0;i<LinesColorHolder.Length;i++){

				GUI.color = LinesColorHolder[i];

				ScreenRandomPieceDrawerM(WhiteFilter,
				                         LinesRects[i]);
			}
		}
	}





	void ScreenRandomPieceDrawerM(Texture2D ToDraw,Rect Recter){
		GUI.DrawTexture(Recter,
		                ToDraw,
		                ScaleMode.ScaleAndCrop,false,0);		
	}


	void ScreenRandomStringDrawerM(string Liner,Rect Recter){
		GUI.Label(Recter,Liner,LettersStyle);
	}


	//BEGIN OF FSM

	void UberM(){
		switch(CurrState){
		case Staters.Booting:
			BootingM();
			break;

		case Staters.Glitching:
			GlitchingM();
			break;

		case Staters.Drawing:
			DrawingM();
			break;	
		}
	}



	void DrawingM(){

		if (Time.frameCount > ScreenFrame) {
			ObjectPool.Recycle(transform);
		}
	}


	void GlitchingM(){		
		if (Time.frameCount > ScreenFrame) {
			GlitchPrepM ();
		}
	}


	void GlitchPrepM(){


		GlitchColorHolder = new Color[Mathf.RoundToInt (Random.Range (Values [2].ParamValue, Values [3].ParamValue))];

		for (int i = 0; i < GlitchColorHolder.Length; i++) {
			GlitchColorHolder [i] = GlitchScreenColors[Random.Range(0,GlitchScreenColors.Length-1)];
		}	
		
		RectsHolders = new Rect[GlitchColorHolder.Length];		
		
		for (int i = 0; i < RectsHolders.Length; i++) {
			// Piece size is a signed fraction of the screenshot size, so a width or height can
			// come out negative.
			int tmpX = Mathf.RoundToInt (ScreenImager.width * Random.Range (-Values [4].ParamValue, Values [4].ParamValue));
			int tmpY = Mathf.RoundToInt (ScreenImager.height * Random.Range (-Values [5].ParamValue, Values [5].ParamValue));
			
			// Integer halving places the piece: with Screen.width 800, margin 0 and a roll of 600,
			// a tmpX of 100 gives x = 300 - 50 = 250.
			RectsHolders [i] = new Rect (Mathf.RoundToInt (Random.Range (-Values [6].ParamValue, Screen.width + Values [6].ParamValue)) / 2 - tmpX / 2,
			                             Mathf.RoundToInt (Random.Range (-Values [7].ParamValue, Screen.height + Values [7].ParamValue)) / 2 - tmpY / 2,
			                             tmpX,
			                             tmpY);
		}
				

		LinesColorHolder = new Color[Mathf.RoundToInt (Random.Range (Values [8].ParamValue, Values [9].ParamValue))];
		LinesRects = new Rect[LinesColorHolder.Length];	

		for (int i = 0; i < LinesColorHolder.Length; i++) {
			LinesColorHolder [i] = GlitchScreenColors[Random.Range(0,GlitchScreenColors.Length-1)];

			int tmp = Random.Range(0,10000);

			// This is a roughly even split: 5001 of the 10000 rolls give a horizontal bar (long
			// width, thin height), and the rest give a vertical one with the dimensions swapped.
			if(tmp<=5000){
				LinesRects[i] = new Rect(Random.Range(0,Screen.width),
				                         Random.Range(0,Screen.height),
				                         Mathf.RoundToInt(Random.Range(Values[10].ParamValue,Screen.width + Values[6].ParamValue)),
				                         Mathf.RoundToInt(Random.Range(Values[11].ParamValue,Values[12].ParamValue)));
			}else{
				LinesRects[i] = new Rect(Random.Range(0,Screen.width),
				                         Random.Range(0,Screen.height),
				                         Mathf.RoundToInt(Random.Range(Values[11].ParamValue,Values[12].ParamValue)),
				                         Mathf.RoundToInt(Random.Range(Values[10].ParamValue,Screen.height + Values[7].ParamValue)));
			}

		}


		BinariesStrings = new string[Mathf.RoundToInt (Random.Range (Values [13].ParamValue, Values [14].ParamValue))];
		BinariesRects = new Rect[BinariesStrings.Length];		
		BinariesColors = new Color[BinariesStrings.Length];

		for(int i=0;i<BinariesStrings.Length;i++){
			BinariesColors[i] = GlitchScreenColors[Random.Range(0,GlitchScreenColors.Length-1)];

			BinariesRects[i] = new Rect(Random.Range(0,Screen.width),
			                            Random.Range(0,Screen.height),
			                            0,0);

			BinariesStrings[i] = string.Empty;

			int tmpp=0;

			// Each label is eight characters, each a coin flip between 0 and 1.
			for(int ii=0;ii<8;ii++){
				tmpp = Random.Range(0,10000);

				if(tmpp<=5000){
					BinariesStrings[i] += "0";
				}else{
					BinariesStrings[i] += "1";
				}
			}
		}


		// Sets how many frames Drawing lasts before DrawingM recycles the object.
		ScreenFrame = Time.frameCount + Mathf.RoundToInt(Random.Range (Values[0].ParamValue,Values[1].ParamValue));
		CurrState = Staters.Drawing;
	}


	void BootingM(){		
		if (Time.frameCount > ScreenFrame) {
			// Resetting the deadline to the current frame makes GlitchingM run its prep on the
			// next frame.
			ScreenFrame = Time.frameCount;
			CurrState = Staters.Glitching;
		}
	}

	//END OF FSM
}
