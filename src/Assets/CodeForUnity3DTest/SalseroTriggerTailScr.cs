using UnityEngine;
//Instead of the standard method of disabling the actual deadly parts of the boss, I thought it would be better to just control it through gamnuy smoke that doesn't affect Lancer.
public class SalseroTriggerTailScr : MonoBehaviour {
	public SalserissimoManagerScr Manager;
	public int Damage;
	public Vector3 LaunchVect;
	public float LaunchForce;
	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.tag == "Player") {
			// Pushes the player away from the tail on x; at equal x the push follows the sign of
			// LaunchVect.x. LaunchVect.z is always dropped.
			if (Detektor.gameObject.transform.position.x >= this.transform.position.x) {
					Manager.PlayerDamageAndToss2 (Damage, new Vector3 (LaunchVect.x, LaunchVect.y, 0), LaunchForce);	
			} else {
					Manager.PlayerDamageAndToss2 (Damage, new Vector3 (-LaunchVect.x,LaunchVect.y,0), LaunchForce);
			}
		}
	}
	// Use this for initialization
	 void Start () {
	
	}
	
	// Update is called once per frame
	 void Update () {
	
	}
}
