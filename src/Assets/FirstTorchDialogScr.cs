using UnityEngine;

public class FirstTorchDialogScr : MonoBehaviour {
	public GameObject	TorchFire;	//	If this goes white speak
	public GameObject	DialogObjt;	//	To do the effect of dialogging without the dialogging process
	// Use this for initialization
	void Start () {
		
	}
	PlayerTrackingFunctions	Trackingtong = new PlayerTrackingFunctions();
	// Update is called once per frame
	void Update () {
		//	If the light is no on
		if(TorchFire.activeInHierarchy == true){
			GameObject	Heroicus = Trackingtong.PlayerFindingMethod3();
			Explore_Movement	Explorer = Heroicus.GetComponent<Explore_Movement>();
			//	The effect of talking is ragdoll
			if(Explorer.GroundBelow == true){
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				DialogObjt.transform.position = Heroicus.transform.position;
				DialogObjt.GetComponent<DialogScript>().enabled = true;
				enabled = false;
			}
		}
	}
}
