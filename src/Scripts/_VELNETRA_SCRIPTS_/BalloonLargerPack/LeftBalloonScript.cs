/*
 * Shows a speech balloon for half a second, then deactivates itself. Its sprite name is picked at
 * random from the list that matches the enemy's Masochist flag.
 */
using UnityEngine;
using System.Collections;

public class LeftBalloonScript : MonoBehaviour {
	
	public GameObject Enemy;
	private int Selector;
	public string[] NormalBalloons;
	public string[] MasoBalloons;
	
	
	private IEnumerator Dissapear() {
			yield return(new WaitForSeconds(0.5f));
			gameObject.SetActive(false);
		}
		
		void OnEnable() {
			
			StartCoroutine(Dissapear());
			if(Enemy.GetComponent<EnemyHealthPointsScript>().Masochist == false) {
				// Random.Range with ints excludes the upper bound, giving 0 to Length-1, so the
				// chosen array must hold at least one name.
				Selector = Random.Range(0, NormalBalloons.Length);
			}
			if(Enemy.GetComponent<EnemyHealthPointsScript>().Masochist == true) {
				Selector = Random.Range(0, MasoBalloons.Length);
			}
			if(Enemy.GetComponent<EnemyHealthPointsScript>().Masochist == false) {
				GetComponent<tk2dSprite>().SetSprite(NormalBalloons[Selector]);
			}
			if(Enemy.GetComponent<EnemyHealthPointsScript>().Masochist == true) {
				GetComponent<tk2dSprite>().SetSprite(MasoBalloons[Selector]);
			}
		
		}
}
