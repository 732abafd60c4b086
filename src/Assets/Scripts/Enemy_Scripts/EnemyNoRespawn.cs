/*
 * Keeps a defeated enemy from reappearing: Start recycles it to the pool when EnemySpawnPref reads
 * 0, as a missing key also does, and in AllInOne mode Update writes 0 once DeadEnemyScript is
 * enabled.
 */
using UnityEngine;

public class EnemyNoRespawn : MonoBehaviour {
	public enum Modest {AllInOne, JustDeactivates};
	public string EnemySpawnPref;
	public Modest Modesting;
	void Start () {
		switch(Modesting){
		case Modest.AllInOne:
			if(PlayerPrefs.GetInt(EnemySpawnPref) == 0){
				ObjectPool.Recycle(this);
			}
			break;
		case Modest.JustDeactivates:
			if(PlayerPrefs.GetInt(EnemySpawnPref) == 0){
				ObjectPool.Recycle(this);
			}
			break;
		}
	}
	void Update () {
		switch(Modesting){
		case Modest.AllInOne:
			if(GetComponent<DeadEnemyScript>().enabled == true){
				PlayerPrefs.SetInt(EnemySpawnPref, 0);
			}
			break;
		}
	}
}
