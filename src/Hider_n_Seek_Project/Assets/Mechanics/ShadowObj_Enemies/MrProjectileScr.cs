/*
 * Spins an enemy projectile, optionally slides it along a parent-relative line, and on first
 * player contact deals damage and knockback, then shrinks it and deactivates it. OnEnable re-rolls
 * spin and speed and resets scale and state, so the object can be reused by re-enabling it. Update
 * runs spin, then movement, then the per-state step.
 */
using UnityEngine;

public class MrProjectileScr : MonoBehaviour {

    public enum Staters {
        Normal,
        Shrinking
    }

    public enum ProjectileTypes {
        Static,
        Mover
    }

    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Minator;
    private float SizterMult = 3.2f;

    public int Damage;
    public float PushForce;
    public Vector3 Sizer;
    public float ShrinkSpeed;

    public float MinRottSpeed;
    public float MaxRottSpeed;
    private float RottSpeed;
    private Vector3 RottVect;

    public float OffsetFromCenter;
    public float MinMoveSpeed;
    public float MaxMoveSpeed;
    private float MoveSpeed;
    public Vector3 MovingVect;

    public Staters CurrState;
    public ProjectileTypes ProjectileType;
    //objects
    private PlayerTrackingFunctions Trackintong = new PlayerTrackingFunctions();

    /// <summary>
    /// Only a hit while Normal counts, and switching to Shrinking stops repeat hits. The push
    /// direction runs from the projectile to the player.
    /// </summary>
    void OnTriggerEnter(Collider Detektor){
        if ((Detektor.gameObject.tag == "Player") && (CurrState == Staters.Normal))
        {
            Trackintong.PlayerDamageAndToss(Detektor.gameObject, Damage, (Detektor.gameObject.transform.position - transform.position).normalized, PushForce);
            CurrState = Staters.Shrinking;
        }
    }

    void OnEnable(){
        //checks
        if (Minator == null)
        {
            Spritter = GetComponent<tk2dSprite>();
            Spritter.scale *= SizterMult;
            GetComponent<BoxCollider>().center = new Vector3(0.05f, 0.05f, 0f);
            Minator = GetComponent<tk2dSpriteAnimator>();
        }
        ShrinkSpeed = 2f;
        //starter
        RottVect = new Vector3(0f, 0f, Random.Range(-1f, 1f));
        RottSpeed = Random.Range(MinRottSpeed, MaxRottSpeed);

        MoveSpeed = Random.Range(MinMoveSpeed, MaxMoveSpeed);
        CurrState = Staters.Normal;
        transform.localScale = Sizer;
    }
    // Update is called once per frame
	void Update () {
        UberM();
	}

    void UberM(){
        RottingM();
        MovingM();
        switch (CurrState){
            case Staters.Normal:
                NormalM();
                break;
            case Staters.Shrinking:
                ShrinkingM();
                break;
            default:
                break;
        }
    }

    void NormalM(){
        if (!Minator.IsPlaying("Stitches Projectile"))
        {
            Minator.Play("Stitches Projectile");
        }
    }

    void MovingM() {
        switch (ProjectileType) {
            case ProjectileTypes.Static:
                break;
            case ProjectileTypes.Mover:
                MoverM();
                break;
            default:
                break;
        }
    }

    void MoverM() {
        Vector3 MrP = transform.localPosition;
        Vector3 DadUp = transform.parent.transform.up;
        Vector3 DadRight = transform.parent.transform.right;

        // Each MovingVect component is multiplied by the parent's up and right components on that
        // axis, with 1 used where a component is zero. For example, MovingVect (1,0) under an
        // unrotated parent gives direction (1,0).
        Vector3 MrOffset = new Vector3(MovingVect.x * (DadUp.x != 0 ? DadUp.x : 1f) * (DadRight.x != 0 ? DadRight.x : 1f), MovingVect.y * (DadUp.y != 0 ? DadUp.y : 1f) * (DadRight.y != 0 ? DadRight.y : 1f), 0f).normalized;
        MrP += MrOffset * (MoveSpeed * Time.deltaTime);
        // The squared distance is compared with OffsetFromCenter as is, so a value of 4 allows 2
        // units. Beyond that the step is skipped and the speed is reversed.
        if (MrP.sqrMagnitude > OffsetFromCenter)
        {
            MoveSpeed *= -1;
        }
        else {
        transform.localPosition = MrP;
        }

    }

    void RottingM(){
        transform.Rotate(RottVect * RottSpeed * Time.deltaTime);
    }

    void ShrinkingM(){
        Vector3 MrP = transform.localScale;
        if (MrP.x <= 0.025f)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // With t = 2·deltaTime the scale shrinks by about 3% per frame at 60 fps, and the
            // 0.025 check on x ends the decay.
            MrP = Vector3.Lerp(MrP, Vector3.zero, ShrinkSpeed * Time.deltaTime);
            transform.localScale = MrP;
        }
    }
}
