/*
 * Sets the sibling BoxSceneSwitcher's destination from one PlayerPrefs flag: 1 picks PrefOnScene,
 * 0 (an unset key reads as 0) picks PrefOffScene, and any other value leaves NextScene unchanged.
 */
using UnityEngine;

public class SceneSelectorOnPref : MonoBehaviour
{
    public string PrefToCheck;

    public string PrefOnScene;

    public string PrefOffScene;

	void Start ()
    {
        if (PlayerPrefs.GetInt(PrefToCheck) == 1)
        {
            GetComponent<BoxSceneSwitcher>().NextScene = PrefOnScene;
        }

        if (PlayerPrefs.GetInt(PrefToCheck) == 0)
        {
            GetComponent<BoxSceneSwitcher>().NextScene = PrefOffScene;
        }
	}

	// Update is called once per frame
	void Update ()
    { 
    }
}
