/*
 * Animates a boss health bar as a state machine. Rising slides BaseRect up to Values[5], Starting
 * fills the bar from empty up to the boss's health fraction, and Active tracks that fraction each
 * frame. Falling slides back down to the starting y saved in Values[3] and then disables the
 * component. Values is read by index up to 10, so it needs at least 11 entries, and Icons needs at
 * least 2.
 */
using UnityEngine;
using System.Collections.Generic;

	public class GeneralBossHealhGuiScr : MonoBehaviour {
	public enum Staters{Rising,Starting,Active,Ending,Falling}
	public Staters CurrState;
	
	private BossHealthPointsScript BossLife;
	public Rect BaseRect;
	public Matrix4x4 Matrixt;
	
	public List <FloatsBuilder> Values = new List <FloatsBuilder>();
	public List <IconAndRectBuild> Icons = new List <IconAndRectBuild>();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	
	private void Start () 
		{
		BossLife = GetComponent<BossHealthPointsScript>();
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		// Saves the starting height so FallingM knows where to stop.
		Values[3].ParamValue = BaseRect.y;
		CurrState = Staters.Rising;
		}
	
	private void Update () 
		{
		// Recomputed every frame so the GUI matrix follows screen changes.
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		switch(CurrState)
			{
    		case Staters.Rising:
    		RisingM();
			break;
			case Staters.Starting:
   			StartingM();
    		break;
    		case Staters.Active:
    		ActiveM();
    		break;
    		case Staters.Falling:
    		FallingM();
    		break;
			}
		}
		
		private void OnGUI()
		{
		GUI.matrix = Matrixt;
		switch(CurrState)
			{
    		case Staters.Rising:
    		DrawMeM(Icons[0]);
			break;
			case Staters.Starting:
   			DrawMeM2(Icons[1]);
   			DrawMeM(Icons[0]);
    		break;
    		case Staters.Active:
    		DrawMeM2(Icons[1]);
    		DrawMeM(Icons[0]);
    		break;
    		case Staters.Falling:
    		DrawMeM(Icons[0]);
    		break;
			}
			
		}
		
		
		private void DrawMeM2(IconAndRectBuild ToDraw)
		{
		Rect TempRect;
		TempRect = new Rect(BaseRect.x+ToDraw.Recter.x,BaseRect.y + ToDraw.Recter.y,BaseRect.width+ToDraw.Recter.width,BaseRect.height+ToDraw.Recter.height);
		// The fill is shifted right by Values[10] times the missing fraction: with 0.25 health
		// left and Values[10] at 100 it moves 75 units.
		GUI.DrawTexture(new Rect(			 
						  TempRect.x+(Values[10].ParamValue * (1-((CurrState == Staters.Active)?Values[7].ParamValue:Values[6].ParamValue))),
						  TempRect.y/2 - TempRect.height/2,
						  TempRect.width,
						  TempRect.height 
						 ),ToDraw.Texturer);
		}
		
		private void DrawMeM(IconAndRectBuild ToDraw)
		{
		Rect TempRect;
		TempRect = new Rect(BaseRect.x+ToDraw.Recter.x,BaseRect.y + ToDraw.Recter.y,BaseRect.width+ToDraw.Recter.width,BaseRect.height+ToDraw.Recter.height);
		GUI.DrawTexture(new Rect(			 
						  TempRect.x/2 - TempRect.width/2,
						  TempRect.y/2 - TempRect.height/2,
						  TempRect.width,
						  TempRect.height 
						 ),ToDraw.Texturer);
		}
		
		private void FallingM()
			{
			if(BaseRect.y >= Values[3].ParamValue){enabled = false;}else{BaseRect.y += Values[4].ParamValue;}
			}
		
		private void ActiveM()
			{
			// InverseLerp clamps to 0–1, so 300 of 1200 HP gives 0.25.
			Values[7].ParamValue = Mathf.InverseLerp(0,BossLife.MaxHp,BossLife.CurrentHp);
			if(BossLife.CurrentHp <= 0){CurrState = Staters.Falling;}
			// Fill width is the frame width times the health fraction times the Values[9] scale.
			Icons[1].Recter.width = Icons[0].Recter.width * Values[7].ParamValue * Values[9].ParamValue;
				
			}
		private void StartingM()
			{
			Values[7].ParamValue = Mathf.InverseLerp(0,BossLife.MaxHp,BossLife.CurrentHp);
			// Values[6] grows by Values[8] each frame until it reaches the health fraction; a step
			// of 0.02 toward 0.5 takes about 25 frames.
			if(Values[6].ParamValue >= Values[7].ParamValue){Values[6].ParamValue =Values[7].ParamValue ; CurrState = Staters.Active;}else{Values[6].ParamValue += Values[8].ParamValue;}
			Icons[1].Recter.width = Icons[0].Recter.width * Values[6].ParamValue * Values[9].ParamValue;
			}
			
		private void RisingM()
			{
			if(BaseRect.y <= Values[5].ParamValue){Values[6].ParamValue = 0;CurrState = Staters.Starting;}else{BaseRect.y -= Values[4].ParamValue;}
			}
	}
