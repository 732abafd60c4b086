/*
 * Runs a shield that attaches to an in-combat enemy, grows into view, then hovers between that
 * enemy and the player while reacting to changes in its Hp. Update calls UberM, which first looks
 * for a tagged enemy that is in combat. Once one is found, each frame UberM checks that the enemy
 * is still fighting, mirrors the sprite toward the player, turns Hp changes into damage clips and
 * wires animation-complete callbacks. It then runs the Booting, Starting or Floating step of
 * CurrState. Values is a shared set of timers and ranges read by index across these steps, and the
 * break clip's completion returns the object to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShieldScript : MonoBehaviour
{

    /// <summary>
    /// Booting waits for an enemy and sets up timing, Starting grows the shield, Floating makes it
    /// follow, and Dead has no step of its own.
    /// </summary>
    public enum Staters {Booting,Starting,Floating,Dead};
    public Staters CurrState;
    public enum AnimStaters{Whitening,FadeStarting,Normal,Hitted,Broken,Fading};
    public AnimStaters CurrAnimState;
    public enum ShieldStaters{Full,Half,Crit,Broken};
    public ShieldStaters CurrShieldState;
    public AnimStaters ToShieldState;
    public int MaxHp;
    public int Hp;
    /// <summary>
    /// Hp as of the last check; any difference from Hp is treated as damage taken since then.
    /// </summary>
    private int CompareHp;
    /// <summary>
    /// Clip names by index: 0 on enable, 1 to 3 idle at full, half and crit, 4 to 6 hit at full,
    /// half and crit (4 also when growth ends), 7 break.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Read by index: 0 end time, 1 start time, 2 current time, 3 and 4 grow duration range, 5 and
    /// 6 size range, 7 and 8 float segment length range, 9 and 10 amplitude range, 11 amplitude, 12
    /// progress, 13 enemy-to-player fraction, 14 easing factor, 15 and 16 its range.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public GameObject Player;
    public GameObject Enemy;
    private EnemyHealthPointsScript EnemScr;
    private RaycastHit hit;

    /// <summary>
    /// Coroutine that waits 0.32 seconds and then returns this shield to the pool.
    /// </summary>
    IEnumerator ShieldKiller()
    {
        yield return new WaitForSeconds(0.32f);
        ObjectPool.Recycle<ShieldScript>(this);
    }

   public bool PlayerLeft;
   public bool PlayerRight;

   /// <summary>
   /// Has the signature of a tk2d animation-complete callback and plays the full clip for whichever
   /// side the player is on.
   /// </summary>
   void ShieldStarDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
   {
       if (PlayerLeft)
       {
           ShieldAnimator.Play("Shield L Full");
       }
       if (PlayerRight)
       {
           ShieldAnimator.Play("Shield R Full");
       }
   }

    void OnEnable()
    {
        // ShieldAnimator is null only on the first enable, so these lookups run once for each
        // pooled instance.
        if (ShieldAnimator == null)
        {
            Trackingtong.PlayerFindingMethod2(ref Player);
            Spritter = GetComponent<tk2dSprite>();
            ShieldAnimator = GetComponent<tk2dSpriteAnimator>();
        }
        Hp = MaxHp;
        CompareHp = Hp;
        // The collider stays off until StartingM finishes growing, so it takes no part in
        // collisions or raycasts before then.
        collider.enabled = false;
        // Clearing both flags makes PlayerSideDetectM redo the flip and the collider mirroring on
        // the first frame.
        PlayerRight = false;
        PlayerLeft = false;
        // With the player on the left, the rotation below turns the sprite about 180 degrees, and
        // FlipY keeps it upright.
        if (Player.transform.position.x < transform.position.x)
        {
            Spritter.FlipX = false;
            Spritter.FlipY = true;
        }
        else
        {
            Spritter.FlipX = false;
            Spritter.FlipY = false;
        }
      
            float dx = Player.transform.position.x - transform.position.x;
           float dy = Player.transform.position.y - transform.position.y;
           // Points local +x at the player; a player straight to the left gives atan2(0, negative)
           // = 180 degrees.
           float rotationAngle = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
           Quaternion rotation = Quaternion.Euler(0, 0, rotationAngle);
           transform.rotation = rotation;
        
        ShieldAnimator.Play(Anims[0].Text);
        // Starting from zero scale lets StartingM grow the shield from nothing.
        transform.localScale = Vector3.zero;
        CurrAnimState = AnimStaters.Whitening;
        CurrShieldState = ShieldStaters.Full;
        CurrState = Staters.Booting;
    }

    // Update is called once per frame

    void Update()
    {
        UberM();
    }

    void UberM()
    {
        // The per-frame checks below wait until both Enemy and EnemScr are set, but the CurrState
        // step after them runs either way.
        if (Enemy == null)
        {
            EnemyFillingM();
        }
        else
        {
            if (EnemScr == null)
            {
                EnemScr = Enemy.GetComponent<EnemyHealthPointsScript>();
            }
            else
            {
                DisablerM();
                PlayerSideDetectM();
                DamageMeM();
                // AnimationCompleted keeps the last handler assigned: Whitening and Hitted install
                // HittDelgatorM so the next finished clip goes to idle, while Broken replaces it
                // with the recycle handler.
                switch (CurrAnimState)
                {
                    case AnimStaters.FadeStarting:
                        break;
                    case AnimStaters.Whitening:
                        FadeStartingM();
                        break;
                    case AnimStaters.Normal:
                        break;
                    case AnimStaters.Broken:
                        BreakingM();
                        break;
                    case AnimStaters.Hitted:
                        FadeStartingM();
                        break;
                }
            }
        }
        switch (CurrState)
        {
            case Staters.Booting:
                BootingM();
                break;
            case Staters.Starting:
                StartingM();
                break;
            case Staters.Floating:
                FloatingM();
                break;
        }
    }

    void BreakingM()
    {
        // Assigned every frame while Broken, replacing HittDelgatorM so that finishing the break
        // clip recycles the shield.
        ShieldAnimator.AnimationCompleted = BreakingDelgator;
    }
    void BreakingDelgator(tk2dSpriteAnimator Minatoria,tk2dSpriteAnimationClip Clipper)
    {
        ObjectPool.Recycle<Transform>(transform);
    }

    void FadeStartingM()
    {
            ShieldAnimator.AnimationCompleted = HittDelgatorM;
    }

    void FloatingM()
    {
        DetectWhenFollowM();
        // FollowIt is never reset here, so an enemy type without a case leaves whatever value it
        // last had.
        if (FollowIt)
        {
            FloatPoosingM();
            FloatRottingM();
        }
    }
    bool FollowIt;

    /// <summary>
    /// Some enemy types pause following while they move in, move out or attack; the rest always
    /// allow it.
    /// </summary>
    void DetectWhenFollowM()
    {
        if(EnemScr != null)
        {
            switch(EnemScr.TypeOfEnemy)
            {
                case EnemyHealthPointsScript.TypesOfEnemies.Aminowanas:
                FollowIt = true;
                break;
                case EnemyHealthPointsScript.TypesOfEnemies.Mothys:
                if(EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.Attacking)
                {
                    FollowIt = true;
                }
                else
                {
                    FollowIt = false;
                }
                break;
                case EnemyHealthPointsScript.TypesOfEnemies.AntRovers:
                FollowIt = true;
                break;
                case EnemyHealthPointsScript.TypesOfEnemies.PvtSalty:
                if(EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.MovingIn && EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.MovingOut)
                {
                    FollowIt = true;
                }
                else
                {
                    FollowIt = false;
                }
                break;
                case EnemyHealthPointsScript.TypesOfEnemies.Larvies:
                FollowIt = true;
                break;
                case EnemyHealthPointsScript.TypesOfEnemies.Battys:
                if(EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.MovingIn 
                    && EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.MovingOut 
                    && EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.Attacking 
                    && EnemScr.CurrCombatState != EnemyHealthPointsScript.CombatStates.OtherAttacking)
                {
                    FollowIt = true;
                }
                else
                {
                    FollowIt = false;
                }
                break;
                case EnemyHealthPointsScript.TypesOfEnemies.ItzySpider:
                FollowIt = true;
                break;
                case EnemyHealthPointsScript.TypesOfEnemies.PartyGhost:
                FollowIt = true;
                break;
                case EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie:
                FollowIt = true;
                break;
            }
        }
    }

    void FloatRottingM()
    {
          float dx = Player.transform.position.x - transform.position.x;
           float dy = Player.transform.position.y - transform.position.y;
           float rotationAngle = Mathf.Atan2(dy, dx) * Mathf.Rad2Deg;
           Quaternion rotation = Quaternion.Euler(0, 0, rotationAngle);
           // Values[14] is a per-frame blend, so the shield turns only part of the way toward the
           // player each frame.
           transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Values[14].ParamValue);
    }

    void FloatPoosingM()
    {
        // Values 1, 0 and 2 form a segment timer: start 5.0, end 7.0 and now 6.0 give a progress
        // of 0.5.
        Values[2].ParamValue = Time.time;
        // When a segment ends, a new amplitude, easing factor and length are rolled, and the
        // shield does not move on that frame.
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
           Values[11].ParamValue = Random.Range(Values[9].ParamValue,Values[10].ParamValue);
           Values[14].ParamValue = Random.Range(Values[15].ParamValue,Values[16].ParamValue);
           Values[1].ParamValue = Values[2].ParamValue;
           Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[7].ParamValue,Values[8].ParamValue);
        }
        else
        {
            Values[12].ParamValue = Mathf.InverseLerp(Values[1].ParamValue,Values[0].ParamValue,Values[2].ParamValue);
            // Values[13] of 0.25 puts the base point a quarter of the way from the enemy to the
            // player.
            TargetPos = Vector3.Lerp(Enemy.transform.position,Player.transform.position,Values[13].ParamValue);
            // The bob runs along the shield's own up axis, so its direction turns with the
            // shield's rotation; FloatCurve shapes it over the segment.
            TargetPos+= transform.up*(Values[11].ParamValue*FloatCurve.Evaluate(Values[12].ParamValue));
            // Depth follows the enemy, not the player, keeping the shield at a fixed z offset from
            // it.
            TargetPos = new Vector3(TargetPos.x,TargetPos.y,Enemy.transform.position.z - 0.008f);
            // Eases toward the target by Values[14] each frame instead of snapping to it.
            transform.position = Vector3.Lerp(transform.position,TargetPos,Values[14].ParamValue);
        }
    }

    void StartingM()
    {
        Values[2].ParamValue = Time.time;
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            // At the end of growth the shield flashes, becomes collidable, plays clip 4 and starts
            // floating.
            Trackingtong.MakeWhiteFlash();
            collider.enabled = true;
            ShieldAnimator.Play(Anims[4].Text);
            CurrAnimState = AnimStaters.FadeStarting;
            CurrState = Staters.Floating;
        }
        else
        {
            float BetweenPoints = Mathf.InverseLerp(Values[1].ParamValue,Values[0].ParamValue,Values[2].ParamValue);
            // Progress 0.5 with a SizHolder of 2 on every axis gives a scale of 1.
            transform.localScale = Vector3.Lerp(Vector3.zero,SizHolder,BetweenPoints);
        }
    }

    void BootingM()
    {
        if (Enemy != null)
        {
            // One random value is used on all three axes, so the scale stays uniform.
            float InndSize = Random.Range(Values[5].ParamValue,Values[6].ParamValue);
            SizHolder = new Vector3(InndSize,InndSize,InndSize);
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            // The growth window lasts a random time between Values[3] and Values[4].
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue,Values[4].ParamValue);
            CurrState = Staters.Starting;
        }
        else
        {
            EnemyFillingM();
        }
    }

    void EnemyFillingM()
    {
        // Takes the first in-combat enemy in the order returned; if tagged enemies exist but none
        // are in combat, the search repeats next frame.
        GameObject[] EnemiesArr = GameObject.FindGameObjectsWithTag("Enemy");
        if(EnemiesArr.Length > 0)
        {
            for (int i = 0; i < EnemiesArr.Length; i++)
            {
                if (EnemiesArr[i].GetComponent<EnemyHealthPointsScript>())
                {
                if (EnemiesArr[i].GetComponent<EnemyHealthPointsScript>().InCombat)
                {
                    Enemy = EnemiesArr[i];
                    break;
                }
                }
            }
        }
        else 
        {
            // Reached only when no object is tagged Enemy at all.
            if (CurrState != Staters.Dead)
            {
                KillMeM();
                // Installs the recycle handler directly, since UberM's Broken case does not run
                // while Enemy is null.
                BreakingM();
            }
        }
    }

    void DisablerM()
    {
        // The shield ends as soon as its enemy leaves combat or its health script is disabled.
        if(!EnemScr.InCombat || !EnemScr.enabled)
        {
            KillMeM();
        }
    }

    void HittDelgatorM(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
    {
        switch (CurrShieldState)
        {
            case ShieldStaters.Full:
                ShieldAnimator.Play(Anims[1].Text);
                break;
            case ShieldStaters.Half:
                ShieldAnimator.Play(Anims[2].Text);
                break;
            case ShieldStaters.Crit:
                ShieldAnimator.Play(Anims[3].Text);
                break;
        }
        CurrAnimState = AnimStaters.Normal;
    }

    void DamageMeM()
    {
        // Hp is lowered elsewhere, and the number shown is the change; going from 10 to 7 shows
        // "3".
        if (CompareHp != Hp)
        {
            Trackingtong.MakeShieldNumbers(gameObject,(CompareHp - Hp).ToString());
            // Bands use integer division: with MaxHp 10, Hp 7 to 10 is Full, 4 to 6 Half, 1 to 3
            // Crit and 0 or below breaks. Hp above MaxHp fits no band and only shows the number.
            if (Hp > ((MaxHp/3)*2) && Hp <= MaxHp)
            {
                ShieldAnimator.Play(Anims[4].Text);
                CurrAnimState = AnimStaters.Hitted;
                CurrShieldState = ShieldStaters.Full;
            }
            
            else if (Hp > (MaxHp/3) && Hp <= ((MaxHp/3)*2))
            {
                ShieldAnimator.Play(Anims[5].Text);
                CurrAnimState = AnimStaters.Hitted;
                CurrShieldState = ShieldStaters.Half;
            }

            else if (Hp > 0 && Hp <= (MaxHp/3))
            {
                ShieldAnimator.Play(Anims[6].Text);
                CurrAnimState = AnimStaters.Hitted;
                CurrShieldState = ShieldStaters.Crit;
            }
            else if (Hp <= 0)
            {
                KillMeM();                
            }
            // Updating the baseline makes each change get reported once.
            CompareHp = Hp;
        }
    }

    /// <summary>
    /// Dead stops the movement steps, and Broken makes UberM install the recycle handler for when
    /// the break clip ends.
    /// </summary>
    void KillMeM()
    {
        ShieldAnimator.Play(Anims[7].Text);
        CurrAnimState = AnimStaters.Broken;
        CurrShieldState = ShieldStaters.Broken;
        CurrState = Staters.Dead;
    }

    void PlayerSideDetectM()
    {
        // The flags let each branch run once per side change; a player at exactly the same x
        // changes nothing.
        if (Player.transform.position.x < transform.position.x && !PlayerLeft)
        {
            Spritter.FlipX = false;
            Spritter.FlipY = true;
            PlayerRight = false;
            PlayerLeft = true;
            BoxCollider Boxxer = GetComponent<BoxCollider>();
            // The collider centre's y is mirrored to match the flipped sprite: kept positive with
            // the player on the left and negative on the right.
            if(Boxxer.center.y < 0)
            {
                Boxxer.center = new Vector3(Boxxer.center.x,(Boxxer.center.y)*-1,Boxxer.center.z);
            }
        }
        if (Player.transform.position.x > transform.position.x && !PlayerRight)
        {
            Spritter.FlipX = false;
            Spritter.FlipY = false;
            PlayerLeft = false;
            PlayerRight = true;
            BoxCollider Boxxer = GetComponent<BoxCollider>();
            if(Boxxer.center.y > 0)
            {
                Boxxer.center = new Vector3(Boxxer.center.x,(Boxxer.center.y)*-1,Boxxer.center.z);
            }
        }
    }

    Vector3 SizHolder;
    Vector3 TargetPos;
    /// <summary>
    /// Evaluated at each float segment's progress from 0 to 1 and scaled by the current amplitude.
    /// </summary>
    public AnimationCurve FloatCurve;
    tk2dSprite Spritter;
    tk2dSpriteAnimator ShieldAnimator;
}
