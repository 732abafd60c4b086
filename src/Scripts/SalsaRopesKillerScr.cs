/*
 * Each frame, once past DropPos on x, it disables its own collider and VineToClimbScript and calls
 * the explorer's jump; once past KillPos it returns itself to the pool.
 */
using UnityEngine;

public class SalsaRopesKillerScr : MonoBehaviour {
	public float DropPos;
	public float KillPos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if((transform.position.x) > DropPos){
			VineToClimbScript tempCast = (VineToClimbScript)GetComponent<VineToClimbScript>();
			// The enabled check makes the release happen only once, because this same block then
			// disables the script.
			if(tempCast.enabled){
				collider.enabled = false;
				tempCast.enabled = false;
				tempCast.Explorer.GroundJumpingPressMethod3();
			}
		}
		if((transform.position.x) > KillPos){
			ObjectPool.Recycle<SalsaRopesKillerScr>(this);
		}
		
	}
}
