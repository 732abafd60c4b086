/*
 * On each enable, damages the player once if it is within ExplRadius, spawns the particle prefab
 * and every FireShockwaves prefab at this point, and returns itself to the pool straight away. Its
 * whole effect therefore happens inside OnEnable. The Created flag makes pool creation and the
 * player lookup run only the first time.
 */
using UnityEngine;

public class GregStopImpactFabScr : MonoBehaviour {

	private GameObject PlayerS;
	public int Damager;
	public float ExplRadius, ExplForce;
	private bool Created = false;
	public Component ParticlerFab;
	public Component[] FireShockwaves;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnEnable(){
		if(Created == false){
			ObjectPool.CreatePool(ParticlerFab);
			for (int a = 0; a < FireShockwaves.Length; a++){
				ObjectPool.CreatePool(FireShockwaves[a]);
			}		
			PlayerS = Trackingtong.PlayerFindingMethod3();
			Created = true;
		}
		// The player's Z is used so that a depth difference cannot keep the overlap test from
		// finding the player.
		Vector3 PositionChooser = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, PlayerS.transform.position.z);
		Collider[] PlayerCheker = Physics.OverlapSphere(PositionChooser, ExplRadius);
		if(PlayerCheker.Length > 0){
			for (int a = 0; a < PlayerCheker.Length; a++){
				if(PlayerCheker[a].gameObject != null){
					if(PlayerCheker[a].gameObject == PlayerS){
						Trackingtong.PlayerDamageAndExplosionToss(PositionChooser, PlayerS, Damager, ExplForce, ExplRadius);
						// Stopping at the first match applies damage once, even if the player has
						// more than one collider in range.
						break;
					}
				}
			}
		}
		ObjectPool.Spawn(ParticlerFab, PositionChooser);
		for (int b = 0; b < FireShockwaves.Length; b++){
			ObjectPool.Spawn(FireShockwaves[b], PositionChooser);
		}
		ObjectPool.Recycle(this.transform);
	}
}
