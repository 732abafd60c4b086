/*
 * Swaps the music scene type for the length of one dialog: when the watched DialogScript becomes
 * enabled it remembers the MusicBoxScript's current scene type and asks the tracking helper to
 * switch to ToType, and when the dialog is disabled again it writes the remembered type back. It
 * then stays Done, so this happens only once per instance.
 */
using UnityEngine;




public class MusicABlerOnDialogScr : MonoBehaviour
{

    public MusicBoxScript.SceneTypes ToType;

    /// <summary>
    /// Overwritten when the dialog starts, so any value set in the inspector is replaced.
    /// </summary>
    public MusicBoxScript.SceneTypes PreType;

    public MusicBoxScript MuscBoxer;

    public DialogScript Dialogger;

    public Staters CurrState;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public enum Staters
    {
        AwaitingDialog,
        Talking,
        Done,
    }

    // Use this for initialization
    void Start()
    {
        CurrState = Staters.AwaitingDialog;
    }

    // Update is called once per frame
    void Update()
    {
        switch(CurrState)
        {
            case Staters.AwaitingDialog:
                if (Dialogger.enabled == true)
                {
                    PreType = MuscBoxer.SceneType;

                    Trackingtong.MakeSceneType3M(ToType, 0f);

                    CurrState = Staters.Talking;
                }
                break;

            case Staters.Talking:
                if(Dialogger.enabled == false)
                {
                    // Restores by direct assignment rather than through MakeSceneType3M.
                    MuscBoxer.SceneType = PreType;

                    CurrState = Staters.Done;
                }
                break;

            case Staters.Done:
                break;
        }

    }
}
