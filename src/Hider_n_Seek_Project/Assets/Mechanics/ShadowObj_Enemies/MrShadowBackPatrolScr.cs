/*
 * Moves a shadow enemy back and forth horizontally, either between fixed x bounds or within a
 * window centred on the player. While moving, it bobs its y around a base height and changes speed
 * at random times. After a random moving period it enters StillTurning and flips its sprite at
 * random intervals to look around, then re-initializes with a fresh random direction. All tuning
 * and timer state lives in the Values list by index, so the list must hold at least 20 entries.
 * OnEnable finds the player once and then calls InitializerM.
 */
using UnityEngine;
using System.Collections.Generic;

public class MrShadowBackPatrolScr : MonoBehaviour {

    public enum Staters{
        GoingLeft,
        GoingRight,
        StillTurning
    }

    public enum MoveTypes{
        FreeMoving,
        KeepingNear
    }

    public enum YMoveModes{
        GoingUp,
        GoingDown
    }

    private PlayerTrackingFunctions Trackintong = new PlayerTrackingFunctions();
    private tk2dSprite Spritter;

    private GameObject PlayerS;
    private Explore_Movement Explorer;

    private float Tir;

    public Staters CurrState;
    public MoveTypes MovingMode;
    public YMoveModes MoveY;

    /// <summary>
    /// Index roles as used: 0 is the end of the moving or turning phase, 1 the next speed change or
    /// sprite flip, 2 and 3 the left and right x bounds, 4 and 5 the speed range, 6 the current
    /// speed, 7 the base y, 8 the y offset, 9 the y step and 10 the y amplitude. Indices 11 to 18
    /// are min/max pairs for move duration, speed interval, turn duration and flip interval, and 19
    /// is the half-width around the player.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    /// <summary>
    /// The base y is taken from the spawn position here, only once, so re-enabling keeps the
    /// original height and the current offset.
    /// </summary>
    void Awake(){
        Values[7].ParamValue = transform.position.y;
        Values[8].ParamValue = 0f;
        Spritter = GetComponent<tk2dSprite>();
    }

