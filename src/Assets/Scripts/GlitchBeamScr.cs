/*
 * Animates a damaging beam hanging from SphererTrans through three timed phases each time the
 * object is enabled. Starting grows and lowers the beam, Sweeping tilts and slides it, and
 * Receding narrows it, then sets the sphere's BeamSpherePosHandler to Shrinking and disables
 * itself. OnEnable resets the timers, the width and the damage flag, and Update drives the phase
 * switch only once the player object is found. The sweep direction comes from the fight manager's
 * PooserState, read through the sphere script, and the beam's yaw follows the player's
 * Explore_Movement rotation. Touching the player deals Damage and a push once per activation.
 */
using UnityEngine;

public class GlitchBeamScr : MonoBehaviour
{
    public Transform SphererTrans;
    /// <summary>
    /// Fetched from SphererTrans once and kept across activations; Receding reads HandScr through
    /// it and sets its state.
    /// </summary>
    private BeamSpherePosHandler SphereScr;

    /// <summary>
    /// Recorded in OnEnable and at the end of Starting; the phase methods place the beam relative
    /// to SphererTrans, not to this value.
    /// </summary>
    private Vector3 StartPos;

    public int Damage;
    public float PushForce;

    private GameObject PlayerS;
    private Explore_Movement Explorer;
    /// <summary>
    /// Start and end times of the current phase in Time.time seconds; each phase maps the current
    /// time to 0..1 between them.
    /// </summary>
    private float MaxTimeHolder;
    private float StartTimeHolder;

    /// <summary>
    /// Length of the Starting phase in seconds.
    /// </summary>
    public float StartingTime;
    public float Deepth;
    public float MinWidth;
    public float MaxWidth;
    /// <summary>
    /// Random width picked per activation between MinWidth and MaxWidth and used as the full width
    /// in all three phases.
    /// </summary>
    private float WidthHolder;
    public float StartingHeigh;
    public float StartingDist;
    public float EndHeigh;
    public float EndDist;
    /// <summary>
    /// Range for the random Sweeping length picked when Starting ends.
    /// </summary>
    public float MinSweepTime;
    public float MaxSweepTime;

    /// <summary>
    /// Peak sideways and downward detours, reached halfway through the sweep; see SwepingM.
    /// </summary>
    public float SideHelp;
    public float HeighHelp;

    /// <summary>
    /// Limits damage to one hit per activation; only OnEnable clears it.
    /// </summary>
    private bool Damaged;

