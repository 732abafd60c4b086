/*
 * A one-time dialog trigger. Start deactivates it unless DialogPref holds a nonzero value. A touch
 * by an exploring player enables DialogScript and stores 0 in the preference. Update then keeps
 * the object on the player, and when the dialog closes it activates EnableObjects and recycles
 * itself.
 */
using UnityEngine;

public class FallingSceneDialogScr : MonoBehaviour {

	//Track
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	//Single Player Determiners
	public string DialogPref;
	private bool Used;
	private bool startteddialog;

	//Objt Enabler
	public bool Enables;
	public GameObject[] EnableObjects;

	void OnTriggerEnter(Collider Toucher){
		// Player is the component that Update resolves. Used blocks a second start during the same
		// run.
		if (Toucher.gameObject.tag == "Player" && Player.Over_State == Explore_Movement.Player_States.Exploring && !Used){
			((DialogScript)GetComponent("DialogScript")).enabled = true;
			Used = true;

			PlayerPrefs.SetInt(DialogPref,0);

			startteddialog = false;
		}
	}

	void Start () {
		Used = false;
		if (PlayerPrefs.GetInt(DialogPref) == 0){
			this.gameObject.SetActive(false);
		}
	}

	//-----Player Singleton
	private GameObject PlayerS;
	private Explore_Movement Player;

	void Update () {
		if (!startteddialog && ((DialogScript)GetComponent("DialogScript")).enabled){
			startteddialog = true;
		}
		if (startteddialog){
			// Only x and y follow the player, so the object keeps its own depth.
			transform.position = new Vector3(PlayerS.transform.position.x,PlayerS.transform.position.y,transform.position.z);
			if (!((DialogScript)GetComponent("DialogScript")).enabled){
				if (Enables && EnableObjects.Length > 0){
					for (int i = 0; i < EnableObjects.Length;i++){
						EnableObjects[i].SetActive(true);
					}
				}
			ObjectPool.Recycle(this);
			}
		}
		// The lookup takes two frames: the first finds the player object and the next takes its
		// Explore_Movement.
		if (PlayerS == null){
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}
		else if (Player == null){
			Player = PlayerS.GetComponent<Explore_Movement>();
		}
	}
}
