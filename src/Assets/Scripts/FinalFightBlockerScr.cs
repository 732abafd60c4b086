/*
 * Acts as a one-time interaction point. While the player is inside its trigger, the action icon
 * shows, and once the player can interact it calls Manager.MakeFinalBlowConv and switches to
 * Unuseable, which keeps the icon hidden from then on.
 */
using UnityEngine;

public class FinalFightBlockerScr : MonoBehaviour {

	public StitchesFinalFightManager Manager;
	
	public GameObject ActionIcon;
	
	#region PlayerVariables
	private bool PlayerHere;
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	#endregion PlayerVariables
	
	public enum Staters{
		Useable,
		Unuseable
	}
	public Staters CurrState;
	/// <summary>
	/// Compares against the player object found in Start, so colliders of any other object are
	/// ignored.
	/// </summary>
	void OnTriggerEnter(Collider Detektor){
		if(Detektor.gameObject == PlayerS){
			PlayerHere = true;
		}	
	}
	void OnTriggerExit(Collider Detektor){
		if(Detektor.gameObject == PlayerS){
			PlayerHere = false;
		}	
	}
	void Start () {
		Trackingtong.PlayerFindingMethod2(ref PlayerS);
		Explorer = PlayerS.GetComponent<Explore_Movement>();
		PlayerHere = false;
		
		CurrState = Staters.Useable;
	}
	
	// Update is called once per frame
	void Update () {
		switch (CurrState){
		case Staters.Useable:
			Trackingtong.ActionIconEnabler(this.ActionIcon, this.PlayerHere);
			// The state change on the same frame stops the conversation from being started a
			// second time.
			if(PlayerHere && Trackingtong.CheckIfCanInteract(this.Explorer)){
				Manager.MakeFinalBlowConv();
				CurrState = Staters.Unuseable;
			}
			break;
		case Staters.Unuseable:
			Trackingtong.ActionIconEnabler(this.ActionIcon, false);
			break;
		}
	}
}
