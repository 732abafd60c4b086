/*
 * Sequences two helper objects. Start finds the player, caches both helper scripts, activates
 * SideSalsero and moves straight to SideSalseroOn, so Starting exists only during Start. Once
 * SideSalsero deactivates itself, BackSalsero is activated, and the sequence is Done when
 * BackSalsero reports AtTop.
 */
using UnityEngine;

public class FinalFightSalseroScr : MonoBehaviour {
	
	public GameObject MrStitches;
	
	public GameObject SideSalsero;
	public FinalSideSalseroScr SideSalseroScr;
	public GameObject BackSalsero;
	public FinalBackSalseroScr BackSalseroScr;
	
	#region PlayerVariables
	public GameObject PlayerS;
	public Explore_Movement Explorer;
	#endregion PlayerVariables
	
	public enum Staters{
		Starting,
		SideSalseroOn,
		BackSalseroOn,
		Done
	}
	public Staters CurrState;
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	// Use this for initialization
	void Start () {
		CurrState = Staters.Starting;
		Trackingtong.PlayerFindingMethod2(ref PlayerS);
		Explorer = PlayerS.GetComponent<Explore_Movement>();
		
		// These public fields are overwritten here from the assigned GameObjects, so values set in
		// the inspector do not persist.
		SideSalseroScr = SideSalsero.GetComponent<FinalSideSalseroScr>();
		BackSalseroScr = BackSalsero.GetComponent<FinalBackSalseroScr>();
	
		SideSalsero.SetActive(true);
		CurrState = Staters.SideSalseroOn;
	}
	
	// Update is called once per frame
	void Update () {
		UberM();
	}
	
	#region PathfindingMethods
	void UberM(){
		switch (CurrState){
		case Staters.Starting:
			break;
		case Staters.SideSalseroOn:
			SideSalseroOnM();
			break;
		case Staters.BackSalseroOn:
			BackSalseroOnM();
			break;
		case Staters.Done:
			break;
		}
	}
	
	void BackSalseroOnM(){
		if(BackSalseroScr.CurrState == FinalBackSalseroScr.Staters.AtTop){
			CurrState = Staters.Done;
		}
	}
	void SideSalseroOnM(){
		// Relies on the side helper switching itself off. activeInHierarchy is also false if a
		// parent is inactive.
		if(!SideSalsero.activeInHierarchy){
			BackSalsero.SetActive(true);
			CurrState = Staters.BackSalseroOn;
		}
	}
	#endregion PathfindingMethods			
}
