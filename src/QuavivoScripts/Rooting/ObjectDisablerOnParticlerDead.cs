/*
 * Deactivates this GameObject on the first frame its particle system is no longer alive.
 */
using UnityEngine;

public class ObjectDisablerOnParticlerDead : MonoBehaviour 
{
    void Update()
    {
        if (!particleSystem.IsAlive())
        {
            gameObject.SetActive(false);
        }
    }

}
