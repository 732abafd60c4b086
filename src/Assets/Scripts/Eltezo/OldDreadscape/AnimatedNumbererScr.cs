/*
 * Animates a pop-up number sprite. It grows from zero to MaxSizer, drifts upward, then shrinks to
 * MinSizer and is removed, and each phase lasts a random time between its own minimum and maximum.
 * Each enable sets the color (white, or the current color of the spawner on the "Item Database"
 * object), zeroes the scale and restarts at Starting through BootingM. UberM turns the current
 * time into Lerper, the 0..1 position inside the current phase. Starting and Shrinking interpolate
 * the scale with Lerper, while Floating ignores it.
 */
using System;
using UnityEngine;
 
public class AnimatedNumbererScr : MonoBehaviour
{
    #region Objts
    public Vector3 MinSizer;
    public Vector3 MaxSizer;
    private Vector3 EndSize;
    private Vector3 StartSize;
    public float FloatSpeed;

    public float MinStartTime;
    public float MaxStartTime;
    public float MinFloatTime;
    public float MaxFloatTime;
    public float MinShrinkTime;
    public float MaxShrinkTime;

    float StartTimeHolder;
    float MaxTimeHolder;
    float Tir;
    float Lerper;


    public bool SpecialColor;
    public Color Colorer;
    public AnimatedNumbererScr.Staters CurrState;
    public AnimatedNumbererScr.ObjtTypes TypeOfObjt;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    #endregion
    #region BaseFunctions

    private void OnEnable()
    {
        if(SpecialColor == true)
        {
            Color WhiteToAlphaHTC = Color.white;
            WhiteToAlphaHTC.a = 1f;

            GetComponent<tk2dSprite>().color = WhiteToAlphaHTC;
        }
        else
        {
            // The tint is read from the spawner at enable time, so later changes to CurrColor do
            // not affect a number already showing.
            GetComponent<tk2dSprite>().color = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().CurrColor;
        }
        
        // The scale must be zeroed before BootingM, which captures it as the growth's start size.
        transform.localScale = Vector3.zero;
        BootingM();
    }
    private void Update()
    {
        UberM();
    }
    #endregion
    #region ModifierFunctions
    private void UberM()
    {
        Tir = Time.time;
        // InverseLerp clamps, so overshooting a phase end holds the value at 1. For example, a
        // phase from 2 to 3 at time 2.25 gives 0.25.
        Lerper = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Tir);
        switch (CurrState)
        {
            case Staters.Starting:
                StartingM();
                break;
            case Staters.Floating:
                FloatingM();
                break;
            case Staters.Shrinking:
                ShrinkingM();
                break;
        }
    }

    private void ShrinkingM()
    {
        ResizingM(StartSize, EndSize);
        if(Tir > MaxTimeHolder)
        {
            switch (TypeOfObjt)
            {
                case AnimatedNumbererScr.ObjtTypes.SingleObjt:
                    // A SingleObjt simply disables itself, while a RecycleObjt returns its
                    // transform to ObjectPool.
                    gameObject.SetActive(false);
                    break;
                case AnimatedNumbererScr.ObjtTypes.RecycleObjt:
                    ObjectPool.Recycle(transform);
                    break;
            }
        }

    }
    private void FloatingM()
    {
        // The sprite rises at FloatSpeed units per second, using transform.up.
        transform.Translate(transform.up * FloatSpeed * Time.deltaTime);
        if (Tir > MaxTimeHolder)
        {
            StartTimeHolder = Tir;
            MaxTimeHolder = StartTimeHolder + UnityEngine.Random.Range(MinShrinkTime, MaxShrinkTime);
            // The shrink starts from EndSize, which is MaxSizer after the growth phase.
            StartSize = EndSize;
            EndSize = MinSizer;
            CurrState = Staters.Shrinking;
        }
    }

    private void StartingM()
    {
        ResizingM(StartSize, EndSize);
        if(Tir > MaxTimeHolder)
        {
            StartTimeHolder = Tir;
            MaxTimeHolder = StartTimeHolder + UnityEngine.Random.Range(MinFloatTime, MaxFloatTime);
            CurrState = Staters.Floating;
        }
    }

    private void ResizingM(Vector3 From, Vector3 To)
    {
        // At Lerper 0.5 between a scale of 0 and 2, the sprite is at 1.
        Vector3 NewSize = Vector3.Lerp(From, To, Lerper);
        transform.localScale = NewSize;
    }

    private void BootingM()
    {
        StartSize = transform.localScale;
        EndSize = MaxSizer;
        Tir = Time.time;
        StartTimeHolder = Tir;
        // Random.Range with float bounds picks a value that includes both ends.
        MaxTimeHolder = StartTimeHolder + UnityEngine.Random.Range(MinStartTime, MaxStartTime);
        CurrState = Staters.Starting;
    }
    #endregion
    #region Enums
    public enum ObjtTypes
    {
        SingleObjt,
        RecycleObjt
    }
    public enum Staters
    {
        Starting,
        Floating,
        Shrinking
    }
    #endregion
}
