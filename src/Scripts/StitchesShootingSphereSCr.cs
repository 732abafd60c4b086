/*
 * Animates an orb placed beside a sprite object found by name. It grows to TargetSize, then fires
 * pooled projectile prefabs at random intervals while pulsing and spinning; in the Shrinking state
 * it scales down and deactivates itself. Its local position mirrors with that sprite's FlipX, and
 * so does the direction given to each spawned projectile. Prefab pools are created only on an
 * enable where MrSpritter is still unassigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StitchesShootingSphereSCr : MonoBehaviour
{
    //-----------------------
    //VARIABLES
    //-----------------------

    public tk2dSprite MrSpritter;
    /// <summary>
    /// Local offset from the parent; x is negated when the reference sprite is flipped.
    /// </summary>
    public Vector3 TargetPos;
    public Vector3 TargetSize;
    public float TargetProjectileHeigh;

    public Component[] WallerFabs, RotterFabs, MoverFabs, MoverRotterFabs;

    public float MinRottSpeed, MaxRottSpeed;
    private float RottSpeed;
    private float RottDir;

    /// <summary>
    /// Length in seconds of one pulse cycle. WoomWoomOffset is the scale added on each axis when
    /// the curve evaluates to 1.
    /// </summary>
    public float WoomWoomTime;
    public float WoomWoomOffset;
    public AnimationCurve WoomWoomCurve;
    private float StartWoomTime, EndWoomTime;

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public Staters CurrState;
    public enum Staters
    {
        Growing, Shooting, Shrinking   
    }
    public AttackModes AttackMode;
    public enum AttackModes
    {
        Wallers, Movers, Rotters, MoverRotters, Combined, 
    }
    //-----------------------
    //OTHER METHREDS
    //-----------------------
    private void OnEnable()
    {
        // MrSpritter doubles as a first-enable flag: if it is already set, for example in the
        // inspector, pool creation is skipped as well.
        if(MrSpritter == null)
        {
            for (int I = 0; I < WallerFabs.Length; I++)
            {
                ObjectPool.CreatePool(WallerFabs[I]);
            }
            for (int J = 0; J < RotterFabs.Length; J++)
            {
                ObjectPool.CreatePool(RotterFabs[J]);
            }
            for (int K = 0; K < MoverFabs.Length; K++)
            {
                ObjectPool.CreatePool(MoverFabs[K]);
            }
            for (int L = 0; L < MoverRotterFabs.Length; L++)
            {
                ObjectPool.CreatePool(MoverRotterFabs[L]);
            }
            // An object named exactly "Mr Stitches" with a tk2dSprite must exist when this first
            // enables.
            MrSpritter = GameObject.Find("Mr Stitches").GetComponent<tk2dSprite>();
        }
        // The random factor from −1.5 to 1.5 sets the spin direction and scales RottSpeed.
        RottDir = UnityEngine.Random.Range(-1.5f, 1.5f);
        RottSpeed = UnityEngine.Random.Range(MinRottSpeed, MaxRottSpeed);
        transform.localScale = Vector3.zero;
        CurrState = Staters.Growing;
    }
    private void Update()
    {
        UberM();
    }
    #region Shootees
    private void UberM()
    {
        PosHandlingM();
        switch (CurrState)
        {
            case Staters.Growing: GrowingM(); break;
            case Staters.Shooting: ShootingM(); break;
            case Staters.Shrinking: ShrinkingM(); break;
        }
    }
    private void ShrinkingM()
    {
        Vector3 Illiyapa = transform.localScale;
        // Deactivation happens at or below 0.0005 x scale, and the scale is zeroed so the next
        // enable grows from nothing.
        if(Illiyapa.x <= 0.0005f)
        {
            transform.localScale = Vector3.zero;
            gameObject.SetActive(false);
        }
        else
        {
            Illiyapa = Vector3.Lerp(Illiyapa, Vector3.zero, Values[3].ParamValue * Time.deltaTime);
            transform.localScale = Illiyapa;
        }
    }
    private void ShootingM()
    {
        float Epoca = Time.time;
        // Values[0] holds the next shot time. Example: a shot at 10.0 with a range of 0.5 to 1.5
        // schedules the next one between 10.5 and 11.5.
        if (Epoca > Values[0].ParamValue)
        {
            ShootM();
            Values[1].ParamValue = Epoca;
            Values[0].ParamValue = Values[1].ParamValue + 
                UnityEngine.Random.Range(Values[4].ParamValue, Values[5].ParamValue);
        }
        WoomWoomM();
    }
    private void WoomWoomM()
    {
        float Menhirent = Time.time; 
        if(EndWoomTime < Menhirent)
        {
            // When the current cycle has ended, a new one starts this frame, and this frame skips
            // the scale and spin update. EndWoomTime starts at 0, so the first call always lands
            // here.
            StartWoomTime = Menhirent; EndWoomTime = StartWoomTime + WoomWoomTime;
        }
        else
        {
            Vector3 Potort = TargetSize;
            // InverseLerp maps the time to 0..1 within the cycle. Halfway through a 1 s cycle
            // gives 0.5, so the target becomes TargetSize plus WoomWoomOffset times the curve
            // value at 0.5.
            float Fanuteli = WoomWoomOffset * WoomWoomCurve.Evaluate(Mathf.InverseLerp(StartWoomTime, EndWoomTime, Menhirent));
            Potort = new Vector3(Potort.x + Fanuteli, Potort.y + Fanuteli, Potort.z + Fanuteli);
            transform.localScale = Vector3.Lerp(transform.localScale, Potort, Values[2].ParamValue * Time.deltaTime);
            transform.Rotate(new Vector3(0.0f, 0.0f, RottDir) * RottSpeed * Time.deltaTime);
        }
    }
    private void ShootM()
    {
        switch (AttackMode)
        {
            case AttackModes.Wallers: SpawnProjectileM(ref WallerFabs); break;
            case AttackModes.Rotters: SpawnProjectileM(ref RotterFabs); break;
            case AttackModes.Movers: SpawnProjectileM(ref MoverFabs); break;
            case AttackModes.MoverRotters: SpawnProjectileM(ref MoverRotterFabs); break;
            case AttackModes.Combined: break;
        }
    }
    private void SpawnProjectileM(ref Component[] FabsArray)
    {
        // The random result is used directly as an index, so it must fall in 0 to FabsArray.Length
        // − 1.
        int FabNumber = Trackingtong.RandomizerMethod(FabsArray.Length, 0, FabsArray.Length * 1000, 0);
        Component Spawned = ObjectPool.Spawn(FabsArray[FabNumber], transform.position);
        StitchesShootingAnchorScr Anchor = Spawned.GetComponent<StitchesShootingAnchorScr>();

        // Spawned prefabs must carry StitchesShootingAnchorScr. The anchor reads CenterHeigh and
        // Direction in every Update, so setting them here after the spawn still governs its whole
        // flight.
        Anchor.CenterHeigh = TargetProjectileHeigh;
        if (!MrSpritter.FlipX)
        {
            Anchor.Direction = StitchesShootingAnchorScr.Directions.GoingRight;
        }
        else
        {
            Anchor.Direction = StitchesShootingAnchorScr.Directions.GoingLeft;
        }
    }
    private void GrowingM()
    {
        Vector3 Pulik = transform.localScale;
        // Near the target, the scale snaps to exactly TargetSize before shooting starts, so the
        // pulse works from a fixed base.
        if(Pulik.x >= TargetSize.x - 0.0005f)
        {
            transform.localScale = TargetSize;
            CurrState = Staters.Shooting;
        }
        else
        {
            Pulik = Vector3.Lerp(Pulik, TargetSize, Values[2].ParamValue * Time.deltaTime);
            transform.localScale = Pulik;
        }
    }
    private void PosHandlingM()
    {
        // Position is reapplied every frame, so the orb follows the sprite's facing even in
        // mid-attack.
        if (!MrSpritter.FlipX)
        {
            transform.localPosition = TargetPos;
        }
        else
        {
            transform.localPosition = new Vector3(-TargetPos.x, TargetPos.y, TargetPos.z);
        }
    }
    #endregion
}
