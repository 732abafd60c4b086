/*
 * If the saved MadeFullScreen setting is 1, switches to fullscreen at the width of the last entry
 * in Screen.resolutions and 80 percent of its height.
 */
using UnityEngine;

public class ResolutionSetterScr : MonoBehaviour
{ 

    void Awake()
    {
      Resolution ActualResolution = new Resolution();


        if (PlayerPrefs.GetInt("MadeFullScreen") == 1)
        {
           ActualResolution = Screen.resolutions[Screen.resolutions.Length-1];
          Screen.SetResolution(ActualResolution.width, Mathf.RoundToInt(ActualResolution.height * 0.8f), true);
        }


    }
}
