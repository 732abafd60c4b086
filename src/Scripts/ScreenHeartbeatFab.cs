/*
 * Plays a single pulse over a captured screenshot: the picture is drawn full-screen, grows about
 * its centre and fades out over a random duration, then the object goes back to the pool. It
 * follows the same Booting, Glitching, Drawing sequence as the glitch effect, but uses Values as
 * shared time slots: 2 holds the current time, 1 the pulse start and 0 its end. Slots 3–4 give the
 * duration range and 5–6 the growth in pixels.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenHeartbeatFab : MonoBehaviour {

	public int GuiDepth;
	public Color GuiColor;

	public Texture2D ScreenImager;

	private int ScreenFrame;
	
	private Color GlitchColorHolder;

	
	private Rect HeartbeatRect;

	public Color[] GlitchScreenColors;


	public List<FloatsBuilder> Values = new List<FloatsBuilder> ();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();


	public enum Staters{
		Booting,
		Glitching,
		Drawing,
	}
	public Staters CurrState;


	void OnEnable(){		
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
			HeartbeatDrawM ();
			break;		
		}
	}

	void HeartbeatDrawM(){
		GUI.DrawTexture(HeartbeatRect,ScreenImager);	
	}

	void UberM(){
		// Written before the state switch so that DrawingM compares against this frame's time.
		Values [2].ParamValue = Time.time;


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
		if (Values [2].ParamValue > Values [0].ParamValue) {
			ObjectPool.Recycle(transform);
		}else{
			// Progress runs from 0 to 1. With start 10, end 10.5 and now 10.25, tmp is 0.5, so the
			// image is half-grown and half-transparent.
			float tmp = Mathf.InverseLerp(Values [1].ParamValue, Values [0].ParamValue, Values [2].ParamValue);

			HeartbeatRect = new Rect(Screen.width/2 - (Screen.width+Values [5].ParamValue * tmp)/2,
			                         Screen.height/2 - (Screen.height+Values [6].ParamValue * tmp)/2,
			                         Screen.width + Values [5].ParamValue * tmp,
			                         Screen.height + Values [6].ParamValue * tmp);

			GuiColor.a = 1 - tmp;
		}
	}


	void GlitchingM(){		
		if (Time.frameCount > ScreenFrame) {
			GlitchPrepM ();
		}
	}

	void GlitchPrepM(){

		GlitchColorHolder = GlitchScreenColors[Random.Range(0,GlitchScreenColors.Length-1)];

		
		Values [1].ParamValue = Values [2].ParamValue;

		Values [0].ParamValue = Values [1].ParamValue + Random.Range (Values [3].ParamValue, Values [4].ParamValue);


		GuiColor.a = 1;


		HeartbeatRect = new Rect(Screen.width/2 - Screen.width/2,
		                         Screen.height/2 - Screen.height/2,
		                         Screen.width,
		                         Screen.height);


		CurrState = Staters.Drawing;
	}
	
	
	void BootingM(){		
		if (Time.frameCount > ScreenFrame) {
			ScreenFrame = Time.frameCount;
			CurrState = Staters.Glitching;
		}
	}
}
