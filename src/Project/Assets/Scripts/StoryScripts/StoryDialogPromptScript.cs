/*
 * Trigger that starts a story dialog when the player enters while exploring, optionally only when
 * grounded. It saves camera settings into Values, points the camera at the player, sets the player
 * to Interacting and enables the DialogScript on the same object. Update then watches that
 * DialogScript go from enabled to disabled. On that change it writes the configured prefs, enables
 * and disables the listed objects, restores the camera and passes the object to
 * ObjectPool.Recycle. It is active only while DialogPref is nonzero and sets it to 0 when used, so
 * a later Start deactivates it.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryDialogPromptScript : MonoBehaviour
{

    public enum Addits
    {
        None,
        MustBeGrounded
    }

    private Explore_Movement Player;
    
    
    public string DialogPref;
    /// <summary>
    /// Blocks a second activation for as long as this instance is in use.
    /// </summary>
    private bool Used;


    public bool EnablesAtStart;
    public GameObject[] EnableAtStartObjects;

    public bool Enables;
    public GameObject[] EnableObjects;
        
    public bool Disables;
    public GameObject[] DisableObjects;

    public bool SetsPref;
    /// <summary>
    /// Written when the dialog ends. Value is parsed as int or float according to Typer.
    /// </summary>
    public List<PrefTestSetterBuilder> Preffers = new List<PrefTestSetterBuilder>();

    /// <summary>
    /// Becomes true once the dialog has been seen enabled. Without it the end check would fire
    /// before the dialog starts.
    /// </summary>
    private bool startteddialog;


    public Addits AdditReqs;
    
    private Character_Follow CameraMan;
    /// <summary>
    /// Needs at least two entries: [0] holds the saved camera distance and [1] the saved height.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();




	void OnTriggerEnter(Collider Toucher)
	{
        // Player is found in Update; until then, touches are ignored.
        if (Player != null)
		{
			if (Toucher.gameObject.tag == "Player")
			{
                if (Player.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    if (!Used)
                    {
                        switch (AdditReqs)
                        {
                            case Addits.None:
                                ActivateM();
                                break;
                            case Addits.MustBeGrounded:
                                if (Player.Exp_State == Explore_Movement.Exploring_States.Grounded)
                                {
                                    ActivateM();
                                }
                                break;
                        }
                        
                    }
                }
			}
		}
	}

    /// <summary>
    /// Repeats the Enter checks every frame of contact, so a player who arrived airborne or busy
    /// triggers once the conditions hold.
    /// </summary>
    void OnTriggerStay(Collider Toucher)
    {
        if (Player != null)
        {
            if (Toucher.gameObject.tag == "Player")
            {
                if (Player.Over_State == Explore_Movement.Player_States.Exploring)
                {
                    if (!Used)
                    {
                        switch (AdditReqs)
                        {
                            case Addits.None:
                                ActivateM();
                                break;
                            case Addits.MustBeGrounded:
                                if (Player.Exp_State == Explore_Movement.Exploring_States.Grounded)
                                {
                                    ActivateM();
                                }
                                break;
                        }
                    }
                }
            }
        }
    }

    private void ActivateM()
    {
        // Saved before being overwritten, so Update can restore them after the dialog.
        Values[0].ParamValue = CameraMan.OtherDistance;
        Values[1].ParamValue = CameraMan.HeighForOther;
        CameraMan.MakeHeighHolder2(CameraMan.Heigh_for_Explore);
        CameraMan.OtherDistance = CameraMan.Explore_Distance;
        CameraMan.OtherToFollow = Player.gameObject;
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        Player.Over_State = Explore_Movement.Player_States.Interacting;
        Player.Exp_State = Explore_Movement.Exploring_States.Grounded;
        GetComponent<DialogScript>().enabled = true;
        Used = true;
        // A 0 here deactivates the prompt in a later Start.
        PlayerPrefs.SetInt(DialogPref, 0);
        startteddialog = false;
        // Turning the collider off stops further trigger calls.
        collider.enabled = false;

        if (EnablesAtStart == true)
        {
            if (EnableAtStartObjects.Length > 0)
            {
                for (int i = 0; i < EnableAtStartObjects.Length; i++)
                {
                    EnableAtStartObjects[i].SetActive(true);
                }
            }
        }

    }
	// Use this for initialization
	void Start () 
    {
        Used = false;
		// GetInt returns 0 for a missing key, so the prompt stays only if the pref was set
		// nonzero.
		if (PlayerPrefs.GetInt(DialogPref) == 0)
		{
			gameObject.SetActive(false);
		}
        CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
	}
    void Update()
    {
        
        if (startteddialog == false)
        {
            if (GetComponent<DialogScript>().enabled == true)
            {
                startteddialog = true;

            }
        }
        if (startteddialog == true)
        {
            if (GetComponent<DialogScript>().enabled == false)
            {

                if (SetsPref)
                {
                    if (Preffers.Count > 0)
                    {
                        for (int i = 0; i < Preffers.Count; i++)
                        {
                            switch (Preffers[i].Typer)
                            {
                                case PrefTestSetterBuilder.Typers.Int:
                                    // Example: a Value of "3" with Typer Int stores 3.
                                    PlayerPrefs.SetInt(Preffers[i].Pref, int.Parse(Preffers[i].Value));
                                    break;
                                case PrefTestSetterBuilder.Typers.Float:
                                    PlayerPrefs.SetFloat(Preffers[i].Pref, float.Parse(Preffers[i].Value));
                                    break;
                                case PrefTestSetterBuilder.Typers.String:
                                    PlayerPrefs.SetString(Preffers[i].Pref, Preffers[i].Value);
                                    break;
                            }
                        }
                    }
                }
                if (Enables)
                {
                    if (EnableObjects.Length > 0)
                    {
                        for (int i = 0; i < EnableObjects.Length; i++)
                        {
                            EnableObjects[i].SetActive(true);
                        }
                    }
                }
                if (Disables)
                {
                    if (DisableObjects.Length > 0)
                    {
                        for (int i = 0; i < DisableObjects.Length; i++)
                        {
                            DisableObjects[i].SetActive(false);
                        }
                    }
                }

                // Reverses ActivateM's camera changes using the values saved in Values.
                CameraMan.MakeHeighHolder2(Values[1].ParamValue);
                CameraMan.OtherDistance = Values[0].ParamValue;
                CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
                CameraMan.OtherToFollow = null;
                ObjectPool.Recycle(this);

            }
        }
        if (Player == null)
        {
            // Searched by the instantiated name, which Unity suffixes with "(Clone)"; repeated
            // each frame until found.
            Player = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
        }
    }
}
