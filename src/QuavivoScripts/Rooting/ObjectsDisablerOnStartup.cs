/*
 * Deactivates each listed object that is active in the hierarchy whenever this component becomes
 * enabled, not just on the first start.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectsDisablerOnStartup : MonoBehaviour 
{
    public List<GameObject> ObjectsToDisable = new List<GameObject>();

    void OnEnable()
    {
        for (int i = 0; i < ObjectsToDisable.Count; i++)
        {
            if (ObjectsToDisable[i].activeInHierarchy)
            {
                ObjectsToDisable[i].SetActive(false);
            }
        }
    }

    void Update()
    {

    }
}
