/*
 * Decorative ray that picks a random rotation, target scale and grow duration on Start. Each frame
 * it grows from its starting scale to that target while sliding along its own down axis. It also
 * flickers through RayColors at most once every 0.05 seconds.
 */
using UnityEngine;

public class StitchtBombRayScr : MonoBehaviour
{

    public Vector2 MinSizer;
    public Vector2 MaxSizer;
    private Vector3 Sizer;
    private Vector3 StartSizer;

    public float MinGrowTime;
    public float MaxGrowTime;
    private float StartTimeHolder;
    private float MaxTimeHolder;

    private Vector3 StartPos;
    private float PosOffsetter;

    private float ColorTimeHolder;

    public Color[] RayColors;
    private tk2dSprite Spritter;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


    // Use this for initialization
    void Start()
    {
        // Each ray points in a random direction around its parent.
        transform.localRotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
        Spritter = GetComponent<tk2dSprite>();
        StartPos = transform.localPosition;
        StartSizer = transform.localScale;
        Sizer = new Vector3(Random.Range(MinSizer.x, MaxSizer.x), Random.Range(MinSizer.y,MaxSizer.y), 1);
        StartTimeHolder = Time.time;
        MaxTimeHolder = StartTimeHolder + Random.Range(MinGrowTime, MaxGrowTime);
        // The slide distance scales with the target height. Example: Sizer.y 2 gives 2.39 units.
        PosOffsetter = Sizer.y * 1.195f;

    }

    // Update is called once per frame
    void Update()
    {
        GrowingM();
        ColorChangingM();
    }

    private void ColorChangingM()
    {
        var NowTime = Time.time;
        if (NowTime > ColorTimeHolder)
        {
            var NumPair = Trackingtong.RandomizerMethod(RayColors.Length,0,RayColors.Length*100,0);
            // The timer advances only when the pick differs from the current colour. A repeated
            // pick retries on the next frame.
            if (Spritter.color != RayColors[NumPair])
            {
                Spritter.color = RayColors[NumPair];
                
                ColorTimeHolder = NowTime + 0.05f;
            }
        }
    }

    private void GrowingM()
    {
        var NowTime = Time.time;
        // After MaxTimeHolder the ray keeps the scale and position reached in the last frame
        // inside the window.
        if (NowTime <= MaxTimeHolder)
        {
            // Example: start 1, end 3 and now 2 give 0.5, so the ray has half its scale change and
            // half its slide.
            var InversedLerper = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, NowTime);
            transform.localScale = Vector3.Lerp(StartSizer, Sizer, InversedLerper);
            transform.localPosition = StartPos + (-transform.up * (PosOffsetter * InversedLerper));
        }
    }

}
