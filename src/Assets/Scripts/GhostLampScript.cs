/*
 * Keeps a lamp's lit state in PlayerPrefs under LampPref and lets the object named Mr Handy light
 * it, recharge from it or be fed by it. Trigger callbacks read the lamp state and the
 * MrHandyCharacterScript candle life, point that object at LittingVector and raise one of the
 * Litting, Charging or Feeding flags. Update then runs the matching routine each frame until an
 * arrival or overlap test clears the flag. While lit, the lamp marks certain ghost enemies with
 * LampBounds and clears Defending on certain bosses inside its trigger, and it undoes both when
 * they leave. Lighting a lamp rechecks ten saved lamp keys and may start a group dialog.
 */
using UnityEngine;

public class GhostLampScript : MonoBehaviour {
    /// <summary>
    /// Helper instance used for the sound calls in BeingLitMethod and CheckIfFinalGroupLampM.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// PlayerPrefs key for this lamp: 1 means lit and 0 means unlit; BeingLitMethod writes 1 and
    /// Start reads it back.
    /// </summary>
    public string LampPref;
    public GameObject LampFire;
    /// <summary>
    /// Point Mr Handy is sent to when lighting or recharging; it is set once in Start, so moving
    /// LampFire later does not move it.
    /// </summary>
    private Vector3 LittingVector;
    /// <summary>
    /// Litting, Charging and Feeding are set by the trigger callbacks; Update runs only the first
    /// of them that is true, in that order.
    /// </summary>
    private bool Litting;
    private bool Charging;
    private bool Feeding;
    /// <summary>
    /// Cached from GameObject.Find in the trigger callbacks; LittingCandleMethod and BeingLitMethod
    /// read it directly, so they rely on a trigger having set it first.
    /// </summary>
    private GameObject MrHandyMan;
    /// <summary>
    /// Largest distance from LittingVector at which Mr Handy counts as arrived.
    /// </summary>
    public float DiffForLit;
    /// <summary>
    /// When set, Start resets this lamp's saved state to unlit before reading it.
    /// </summary>
    public bool Testing;

    public enum LampStates { On, Off }
    public AudioClip LittingSound;
    public AudioClip FinalLitSound;
    /// <summary>
    /// Start overwrites this from PlayerPrefs only when the saved value is 0 or 1; any other stored
    /// number keeps the inspector value and leaves LampFire as it is.
    /// </summary>
    public LampStates CurrLampState;
    public enum LampGroups { LowerFloorLamps}
    public LampGroups LampGroup;
    // Use this for initialization
    void Start () {
        if (Testing)
        {
            PlayerPrefs.SetInt(LampPref, 0);
        }
        // The target sits 0.1 below the flame with z forced to 0.092, so the lamp's own depth does
        // not change where Mr Handy goes.
        LittingVector = new Vector3(LampFire.transform.position.x, LampFire.transform.position.y - 0.1f, 0.092f);
        // GetInt returns 0 for a missing key, so a lamp that was never lit starts Off.
        int Dummy = PlayerPrefs.GetInt(LampPref);
        if (Dummy == 1)
        {
            CurrLampState = LampStates.On;
            LampFire.SetActive(true);
        } else if (Dummy == 0)
        {
            CurrLampState = LampStates.Off;
            LampFire.SetActive(false);
        }
        
    }
	
	// Update is called once per frame
	void Update () {
        // Colliders are switched before the flag routines run, so a lamp lit this frame swaps to
        // its sphere collider on the next Update.
        CollsManagingMethod ();
        if (Litting)
        {
            BeingLitMethod();
        } else if (Charging)
        {
            LittingCandleMethod();
        } else if (Feeding)
        {
            CandleFeedingMethod();
        }

    }
    /// <summary>
    /// Player entry picks the job from lamp state and candle life: Off with life above 0 sends Mr
    /// Handy to light the lamp, On with life at or below 0 sends it to recharge, and On with life
    /// left starts feeding. An Off lamp with an empty candle does nothing.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {

