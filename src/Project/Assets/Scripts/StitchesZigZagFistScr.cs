/*
 * Fist at the tip of the zig-zag arm. When it touches a "Floor" trigger while its arm is Growing
 * or in AfterGrow, it decides from its vertical Direction whether the hit counts. A counted hit
 * freezes the arm in Holding and asks the anchor to start a new segment at the fist's position
 * with a diagonal rotation. After each counted hit Direction flips between Upping and Downing
 * relative to the anchor's height, so accepted hits alternate between below and above the anchor.
 * Each frame it also looks up the player and, once found, flips its sprite to match the arm's
 * direction.
 */
using UnityEngine;

public class StitchesZigZagFistScr : MonoBehaviour
{

    public enum Dirers
    {
        Starting,
        Downing,
        Upping
    }

    public StitchesZigZagAnchorScr AnchorScr;
    /// <summary>
    /// Set each frame by the arm script's PunchPlacingM to whichever segment is driving this fist.
    /// </summary>
    public StitchesZigZagArmScr ArmScr;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private tk2dSprite Spritter;

    private GameObject PlayerS;
    /// <summary>
    /// Cached once found; sprite flipping waits until it is set.
    /// </summary>
    private Explore_Movement Explorer;

    public Dirers Direction;

    void OnTriggerEnter(Collider Detektor)
    {
        // Before any arm has claimed the fist, collisions are ignored.
        if (ArmScr != null)
        {
            // This branch and the AfterGrow branch below are identical. Hits while the arm is
            // Holding, Receding or Done do nothing.
            if (ArmScr.CurrState == StitchesZigZagArmScr.Staters.Growing)
            {
                if (Detektor.gameObject.tag == "Floor")
                {
                    var AnchorPos = AnchorScr.gameObject.transform.position.y;
                    var FistPos = transform.position.y;
                    switch (Direction)
                    {
                        // The first hit after enable counts on either side of the anchor.
                        case Dirers.Starting:
                            WallIMpactM();
                            break;
                        case Dirers.Downing:
                            // Downing accepts only hits below the anchor, and Upping only hits
                            // above it.
                            if (FistPos < AnchorPos)
                            {
                                WallIMpactM();
                            }
                            break;
                        case Dirers.Upping:
                            if (FistPos > AnchorPos)
                            {
                                WallIMpactM();
                            }
                            break;
                    }
                }
            }
            else if (ArmScr.CurrState == StitchesZigZagArmScr.Staters.AfterGrow)
            {
                if (Detektor.gameObject.tag == "Floor")
                {
                    var AnchorPos = AnchorScr.gameObject.transform.position.y;
                    var FistPos = transform.position.y;
                    switch (Direction)
                    {
                        case Dirers.Starting:
                            WallIMpactM();
                            break;
                        case Dirers.Downing:
                            if (FistPos < AnchorPos)
                            {
                                WallIMpactM();
                            }
                            break;
                        case Dirers.Upping:
                            if (FistPos > AnchorPos)
                            {
                                WallIMpactM();
                            }
                            break;
                    }
                }
            }
        }
    }

    private void WallIMpactM()
    {

        var AnchorPos = AnchorScr.gameObject.transform.position.y;
        var FistPos = transform.position.y;

        // Example: a fist at y 2 with the anchor at y 5 becomes Upping, so the next counted hit
        // must be above y 5.
        if (FistPos <= AnchorPos)
        {
            Direction = Dirers.Upping;
        }
        else
        {
            Direction = Dirers.Downing;
        }


        // Holding stops both the arm's growth and its fist placement.
        ArmScr.CurrState = StitchesZigZagArmScr.Staters.Holding;
        // The new segment's angle comes from the arm direction and from whether the fist is below
        // the arm's centre. For ToRight it is 45 below or -45 above; for ToLeft it is 135 below or
        // 225 above.
        switch (ArmScr.Direction)
        {
            case StitchesZigZagAnchorScr.Directions.ToLeft:
                if (transform.position.y < ArmScr.gameObject.transform.position.y)
                {
                    AnchorScr.ActivateFistAt(transform.position, new Vector3(0, 0, 135), ArmScr);
                }
                else
                {
                    AnchorScr.ActivateFistAt(transform.position, new Vector3(0, 0, 225), ArmScr);
                }
                break;
            case StitchesZigZagAnchorScr.Directions.ToRight:
                if (transform.position.y < ArmScr.gameObject.transform.position.y)
                {
                    AnchorScr.ActivateFistAt(transform.position, new Vector3(0, 0, 45), ArmScr);
                }
                else
                {
                    AnchorScr.ActivateFistAt(transform.position, new Vector3(0, 0, -45), ArmScr);
                }
                break;
        }
    }

    // Use this for initialization
    void OnEnable()
    {
        // Direction resets on every enable, but the anchor and sprite are looked up only once,
        // because Spritter stays set afterwards.
        Direction = Dirers.Starting;
        if (Spritter == null)
        {
            AnchorScr = GetComponentInParent<StitchesZigZagAnchorScr>();
            Spritter = GetComponent<tk2dSprite>();
        }
    }

	// Update is called once per frame
	void Update () {
        UberM();
	}

    private void UberM()
    {
        // The lookup spans frames: one frame finds the player, a later one fetches
        // Explore_Movement. Only after that does flipping start.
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
            SpritterFlipperM();
        }
    }

    private void PassedDetectionM()
    {
        if (ArmScr.CurrState == StitchesZigZagArmScr.Staters.Growing)
        {
            switch (ArmScr.Direction)
            {
                case StitchesZigZagAnchorScr.Directions.ToRight:
                    if (transform.position.x >= PlayerS.transform.position.x)
                    {
                        ArmScr.MakeAfterGrowM();
                    }
                    break;
                case StitchesZigZagAnchorScr.Directions.ToLeft:
                    if (transform.position.x <= PlayerS.transform.position.x)
                    {
                        ArmScr.MakeAfterGrowM();
                    }
                    break;
            }
        }
    }

    private void SpritterFlipperM()
    {
        // The sprite is flipped for ToLeft and unflipped for ToRight.
        switch (ArmScr.Direction)
        {
            case StitchesZigZagAnchorScr.Directions.ToRight:
                Spritter.FlipX = false;


                break;
            case StitchesZigZagAnchorScr.Directions.ToLeft:

                Spritter.FlipX = true;
                break;
        }
        
    }
}
