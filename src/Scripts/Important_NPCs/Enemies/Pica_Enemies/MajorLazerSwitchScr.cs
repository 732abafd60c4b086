/*
 * Drives a floor switch during a fight. Each frame it reads the fight manager's state: while the
 * manager is Damaged, Grounded or Sliding, the switch rises to TopPos; otherwise it sinks back to
 * BasePos. While up, it picks one of two box colliders and one of two sprites by the turret's
 * facing. A player landing on top while the useable sprite shows, with Used false, calls ActivateM
 * on the turret. Start must run before Update because it fetches the sprite and the colliders.
 */
using UnityEngine;

public class MajorLazerSwitchScr : MonoBehaviour
{
    [SerializeField]
    private TBurFightManager Manager;
    [SerializeField]
    private MajorLazerScr TheMajor;
    [SerializeField]
    private tk2dSprite Spritter;
    /// <summary>
    /// Half-width of the band around the target y inside which MovingM treats the move as finished.
    /// </summary>
    public float Offset;
    public float Speed;
    private BoxCollider SmallColl;
    private BoxCollider BigColl;
    public string UseableSprite;
    public string PressedSprite;
    public Vector3 BasePos;
    public Vector3 TopPos;
    public Staters CurrState;
    /// <summary>
    /// Inactive and Active are resting states; Rising and Falling move toward TopPos or BasePos and
    /// then settle into Active or Inactive.
    /// </summary>
    public enum Staters
    {
        Inactive,
        Rising,
        Active,
        Falling
    }
    private bool Used;
    void OnCollisionEnter(Collision Detektor)
    {
        // Reacts only to the player, and only while the useable sprite shows, which ActiveM sets
        // when the turret faces left or the fight is outside the raising states.
        if (Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == UseableSprite)
        {
            Explore_Movement Player = Detektor.gameObject.GetComponent<Explore_Movement>();
            // The player's centre must be above the top of this collider and the first contact
            // point at or above it, so only a press from above counts.
            if (Detektor.gameObject.transform.position.y > collider.bounds.max.y)
            {
                if (Detektor.contacts[0].point.y >= collider.bounds.max.y)
                {
                    if (Player.Over_State == Explore_Movement.Player_States.Exploring)
                    {
                        // Accepts falling through the air, standing on ground, or descending in
                        // water; a rising jump into the switch does not press it.
                        if (Player.Exp_State == Explore_Movement.Exploring_States.Airborne && Player.Falling
                            || Player.Exp_State == Explore_Movement.Exploring_States.Grounded ||
                            (Player.Exp_State == Explore_Movement.Exploring_States.Swinming && Player.WaterDescend) ||
                            (Player.Exp_State == Explore_Movement.Exploring_States.Grounded && Player.WaterBottom))
                        {
                            if (!Used)
                            {
                                TheMajor.ActivateM();
                            }
                        }
                    }
                }
            }
        }
    }

    void Start()
    {
        CurrState = Staters.Inactive;
        Spritter = GetComponent<tk2dSprite>();
        transform.position = new Vector3(transform.position.x, transform.position.y, -0.091f);
        // Relies on component order: the first BoxCollider is taken as the big one and the second
        // as the small one, and fewer than two throws an index exception.
        BoxCollider[] Collaborateurs = GetComponents<BoxCollider>();
        BigColl = Collaborateurs[0];
        SmallColl = Collaborateurs[1];
    }
    void Update()
    {
        UberM();
    }
    void UberM()
    {
        // Detection runs before the switch so a state change takes effect in this same frame.
        DetectionM();
        switch (CurrState)
        {
            case Staters.Active:
                ActiveM();
                break;
            case Staters.Falling:
                // ActiveM also runs while moving, so sprite and colliders keep tracking the fight
                // state during the slide.
                ActiveM();
                MovingM(BasePos, Staters.Inactive);
                break;
            case Staters.Inactive:
                break;
            case Staters.Rising:
                ActiveM();
                MovingM(TopPos, Staters.Active);
                break;
        }
    }
    void MovingM(Vector3 TargetPos, Staters ToStater)
    {
        // Example: Offset 0.05 and target y 2 finish once y lies within 1.95 to 2.05. Lerp covers
        // Speed times deltaTime of the remaining gap each frame, so the gap shrinks geometrically
        // and only this band ends the move.
        if (transform.position.y < TargetPos.y - Offset || transform.position.y > TargetPos.y + Offset)
        {
            transform.position = Vector3.Lerp(transform.position, TargetPos, Speed * Time.deltaTime);
        }
        else
        {
            CurrState = ToStater;
        }
    }
    void DetectionM()
    {
        if (Manager.CurrState == TBurFightManager.Staters.Damaged || Manager.CurrState == TBurFightManager.Staters.Grounded || Manager.CurrState == TBurFightManager.Staters.Sliding)
        {
            // Active and Rising are left alone so a switch already up or on its way is not
            // restarted; from Inactive or Falling it starts rising from where it is.
            if (CurrState != Staters.Active && CurrState != Staters.Rising)
            {
                CurrState = Staters.Rising;
            }
        }
        else
        {
            if (CurrState != Staters.Falling && CurrState != Staters.Inactive)
            {
                CurrState = Staters.Falling;
            }
        }
    }
    void ActiveM()
    {
        if (Manager.CurrState == TBurFightManager.Staters.Damaged || Manager.CurrState == TBurFightManager.Staters.Grounded || Manager.CurrState == TBurFightManager.Staters.Sliding)
        {
            // Facing left leaves the switch pressable with the big collider and the useable
            // sprite; any other facing shows it pressed with the small collider.
            if (TheMajor.CurrTurretFace == MajorLazerScr.TurretFace.Left)
            {
                BigColl.enabled = true;
                SmallColl.enabled = false;
                // The name checks keep SetSprite from being called every frame once the sprite is
                // already right.
                if (Spritter.CurrentSprite.name != UseableSprite)
                {
                    Spritter.SetSprite(UseableSprite);
                }
            }
            else
            {
                BigColl.enabled = false;
                SmallColl.enabled = true;
                if (Spritter.CurrentSprite.name != PressedSprite)
                {
                    Spritter.SetSprite(PressedSprite);
                }


            }
        }
        else
        {
            // Outside the raising fight states both colliders are off, so the switch can't be
            // touched while it sinks.
            BigColl.enabled = false;
            SmallColl.enabled = false;
            if (Spritter.CurrentSprite.name != UseableSprite)
            {
                Spritter.SetSprite(UseableSprite);
            }
        }
    }
}
