/*
 * Sets the player's OnRamp flag while the player's collider is inside this trigger and clears it
 * on exit. During a stay it sets the flag again if something else has cleared it.
 */
using UnityEngine;

public class RampTriggerScript : MonoBehaviour
{
    
	void OnTriggerEnter (Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
           Detektor.gameObject.GetComponent<Explore_Movement>().OnRamp = true;
        }

    }

    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (!Detektor.gameObject.GetComponent<Explore_Movement>().OnRamp)
            {
                Detektor.gameObject.GetComponent<Explore_Movement>().OnRamp = true;
            }
       }

    }

    void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
           Detektor.gameObject.GetComponent<Explore_Movement>().OnRamp = false;
        }
    }

    void Awake()
    {
        // Puts this object on layer 18 at load, replacing whatever layer it had in the scene.
        this.gameObject.layer = 18;
    }
}
