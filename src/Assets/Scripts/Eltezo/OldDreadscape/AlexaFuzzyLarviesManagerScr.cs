/*
 * Spawns pooled larva objects at two fixed positions on independent random timers while Active,
 * and on request detonates every tagged larva and stops. Start creates the pool and goes Inactive,
 * so another component must set CurrState to Active. Values is read by index: [0] is the current
 * time, [1] and [2] are the next left and right spawn times, and [3] and [4] are the minimum and
 * maximum gap between spawns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
 
public class AlexaFuzzyLarviesManagerScr : MonoBehaviour
{
    #region Objts
    public Component FuzzyLarvies;
    public Vector3 LeftSpawnPos;
    public Vector3 RightSpawnPos;

    public AlexaFuzzyLarviesManagerScr.Staters CurrState;

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    #endregion
    #region BaseFunctions
    private void Start()
    {
        ObjectPool.CreatePool(FuzzyLarvies);
        CurrState = Staters.Inactive;
    }
    private void Update()
    {
        switch (CurrState)
        {
            case Staters.Active:
                ActiveM();
                break;
            case Staters.Inactive:
                break;
        }
    }

    private void ActiveM()
    {
        // If [1] and [2] still hold times that have already passed when spawning is switched on,
        // both sides spawn on the first Active frame. Example: at time 10 with gaps of 2 to 4, the
        // next spawn on that side falls between 12 and 14.
        Values[0].ParamValue = Time.time;
        if (Values[0].ParamValue > Values[1].ParamValue)
        {
            ObjectPool.Spawn(FuzzyLarvies, LeftSpawnPos);
            Values[1].ParamValue = Values[0].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }
        if (Values[0].ParamValue > Values[2].ParamValue)
        {
            ObjectPool.Spawn(FuzzyLarvies, RightSpawnPos);
            Values[2].ParamValue = Values[0].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }
    }
    #endregion
    #region ActionFunctions
    public void ExplodeThemLarviesM()
    {
        // Objects carrying the tag but lacking FuzzyLarvieScr are skipped.
        GameObject[] LarvieObjts = GameObject.FindGameObjectsWithTag("Counting 1");
        for (int i = 0; i < LarvieObjts.Length; i++)
        {
            if (LarvieObjts[i].GetComponent<FuzzyLarvieScr>())
            {
                LarvieObjts[i].GetComponent<FuzzyLarvieScr>().ExplodeMeM();
            }

        }

        // Going Inactive after the explosions stops ActiveM from spawning more until something
        // reactivates the manager.
        CurrState = Staters.Inactive;
    }
    #endregion
    #region Enums
    public enum Staters
    {
        Active,
        Inactive
    }
    #endregion
}
