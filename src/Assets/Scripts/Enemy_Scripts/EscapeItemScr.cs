/*
 * Fades a full-screen texture in over the screen and then loads SceneToLoad. Start caches the
 * movement component and three GUI components from this GameObject and sets Idling, which does
 * nothing. Once CurrState is set to Fading, each frame locks the player in Interacting, hides the
 * GUI and raises alpha by FadeSpeed.
 */
using UnityEngine;

public class EscapeItemScr : MonoBehaviour {
	public enum Staters {Idling, Fading};
	public Staters CurrState;
	//
	// Transit Section
	public string SceneToLoad;
	//
	// Fader Section
	public Texture2D Filter;
	public float FadeSpeed;
	private Color GuiColorer = Color.white;
	//
	// Stat Change Section
	private Explore_Movement Explorer;
	private GuiCharacterElements Guier1;
	private GuiCharacterElements2 Guier2;
	private GuiCharacterElements3 Guier3;

	void Start () {
		CurrState = Staters.Idling;
		GuiColorer.a = 0f;
		Explorer = GetComponent<Explore_Movement>();
		Guier1 = GetComponent<GuiCharacterElements>();
		Guier2 = GetComponent<GuiCharacterElements2>();
		Guier3 = GetComponent<GuiCharacterElements3>();
	}
	void Update () {
		UberM();
	}
	void OnGUI(){
		if(CurrState == Staters.Fading){
			GUI.depth = 0;
			GUI.color = GuiColorer;
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Filter);
		}
	}
	private void UberM(){
		switch (CurrState) {
		case Staters.Idling:

			break;
		case Staters.Fading:
			FadingM();
			break;
		}
	}
	//
	// Methods Used
	//
	private void FadingM(){
		if(Explorer.Over_State != Explore_Movement.Player_States.Interacting){
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
		if(Guier3.enabled == true){
			Guier1.enabled = false;
			Guier2.enabled = false;
			Guier3.enabled = false;
		}
		// With FadeSpeed 0.05 the alpha reaches 1 after about 20 frames and the scene loads; with
		// a FadeSpeed of zero it never loads.
		if(GuiColorer.a < 1f){
			GuiColorer.a += FadeSpeed;
		}else{
			Application.LoadLevel(SceneToLoad);
		}
	}
}
