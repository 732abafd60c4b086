/*
 * Plays this object's particle system only while the player's x lies within the collider's x span
 * widened by Offset on each side. Start captures that span and then destroys the box collider. The
 * player is looked up each frame until one is found.
 */
using UnityEngine;

public class FinalFightFigthAblerScr : MonoBehaviour {
		
	private float MinX;
	private float MaxX;
	public float Offset;

	private GameObject PlayerS;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	// Use this for initialization
	void Start () {
		// The bounds are read before Destroy, which removes the collider only at the end of the
		// frame.
		MinX = collider.bounds.min.x - Offset;
		MaxX = collider.bounds.max.x + Offset;
		particleSystem.Stop();
		particleSystem.Clear();
		Destroy(GetComponent("BoxCollider"));
	}
	
	// Update is called once per frame
	void Update () {
		AblingM();
	}
	
	void AblingM(){
		if(PlayerS == null){
			Trackingtong.PlayerFindingMethod2(ref PlayerS);	
		}
		else{
			var Pepper = PlayerS.transform.position.x;
			if(Pepper >= MinX && Pepper <= MaxX){
				if(!particleSystem.isPlaying){
					particleSystem.Play();
				}
			}
			else{
				if(particleSystem.isPlaying){
					particleSystem.Stop();
					particleSystem.Clear();
				}
			}
		}
	}
}