    public enum Staters
    {
        Starting,
        Sweeping,
        Receding
    }
    public Staters CurrState;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Enter and stay both go through DamagePlayerM, so a player who is already inside when the
    /// beam grows over them is still hit.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            DamagePlayerM(Detektor.gameObject, Damage, PushForce);
        }
    }
    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            DamagePlayerM(Detektor.gameObject, Damage, PushForce);
        }
    }
    private void DamagePlayerM(GameObject Objt, int Damage, float Force)
    {
        if (!Damaged)
        {
            // The push points from the beam's centre to the player and is normalized, so the force
            // does not grow with distance.
            Trackingtong.PlayerDamageAndToss(Objt, Mathf.RoundToInt(Damage), (Objt.transform.position - transform.position).normalized , Force);
            Damaged = true;
        }
    }
    /// <summary>
    /// Each activation starts at zero scale on the sphere with no rotation and a fresh width, and
    /// Starting lasts StartingTime seconds from this moment.
    /// </summary>
    private void OnEnable()
    {
        Damaged = false;
        if (SphereScr == null)
        {
            SphereScr = SphererTrans.GetComponent<BeamSpherePosHandler>();
        }
        transform.localScale = Vector3.zero;
        transform.position = SphererTrans.position;
        transform.rotation = Quaternion.Euler(Vector3.zero);
        StartPos = transform.position;
        WidthHolder = Random.Range(MinWidth, MaxWidth);
        StartTimeHolder = Time.time;
        MaxTimeHolder =  StartTimeHolder + StartingTime;
        CurrState = Staters.Starting;
    }
    void Update()
    {
        UberM();
    }
    /// <summary>
    /// Nothing moves until PlayerFindingMethod2 fills PlayerS. The phase clocks still run on
    /// Time.time, so time spent waiting counts against the current phase, and a late find can jump
    /// straight to the next phase.
    /// </summary>
    private void UberM()
    {
        if (PlayerS == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
        }
        else
        {
            if (Explorer == null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            switch (CurrState)
            {
                case Staters.Starting:
                    StartingM();
                    break;
                case Staters.Sweeping:
                    SwepingM();
                    break;
                case Staters.Receding:
                    RecedingM();
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Lasts the one second set by SwepingM. The rotation is worked out as in SwepingM but applied
    /// at full tilt with no blend. Width shrinks from WidthHolder to 0 while height stays at
    /// EndHeigh, and position is not updated, so the beam shrinks where the sweep left it.
    /// </summary>
    private void RecedingM()
    {
        float CurrTime = Time.time;
        if (CurrTime > MaxTimeHolder)
        {
            // The sphere is handed Shrinking before this object is deactivated; the next
            // SetActive(true) reruns OnEnable from scratch.
            SphereScr.CurrState = BeamSpherePosHandler.Staters.Shrinking; ;
            
            gameObject.SetActive(false);
        }
        else
        {
            float Inverser = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, CurrTime);

            Vector3 SphereScnAngleHold = transform.localRotation.eulerAngles;
            Vector3 TargetRot = new Vector3();
            Vector3 BackRot = new Vector3();
            // Back0 sweeps toward world back and Back180 toward world forward. The tilt is 90 on x
            // for Normal0 and Back180, or plus or minus 90 on z for Left90 and Right270, with the
            // z sign flipped between the two positions. Any other position leaves both vectors at
            // zero.
            switch (SphereScr.HandScr.PooserState)
            {
                case PuzzleFightManagerScr.PuzzlePositions.Back0:
                    TargetRot = Vector3.back;
                    switch (Explorer.CurrRott)
                    {
                        case Explore_Movement.PlayerRotts.Normal0:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 0, SphereScnAngleHold.z);
                            BackRot = new Vector3(90, 0, SphereScnAngleHold.z);
                            break;
                        case Explore_Movement.PlayerRotts.Left90:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 90, SphereScnAngleHold.z);
                            BackRot = new Vector3(SphereScnAngleHold.x, 0, 90);
                            break;
                        case Explore_Movement.PlayerRotts.Back180:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 180, SphereScnAngleHold.z);
                            BackRot = new Vector3(90, 0, SphereScnAngleHold.z);
                            break;
                        case Explore_Movement.PlayerRotts.Right270:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 270, SphereScnAngleHold.z);
                            BackRot = new Vector3(SphereScnAngleHold.x, 0, -90);
                            break;
                        default:
                            break;
                    }
                    break;
                case PuzzleFightManagerScr.PuzzlePositions.Back180:
                    TargetRot = Vector3.forward;
                    switch (Explorer.CurrRott)
                    {
                        case Explore_Movement.PlayerRotts.Normal0:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 0, SphereScnAngleHold.z);
                            BackRot = new Vector3(90, 0, SphereScnAngleHold.z);
                            break;
                        case Explore_Movement.PlayerRotts.Left90:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 90, SphereScnAngleHold.z);
                            BackRot = new Vector3(SphereScnAngleHold.x, 0, -90);
                            break;
                        case Explore_Movement.PlayerRotts.Back180:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 180, SphereScnAngleHold.z);
                            BackRot = new Vector3(90, 0, SphereScnAngleHold.z);
                            break;
                        case Explore_Movement.PlayerRotts.Right270:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 270, SphereScnAngleHold.z);
                            BackRot = new Vector3(SphereScnAngleHold.x, 0, 90);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }


            transform.localRotation = Quaternion.Euler(new Vector3(BackRot.x, SphereScnAngleHold.y, BackRot.z));
           
            transform.localScale = new Vector3(Mathf.Lerp(WidthHolder, 0, Inverser),EndHeigh, Deepth);

        }
    }
    
    /// <summary>
    /// Once the random sweep time is over, switches to Receding with a fixed one-second window.
    /// </summary>
    private void SwepingM()
    {
        float CurrTime = Time.time;
        if (CurrTime > MaxTimeHolder)
        {
            StartTimeHolder = CurrTime;
            MaxTimeHolder = StartTimeHolder + 1;
            CurrState = Staters.Receding;
        }
        else
        {
            // InverseLerp clamps, so t stays in 0..1; in a 2-second sweep, 0.5 s in gives t =
            // 0.25.
            float Inverser = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, CurrTime);

            Vector3 SphereScnAngleHold = transform.localRotation.eulerAngles;
            Vector3 TargetRot = new Vector3();
            Vector3 BackRot = new Vector3();
            // Yaw is forced to 0, 90, 180 or 270 from the player's rotation. The x and z values
            // start from the current angles and are replaced by the tilt wherever the table sets
            // them.
            switch (SphereScr.HandScr.PooserState)
            {
                case PuzzleFightManagerScr.PuzzlePositions.Back0:
                    TargetRot = Vector3.back;
                    switch (Explorer.CurrRott)
                    {
                        case Explore_Movement.PlayerRotts.Normal0:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 0, SphereScnAngleHold.z);
                            BackRot = new Vector3(90, 0, SphereScnAngleHold.z);
                            break;
                        case Explore_Movement.PlayerRotts.Left90:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 90, SphereScnAngleHold.z);
                            BackRot = new Vector3(SphereScnAngleHold.x, 0, 90);
                            break;
                        case Explore_Movement.PlayerRotts.Back180:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 180, SphereScnAngleHold.z);
                            BackRot = new Vector3(90, 0, SphereScnAngleHold.z);
                            break;
                        case Explore_Movement.PlayerRotts.Right270:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 270, SphereScnAngleHold.z);
                            BackRot = new Vector3(SphereScnAngleHold.x, 0, -90);
                            break;
                        default:
                            break;
                    }
                    break;
                case PuzzleFightManagerScr.PuzzlePositions.Back180:
                    TargetRot = Vector3.forward;
                    switch (Explorer.CurrRott)
                    {
                        case Explore_Movement.PlayerRotts.Normal0:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 0, SphereScnAngleHold.z);
                            BackRot = new Vector3(90, 0, SphereScnAngleHold.z);
                            break;
                        case Explore_Movement.PlayerRotts.Left90:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 90, SphereScnAngleHold.z);
                            BackRot = new Vector3(SphereScnAngleHold.x, 0, -90);
                            break;
                        case Explore_Movement.PlayerRotts.Back180:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 180, SphereScnAngleHold.z);
                            BackRot = new Vector3(90, 0, SphereScnAngleHold.z);
                            break;
                        case Explore_Movement.PlayerRotts.Right270:
                            SphereScnAngleHold = new Vector3(SphereScnAngleHold.x, 270, SphereScnAngleHold.z);
                            BackRot = new Vector3(SphereScnAngleHold.x, 0, 90);
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }


            Vector3 WhereWeRotating = new Vector3(0, SphereScnAngleHold.y,0);
            // Blends from upright at the player's yaw to the full tilt over the sweep, so at t = 1
            // the beam lies over by 90 degrees.
            transform.localRotation = Quaternion.Euler(Vector3.Lerp(WhereWeRotating, new Vector3(BackRot.x, SphereScnAngleHold.y, BackRot.z), Inverser));
            // Height moves from StartingHeigh to EndHeigh while width and depth stay fixed.
            transform.localScale = new Vector3(WidthHolder, Mathf.Lerp(StartingHeigh, EndHeigh, Inverser), Deepth);

            // Horizontal travel grows linearly to EndDist along the world sweep axis; with no
            // matching PooserState the axis is zero and the beam only rises.
            Vector3 offsetX = TargetRot * Mathf.Lerp(0, EndDist, Inverser);
            Vector3 offsetY = new Vector3();
            Vector3 offsetZ = new Vector3();
            // The two halves make a tent-shaped detour that peaks at t = 0.5. With HeighHelp 2,
            // the downward offset is 0.5 at t = 0.25, 1 at 0.5 and 0.5 at 0.75, and it returns to
            // 0 at the end. SideHelp pushes against the sweep direction in the same way.
            if (Inverser <= 0.5f)
            {
                offsetY = Vector3.down * Mathf.Lerp(0, HeighHelp, Inverser);
                offsetZ = -TargetRot  * Mathf.Lerp(0, SideHelp, Inverser);
            } else
            {
                offsetY = Vector3.down * Mathf.Lerp(HeighHelp, 0, Inverser);
                offsetZ = -TargetRot * Mathf.Lerp(SideHelp, 0, Inverser);
            }

            // The drop reached in Starting is taken back over the sweep, so the beam ends level
            // with the sphere plus the travel offsets.
            Vector3 offsetDownward = Vector3.down * Mathf.Lerp(StartingDist, 0, Inverser);

            transform.position = SphererTrans.position + offsetDownward +  offsetX + offsetZ + offsetY;

        }
    }
    /// <summary>
    /// Grows the beam from zero to WidthHolder by StartingHeigh by Deepth while lowering it
    /// StartingDist below the sphere. At the end it picks the sweep length and switches to
    /// Sweeping.
    /// </summary>
    private void StartingM()
    {
        float CurrTime = Time.time;
        if (CurrTime > MaxTimeHolder)
        {
            StartPos = transform.position;
            StartTimeHolder = CurrTime;
            MaxTimeHolder = StartTimeHolder + Random.Range(MinSweepTime, MaxSweepTime) ;
            CurrState = Staters.Sweeping;
        }
        else
        {
            float Inverser = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, CurrTime);
            // Example: with StartingTime 2, one second in gives t = 0.5, so every scale axis is at
            // half its target and the beam sits StartingDist / 2 below the sphere.
            transform.localScale = new Vector3(Mathf.Lerp( 0, WidthHolder, Inverser), Mathf.Lerp(0, StartingHeigh, Inverser), Mathf.Lerp(0, Deepth, Inverser));
            Vector3 PosHolder = SphererTrans.position + Vector3.down * (StartingDist * Inverser);
            Vector3 RotAngles = transform.localRotation.eulerAngles;
            // Only yaw is set from the player's rotation; x and z keep whatever the transform
            // holds, which after OnEnable is zero.
            switch (Explorer.CurrRott)
            {
                case Explore_Movement.PlayerRotts.Normal0:
                    transform.localRotation = Quaternion.Euler(RotAngles.x, 0, RotAngles.z);

                    break;
                case Explore_Movement.PlayerRotts.Left90:
                    transform.localRotation = Quaternion.Euler(RotAngles.x, 90, RotAngles.z);

                    break;
                case Explore_Movement.PlayerRotts.Back180:
                    transform.localRotation = Quaternion.Euler(RotAngles.x, 180, RotAngles.z);

                    break;
                case Explore_Movement.PlayerRotts.Right270:
                    transform.localRotation = Quaternion.Euler(RotAngles.x, 270, RotAngles.z);

                    break;
                default:
                    break;
            }
            
            // A small shift along the sphere's forward axis. It is added to a position rebuilt
            // from the sphere each frame, so it does not build up over frames.
            PosHolder += SphererTrans.forward * 0.05f;
            transform.position = PosHolder;

        }
    }
}
