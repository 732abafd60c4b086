/*
 * Creates a pool for MoverFab on Start, and SpawnThemAtM spawns one from it at the given position.
 */
using UnityEngine;

public class HandyChasePartsHolder : MonoBehaviour {
	public Component MoverFab;

	void Start () {
		ObjectPool.CreatePool(MoverFab);
	}
	
	public void SpawnThemAtM(Vector3 Pooser){
		ObjectPool.Spawn(MoverFab, Pooser);
	}
}
