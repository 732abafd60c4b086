/*
 * Keeps this object only when every listed PlayerPrefs integer equals ChecksFor; otherwise it
 * deactivates itself at Start, and when kept it switches on an attached, disabled
 * ObjectsDisablerOnStartup.
 */
using UnityEngine;

public class MultiPrefEnabler : MonoBehaviour
{
    public string[] PrefList;

    private bool Active;

    public int ChecksFor;

    // Use this for initialization
    void Start()
    {
        bool Done1 = true;

        Active = true;

        for (int i = 0; i < PrefList.Length; i++)
        {

            // A missing key reads as 0, so it matches only when ChecksFor is 0; an empty PrefList
            // leaves the object active.
            int Correct = PlayerPrefs.GetInt(PrefList[i]);

            if (Correct != ChecksFor)
            {
                Active = false;
                break;
            }
                
        }

        if(Active == false)
        {
            gameObject.SetActive(false);
        }
        else if (Active == Done1)
        {
            // Done1 is always true, so this branch runs whenever every check passed.
            if (GetComponent<ObjectsDisablerOnStartup>() != null)
            {
                if(GetComponent<ObjectsDisablerOnStartup>().enabled == false)
                {
                    GetComponent<ObjectsDisablerOnStartup>().enabled = true;
                }
            }
        }


    }
}
