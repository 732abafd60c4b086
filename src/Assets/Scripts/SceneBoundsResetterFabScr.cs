/*
 * Points the sibling BoxSceneSwitcher at the current scene, then disables itself.
 */
using UnityEngine;

public class SceneBoundsResetterFabScr : MonoBehaviour 
{
    void Start()
    {
        GetComponent<BoxSceneSwitcher>().NextScene = Application.loadedLevelName;
        enabled = false;
    }
}
