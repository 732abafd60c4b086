/*
 * Resolves one player strike against a regular enemy or a boss, given the target, a hit sound and
 * a base damage. The damage rule is picked from the selected weapon (Attack_HUD_Select), the
 * target's type and state, and whether beat timing is in use. Timing and effects come from shared
 * class state rather than parameters: UseBeat, BeatBox.Beated, NotesCounter, the hit field's
 * collider and point, TouchedEnemy, AuSource1 and CharacterSounds. On a timed strike, Beated false
 * with NotesCounter below 10 deals plain damage, shows AttackEffectsMethod (or
 * AttackEffectsMetho2) and calls NoteSoundsResetter. Any other timed strike routes damage through
 * AttackRounderM, shows NotesEffectsMethod and skips NoteSoundsResetter. On regular enemies,
 * strikes the rules refuse call MissShowingM and NoteSoundsResetter without touching HP.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class Explore_Movement : MonoBehaviour
{

    /// <summary>
    /// Applies one strike to a regular enemy, with an outer switch on the selected weapon and an
    /// inner switch on Enemy.CurrEnemyState. Only Sword and Hammer have rules, and only a Grounded
    /// enemy can lose HP. Damager is the base amount, and Enemy.HP is decremented in place with no
    /// clamping, so it can go below zero. Enemy is dereferenced immediately, so it must be
    /// non-null. Effects are placed from the hit field, so hit must already describe the struck
    /// object when this is called.
    /// </summary>
    public void NewEnemyHittingMethod(EnemyHealthPointsScript Enemy, AudioClip HitSound, int Damager)
    {
        switch (Attack_HUD_Select)
        {
            // Sword rules: off-beat damage is drawn from a small random range built from Damager +
            // 1 and Damager + 2, while on-beat and untimed damage is exactly Damager.
            case Attack_HUD_Objects.Sword:
                // Only Grounded, Airborne and Hiding have rules; any other state falls to the
                // empty default.
                switch (Enemy.CurrEnemyState)
                {
                    case EnemyHealthPointsScript.EnemyStates.Grounded:

                        // A grounded Zompos can never be hurt by the Sword; the strike only shows
                        // the miss and resets the note sounds. DavidBlowie below gets the same
                        // treatment.
                        if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos)
                        {
                            MissShowingM();
                            NoteSoundsResetter();
                           
                        }
                        else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
                        {
                            MissShowingM();
                            NoteSoundsResetter();
                            
                        }
                        else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Volcanoid)
                        {
                            // A Volcanoid outside SecondaryIdle deflects the Sword: miss display,
                            // note reset, then sparks on the enemy object using
                            // CharacterSounds[6].Clip, so CharacterSounds needs at least seven
                            // entries.
                            if (Enemy.CurrCombatState != EnemyHealthPointsScript.CombatStates.SecondaryIdle)
                            {
                                MissShowingM();
                                NoteSoundsResetter();
                                SparksHitsMethod(Enemy.gameObject, CharacterSounds[6].Clip);
                               

                            }
                            else
                            {
                                // In SecondaryIdle the beat test applies even when UseBeat is
                                // false, unlike the fallback branch for other enemy types.
                                // Example: Beated false with NotesCounter 9 takes the plain
                                // branch, while NotesCounter 10, or Beated true, takes the
                                // randomized branch.
                                if ((BeatBox.Beated == false) && (NotesCounter < 10))
                                {

                                    // Plain hit: exactly Damager is removed. MakeThemHurtM, the
                                    // hit sound and the attack effects at hit.collider and
                                    // hit.point follow, and NoteSoundsResetter closes the strike.
                                    int DamageVer = Damager;
                                    Enemy.HP -= DamageVer;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    
                                   

                                    NoteSoundsResetter();
                                }
                                else
                                {
                                    // The int overload of UnityEngine.Random.Range excludes its
                                    // maximum, so damage falls in [AttackRounderM(Damager + 1),
                                    // AttackRounderM(Damager + 2)). If those calls returned 6 and
                                    // 8, damage would be 6 or 7; if they returned the same value,
                                    // that value is used. This path calls no NoteSoundsResetter.
                                    int DamageVer = UnityEngine.Random.Range(AttackRounderM(Damager + 1), AttackRounderM(Damager + 2));
                                    Enemy.HP -= DamageVer;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                   
                                }

                             
                            }
                        }
                        else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ElDuro)
                        {
                            // ElDuro follows the same SecondaryIdle gating as Volcanoid. Here the
                            // sparks come first, then the miss display and the note reset.
                            if (Enemy.CurrCombatState != EnemyHealthPointsScript.CombatStates.SecondaryIdle)
                            {

                               
                                    SparksHitsMethod(Enemy.gameObject, CharacterSounds[6].Clip);

                                    MissShowingM();
                                  

                                    NoteSoundsResetter();
                                
                            }
                            else
                            {
                                // The beat split is the same as Volcanoid's SecondaryIdle branch,
                                // and it also runs without a UseBeat check.
                                if ((BeatBox.Beated == false) && (NotesCounter < 10))
                                {

                                    int DamageVer = Damager;
                                    Enemy.HP -= DamageVer;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                                   

                                    NoteSoundsResetter();
                                }
                                else
                                {
                                    int DamageVer = UnityEngine.Random.Range(AttackRounderM(Damager + 1), AttackRounderM(Damager + 2));
                                    Enemy.HP -= DamageVer;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                    
                                }
                            }
                        }
                        else
                        {

                            // Every other enemy type takes Sword damage whenever grounded. UseBeat
                            // decides whether the beat test is used at all.
                            if (UseBeat)
                            {

                                // Beated false with NotesCounter below 10 gives the plain Damager
                                // hit. Otherwise the randomized AttackRounderM range is used.
                                if ((BeatBox.Beated == false) && (NotesCounter < 10))
                                {

                                    int DamageVer = Damager;
                                    Enemy.HP -= DamageVer;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                                  

                                    NoteSoundsResetter();
                                }
                                else
                                {
                                    int DamageVer = UnityEngine.Random.Range(AttackRounderM(Damager + 1), AttackRounderM(Damager + 2));
                                    Enemy.HP -= DamageVer;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                                 

                                }

                            }
                            else
                            {



                                // Untimed Sword hit: always exactly Damager, followed by the hurt
                                // reaction, the sound, the attack effects and the note reset.
                                int DamageVer = Damager;
                                Enemy.HP -= DamageVer;
                                Enemy.MakeThemHurtM();
                                Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                             

                                NoteSoundsResetter();
                            }

                        }
                        break;

                    // The Sword never reaches an Airborne enemy of any type; the strike only shows
                    // the miss and resets the notes.
                    case EnemyHealthPointsScript.EnemyStates.Airborne:
                        MissShowingM();
                        NoteSoundsResetter();
                        break;

                    // A Hiding enemy is treated like an Airborne one for the Sword.
                    case EnemyHealthPointsScript.EnemyStates.Hiding:
                        MissShowingM();
                    
                        NoteSoundsResetter();
                        break;
                    // A state with no case does nothing at all: no miss display, no note reset, no
                    // HP change.
                    default:
                        break;
                }
                break;

            // Hammer rules: off-beat damage is a single AttackRounderM(Damager) with no random
            // spread, unlike the Sword's two-value range. Some enemy types accept the Hammer under
            // different conditions than the Sword.
            case Attack_HUD_Objects.Hammer:


                switch (Enemy.CurrEnemyState)
                {
                    case EnemyHealthPointsScript.EnemyStates.Grounded:


                        if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Zompos)
                        {


                            // A grounded Zompos takes Hammer damage only while CurrHideState is
                            // Outside. This is separate from CurrEnemyState, so a grounded Zompos
                            // with any other hide state still misses.
                            if (Enemy.CurrHideState == EnemyHealthPointsScript.HideStates.Outside)
                            {

                                // With UseBeat false, the Zompos takes plain Damager damage and a
                                // note reset whatever Beated and NotesCounter hold.
                                if (UseBeat)
                                {

                                    if ((BeatBox.Beated == false) && (NotesCounter < 10))
                                    {
                                        Enemy.HP -= Damager;
                                        Enemy.MakeThemHurtM();
                                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                                       

                                        NoteSoundsResetter();
                                    }
                                    else
                                    {

                                        

                                        
                                        // Off-beat Hammer damage is AttackRounderM(Damager),
                                        // subtracted directly.
                                        Enemy.HP -= AttackRounderM(Damager);
                                        Enemy.MakeThemHurtM();
                                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                                      

                                    }

                                }
                                else
                                {

                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                   

                                    NoteSoundsResetter();
                                }



                              

                            }
                            else
                            {
                                MissShowingM();
                                NoteSoundsResetter();
                            }



                        }
                        else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie)
                        {
                            // DavidBlowie takes Hammer damage only while CurrCombatState is
                            // Stunned; any other combat state misses.
                            if (Enemy.CurrCombatState == EnemyHealthPointsScript.CombatStates.Stunned)
                            {

                                if (UseBeat)
                                {

                                    if ((BeatBox.Beated == false) && (NotesCounter < 10))
                                    {
                                        Enemy.HP -= Damager;
                                        Enemy.MakeThemHurtM();
                                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                                    

                                        NoteSoundsResetter();
                                    }
                                    else
                                    {
                                        Enemy.HP -= AttackRounderM(Damager);
                                        Enemy.MakeThemHurtM();
                                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                       
                                    }

                                }
                                else
                                {
                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                                   
                                    NoteSoundsResetter();
                                }
                            }
                            else
                            {
                                MissShowingM();
                                NoteSoundsResetter();
                            }
                        }
                        else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.Volcanoid)
                        {
                            // Volcanoid uses the same gating for the Hammer as for the Sword:
                            // outside SecondaryIdle it shows the miss, resets the notes and shows
                            // sparks with CharacterSounds[6].Clip.
                            if (Enemy.CurrCombatState != EnemyHealthPointsScript.CombatStates.SecondaryIdle)
                            {
                                MissShowingM();
                                NoteSoundsResetter();
                                SparksHitsMethod(Enemy.gameObject, CharacterSounds[6].Clip);
                               

                            }
                            else
                            {
                                // The beat test runs without consulting UseBeat, as in the Sword
                                // branch.
                                if ((BeatBox.Beated == false) && (NotesCounter < 10))
                                {

                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                                  

                                    NoteSoundsResetter();
                                }
                                else
                                {

                                    // Off-beat damage is a single AttackRounderM(Damager), not a
                                    // random range.
                                    Enemy.HP -= AttackRounderM(Damager);
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                  

                                }

                              

                            }
                        }
                        else if (Enemy.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ElDuro)
                        {
                            // ElDuro takes Hammer damage in both combat states. Outside
                            // SecondaryIdle, the amount comes from PlayerPower rather than from
                            // Damager.
                            if (Enemy.CurrCombatState != EnemyHealthPointsScript.CombatStates.SecondaryIdle)
                            {

                                if ((BeatBox.Beated == false) && (NotesCounter < 10))
                                {

                                    // Damage here is 40 percent of PlayerPower, rounded by
                                    // Mathf.RoundToInt. For example, PlayerPower 25 gives 10.0,
                                    // which becomes 10, and PlayerPower 13 gives 5.2, which
                                    // becomes 5.
                                    int DamageVer = Mathf.RoundToInt(PlayerPower * 0.4f);
                                    Enemy.HP -= DamageVer;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                                 

                                    NoteSoundsResetter();
                                }
                                else
                                {
                                    // Off-beat, the same rounded 40 percent figure is passed
                                    // through AttackRounderM before it is subtracted.
                                    Enemy.HP -= AttackRounderM(Mathf.RoundToInt(PlayerPower * 0.4f));
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                   

                                }
                            }
                            else
                            {
                                // In SecondaryIdle the usual Damager-based split applies, again
                                // without a UseBeat check.
                                if ((BeatBox.Beated == false) && (NotesCounter < 10))
                                {

                                    int DamageVer = Damager;
                                    Enemy.HP -= DamageVer;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                                   
                                    NoteSoundsResetter();
                                }
                                else
                                {
                                    // This is AttackRounderM(Damager), the same single rounding
                                    // used for the other Hammer off-beat hits.
                                    int DamageVer = AttackRounderM(Damager);
                                    Enemy.HP -= DamageVer;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                                }


                            }

                        }
                        else
                        {


                            // Every other enemy type takes Hammer damage whenever grounded, with
                            // UseBeat deciding whether timing matters.
                            if (UseBeat)
                            {
                                if ((BeatBox.Beated == false) && (NotesCounter < 10))
                                {

                                    Enemy.HP -= Damager;
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                                   
                                    NoteSoundsResetter();
                                }
                                else
                                {
                                    Enemy.HP -= AttackRounderM(Damager);
                                    Enemy.MakeThemHurtM();
                                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                    NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                  

                                }



                            }
                            else
                            {

                                // Untimed Hammer hit on a fallback enemy: Damager is removed, then
                                // the sound, the attack effects and the note reset follow. This
                                // path calls no MakeThemHurtM, while the matching Sword path does.
                                Enemy.HP -= Damager;
                                Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                                AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                                NoteSoundsResetter();

                            }



                        }





                        break;



                    // The Hammer never reaches an Airborne enemy; the strike only shows the miss
                    // and resets the notes.
                    case EnemyHealthPointsScript.EnemyStates.Airborne:
                        MissShowingM();
                        NoteSoundsResetter();
                        break;

                    // The same miss handling applies to a Hiding enemy.
                    case EnemyHealthPointsScript.EnemyStates.Hiding:
                        MissShowingM();
                        NoteSoundsResetter();
                        break;
                    default:
                        break;
                }
                break;

            // Slingshot, or any weapon without a case, leaves regular enemies untouched: no
            // damage, sound, miss display or note reset.
            default:
                break;
        }

    }


    /// <summary>
    /// Applies one strike to a boss, chosen by the Boss.Boss type. Boss.CurrentHp is reduced in
    /// place by Damert or a value derived from it, with no clamping. The method has no access
    /// modifier, so it is private to the class. Several bosses accept damage only from Hammer and
    /// Sword, yet still play the sound and effects for other weapons. Effects are placed from hit,
    /// except for KnightPiece, which uses TouchedEnemy.
    /// </summary>
    void NewBossHittingMethod(BossHealthPointsScript Boss, AudioClip HitSound, int Damert)
    {

        switch (Boss.Boss)
        {
            case BossHealthPointsScript.TypesOfBosses.MothQueen:
                // MothQueen: when UseBeat is on, every weapon deals damage.
                if (UseBeat)
                {
                    if ((BeatBox.Beated == false) && (NotesCounter < 10))
                    {
                        // On-beat, all three branches subtract the same Damert, so the selected
                        // weapon makes no difference to the amount.
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {

                            Boss.CurrentHp -= Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            Boss.CurrentHp -= Damert;
                        }
                        else
                        {
                            Boss.CurrentHp -= Damert;

                        }

                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                        NoteSoundsResetter();

                    }
                    else
                    {
                        // Off-beat, the Sword draws from the exclusive-max Random.Range of
                        // AttackRounderM(Damert + 1) and AttackRounderM(Damert + 2). Every other
                        // weapon takes AttackRounderM(Damert).
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {

                            Boss.CurrentHp -= AttackRounderM(Damert);
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));
                        }
                        else
                        {
                            Boss.CurrentHp -= AttackRounderM(Damert);
                        }

                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                    }

                }
                else
                {
                    // Untimed, only Hammer and Sword reduce HP. Any other weapon still plays the
                    // sound, shows the effects and resets the notes.
                    if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {

                        Boss.CurrentHp -= Damert;
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        Boss.CurrentHp -= Damert;
                    }

                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }




                break;
            case BossHealthPointsScript.TypesOfBosses.GrayKid:

                // GrayKid: damage is possible only while Defending is false. While defending, the
                // strike is blocked without touching HP.
                if (Boss.Defending == false)
                {
                    if (UseBeat)
                    {
                        if ((BeatBox.Beated == false) && (NotesCounter < 10))
                        {
                            if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                            {

                                Boss.CurrentHp -= Damert;
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                            {

                                Boss.CurrentHp -= Damert;
                            }

                            else
                            {

                                // For a weapon that is neither Hammer nor Sword, GrayKid also
                                // plays its damage animation through GrayKidFightScript.
                                // GetComponent yields null when that component is absent, so the
                                // boss object must carry it.
                                Boss.CurrentHp -= Damert;
                                Boss.GetComponent<GrayKidFightScript>().DoDamageAnimsM();
                            }
                            Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                            AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                            NoteSoundsResetter();
                        }
                        else
                        {

                            if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                            {

                                Boss.CurrentHp -= AttackRounderM(Damert);
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                            {
                                // Off-beat Sword damage uses the same exclusive-max random range
                                // as the other bosses.
                                Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));
                            }

                            else
                            {
                                Boss.CurrentHp -= AttackRounderM(Damert);
                                Boss.GetComponent<GrayKidFightScript>().DoDamageAnimsM();
                            }

                            Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                            NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                          

                        }

                    }
                    else
                    {
                        // Untimed, all weapons deal plain Damert, and non-Hammer, non-Sword
                        // weapons still trigger the damage animation.
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {

                            Boss.CurrentHp -= Damert;


                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {

                            Boss.CurrentHp -= Damert;
                        }

                        else
                        {

                            Boss.CurrentHp -= Damert;
                            Boss.GetComponent<GrayKidFightScript>().DoDamageAnimsM();
                        }


                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                        NoteSoundsResetter();
                    }



                }
                else if (Boss.Defending == true)
                {

                    // Blocked strike: the Sword plays CharacterSounds[6] and the Hammer plays
                    // CharacterSounds[8], both straight through AuSource1 rather than
                    // Trackingtong, so the array needs at least nine entries. Other weapons make
                    // GrayKid play its blocking animation instead.
                    if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {
                        AuSource1.PlayOneShot(CharacterSounds[6].Clip);
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {
                        AuSource1.PlayOneShot(CharacterSounds[8].Clip);
                    }
                    else
                    {
                        Boss.GetComponent<GrayKidFightScript>().DoBlockingAnimsM();
                    }
                    // Sparks are optional. They are switched on only when assigned and not already
                    // active in the hierarchy, and nothing here turns them off again.
                    if (Boss.Sparks != null)
                    {
                        if (!Boss.Sparks.activeInHierarchy)
                        {
                            Boss.Sparks.SetActive(true);
                        }
                    }
                    // The note reset runs for every weapon while GrayKid defends.
                    NoteSoundsResetter();

                }
                break;

            // ZombieKnight: on-beat and untimed hits use AttackEffectsMetho2 rather than
            // AttackEffectsMethod. A Slingshot hit also calls DamageMaker on the boss's
            // ZombGregFightScript, which must be present.
            case BossHealthPointsScript.TypesOfBosses.ZombieKnight:
                if (UseBeat)
                {



                    if ((BeatBox.Beated == false) && (NotesCounter < 10))
                    {
                        // A weapon other than Hammer, Sword or Slingshot matches no branch, so it
                        // deals no damage, but the sound, the effects and the note reset below
                        // still run.
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {

                            Boss.CurrentHp -= Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {

                            Boss.CurrentHp -= Damert;
                        }

                        else if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
                        {

                            Boss.CurrentHp -= Damert;
                            Boss.GetComponent<ZombGregFightScript>().DamageMaker();
                        }
                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                        AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                        NoteSoundsResetter();
                    }
                    else
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {

                            Boss.CurrentHp -= AttackRounderM(Damert);
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            // Off-beat Sword damage is a value in [AttackRounderM(Damert + 1),
                            // AttackRounderM(Damert + 2)).
                            Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));
                        }

                        else if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
                        {
                            Boss.CurrentHp -= AttackRounderM(Damert);
                            Boss.GetComponent<ZombGregFightScript>().DamageMaker();
                        }

                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                    }

                }
                else
                {
                    // Untimed, each of the three weapons deals plain Damert. The Slingshot again
                    // triggers DamageMaker.
                    if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {

                        Boss.CurrentHp -= Damert;
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {

                        Boss.CurrentHp -= Damert;
                    }

                    else if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
                    {

                        Boss.CurrentHp -= Damert;
                        Boss.GetComponent<ZombGregFightScript>().DamageMaker();



                    }
                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                    AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }

                break;

            // GhostKnight follows the ZombieKnight rules, with DamageMaker called on
            // GhostGregFightScript instead.
            case BossHealthPointsScript.TypesOfBosses.GhostKnight:
                if (UseBeat)
                {

                    if ((BeatBox.Beated == false) && (NotesCounter < 10))
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {

                            Boss.CurrentHp -= Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {

                            Boss.CurrentHp -= Damert;
                        }

                        else if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
                        {

                            Boss.CurrentHp -= Damert;
                            Boss.GetComponent<GhostGregFightScript>().DamageMaker();
                        }
                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                        AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                        NoteSoundsResetter();
                    }
                    else
                    {
                        // Off-beat: Hammer and Slingshot take AttackRounderM(Damert), and the
                        // Sword takes the random range.
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {

                            Boss.CurrentHp -= AttackRounderM(Damert);
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));
                        }

                        else if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
                        {
                            Boss.CurrentHp -= AttackRounderM(Damert);
                            Boss.GetComponent<GhostGregFightScript>().DamageMaker();
                        }

                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                    }

                }
                else
                {
                    // Untimed hits deal plain Damert and use AttackEffectsMetho2 with a note
                    // reset.
                    if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {

                        Boss.CurrentHp -= Damert;
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {

                        Boss.CurrentHp -= Damert;
                    }

                    else if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
                    {

                        Boss.CurrentHp -= Damert;
                        Boss.GetComponent<GhostGregFightScript>().DamageMaker();



                    }
                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                    AttackEffectsMetho2(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }

                break;
            // KnightPiece places every effect on TouchedEnemy at its transform position instead of
            // using hit, so TouchedEnemy must be set and non-null. A Slingshot hit also runs
            // GregPieceDamageAnim on the boss object.
            case BossHealthPointsScript.TypesOfBosses.KnightPiece:

              
                    if (UseBeat)
                    {



                        if ((BeatBox.Beated == false) && (NotesCounter < 10))
                        {
                            if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                            {

                                Boss.CurrentHp -= Damert;
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                            {

                                Boss.CurrentHp -= Damert;
                            }

                            else if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
                            {

                                Boss.CurrentHp -= Damert;
                                GregPieceDamageAnim(Boss.gameObject);
                            }
                            Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                            AttackEffectsMetho2(TouchedEnemy, TouchedEnemy.transform.position, Attack_HUD_Select, true);

                            NoteSoundsResetter();
                        }
                        else
                        {
                            // Off-beat damage follows the same weapon split as the knights, with
                            // NotesEffectsMethod shown at TouchedEnemy.
                            if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                            {

                                Boss.CurrentHp -= AttackRounderM(Damert);
                            }
                            else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                            {
                                Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));
                            }

                            else if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
                            {
                                Boss.CurrentHp -= AttackRounderM(Damert);
                                GregPieceDamageAnim(Boss.gameObject);
                            }

                            Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                            NotesEffectsMethod(TouchedEnemy, TouchedEnemy.transform.position, Attack_HUD_Select, true);

                        }

                    }
                    else
                    {
                        // Untimed, the three listed weapons deal plain Damert, followed by
                        // AttackEffectsMetho2 at TouchedEnemy and a note reset.
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {

                            Boss.CurrentHp -= Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {

                            Boss.CurrentHp -= Damert;
                        }

                        else if (Attack_HUD_Select == Attack_HUD_Objects.Slingshot)
                        {

                            Boss.CurrentHp -= Damert;
                            GregPieceDamageAnim(Boss.gameObject);



                        }
                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                        AttackEffectsMetho2(TouchedEnemy, TouchedEnemy.transform.position, Attack_HUD_Select, true);
                        NoteSoundsResetter();
                    }

                

                break;
            // ElFuegoDragon takes damage only from Hammer and Sword. Other weapons still play the
            // hit sound, show the effects and, on-beat or untimed, reset the notes.
            case BossHealthPointsScript.TypesOfBosses.ElFuegoDragon:
                if (UseBeat)
                {




                    if ((BeatBox.Beated == false) && (NotesCounter < 10))
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {

                            Boss.CurrentHp -= Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {

                            Boss.CurrentHp -= Damert;
                        }

                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                        NoteSoundsResetter();
                    }
                    else
                    {
                        // Off-beat: the Hammer takes AttackRounderM(Damert) and the Sword takes
                        // the random range; other weapons deal nothing.
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {

                            Boss.CurrentHp -= AttackRounderM(Damert);
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));
                        }

                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                    }

                }
                else
                {
                    if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {

                        Boss.CurrentHp -= Damert;
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {

                        Boss.CurrentHp -= Damert;
                    }



                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }

                break;
            // TheBoss collects the amount in DamageVer first, so that Defending can scale it
            // before subtraction. A weapon other than Hammer or Sword leaves DamageVer at 0.
            case BossHealthPointsScript.TypesOfBosses.TheBoss:


                int DamageVer = 0;


                if (UseBeat)
                {
                    // On-beat, the amount is plain Damert for Hammer or Sword. The sound, the
                    // effects and the note reset run before the HP change.
                    if ((BeatBox.Beated == false) && (NotesCounter < 10))
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {

                            DamageVer = Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {

                            DamageVer = Damert;
                        }

                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {

                            DamageVer = Damert;
                        }

                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                        NoteSoundsResetter();
                    }
                    else
                    {
                        // Off-beat, the Hammer gives AttackRounderM(Damert) and the Sword gives
                        // the random range. NotesEffectsMethod is shown without a note reset.
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {

                            DamageVer = AttackRounderM(Damert);
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            DamageVer = UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));
                        }

                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                    }
                    // A defending boss takes a quarter of the amount, using integer division that
                    // truncates. For example, 10 becomes 2 and 3 becomes 0.
                    if (Boss.Defending)
                    {
                        Boss.CurrentHp -= DamageVer / 4;
                    }
                    else
                    {
                        Boss.CurrentHp -= DamageVer;
                    }

                }
                else
                {
                    // Untimed, Hammer and Sword subtract the full Damert directly. Defending is
                    // not consulted on this path.
                    if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {

                        Boss.CurrentHp -= Damert;
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {

                        Boss.CurrentHp -= Damert;
                    }


                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }

                break;

            // TheEndsMan uses the ElFuegoDragon rules: Hammer and Sword only, a plain hit on-beat
            // or untimed, and AttackRounderM or the random range off-beat.
            case BossHealthPointsScript.TypesOfBosses.TheEndsMan:
                if (UseBeat)
                {



                    if ((BeatBox.Beated == false) && (NotesCounter < 10))
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {

                            Boss.CurrentHp -= Damert;
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {

                            Boss.CurrentHp -= Damert;
                        }

                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                        AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                        NoteSoundsResetter();
                    }
                    else
                    {
                        if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                        {

                            Boss.CurrentHp -= AttackRounderM(Damert);
                        }
                        else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                        {
                            Boss.CurrentHp -= UnityEngine.Random.Range(AttackRounderM(Damert + 1), AttackRounderM(Damert + 2));
                        }

                        Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                        NotesEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);

                    }

                }
                else
                {
                    // Untimed, only Hammer and Sword reduce HP, while the sound, the effects and
                    // the note reset run for any weapon.
                    if (Attack_HUD_Select == Attack_HUD_Objects.Hammer)
                    {

                        Boss.CurrentHp -= Damert;
                    }
                    else if (Attack_HUD_Select == Attack_HUD_Objects.Sword)
                    {

                        Boss.CurrentHp -= Damert;
                    }


                    Trackingtong.PlayOneShotOnSpecific(AuSource1, HitSound);
                    AttackEffectsMethod(hit.collider.gameObject, hit.point, Attack_HUD_Select, true);
                    NoteSoundsResetter();
                }

                break;
            // A boss type without a case takes no damage and gets no sound, effects or note reset.
            default:
                break;



        }

    }





}
