/*
 * Starts a dialog beside the player and picks its lines by counting how many of four PlayerPrefs
 * keys still read 0. Mode sets the trigger: OnEnable starts at once from OnEnable, while
 * OnObjectDisable waits in Update until CheckObjt is gone or inactive. Update first finds the
 * player and its Explore_Movement, then runs the Idle or Active state. Active waits for the dialog
 * component to turn off, then marks Done and deactivates this object. The dialog starts only when
 * the player has ground below; until then the player stays Interacting and the attempt repeats
 * each frame while Idle.
 */
using UnityEngine;

public class MementoDialogsFabScr : MonoBehaviour
{
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public GameObject CheckObjt;
    public GameObject DialogObjt;
    private DialogScript Dialogger;
    public string HelmetPref;
    public string RingPref;
    public string HiltPref;
    public string AmuletPref;
    public DialogPrefChooserScript FirstDialog;
    public DialogPrefChooserScript SecondDialog;
    public DialogPrefChooserScript ThirdDialog;
    public DialogPrefChooserScript FourthDialog;
    public enum ACtivatingModes
    {
        OnObjectDisable,
        OnEnable
    }
    public ACtivatingModes Mode;
    public enum Staters
    {
        Idle,
        Active,
        Done
    }
    public Staters CurrState;
    void Awake()
    {
        // Awake runs before OnEnable, so Dialogger is set before OnEnable can call StartMeM.
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        CurrState = Staters.Idle;
    }
    void OnEnable()
    {
        if (Mode == ACtivatingModes.OnEnable)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
            StartMeM();
        }
    }
    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // Lookup takes at least two frames: one to find the player and the next to fetch its
        // Explore_Movement. States run only after both are found.
        if (Explorer == null)
        {
            if (PlayerS == null)
            {
                Trackingtong.PlayerFindingMethod2(ref PlayerS);
            }
            else
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else
        {
            // Done has no case, so nothing more runs once the dialog has finished.
            switch (CurrState)
            {
                case Staters.Idle:
                    IdleM();
                    break;
                case Staters.Active:
                    ActiveM();
                    break;
            }
        }
    }
    void ActiveM()
    {
        if (Dialogger.enabled == false)
        {
            CurrState = Staters.Done;
            gameObject.SetActive (false);
        }
    }
    void IdleM()
    {
        if (Mode == ACtivatingModes.OnObjectDisable)
        {
            // A destroyed or unassigned CheckObjt counts the same as an inactive one.
            if (CheckObjt == null)
            {
                StartMeM();
            }
            else if (CheckObjt.activeInHierarchy == false)
            {
                StartMeM();
            }
        }
        else
        {
            StartMeM();
        }
    }
    void StartMeM()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        if (Explorer.GroundBelow)
        {
            DialogObjt.transform.position = PlayerS.transform.position;
            // Mint counts keys that read 0, and GetInt returns 0 for a missing key, so unset items
            // count too. Example: helmet and ring set to 1 with hilt and amulet unset gives 2,
            // which selects SecondDialog.
            int Mint = 0;
            CheckPrefM(HelmetPref, ref Mint);
            CheckPrefM(RingPref, ref Mint);
            CheckPrefM(HiltPref, ref Mint);
            CheckPrefM(AmuletPref, ref Mint);

            // A count of 0 matches no case and leaves Dialogger.Dialogs as it was before enabling.
            switch (Mint)
            {
                case 1:
                    Dialogger.Dialogs = FirstDialog.Dialogs;
                    break;
                case 2:
                    Dialogger.Dialogs = SecondDialog.Dialogs;
                    break;
                case 3:
                    Dialogger.Dialogs = ThirdDialog.Dialogs;
                    break;
                case 4:
                    Dialogger.Dialogs = FourthDialog.Dialogs;
                    break;
            }

            Dialogger.enabled = true;
            CurrState = Staters.Active;
        }
    }
    void CheckPrefM(string CheckPref, ref int Mint)
    {
        if (PlayerPrefs.GetInt(CheckPref) == 0)
        {
            Mint++;
        }
    }
}
