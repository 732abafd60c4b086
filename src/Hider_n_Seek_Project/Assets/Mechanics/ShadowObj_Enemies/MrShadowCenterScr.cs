/*
 * Swings an object's z rotation back and forth between -MaxRott and MaxRott, reversing at either
 * limit or when a random timer expires, and re-rolls the swing speed at random intervals. Its
 * local position follows the angle, sliding from CenterPos toward SideRightPos for positive angles
 * and toward its x-mirror for negative ones. OnEnable randomizes the direction, speed, timers and
 * starting angle.
 */
using UnityEngine;

public class MrShadowCenterScr : MonoBehaviour {
    public enum RottDirs{
        RottLeft,
        RottRight
    }

    public Vector3 CenterPos;
    public Vector3 SideRightPos;

    public float MinRottSpeed;
    public float MaxRottSpeed;
    private float RottSpeed;
    public float MinSpeedTime;
    public float MaxSpeedTime;
    private float MaxTimeHolder;

    private float MinStartRott;
    public float MaxStartRott;
    public float MinRottTime;
    public float MaxRottTime;
    private float MaxRottTimeHolder;
    private float MinRott;
    public float MaxRott;

    private float Tir;
    private RottDirs RottDir;

    /// <summary>
    /// Awake runs before the first OnEnable, so the negated limits already exist when StarterM
    /// draws the start angle.
    /// </summary>
    void Awake(){
        MinStartRott = -MaxStartRott;
        MinRott = -MaxRott;
    }

    void OnEnable(){
        StarterM();
    }

    // Update is called once per frame
	void Update () {
        Tir = Time.time;
        RotterM();
        RottTimeDetectM();
        RottSpeedTimeM();
        PosHandlerM();
	}

    void PosHandlerM(){
        float MrVal = 0f;
        // eulerAngles.z lies in [0, 360), and values over 180 are mapped to negative ones so both
        // sides share one signed scale.
        float MrRott = transform.localRotation.eulerAngles.z;
        if (MrRott > 180f) {
            MrRott -= 360f;
        }
        if (MrRott >= 0f)
        {
            // For example, MaxRott 30 and an angle of 15 give 0.5, halfway from CenterPos to
            // SideRightPos. An angle of -15 gives halfway toward the mirrored point.
            MrVal = Mathf.InverseLerp(0f, MaxRott, MrRott);
            transform.localPosition = Vector3.Lerp(CenterPos, SideRightPos, MrVal);
        }
        else if(MrRott < 0f){
            MrVal = Mathf.InverseLerp(0f, MinRott, MrRott);
            transform.localPosition = Vector3.Lerp(CenterPos, new Vector3(-SideRightPos.x, SideRightPos.y, SideRightPos.z), MrVal);
        }
    }

    void RottSpeedTimeM(){
        if (Tir > MaxTimeHolder) {
            RottSpeed = Random.Range(MinRottSpeed, MaxRottSpeed);
            MaxTimeHolder = Tir + Random.Range(MinSpeedTime, MaxSpeedTime);
        }
    }

    void RottTimeDetectM(){
        if (Tir > MaxRottTimeHolder) {
            SwitchRottM();
        }
    }
    void RotterM(){
        float MrRott = transform.localRotation.eulerAngles.z;
        if (MrRott > 180f) {
            MrRott -= 360f;
        }
        switch (RottDir) {
            case RottDirs.RottLeft:
                // Vector3.back lowers the angle toward MinRott. The limit check uses the angle
                // read before this step, so the swing can overshoot by one frame's turn.
                transform.Rotate(Vector3.back*RottSpeed*Time.deltaTime);
                if (MrRott <= MinRott) {
                    SwitchRottM();
                }
                break;
            case RottDirs.RottRight:
                transform.Rotate(Vector3.forward*RottSpeed*Time.deltaTime);
                if (MrRott >= MaxRott) {
                    SwitchRottM();
                }
                break;
            default:
                break;
        }
    }

    void SwitchRottM(){
        switch (RottDir) {
            case RottDirs.RottLeft:
                RottDir = RottDirs.RottRight;
                break;
            case RottDirs.RottRight:
                RottDir = RottDirs.RottLeft;
                break;
            default:
                break;
        }
        // Each reversal, including one at a limit, restarts the random reversal timer.
        MaxRottTimeHolder = Tir + Random.Range(MinRottTime, MaxRottTime);
    }

    void StarterM(){
        Tir = Time.time;
        MaxRottTimeHolder = Tir + Random.Range(MinRottTime, MaxRottTime);
        MaxTimeHolder = Tir + Random.Range(MinSpeedTime, MaxSpeedTime);
        RottSpeed = Random.Range(MinRottSpeed, MaxRottSpeed);
        if (Random.Range(0, 40000) < 20000)
        {
            RottDir = RottDirs.RottLeft;
        }
        else {
            RottDir = RottDirs.RottRight;
        }
        transform.localRotation = Quaternion.Euler(0f, 0f, Random.Range(MinStartRott, MaxStartRott));
    }
}
