using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Full-screen recording overlay. It draws until Update fades it and disables the component.
/// </summary>
public class FactoryCameraRecScr : MonoBehaviour {

	//ENUUUUMS
	public enum Staters{
		Drawing,
		Fading,
		Faded
	}//FIN ENUUUUM
	//ENUUUUMS

	//PUBLIC PARAMETERS - UNITY RELATED
	public float MinDisappearTime;
	public float MaxDisappearTime;

	public int GuiLayer;
	public Color GuiColor;

	public List<IconAndRectBuild> IconDrawers = new List<IconAndRectBuild>();
	public List<TextAndRectBuilder> TextDrawers = new List<TextAndRectBuilder>();
	//PUBLIC PARAMETERS - UNITY RELATED
	
	//STATE TRACKERS
	public Staters CurrState;
	//STATE TRACKERS

	//PRIVATE PARAMETERS - Intiernal Handlers
	private bool DrawDot = true;
	private Matrix4x4 Matrixter;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	//PRIVATE PARAMETERS - Intiernal Handlers

	void Start(){//Name Changing Method

		// Always starts fully opaque, whatever alpha the inspector holds.
		GuiColor.a = 1f;
		StartCoroutine(RecTitiler());
		// After a random delay between MinDisappearTime and MaxDisappearTime seconds, the overlay
		// starts fading.
		StartCoroutine(WaitToFade());
	}//FIN Name changing Method

	

	void Update(){

		if(CurrState == Staters.Fading){
			if(GuiColor.a > 0f){
				// The fade is per frame, not per second: 1 to 0 takes 100 frames, whatever the
				// frame rate.
				GuiColor.a -= 0.01f;
			}else{
				// A disabled component gets no more OnGUI calls, so the overlay disappears while
				// CurrState stays Fading.
				enabled = false;
			}//FIN IFELSE
		}//FIN IF

	}//FIN Update

	void OnGUI () {//Name Changing Method
		
		if(CurrState != Staters.Faded){
			
			//START OF MATRIX CODE

			if(Matrixter != Trackingtong.ScreenMatrixAdjuster(Matrixter)){
				// On a frame where the matrix changed, it is only updated and nothing is drawn.
				Matrixter = Trackingtong.ScreenMatrixAdjuster(Matrixter);
			}else{


				GUI.depth = GuiLayer;//for Gui layerings.
				GUI.color = GuiColor;//color changing variablle
				// The background fills the raw screen in pixels; everything after this is drawn
				// under the scaled matrix.
				GUI.matrix = Matrix4x4.identity;
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),IconDrawers[0].Texturer);
				
				GUI.matrix = Matrixter;
				DrawTexture(1);
				DrawTexture(2);
				DrawTexture(3);
				DrawTexture(4);

				if(DrawDot == true){
					DrawTexture(5);
				}//FIN IF

				DrawText(0);
				DrawText(1);
				// Rounds to two decimals; for example, 12.3456 shows as 12.35.
				DrawText(3,(Mathf.Round(Time.time * 100f)/100f).ToString());
				DrawText(4,System.DateTime.Today.ToString());

			}//FIN IFELSE

			//END OF MATRIX CODE


		}//FIN IF
		
	}//FIN method
	void DrawTexture(int Index){
		GUI.DrawTexture(IconDrawers[Index].Recter,IconDrawers[Index].Texturer);
	}//FIN M
	void DrawText(int Index){
		GUI.Label(TextDrawers[Index].DrawRect,TextDrawers[Index].ParamText,TextDrawers[Index].TextStyle);
	}//FIN M


	void DrawText(int Index,string Content){
		GUI.Label(TextDrawers[Index].DrawRect,Content,TextDrawers[Index].TextStyle);
	}//FIN M
	IEnumerator WaitToFade(){
		yield return new WaitForSeconds(Random.Range(MinDisappearTime,MaxDisappearTime));
		CurrState = Staters.Fading;
	}//FIN M
	IEnumerator RecTitiler(){



		// The dot toggles every 0.8 s, with each pass starting a fresh coroutine.
		DrawDot = !DrawDot;

		yield return new WaitForSeconds(0.8f);

		StartCoroutine(RecTitiler());

	}//FIN M
}//FIN CLASS
