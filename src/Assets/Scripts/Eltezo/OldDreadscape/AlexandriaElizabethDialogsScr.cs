/*
 * Switches between three scene objects as the boss fight moves forward: the first before the
 * flying queen appears, the second while she is active, and the third after she is gone. Start
 * jumps straight to the post-fight object when a saved PlayerPrefs int equals the expected value,
 * so a finished fight stays finished on reload. Update polls the queen's activeInHierarchy, and
 * each change happens once because the state only moves forward.
 */
using UnityEngine;
 
public class AlexandriaElizabethDialogsScr : MonoBehaviour
{
    public PrefsBuilderScript CheckPref;
    public GameObject FlyingQueen;
    public GameObject FirstObjt;
    public GameObject SecondObjt;
    public GameObject ThirdObjt;

    public AlexandriaElizabethDialogsScr.Staters CurrState;
    #region MonoBehaviour Functions
    private void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a key that was never saved.
        if (PlayerPrefs.GetInt(CheckPref.PrefName) == CheckPref.PrefValue)
        {
            FirstObjt.SetActive(false);
            ThirdObjt.SetActive(true);
            CurrState = Staters.PostFight;
        }
        else
        {
            CurrState = Staters.Intro;
        }
    }
    private void Update()
    {
        switch(CurrState)
        {
            case Staters.Intro:
                if(FlyingQueen.activeInHierarchy)
                {
                    FirstObjt.SetActive(false);
                    SecondObjt.SetActive(true);
                    CurrState = Staters.InFight;
                }
                break;
            case Staters.InFight:
                if(FlyingQueen.activeInHierarchy == false)
                {
                    SecondObjt.SetActive(false);
                    ThirdObjt.SetActive(true);
                    CurrState = Staters.PostFight;
                }
                // PostFight has no case, so once reached nothing else changes.
                break;
        }
    }
    #endregion
    #region Enums
    public enum Staters
    {
        Intro,
        InFight,
        PostFight
    }
    #endregion
}
