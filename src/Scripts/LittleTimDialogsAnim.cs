/*
 * Runs a character's scripted dialog scene. Start disables three player GUI components and enables
 * DialogScript after half a second. Update plays an idle clip chosen by the speaker's name. Once
 * DialogScript is disabled, it plays FinalAnimation, glides toward TargetPosition and starts
 * WaitToDisp once. WaitToDisp restores the GUI and camera follow, then after a further delay plays
 * the sound, enables the extra objects, returns the player to Exploring and recycles this object
 * if Disappears is set.
 */
using UnityEngine;
using System.Collections;

public class LittleTimDialogsAnim : MonoBehaviour {

	tk2dSpriteAnimator Animal;
	bool StartedDialog;
	bool StartedDisp;
	public Vector3 TargetPosition;
	public float Speed;
	public AudioClip HitsSound;
	public GameObject[] ObjectsToEnable;
	public string FinalAnimation;
	public bool Disappears;
	GameObject PlayerS;
	void Start() {
		PlayerS = GameObject.Find("Main Character(Clone)");
		PlayerS.GetComponent<GuiCharacterElements>().enabled = false;
		PlayerS.GetComponent<GuiCharacterElements2>().enabled = false;
		PlayerS.GetComponent<GuiCharacterElements3>().enabled = false;
		Animal = GetComponent<tk2dSpriteAnimator>();
		StartedDialog = false;
		StartedDisp = false;
		StartCoroutine(DialogStarter());
	}

	IEnumerator WaitToDisp() {
		yield return new WaitForSeconds (0.5f);
		PlayerS.GetComponent<GuiCharacterElements>().enabled = true;
		PlayerS.GetComponent<GuiCharacterElements2>().enabled = true;
		PlayerS.GetComponent<GuiCharacterElements3>().enabled = true;
		GameObject.Find("Main Camera").GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
		yield return new WaitForSeconds (2.2f);
		if(HitsSound != null)
			audio.PlayOneShot(HitsSound);
		if(ObjectsToEnable.Length > 0) {
			for(int i = 0; i < ObjectsToEnable.Length; i++) {
				ObjectsToEnable[i].SetActive(true);
			}
		}
		GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;

		if(Disappears) {
			ObjectPool.Recycle<LittleTimDialogsAnim>(this);
		}
	}

	IEnumerator DialogStarter() {
		yield return new WaitForSeconds (0.5f);
		GetComponent<DialogScript>().enabled = true;
	}
	// Update is called once per frame
	void Update () {
		if(StartedDialog) {
			if(GetComponent<DialogScript>().Name == "Tim") {
				Animal.Play("Tim Tim Idle");
			}
			if(GetComponent<DialogScript>().Name == "Timbolt") {
				Animal.Play("Tim Timbolt Idle");
			}
		}
		// StartedDialog marks that the dialog has begun, so the disabled check below cannot fire
		// before the dialog has ever run.
		if (!StartedDialog && GetComponent<DialogScript>().enabled == true) {
			StartedDialog = true;
		}
		if (StartedDialog && GetComponent<DialogScript>().enabled == false) {
			if(!Animal.IsPlaying(FinalAnimation)) {
				Animal.Play(FinalAnimation);
			}
			if (!StartedDisp) {
				StartedDisp = true;
				StartCoroutine(WaitToDisp());
			}
			if (transform.position != TargetPosition) {
				// Each frame moves a share of Speed times deltaTime of the remaining distance, so
				// the motion eases out as it nears the target.
				transform.Translate((TargetPosition - transform.position) * Speed * Time.deltaTime, Space.World);
			}
		}
	}
}
