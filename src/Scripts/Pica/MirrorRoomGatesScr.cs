/*
 * Raises a gate once and remembers it through PlayerPrefs. MakeRiseM stores the pref value and
 * starts the rise, and Update moves the gate until MoveToBoolerM reports arrival. On Start, a
 * stored value equal to GatePref.PrefValue puts the gate straight at the top.
 */
using UnityEngine;

public class MirrorRoomGatesScr : MonoBehaviour
{
    public PrefsBuilderScript GatePref;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private Vector3 IniPos;
    private Vector3 TopPos;
    public float Spped;
    public enum Staters
    {
        Idle,
        Rising,
        Topped
    }
    public Staters CurrState;
    // Use this for initialization
    void Start()
    {
        IniPos = transform.position;
        // The top is four fifths of the collider's size.y above the start; for example, size.y 5
        // gives 4 units up, with no transform scale applied.
        TopPos = new Vector3(IniPos.x, IniPos.y + (GetComponent<BoxCollider>().size.y / 5) * 4, IniPos.z);
        if (PlayerPrefs.GetInt(GatePref.PrefName) != GatePref.PrefValue)
        {
            CurrState = Staters.Idle;
        }
        else
        {
            transform.position = TopPos;
            CurrState = Staters.Topped;
        }
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }
    void UberM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                break;
            case Staters.Rising:
                MovingToM();
                break;
            case Staters.Topped:
                break;
        }
    }
    void MovingToM()
    {
        if (Trackingtong.MoveToBoolerM(gameObject, TopPos, Spped, 0.005f))
        {
            CurrState = Staters.Topped;
        }
    }
    public void MakeRiseM()
    {
        // The pref is saved before the gate moves, so a reload mid-rise starts the gate at the
        // top.
        PlayerPrefs.SetInt(GatePref.PrefName, GatePref.PrefValue);
        CurrState = Staters.Rising;
    }
}