    void OnEnable(){
        //checks
        if (Explorer == null)
        {
            Trackintong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        InitializerM();
    }

    // Update is called once per frame
	void Update () {
        UberM();
	}
    void UberM(){
        Tir = Time.time;
        // StillTurning pauses all movement, and only the look-around flips run.
        if (CurrState != Staters.StillTurning)
        {
            SpritterModderM();
            OverMovingM();
            MovingTimeDetectM();
            MoveSpeedTimeDetectM();
            OffsetYModderM();
        }
        else
        {
            TurningAroundM();
        }
    }
    void SpritterModderM(){
        if (CurrState == Staters.GoingLeft)
        {
            Spritter.FlipX = false;
        }
        else 
        {
            Spritter.FlipX = true;
        }
    }
    void OffsetYModderM(){
        // The y step scales with the current speed's place in the speed range. For example, a
        // range of 1 to 3 and a speed of 2 give a factor of 0.5, so a step of 0.02 becomes 0.01
        // per frame. At minimum speed, or with an empty range, y stays put.
        float MrP = Mathf.InverseLerp(Values[4].ParamValue, Values[5].ParamValue, Values[6].ParamValue);
        switch (MoveY){
            case YMoveModes.GoingDown:
                Values[8].ParamValue -= Values[9].ParamValue * MrP;
                if (Values[8].ParamValue <= -Values[10].ParamValue)
                {
                    MoveY = YMoveModes.GoingUp;
                }
                break;
            case YMoveModes.GoingUp:
                Values[8].ParamValue += Values[9].ParamValue * MrP;
                if (Values[8].ParamValue >= Values[10].ParamValue)
                {
                    MoveY = YMoveModes.GoingDown;
                }
                break;
            default:
                break;
        }
    }
    void MoveSpeedTimeDetectM(){
        if (Tir > Values[1].ParamValue)
        {
            Values[6].ParamValue = Random.Range(Values[4].ParamValue, Values[5].ParamValue);
            // Values[1] is shared with the flip timer, and MakeTurningM and InitializerM each
            // re-arm it for their own phase.
            Values[1].ParamValue = Tir + Random.Range(Values[13].ParamValue, Values[14].ParamValue);
        }
    }
    void TurningAroundM(){
        if (Tir > Values[0].ParamValue)
        {
            InitializerM();
        }
        else if(Tir > Values[1].ParamValue)
        {
            // Toggling FlipX at each interval makes the standing sprite face alternate sides.
            Spritter.FlipX = !Spritter.FlipX;
            Values[1].ParamValue = Tir + Random.Range(Values[17].ParamValue, Values[18].ParamValue);
        }
    }
    void MovingTimeDetectM(){
        if (Tir > Values[0].ParamValue)
        {
            MakeTurningM();
        }
    }
    void OverMovingM(){
        switch (MovingMode){
            case MoveTypes.FreeMoving:
                FreeMovingM();
                break;
            case MoveTypes.KeepingNear:
                NearMovingM();
                break;
            default:
                break;
        }
    }
    void NearMovingM(){
        Vector3 MrP = transform.position;
        Vector3 PlayerPos = PlayerS.transform.position;
        switch (CurrState)
        {
            case Staters.GoingLeft:
                MrP = new Vector3(MrP.x - Values[6].ParamValue * Time.deltaTime, Values[7].ParamValue + Values[8].ParamValue, MrP.z);
                // The turn bounds follow the player's current x, so the patrol window moves with
                // the player. The step past the bound is still applied this frame.
                if (MrP.x < PlayerPos.x - Values[19].ParamValue)
                {
                    TurnAroundM();
                }
                break;
            case Staters.GoingRight:
                MrP = new Vector3(MrP.x + Values[6].ParamValue * Time.deltaTime, Values[7].ParamValue + Values[8].ParamValue, MrP.z);
                if (MrP.x > PlayerPos.x + Values[19].ParamValue)
                {
                    TurnAroundM();
                }
                break;
            default:
                break;
        }
        transform.position = MrP;
    }
    void FreeMovingM(){
        Vector3 MrP = transform.position;
        switch (CurrState)
        {
            case Staters.GoingLeft:
                MrP = new Vector3(MrP.x - Values[6].ParamValue * Time.deltaTime, Values[7].ParamValue + Values[8].ParamValue, MrP.z);
                if (MrP.x < Values[2].ParamValue)
                {
                    TurnAroundM();
                }
                break;
            case Staters.GoingRight:
                MrP = new Vector3(MrP.x + Values[6].ParamValue * Time.deltaTime, Values[7].ParamValue + Values[8].ParamValue, MrP.z);
                if (MrP.x > Values[3].ParamValue)
                {
                    TurnAroundM();
                }
                break;
            default:
                break;
        }
        transform.position = MrP;
    }

    void MakeTurningM() {
        // Both deadlines restart from now: Values[0] for the whole standstill and Values[1] for
        // the first flip.
        Values[0].ParamValue = Tir + Random.Range(Values[15].ParamValue, Values[16].ParamValue);
        Values[1].ParamValue = Tir + Random.Range(Values[17].ParamValue, Values[18].ParamValue);
        CurrState = Staters.StillTurning;
    }
    void TurnAroundM(){
        switch (CurrState) {
            case Staters.GoingLeft:
                CurrState = Staters.GoingRight;
                break;
            case Staters.GoingRight:
                CurrState = Staters.GoingLeft;
                break;
            default:
                break;
        }
    }
    void InitializerM(){
        int MrInt = 0;
        // The integer range excludes 4000, so each branch has an even chance.
        MrInt = Random.Range(0, 4000);
        if (MrInt < 2000)
        {
            MoveY = YMoveModes.GoingDown;
        }
        else {
            MoveY = YMoveModes.GoingUp;
        }
        Tir = Time.time;
        Values[0].ParamValue = Tir + Random.Range(Values[11].ParamValue, Values[12].ParamValue);
        Values[1].ParamValue = Tir + Random.Range(Values[13].ParamValue, Values[14].ParamValue);
        Values[6].ParamValue = Random.Range(Values[4].ParamValue, Values[5].ParamValue);
        MrInt = Random.Range(0, 40000);
        if (MrInt < 20000)
        {
            CurrState = Staters.GoingLeft;
        }
        else
        {
            CurrState = Staters.GoingRight;
        }
    }
}
