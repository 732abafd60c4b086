/*
 * When the player is in the trigger while Active, the target sprite snaps to opaque black and the
 * listed objects are deactivated. Update then adds FadeSpeed to r, g and b every frame until blue
 * reaches 1, then deactivates this object.
 */
using UnityEngine;

public class UnfaderScript : MonoBehaviour {
	public bool Active;
	public tk2dSprite TargetSprite;
	public float FadeSpeed;
	public GameObject[] Disables;
	
	void OnTriggerStay(Collider Detektor){
		if(Active && Detektor.gameObject.tag == "Player"){
			TargetSprite.color = new Color(0,0,0,1);
			if(Disables.Length > 0){
				for(int a=0;a<Disables.Length;a++){
					Disables[a].SetActive(false);
				}
			}
			// Disarms the trigger so the blackout happens only once and the fade in Update can
			// begin.
			Active = false;
		}
	}
	// Use this for initialization
	void Start () {
		Active = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(!Active){
			if(TargetSprite.color.b <1){
				TargetSprite.color = new Color(TargetSprite.color.r + FadeSpeed,TargetSprite.color.g + FadeSpeed,TargetSprite.color.b + FadeSpeed,1);
			}
			else{
				gameObject.SetActive(false);
			}
		}
	}
}
