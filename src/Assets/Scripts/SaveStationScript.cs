/*
 * Runs a save point that the player triggers by standing in its collider and passing the shared
 * interaction check. SaveProces starts the save animation, calls the "Data Manager" save function
 * at once and puts the player in Interacting. AnimationCompletedAnimalia then spawns the Saved
 * letters, plays a chime, returns the sprite to idle and gives control back. Each Update shows or
 * hides the action icon, plays a one-time sound on a given sprite frame and retries the save
 * check.
 */
using UnityEngine;

public class SaveStationScript : MonoBehaviour
{   
    public AudioClip Tiling;
    public AudioClip BatuqueoCaja;

    bool PlayerHere;
    GameObject Player;
    bool Saving;

    tk2dSpriteAnimator Animalia;

    public Vector3 LettersOffset;
    public Component LettersPrefab;

    Explore_Movement Explorer;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public GameObject ActionIcon;

    bool sounder;
    tk2dSprite Pritter;


    void OnTriggerEnter(Collider HeIsHere)
    {
        if (HeIsHere.gameObject.tag == "Player")
        {
            // Explorer stays cached after the player leaves, and SaveProces reads it; it is null
            // until the player first enters, so no save can start before that.
            Explorer = HeIsHere.gameObject.GetComponent<Explore_Movement>();
            PlayerHere = true;
            Player = HeIsHere.gameObject;
        }
    }

    void OnTriggerExit(Collider HeIsHere)
    {
        if (HeIsHere.gameObject.tag == "Player")
        {
            PlayerHere = false;
            Player = null;
        }
    }

    /// <summary>
    /// This is the animator's completion callback, registered in SaveProces, so it fires when the
    /// save clip ends and is what frees the player from Interacting.
    /// </summary>
    void AnimationCompletedAnimalia(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipper)
    {
        Trackingtong.MakeLetters(gameObject, NumberersSpawnerScr.AdditActs.Saved);

        audio.PlayOneShot(Tiling);
        Animalia.Play("Save Station Idle");
        Saving = false;
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;
    }

    void Start()
    {
        Animalia = GetComponent<tk2dSpriteAnimator>();
        ObjectPool.CreatePool(LettersPrefab);
    }

    void Update()
    {
        if (PlayerHere == true) 
        {
            ActionIcon.SetActive (true);
        }
        else
        {
            ActionIcon.SetActive (false);
        }


        SavingSounds();

        SaveProces(PlayerHere);
    }

    void SavingSounds()
    {
        if (Pritter == null)
        {
            Pritter = GetComponent<tk2dSprite>();
        }

        if (Saving == true)
        {
            // The frame can stay on screen across several Updates, so sounder latches after the
            // first play and the clip sounds only once per save; SaveProces clears it when a new
            // save begins.
            if (Pritter.CurrentSprite.name == "Save Station Save 6" && sounder == false)
            {
                sounder = !sounder;
                audio.PlayOneShot(BatuqueoCaja);
            }
        }
    }

    void SaveProces(bool Here)
    {
        if (Explorer!= null)
        {
            if (Here == true && Trackingtong.CheckIfCanInteract(Explorer))
            {
                Saving = true;
                sounder = false;
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                Animalia.Play("Save Station Save");
                // The data is written when the animation starts, not when it ends; this needs an
                // object named "Data Manager" carrying GamePlayerPrefList to exist in the scene.
                GameObject.Find ("Data Manager").GetComponent<GamePlayerPrefList>().GameSaveFunction();
                // This assigns with = rather than +=, so it replaces any earlier handler and
                // repeated saves do not stack callbacks.
                Animalia.AnimationCompleted = AnimationCompletedAnimalia;
            }
        }
    }
}
