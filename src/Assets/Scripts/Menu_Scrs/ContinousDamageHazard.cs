/*
 * Hurts a player who touches this collider, over and over. Entering contact starts a coroutine
 * that damages the player, waits WaitTime and reschedules itself while the player is still
 * tracked. Leaving contact clears the target, so the loop ends after its current wait.
 */
using UnityEngine;
using System.Collections;

public class ContinousDamageHazard : MonoBehaviour {
    public int Damage;
    public float WaitTime;
    private PlayerHeatlhScript HealthToHit=null;

    public bool Pushes;
    public Vector2 PushVect;
    public float PushForce;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    IEnumerator DamagePoints() {
        if (Pushes) {
            Vector3 PooserP = HealthToHit.gameObject.transform.position;
            Vector3 PooserB = transform.position;
            // The push points away from the hazard on each axis. Example: a player right of and
            // below the hazard gets (PushVect.x, -PushVect.y); equal coordinates count as
            // negative.
            Trackingtong.PlayerDamageAndToss(HealthToHit.gameObject, Damage, new Vector3(PushVect.x*((PooserP.x>PooserB.x)?1:-1), PushVect.y*((PooserP.y>PooserB.y)?1:-1), 0), PushForce);
        } else {
            HealthToHit.CurrentHealth = HealthToHit.CurrentHealth - Damage;
        }

        yield return new WaitForSeconds(WaitTime);
        if (HealthToHit != null) {
            StartCoroutine(DamagePoints());
        }
    }

    private void OnCollisionEnter(Collision Tracker) {
        if (Tracker.gameObject.tag == "Player") {
            HealthToHit = Tracker.gameObject.GetComponent<PlayerHeatlhScript>();
            // Stopping first keeps a re-entry from running two damage loops at once.
            StopAllCoroutines();
            StartCoroutine(DamagePoints());
        }
    }

    private void OnCollisionExit(Collision Tracker) {
        if (Tracker.gameObject.tag == "Player") {
            HealthToHit = null;
        }
    }

    private void Start() {

    }
    
    void Update () {
	
	}
}
