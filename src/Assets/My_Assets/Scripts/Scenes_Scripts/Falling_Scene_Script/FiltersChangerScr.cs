/*
 * Chooses the transition filter texture for the listed same-scene doors: black while the player is
 * above this object, white while at or below it.
 */
using UnityEngine;

public class FiltersChangerScr : MonoBehaviour {

	private Transform PlayerS;
	public Texture2D WhiteFilter;
	public Texture2D BlackFilter;

	//----
	public SameSceneDoorScript [] Scripters;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Update () {
		if (PlayerS == null){
			PlayerS = Trackingtong.PlayerFindingMethod3().transform;
		}
		else if (PlayerS.position.y > transform.position.y){
			MakeFiltersM(BlackFilter);
		}
		else{
			MakeFiltersM(WhiteFilter);
		}
	}

	private void MakeFiltersM(Texture2D FIltor){
		// The last door's texture serves as the check for a needed change. Doors that are not
		// Idling keep the texture they have.
		if (Scripters.Length > 0 && Scripters[Scripters.Length-1].BlackFilter != FIltor){
			for (int i = 0; i < Scripters.Length; i++){
				if (Scripters[i].CurrState == SameSceneDoorScript.TeleporterStates.Idling){
					Scripters[i].BlackFilter = FIltor;
				}
			}
		}
	}
}
