/*
 * Each frame this places the eye relative to its parent's local space. While the animator plays
 * TrackingAnim, the eye leans toward the object tagged Player or MainCamera, limited to
 * FollowRadius around CenterPos. Otherwise it eases back toward HoldPos. DetectionM sets CurrState
 * before UberM branches, so the state always matches the current animation.
 */
using UnityEngine;

public partial class PuzzleEyesScr : MonoBehaviour {
    public enum Followers { TracksPlayer, TracksCamera }
    public enum TrackModes { FullCircle, JustY, JustX }
    public enum Staters {Centered, Following}
    private PuzzleHeadFightScr HeadScr;
    private tk2dSpriteAnimator Minator;
    public string TrackingAnim;
    public Vector3 CenterPos;
    public Vector3 HoldPos;
    public float FollowRadius;
    public float CenteringSpeed;
    private GameObject TrackObjt;
    public Followers ToTrack;
    public TrackModes TrackMode;
    public Staters CurrState;
	void Start () {
        Minator = GetComponent<tk2dSpriteAnimator>();
        HeadScr = GetComponentInParent<PuzzleHeadFightScr>();
	}
	void Update () {
        UberM();
	}
    void UberM()
    {
        DetectionM();
        switch (CurrState)
        {
            case Staters.Centered:
                CenteringM();
                break;
            case Staters.Following:
                FollowingM();
                break;
        }
    }
    void DetectionM()
    {
        if (Minator.IsPlaying(TrackingAnim))
        {
            CurrState = Staters.Following;
        }
        else
        {
            CurrState = Staters.Centered;
        }
    }
    void FollowingM()
    {
        // The target is found by tag and cached. On the frame it is found the eye does not move,
        // and a destroyed target is looked up again.
        if(TrackObjt == null)
        {
            switch (ToTrack)
            {
                case Followers.TracksPlayer:
                    TrackObjt = GameObject.FindGameObjectWithTag("Player");
                    break;
                case Followers.TracksCamera:
                    TrackObjt = GameObject.FindGameObjectWithTag("MainCamera");
                    break;
            }
        }
        else
        {
            // The offset is measured from the parent's world position rather than the eye's own,
            // so the eye's movement does not feed back into it. For JustY with parent (2,1,0) and
            // target (5,4,0), only (0,3,0) remains.
            Vector3 MotionVector = transform.parent.transform.position;
            switch(TrackMode)
            {
                case TrackModes.FullCircle:
                    MotionVector = TrackObjt.transform.position - MotionVector;
                    break;
                case TrackModes.JustY:
                    MotionVector = new Vector3(MotionVector.x, TrackObjt.transform.position.y, MotionVector.z) - MotionVector;
                    break;
                case TrackModes.JustX:
                    MotionVector = new Vector3(TrackObjt.transform.position.x, MotionVector.y, MotionVector.z) - MotionVector;
                    break;
            }
            float Hoist = MotionVector.magnitude;
            Vector3 MoveVector = new Vector3();
            // With offset (0,3,0) and FollowRadius 1, Hoist is 3, so the eye sits at
            // CenterPos+(0,1,0). Inside the radius the raw offset is used and z is forced to 0.
            if (Hoist > FollowRadius)
            {
                MoveVector = CenterPos + (MotionVector / Hoist) * FollowRadius;
                RefHoldistModderM(ref MoveVector);
            }
            else
            {
                MoveVector = new Vector3(CenterPos.x + MotionVector.x, CenterPos.y + MotionVector.y, 0);
            }
            transform.localPosition = MoveVector;
        }
    }
    void CenteringM()
    {
        // Lerp clamps CenteringSpeed*deltaTime to 1, so a large speed snaps the eye straight to
        // HoldPos.
        transform.localPosition = Vector3.Lerp(transform.localPosition, HoldPos, CenteringSpeed * Time.deltaTime);
    }
}
