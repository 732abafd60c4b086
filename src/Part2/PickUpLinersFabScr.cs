/*
 * Shows a pop-up box holding up to four text lines, copied from the item database each time the
 * object is enabled. The box eases a vertical offset to zero, holds for a random time, eases to a
 * leaving offset and then returns the object to the pool. Values is a table of floats addressed by
 * index and shared by Update, OnGUI and the helpers: 2 is the current time, 0 the hold end time, 1
 * the next box-frame time, 4 the live vertical offset, 3 its start value and 11 the line spacing.
 * Update moves the rect and advances the state each frame, and OnGUI draws from the resulting
 * CurrRect.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickUpLinersFabScr : MonoBehaviour
{
	ItemDatabase Baser;
	
	/// <summary>
	/// The constructor argument only sets capacity; OnEnable writes indexes 0 to 3 directly, so
	/// four entries must already exist, for example from serialized data.
	/// </summary>
	public List<string> Stringers=new List<string>(4);
	public List<FloatsBuilder> Values=new List<FloatsBuilder>();
	
	public int GuiDepther;
	public Rect MainRect;
	Rect CurrRect;
	
	public Texture2D[] BoxTextures;
	int CurrBoxer;
	
	public GUIStyle LettersStyle;
	
	public enum Staters{Downing,Holding,Leaving};
	public enum LineTypers{OneLiner,TwoLiner,ThreeLiner,FourLiner,Noner};
	public LineTypers LineTyper;
	public Staters CurrState;
	Matrix4x4 Matrixt;
	
	PlayerTrackingFunctions Trackingtong=new PlayerTrackingFunctions();
	
	void Awake ()
	{
		Baser = GameObject.FindWithTag ("Item Database").GetComponent<ItemDatabase> ();
		
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
	}
	
	void OnEnable ()
	{
		
		CurrBoxer=0;
		
		Stringers [0] = Baser.Liner1;
		Stringers [1] = Baser.Liner2;
		Stringers [2] = Baser.Liner3;
		Stringers [3] = Baser.Liner4;
		LineModeCheckerM ();
		Values [4].ParamValue = Values [3].ParamValue;
		RectUpdaterM();
		CurrState=Staters.Downing;
	}
	
	void Update ()
	{
		RectUpdaterM();
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		Values [2].ParamValue = Time.time;
		BoxUpdaterM ();
		switch (CurrState) {
		case Staters.Downing:
			// Once the offset reaches 0, the hold end is now plus a random value between Values 8
			// and 9; with the time at 10 and a range of 2 to 3, the box leaves at about 12 to 13.
			if(Trackingtong.LerpOffsetToM(ref Values [4].ParamValue,0f, Values [6].ParamValue, Values [5].ParamValue)){Values [0].ParamValue = Values [2].ParamValue + Random.Range (Values [8].ParamValue, Values [9].ParamValue); CurrState = Staters.Holding;}			
			break;
		case Staters.Holding:
			if(Values [2].ParamValue > Values [0].ParamValue){CurrState = Staters.Leaving;}
			break;
		case Staters.Leaving:
			// Values 7 is the leaving target; when it is reached the object goes back to the pool,
			// and the next OnEnable resets it.
			if(Trackingtong.LerpOffsetToM(ref Values [4].ParamValue, Values [7].ParamValue, Values [6].ParamValue, Values [5].ParamValue)){ObjectPool.Recycle<Transform>(transform);}
			break;
		}
	}
	
	
	void OnGUI ()
	{
		GUI.depth = GuiDepther;
		GUI.matrix = Matrixt;
		GUI.DrawTexture (new Rect (CurrRect.x, CurrRect.y + Values [12].ParamValue, CurrRect.width, CurrRect.height), BoxTextures [CurrBoxer]);
		LinesDrawerM();
	}
	
	void LinesDrawerM ()
	{
		switch (LineTyper) {
		case LineTypers.OneLiner:
			GUI.Label (CurrRect, Stringers [0], LettersStyle);
			break;
		case LineTypers.TwoLiner:
			GUI.Label (new Rect (CurrRect.x, CurrRect.y - (Values [11].ParamValue/2f), CurrRect.width, CurrRect.height), Stringers [0], LettersStyle);
			GUI.Label (new Rect (CurrRect.x, CurrRect.y + (Values [11].ParamValue/2f), CurrRect.width, CurrRect.height), Stringers [1], LettersStyle);
			break;
		case LineTypers.ThreeLiner:
			GUI.Label (new Rect (CurrRect.x, CurrRect.y - Values [11].ParamValue, CurrRect.width, CurrRect.height), Stringers [0], LettersStyle);
			GUI.Label (new Rect (CurrRect.x, CurrRect.y, CurrRect.width, CurrRect.height), Stringers [1], LettersStyle);
			GUI.Label (new Rect (CurrRect.x, CurrRect.y + Values [11].ParamValue, CurrRect.width, CurrRect.height), Stringers [2], LettersStyle);
			break;
		case LineTypers.FourLiner:
			GUI.Label (new Rect (CurrRect.x, CurrRect.y - (Values [11].ParamValue*1.5f), CurrRect.width, CurrRect.height), Stringers [0], LettersStyle);
			GUI.Label (new Rect (CurrRect.x, CurrRect.y - (Values [11].ParamValue*0.5f), CurrRect.width, CurrRect.height), Stringers [1], LettersStyle);
			GUI.Label (new Rect (CurrRect.x, CurrRect.y + (Values [11].ParamValue*0.5f), CurrRect.width, CurrRect.height), Stringers [2], LettersStyle);
			GUI.Label (new Rect (CurrRect.x, CurrRect.y + (Values [11].ParamValue*1.5f), CurrRect.width, CurrRect.height), Stringers [3], LettersStyle);
			break;
		}
	}
	
	void BoxUpdaterM ()
	{
		// Cycles the box texture: with three textures CurrBoxer goes 0, 1, 2, 0, advancing once
		// each time now passes the stored time, which then moves Values 10 seconds ahead.
		if (Values [2].ParamValue > Values [1].ParamValue) {
			if (CurrBoxer < BoxTextures.Length - 1){CurrBoxer++;
			}else{CurrBoxer=0;}
		    Values[1].ParamValue=Values [2].ParamValue + Values [10].ParamValue;
		}
	}
	
	void RectUpdaterM ()
	{
		CurrRect = new Rect(MainRect.x/2f-MainRect.width/2f,MainRect.y/2f-MainRect.height/2f+Values[4].ParamValue,MainRect.width,MainRect.height);
	}
	
	void LineModeCheckerM ()
	{
		// Counts entries not equal to the empty string, and null counts too; zero leaves Noner, so
		// no lines are drawn. Only the count matters, and the first N entries are drawn by
		// position.
		LineTyper = LineTypers.Noner;
		int Checker = 0;
		
		for (int i=0; i<Stringers.Count; i++) {
			if(Stringers[i]!=string.Empty){Checker=Checker+1;}
		}
		
		switch (Checker) {
		case 1:
			LineTyper = LineTypers.OneLiner;
			break;
		case 2:
			LineTyper = LineTypers.TwoLiner;
			break;
		case 3:
			LineTyper = LineTypers.ThreeLiner;
			break;
		case 4:
			LineTyper = LineTypers.FourLiner;
			break;
		}
	}
}
