/*
 * Coordinates the combat ability unlock pieces. It first finds the player object and its
 * Explore_Movement, then idles until an abler is started. It then waits for every abler to settle
 * and refreshes the player's combat options. While idle, if every abler is inactive in the
 * hierarchy and the particles have finished, it deactivates its own GameObject. Ablers call
 * ActivateParticlerM for their burst and sound.
 */
using UnityEngine;

public class CombatLimitersManagerScr : MonoBehaviour {
	//*******Passed scripts stuff
	public GameObject Particler;
	public AudioClip ShineSound;
    public CombatObjtAblerScr SwordAbler;
    public CombatObjtAblerScr HammerAbler;
    public CombatObjtAblerScr SlingAbler;
    public CombatObjtAblerScr JumpAbler;
    public CombatObjtAblerScr ShieldAbler;
    public CombatObjtAblerScr DuckAbler;
    public CombatObjtAblerScr TalkAbler;
    public CombatObjtAblerScr PotionAbler;
	
	//*******state stuff
	public enum Staters {
		Idle, 
		AwaitingAbler
	}
	public Staters CurrState;

	//********other states
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


	void Start () {
	}

	void Update () {
		UberM ();
	}

	private void UberM (){
		// Lookup spans two frames at least: first the player GameObject, then its
		// Explore_Movement. No state logic runs until both exist.
		if (Explorer == null){
			if (PlayerS == null){
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			} else {
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		} else {
			switch (CurrState){
			case Staters.Idle:
				// Pressing L starts the jump abler straight from Idle.
				if (Input.GetKeyDown(KeyCode.L)){
					ActivateOne(JumpAbler);
				}
				DisablerM();
				break;
			case Staters.AwaitingAbler:
				AwaitingAblingM();
				break;
			}
		}
	}

	public void ActivateParticlerM (Vector3 AtPos, Color FeedColor){
		// The burst sits 4 units from AtPos, opposite this object's forward direction.
		Vector3 Tir = AtPos + (-transform.forward * 4);
		Particler.transform.position = Tir;
		Particler.particleSystem.startColor = FeedColor;
		Particler.particleSystem.Play();
		Trackingtong.PlayOneShotOnSecondary(ShineSound);
	}

	public void ActivateOne (CombatObjtAblerScr ToActivate) {
		ToActivate.MakeBootM();
		CurrState = Staters.AwaitingAbler;
	}

	private void AwaitingAblingM (){
		// Inactive, Done and FindingObjt all count as settled, so only an abler that is fading or
		// flashing holds the manager in AwaitingAbler.
		if (CheckScrM(SwordAbler) && CheckScrM(HammerAbler) && CheckScrM(SlingAbler) && CheckScrM(JumpAbler) && CheckScrM(DuckAbler) && CheckScrM (ShieldAbler)
		    && CheckScrM(TalkAbler) && CheckScrM(PotionAbler)){
			Explorer.CombatUseRefreshM();
			CurrState = Staters.Idle;
		}
	}

	private bool CheckScrM (CombatObjtAblerScr ToCheck){
		bool TR = false;
		if (ToCheck.CurrState == CombatObjtAblerScr.Staters.Inactive || ToCheck.CurrState == CombatObjtAblerScr.Staters.Done || ToCheck.CurrState == CombatObjtAblerScr.Staters.FindingObjt){
			TR = true;
		}
		return TR;
	}

	private void DisablerM (){
		if (!SwordAbler.gameObject.activeInHierarchy && !HammerAbler.gameObject.activeInHierarchy && !SlingAbler.gameObject.activeInHierarchy 
		    && !JumpAbler.gameObject.activeInHierarchy && !ShieldAbler.gameObject.activeInHierarchy && !DuckAbler.gameObject.activeInHierarchy
		    && !TalkAbler.gameObject.activeInHierarchy && !PotionAbler.gameObject.activeInHierarchy && !Particler.particleSystem.IsAlive()){
			gameObject.SetActive(false);
		}
	}
}
