/*
 * Bends the pitch of a set of AudioSources while the player crosses part of a scene. The first
 * player contact starts easing the pitch toward TargetPitch. A later contact eases it back to 1,
 * and after that nothing more happens. Trigger callbacks only switch CurrState and deactivate the
 * StartTrigger or EndTrigger objects. Update does the easing each frame through MakeSourcesPitchM
 * and advances the state once every source is within DetectOffset of the target.
 */
using UnityEngine;

public class ScenePitchIncreaser : MonoBehaviour
{
    public Staters CurrState;

    public enum Staters
    {
        AwaitingPlayer, Pitching, Holding, Unpitiching, Done
    }
        

    public GameObject StartTrigger;
    public GameObject EndTrigger;

    public AudioSource[] Sources;
    public float TargetPitch;
    public float LerpSpeed;
    public float DetectOffset;

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            switch(CurrState)
            {
                case Staters.AwaitingPlayer:
                    StartTrigger.SetActive(false);
                    CurrState = Staters.Pitching;
                break;

                case Staters.Pitching:
                    EndTrigger.SetActive(false);
                    CurrState = Staters.Unpitiching;
                break;

                case Staters.Holding:
                    EndTrigger.SetActive(false);
                    CurrState = Staters.Unpitiching;
                break;
            }
        }
    }

    /// <summary>
    /// OnTriggerStay applies the same transitions as OnTriggerEnter, and runs them on every physics
    /// step while the player stays inside.
    /// </summary>
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            switch(CurrState)
            {
                case Staters.AwaitingPlayer:
                    StartTrigger.SetActive(false);
                    CurrState = Staters.Pitching;
                break;

                case Staters.Pitching:
                    EndTrigger.SetActive(false);
                    CurrState = Staters.Unpitiching;
                break;

                case Staters.Holding:
                    EndTrigger.SetActive(false);
                    CurrState = Staters.Unpitiching;
                break;
            }
        }
    }

    void Start()
    {
        StartTrigger.SetActive(true);
        EndTrigger.SetActive(true);

        // Start always resets to AwaitingPlayer and re-enables both trigger objects, whatever
        // CurrState was set to in the inspector.
        CurrState = Staters.AwaitingPlayer;
    }

    void Update()
    {
        switch(CurrState)
        {
            case Staters.AwaitingPlayer:

            break;

            case Staters.Pitching:
                if (MakeSourcesPitchM(TargetPitch))
                {
                    CurrState = Staters.Holding;
                }
            break;

            case Staters.Holding:
            break;
            
            case Staters.Unpitiching:
                // Unpitching always aims for the normal pitch of 1, not for each source's original
                // pitch.
                if (MakeSourcesPitchM(1))
                {
                    CurrState = Staters.Done;
                }
                break;

            case Staters.Done:
            break;
        }
    }

    bool MakeSourcesPitchM(float TargetPith)
    {
        for (int i = 0; i < Sources.Length; i++)
        {
            float localPitch = Sources[i].pitch;

            // Each call moves the pitch by a fixed share of the remaining gap, so it approaches
            // the target without reaching it exactly; that is why DetectOffset is needed. For
            // example, pitch 1, target 2 and LerpSpeed 0.1 give 1.1, then 1.19.
            localPitch = Mathf.Lerp(localPitch, TargetPith, LerpSpeed);

            Sources[i].pitch = localPitch;
        }

        bool Mission = true;

        // The method returns true only when every source lies within TargetPith ± DetectOffset;
        // with an empty Sources array it returns true straight away.
        for (int i = 0; i < Sources.Length; i++)
        {
            if (Sources[i].pitch < TargetPith - DetectOffset || Sources[i].pitch > TargetPith + DetectOffset)
            {
                Mission = false;
                break;
            }
        }

        return Mission;
    }
}
