/*
 * Animates a sphere at the hand's shooting point: it grows from zero on enable, pulses while idle,
 * faces the camera while spinning, and deactivates itself once shrunk. Each frame SizerM picks a
 * target scale from the parent hand's facing direction, adds an idle pulse or uses zero while
 * shrinking, and eases toward it. RottingM then turns the object. Finally the state step compares
 * the scale with its goal, to move from Growing to Idling or to switch the object off from
 * Shrinking.
 */
using UnityEngine;

public class ShootingPointSphere : MonoBehaviour 
{
	
    private PuzzleHandFightScr HandScr;
    public Vector3 FrontSizer;
    public Vector3 SideSizer;
    public float GrowSpeed;
    public float ShrinkSpeed;
    public float RottingSpeed;
    private float RottHolder;
    private Transform CameraMan;
    private Transform Former;
    public enum Rotters{ToLeft,ToRight};
    public Rotters Rotter;
    public float IdleResizer;
    public float CurveTime;
    public AnimationCurve IdleWoomCurve;
    private float StartTimeHolder;
    private float MaxTimeHolder;


    void OnEnable()
    {
        if (HandScr == null)
        {
            HandScr = GetComponentInParent<PuzzleHandFightScr>();
        }
        if (CameraMan == null)
        {
            CameraMan = GameObject.FindWithTag("MainCamera").transform;
        }
        transform.localScale = Vector3.zero;
        GetComponent<tk2dSpriteAnimator>().Play();
        CurrState = Staters.Growing;
        // Values 0 to 500 out of 0 to 999 pick left, so each direction comes up about half the
        // time.
        if (Random.Range(0,1000) <= 500)
        {
            Rotter = Rotters.ToLeft;
        }
        else
        {
                Rotter = Rotters.ToRight;
        }
    }

    void Update()
    {
        SizerM();
        RottingM();
        switch(CurrState)
        {
            case Staters.Growing:
            GrowingM();
            break;

            case Staters.Idling:
            IdlingM();
            break;

            case Staters.Shrinking:
            ShrinkingM();
            break;
        }
    }
    public enum Staters{Growing,Idling,Shrinking};
    public Staters CurrState;
    void ShrinkingM()
    {
        // The target is zero in Shrinking, so the sphere switches off once its x scale falls to
        // 0.05 or less.
        if(transform.localScale.x <= Syzter.x + 0.05f)
        {
            gameObject.SetActive(false);
        }
    }

    void IdlingM()
    {
        float Curver = Time.time;
        // Both holders start at 0, so the first Idling frame opens a cycle of CurveTime seconds,
        // and a new one starts each time it runs out.
        if (Curver > MaxTimeHolder)
        {   
            StartTimeHolder = Curver;
            MaxTimeHolder = StartTimeHolder + CurveTime;
        }
    }

    void GrowingM()
    {
        // Switches to Idling when within 0.25 of the target, before the lerp has fully settled.
        if (transform.localScale.x >= Syzter.x - 0.25f)
        {
            CurrState = Staters.Idling;
        }
    }

    void RottingM()
    {
        // Former is this same Transform, so LookAt turns the object itself; the next line keeps
        // the resulting x and y and adds RottHolder to z.
        Former = transform;
        Former.LookAt(CameraMan);
        transform.localRotation = Quaternion.Euler(Former.localRotation.eulerAngles.x,Former.localRotation.eulerAngles.y,transform.localRotation.eulerAngles.z + RottHolder);
        switch(Rotter)
        {
            case Rotters.ToLeft:
            // RottHolder builds up over time; a RottingSpeed of 90 adds 90 degrees of spin each
            // second.
            RottHolder -= RottingSpeed*Time.deltaTime;
            break;
            case Rotters.ToRight:
            RottHolder += RottingSpeed*Time.deltaTime;
            break;
        }
    }
    private Vector3 Syzter = new Vector3();
    void SizerM()
    {
        if (CurrState != Staters.Shrinking)
        {
            switch (HandScr.FacingDirection)
            {
                case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                 Syzter = FrontSizer;
                break;
                case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                Syzter = SideSizer;
                break;
                case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                Syzter = SideSizer;
                break;
                case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                Syzter = FrontSizer;
                break;
            }
            if (CurrState == Staters.Idling)
            {
                float BTRatio = Time.time;
                if (BTRatio >= StartTimeHolder)
                {
                    float Rummin = Mathf.InverseLerp(StartTimeHolder,MaxTimeHolder,BTRatio);
                    // An IdleResizer of 0.2 with a curve value of 0.5 adds 0.1 to each axis of the
                    // base size.
                    Syzter += new Vector3(IdleResizer,IdleResizer,IdleResizer)*IdleWoomCurve.Evaluate(Rummin);
                }
            }
        
        }
        else 
        {
            Syzter = Vector3.zero;
        }
        SizeLerperM(Syzter);
    }

    void SizeLerperM(Vector3 FeedVect)
    {
        Vector3 Holder = transform.localScale;
        if ( Holder != FeedVect)
        {
            switch(CurrState)
            {
                
                case Staters.Growing:
                // The factor applies per frame, with Idling and Shrinking both using ShrinkSpeed;
                // 0.1 closes a tenth of the remaining gap each frame.
                Holder = Vector3.Lerp(Holder,FeedVect,GrowSpeed);
                break;

                default:
                Holder = Vector3.Lerp(Holder,FeedVect,ShrinkSpeed);
                break;
                
            }
            transform.localScale = Holder;
        }
        
    }
}