            // Looked up by name on each entry; if no object has that name, no flag is raised.
            MrHandyMan = GameObject.Find("Mr Handy");
            switch (CurrLampState)
            {
                case LampStates.Off:
                    if (MrHandyMan != null)
                    {
                        if (MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime > 0)
                        {
                            MrHandyMan.GetComponent<MrHandyCharacterScript>().LittinVector = LittingVector;
                            MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.LittingCandles;

                            Litting = true;
                           
                        }
                    }
                    break;
                case LampStates.On:
                    if (MrHandyMan != null)
                    {
                        if (MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime <= 0)
                        {
                            MrHandyMan.GetComponent<MrHandyCharacterScript>().LittinVector = LittingVector;
                            MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.LittingCandles;
                            Charging = true;
                           
                        }
                        else if (MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime > 0)
                        {
                            Feeding = true;
                        }
                    }
                    break;
            }
        }
        // Enemy effects apply only while the lamp is On, which means only through the sphere
        // collider that CollsManagingMethod enables for that state.
        if (Detektor.gameObject.tag == "Enemy")
        {
            GameObject Dummy = Detektor.gameObject;
            if (CurrLampState == LampStates.On)
            {
                // The component-to-bool test is Unity's null check, so objects without this script
                // fall through to the boss branch.
                if (Dummy.GetComponent<EnemyHealthPointsScript>())
                {
                    if (Dummy.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost
                        || Dummy.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
                    {
                        Dummy.GetComponent<EnemyHealthPointsScript>().LampBounds = true;
                    }
                }
                else if (Dummy.GetComponent<BossHealthPointsScript>())
                {
                    BossHealthPointsScript BHP = Dummy.GetComponent<BossHealthPointsScript>();
                    // Only these two boss types are affected; their Defending flag is cleared
                    // while they are inside and set again in OnTriggerExit.
                    if (BHP.Boss == BossHealthPointsScript.TypesOfBosses.GhostKnight || BHP.Boss == BossHealthPointsScript.TypesOfBosses.KnightPiece)
                    {
                        if (BHP.Defending)
                        {
                            BHP.Defending = false;
                        }
                    }
                }
                    
            }
               
        }
    }
    /// <summary>
    /// Repeats the entry logic every physics step, so a player who is already inside when the state
    /// or candle life changes still gets a job. Unlike entry, an On lamp starts feeding whenever Mr
    /// Handy exists, whatever its candle life.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {

            switch (CurrLampState)
            {

                case LampStates.On:
                    if (!Feeding)
                    {
                        MrHandyMan = GameObject.Find("Mr Handy");
                        if (MrHandyMan != null)
                        {
                            Feeding = true;

                        }
                    }
                    break;
                case LampStates.Off:
                    MrHandyMan = GameObject.Find("Mr Handy");
                    if (MrHandyMan != null)
                    {
                        if (MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime > 0)
                        {
                            MrHandyMan.GetComponent<MrHandyCharacterScript>().LittinVector = LittingVector;
                            MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.LittingCandles;
                            Litting = true;
                           
                        }
                    }
                    break;
            }
        }
        if (Detektor.gameObject.tag == "Enemy")
        {
            GameObject Dummy = Detektor.gameObject;
            if (CurrLampState == LampStates.On)
            {
                if (Dummy.GetComponent<EnemyHealthPointsScript>())
                {
                    if (Dummy.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost
                        || Dummy.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
                    {
                        // Ghosts flagged BeatableGhost are not marked here, although
                        // OnTriggerEnter marks them regardless of that flag.
                        if (!Dummy.GetComponent<EnemyHealthPointsScript>().BeatableGhost)
                        {
                            Dummy.GetComponent<EnemyHealthPointsScript>().LampBounds = true;
                        }
                    }
                }
                else if (Dummy.GetComponent<BossHealthPointsScript>())
                {
                    BossHealthPointsScript BHP = Dummy.GetComponent<BossHealthPointsScript>();
                    if (BHP.Boss == BossHealthPointsScript.TypesOfBosses.GhostKnight || BHP.Boss == BossHealthPointsScript.TypesOfBosses.KnightPiece)
                    {
                        if (BHP.Defending)
                        {
                            BHP.Defending = false;
                        }
                    }
                }
            }

        }

    }
    /// <summary>
    /// Feeding stops when the player leaves, and enemy effects are undone only while the lamp is
    /// On.
    /// </summary>
    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Feeding)
            {
                Feeding = false;
            }
        }
        if (Detektor.gameObject.tag == "Enemy")
        {
            GameObject Dummy = Detektor.gameObject;
            if (CurrLampState == LampStates.On)
            {
                if (Dummy.GetComponent<EnemyHealthPointsScript>())
                {
                    if (Dummy.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.PartyGhost
                        || Dummy.GetComponent<EnemyHealthPointsScript>().TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
                    {
                        Dummy.GetComponent<EnemyHealthPointsScript>().LampBounds = false;
                    }
                }
                else if (Dummy.GetComponent<BossHealthPointsScript>())
                {
                    BossHealthPointsScript BHP = Dummy.GetComponent<BossHealthPointsScript>();
                    if (BHP.Boss == BossHealthPointsScript.TypesOfBosses.GhostKnight || BHP.Boss == BossHealthPointsScript.TypesOfBosses.KnightPiece)
                    {
                        if (!BHP.Defending)
                        {
                            BHP.Defending = true;
                        }
                    }
                }
            }

        }

    }
    /// <summary>
    /// A lit lamp uses its SphereCollider as its trigger area and an unlit one uses its
    /// BoxCollider. Both components must be on this object, since every call here expects
    /// GetComponent to find them. The enabled checks avoid rewriting the flag every frame.
    /// </summary>
    private void CollsManagingMethod()
    {
        switch (CurrLampState)
        {

            case LampStates.On:
                if (GetComponent<BoxCollider>().enabled)
                {
                    GetComponent<BoxCollider>().enabled = false;
                }
                if (!GetComponent<SphereCollider>().enabled)
                {
                    GetComponent<SphereCollider>().enabled = true;
                }
                
                break;
            case LampStates.Off:
                if (!GetComponent<BoxCollider>().enabled)
                {
                    GetComponent<BoxCollider>().enabled = true;
                }
                if (GetComponent<SphereCollider>().enabled)
                {
                    GetComponent<SphereCollider>().enabled = false;
                }
                break;
        }
    }
    /// <summary>
    /// Runs each frame while Feeding, so the refill rate follows the frame rate: 3 per frame, which
    /// is 180 per second at 60 frames.
    /// </summary>
    private void CandleFeedingMethod()
    {
        if (MrHandyMan != null)
        {
            MrHandyCharacterScript MHS = MrHandyMan.GetComponent<MrHandyCharacterScript>();
            // Life is tested before the add, so it can pass the maximum: 99 with a maximum of 100
            // becomes 102.
            if (MHS.CandleLifeTime < MHS.MaxCandleLife)
            {
                MHS.CandleLifeTime += 3;
            }

            if (Feeding)
            {
                Collider[] TestArry;
                SphereCollider FeedArea = GetComponent<SphereCollider>();
                // Backs up OnTriggerExit: if no collider tagged Player lies within the sphere's
                // radius around this position, feeding stops.
                TestArry = Physics.OverlapSphere(transform.position, FeedArea.radius);
                bool Dummey = true;
                for (int i = 0; i < TestArry.Length; i++)
                {
                    if (TestArry[i].tag == "Player")
                    {
                        Dummey = false;
                        break;
                    }
                }
                if (Dummey)
                {
                    Feeding = false;
                }
            }
        }
    }

    
    /// <summary>
    /// Recharge arrival: once Mr Handy is within DiffForLit of LittingVector, it gets a full candle
    /// and returns to Following. The lamp state and its saved value stay unchanged.
    /// </summary>
    private void LittingCandleMethod()
    {
        
        // Example: with DiffForLit 0.2, a distance of 0.15 ends the trip this frame, while 0.3
        // keeps waiting.
        if (Vector3.Magnitude(MrHandyMan.transform.position - LittingVector) <= DiffForLit)
        {
            MrHandyMan.GetComponent<MrHandyCharacterScript>().LittinVector = Vector3.zero;
            MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime = MrHandyMan.GetComponent<MrHandyCharacterScript>().MaxCandleLife;
            MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
            Charging = false;
        }
    }
    /// <summary>
    /// First lighting: on arrival, Mr Handy gets a full candle as in LittingCandleMethod. The lamp
    /// then saves 1, turns On, shows its flame, plays LittingSound and checks its group.
    /// </summary>
    private void BeingLitMethod()
    {
        if (Vector3.Magnitude(MrHandyMan.transform.position - LittingVector) <= DiffForLit)
        {
            MrHandyMan.GetComponent<MrHandyCharacterScript>().LittinVector = Vector3.zero;
            MrHandyMan.GetComponent<MrHandyCharacterScript>().CandleLifeTime = MrHandyMan.GetComponent<MrHandyCharacterScript>().MaxCandleLife;
            MrHandyMan.GetComponent<MrHandyCharacterScript>().CurrHandyState = MrHandyCharacterScript.MrHandyStates.Following;
            // Saved before CheckIfFinalGroupLampM, so this lamp's own key already reads 1 if it is
            // one of the group keys.
            PlayerPrefs.SetInt(LampPref, 1);
            CurrLampState = LampStates.On;
            LampFire.SetActive(true);
            Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, LittingSound);
            CheckIfFinalGroupLampM();
            Litting = false;
        }
    }
    /// <summary>
    /// For LowerFloorLamps, checks keys GhostLamp1 through GhostLamp10. Only when all ten are 1 and
    /// this lamp has a DialogScript does it play FinalLitSound, put the player in Interacting and
    /// hand this lamp's Dialogs to the player's DialogScript.
    /// </summary>
    private void CheckIfFinalGroupLampM()
    {
        switch (LampGroup)
        {
            case LampGroups.LowerFloorLamps:
                bool CheckMEAT = true;
                // Checks all ten keys without stopping early; any missing key reads 0 and fails
                // the check.
                for (int i = 1; i <= 10; i++)
                {
                    if (PlayerPrefs.GetInt("GhostLamp"+i) != 1)
                    {
                        CheckMEAT = false;
                    }
                }
                if (CheckMEAT && GetComponent<DialogScript>())
                {

                    if (FinalLitSound)
                    {
                        Trackingtong.PlayOneShotOnSecondary(FinalLitSound);
                    }
                    // Uses the object found with the Player tag; it needs both Explore_Movement
                    // and DialogScript components.
                    GameObject PlayerMan = GameObject.FindGameObjectWithTag("Player");
                    PlayerMan.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
                    PlayerMan.GetComponent<DialogScript>().Dialogs = GetComponent<DialogScript>().Dialogs;
                    PlayerMan.GetComponent<DialogScript>().enabled = true;
                }
                break;
            default:
                break;
        }
    }




}
