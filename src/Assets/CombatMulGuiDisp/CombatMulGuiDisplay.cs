/*
 * While the player is fighting, draws the icon for the current note count: a count of 3 shows
 * Icons[2], and a count of zero draws nothing.
 */
using UnityEngine;

public class CombatMulGuiDisplay : MonoBehaviour {

	public Texture2D[] Icons;
	public Rect DrawRect;

	private Explore_Movement Explorer;

	void Start(){
		Explorer = GetComponent<Explore_Movement>();
	}

	void OnGUI () {
		if (Explorer.Over_State == Explore_Movement.Player_States.Fighting && Explorer.NotesCounter > 0){
			GUI.DrawTexture(DrawRect, Icons[Explorer.NotesCounter - 1]);
		}
	}
}
