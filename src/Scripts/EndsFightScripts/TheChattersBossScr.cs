/*
 * Shows a series of dialogs at random intervals and turns the object off after the last one ends
 * or once the fight manager reports Defeated. Each frame UberM first checks for Defeated, then
 * steps a three-state loop. Starting sets a random deadline. Waiting starts Dialogs[Counter] once
 * the deadline passes. Talking keeps the dialog box on the player until the dialog component
 * disables itself, then moves Counter on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TheChattersBossScr : MonoBehaviour
{
    public enum States
    {
        Starting,
        Waiting,
        Talking,
    }

    [SerializeField]
    private TBurFightManager Manager;
    private int Counter;

    private GameObject PlayerS;
    public GameObject DiagObjt;
    private AutoDialogScript Dialogger;

    public States CurrState;
    public List<FloatsBuilder> Vals = new List<FloatsBuilder>();
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();


    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void Start()
    {
        Counter = 0;
        Dialogger = DiagObjt.GetComponent<AutoDialogScript>();
    }

    void Update()
    {
        UberM();
    }

    void UberM()
    {
        ShutDownM();
        switch (CurrState)
        {
            case States.Starting:
                StartingM();
                break;
            case States.Waiting:
                WaitingM();
                break;
            case States.Talking:
                TalkingM();
                break;
        }
    }

    void ShutDownM()
    {
        if(Manager.CurrDamageLevel == TBurFightManager.DamageLevels.Defeated)
        {
            this.gameObject.SetActive(false);
        }
    }

    void TalkingM()
    {
        if (!Dialogger.enabled)
        {
            // After the last entry, where Counter equals Count - 1, the object turns itself off;
            // otherwise the next entry gets a fresh random delay.
            if(Counter == Dialogs.Count - 1)
            {
                this.gameObject.SetActive(false);
                
            }
            else
            {
                CurrState = States.Starting;
                Counter++;
            }
        }
        else
        {
            Dialogger.gameObject.transform.position = PlayerS.transform.position;
        }
    }

    void WaitingM()
    {
        if (Time.time > Vals[2].ParamValue)
        {
            if(PlayerS == null)
            {
                // The player reference is taken from the manager only on the first dialog and
                // reused for all later ones.
                PlayerS = Manager.PlayerS;
            }

            Dialogger.Dialogs = Dialogs[Counter].Dialogs;
            Dialogger.enabled = true;
            CurrState = States.Talking;
        }
    }

    void StartingM()
    {
        // Vals[0] and Vals[1] bound the delay in seconds, and Vals[2] stores it as an absolute
        // Time.time; e.g. at time 30 with bounds 5 and 10 the deadline lands between 35 and 40.
        Vals[2].ParamValue = Time.time + Random.Range(Vals[0].ParamValue, Vals[1].ParamValue);
        CurrState = States.Waiting;
    }
}
