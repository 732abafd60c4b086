/*
 * Coordinates a group of spider enemies as one fight: Start keeps only the health scripts whose
 * enemy type is ItzySpider, and Update runs a small state machine. While Idle it waits until any
 * kept spider reports InCombat, then starts combat on the other spiders, sets the player's
 * Retained flag and moves to InCombat. In combat it keeps the player's touched enemy pointed at a
 * living spider, drops dead spiders from the list, and once the list is empty clears Retained and
 * deactivates this object. No method here sets Done.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiItzyManagerScr : MonoBehaviour
{
     public GameObject[] Spiders;

    /// <summary>
    /// Holds only spiders whose type is ItzySpider; entries leave as their HP reaches zero, and an
    /// empty list ends combat.
    /// </summary>
    private List<EnemyHealthPointsScript> ItzyScrs = new List<EnemyHealthPointsScript>();

    private GameObject PlayerS;

    private Explore_Movement Explorer;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Staters CurrState;

    /// <summary>
    /// Set when IdleM finds a spider already fighting; reset at the start of every IdleM call.
    /// </summary>
    private bool Settert;

    private int Indexer;

    public enum Staters
    {
        Idle,
        InCombat,
        Done,
    }

     void Start()
    {
        
        for(int i = 0; i < Spiders.Length; i++)
        {
            var HPScript = Spiders[i].GetComponent<EnemyHealthPointsScript>();

            if(HPScript.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
            {
                ItzyScrs.Add(HPScript);
            }
        }

        CurrState = Staters.Idle;

    }
    
    // Update is called once per frame
    void Update()
    {
        switch(CurrState)
        {
                case Staters.Idle:
                IdleM();
                break;

                case Staters.InCombat:
                InCombatM();

                break;

                case Staters.Done:
                break;
        }
    }

    void InCombatM()
    {

        // The player and its Explore_Movement are looked up lazily; on the frame the lookup
        // happens, the combat steps wait until the next frame.
        if (Explorer == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        else
        {
            // Order matters: retarget first, then drop dead entries, then end combat only after
            // the list has been trimmed.
            ExplorerTouchedEnemySwitcherM();
            ItzyScrsReducerM();
            CombatEnderM();
        }
    }

    void CombatEnderM()
    {
        if(ItzyScrs.Count <= 0)
        {

            // Undoes the Retained flag that IdleM set when combat began.
            PlayerS.GetComponent<PlayerExperienceTracker>().Retained = false;

            gameObject.SetActive(false);
        }
    }

    void ItzyScrsReducerM()
    {
        for (int i = 0; i < ItzyScrs.Count; i++)
        {
            if (ItzyScrs[i].HP <= 0)
            {
                ItzyScrs.RemoveAt(i);
            }
        }
    }

    void ExplorerTouchedEnemySwitcherM ()
    {
        // Whether the current target is dead or missing, the loop keeps overwriting TouchedEnemy,
        // so the last living spider in list order becomes the target; with spiders A, B, C where
        // only A and C live, C is chosen. A living touched target is left alone.
        if (Explorer.TouchedEnemy != null)
        {

            if (Explorer.TouchedEnemy.GetComponent<EnemyHealthPointsScript>().HP <= 0)
            {

                for (int i = 0; i < ItzyScrs.Count; i++)
                {
                    if (ItzyScrs[i] != null)
                    {
                        if (ItzyScrs[i].HP > 0)
                        {
                            Explorer.TouchedEnemy = ItzyScrs[i].gameObject;
                        }
                    }
                    
                }
            }            
        }
        else
        {
            for (int i = 0; i < ItzyScrs.Count; i++)
            {
                if (ItzyScrs[i] != null)
                {
                    if (ItzyScrs[i].HP > 0)
                    {
                        Explorer.TouchedEnemy = ItzyScrs[i].gameObject;
                    }
                }
            }
        }
    }

    void IdleM()
    {
        Settert = false;

        if (Explorer == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }

        // The first spider found fighting is enough to trigger the whole group.
        for (int i = 0; i < ItzyScrs.Count; i++)
        {
            if (ItzyScrs[i].InCombat == true)
            {
                Settert = true;
                Indexer = i;
                break;
            }
        }
        
        if(Settert == true)
        {

            // Spiders not yet fighting get AttackingAll cleared before their combat is started.
            for (int i = 0; i < ItzyScrs.Count; i++)
            {
                if (ItzyScrs[i].InCombat == false)
                {
                    ItzyScrs[i].AttackingAll = false;

                    ItzyScrs[i].GeneralCombatStarter();
                }
            }

            PlayerS.GetComponent<PlayerExperienceTracker>().Retained = true;

            // The state changes in the same frame, so the next Update runs InCombatM.
            CurrState = Staters.InCombat;
        }
        
    }
}
