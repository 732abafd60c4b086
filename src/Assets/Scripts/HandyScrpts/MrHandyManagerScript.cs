using UnityEngine;

public class MrHandyManagerScript : MonoBehaviour {
	//"Mr Handy Manager": brings Mr Handy into the scene as the last one left it (prefs "ActiveMrHandy", "MrHandyLife"),
	//and shows or hides him for the others.
	
	public GameObject MrHandy;
	public MrHandyCharacterScript HandyManScript;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void Awake () {
		HandyManScript = MrHandy.GetComponent<MrHandyCharacterScript>();
		HandyManScript.CandleLifeTime = PlayerPrefs.GetInt("MrHandyLife");
		if(PlayerPrefs.GetInt("ActiveMrHandy") == 1){
			ActivateHandyM();
		}else{
			MrHandy.SetActive(false);
		}
	}
	
	public void ActivateHandyM(){
		if(!MrHandy.activeInHierarchy){
			GameObject PlayerS = Trackingtong.PlayerFindingMethod3();
			if(PlayerS != null){
				MrHandy.transform.position = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y, MrHandy.transform.position.z);
			}
			HandyManScript.CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
			MrHandy.SetActive(true);
		}
	}
	
	public void DeactivateHandyM(){
		if(MrHandy.activeInHierarchy){
			MrHandy.SetActive(false);
		}
	}
}
