/*
 * Moves a pooled projectile group sideways at a fixed height. It scales the group up on spawn,
 * lets it travel until it passes an x limit, then shrinks it and returns it to the object pool.
 * Each OnEnable resets the start point, travel offset, spin and scale, so a reused instance starts
 * over. The spawner sets Direction and CenterHeigh after spawning, and position and optional spin
 * update every frame in every state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StitchesShootingAnchorScr : MonoBehaviour
{
    public float CenterHeigh;
    public Vector3 TargetSize;
    private Vector3 StartPos;
    private float OffsetDister;

    public bool Rotts;
    public float MinRottSpeed, MaxRottSpeed;
    private float RottSpeed;
    private Vector3 RottVect;
    public GameObject[] Projectiles;

    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public Staters CurrState;
    public enum Staters
    {
        Growing, Moving, Shrinking
    }
    public Directions Direction;
    public enum Directions
    {
        GoingLeft, GoingRight
    }
    //----------------------
    //START
    //----------------------
    private void OnEnable()
    {
        StartPos = transform.position;
        // Reactivates any projectile in the array that is inactive, so each spawn starts with the
        // full set.
        for(int I = 0; I < Projectiles.Length; I++)
        {
            if(Projectiles[I].activeInHierarchy == false)
            {
                Projectiles[I].SetActive(true);
            }
        }
        OffsetDister = 0.0f;
        if (Rotts)
        {
            RottSpeed = UnityEngine.Random.Range(MinRottSpeed, MaxRottSpeed);
            // Spin is around z only. The random factor from −1 to 1 sets both the direction and a
            // share of the speed.
            RottVect = new Vector3(0.0f, 0.0f, UnityEngine.Random.Range(-1.0f, 1.0f));
        }
        transform.localScale = Vector3.zero;
        CurrState = Staters.Growing;
    }
    private void Update()
    {
        UberM();
    }
    #region Shootant
    private void UberM()
    {
        PosHandlingM();
        RottingM();
        switch (CurrState)
        {
            case Staters.Growing: GrowingM();break;
            case Staters.Moving: MovingM(); break;
            case Staters.Shrinking: ShrinkingM(); break;
        }
    }
    private void RottingM()
    {
        if (Rotts)
        {
            transform.Rotate(RottVect * RottSpeed * Time.deltaTime);
        }
    }
    private void MovingM()
    {
        switch (Direction)
        {
            case Directions.GoingLeft: 
                // GoingLeft stops at x ≤ Values[1] and GoingRight at x ≥ Values[2]. The group
                // keeps travelling while it shrinks, because PosHandlingM still runs.
                if(transform.position.x <= Values[1].ParamValue)
                {
                    CurrState = Staters.Shrinking;
                }
                break;
            case Directions.GoingRight:
                if (transform.position.x >= Values[2].ParamValue)
                {
                    CurrState = Staters.Shrinking;
                }
                break;
        }
    }
    private void ShrinkingM()
    {
        Vector3 Carmazonz = transform.localScale;
        // Lerp toward zero never quite reaches it, so an x scale of 0.025 or less is the point
        // where the object goes back to the pool.
        if (Carmazonz.x <= 0.025f)
        {
            ObjectPool.Recycle(transform);
        }
        else
        {
            Carmazonz = Vector3.Lerp(Carmazonz, Vector3.zero, Values[4].ParamValue * Time.deltaTime);
            transform.localScale = Carmazonz;
        }
    }
    private void GrowingM()
    {
        Vector3 JumpingJack = transform.localScale;
        // Growth ends within 0.025 of the target x scale, since the Lerp would otherwise approach
        // the target forever.
        if (JumpingJack.x >= TargetSize.x - 0.025f)
        {
            CurrState = Staters.Moving;
        }
        else
        {
            JumpingJack = Vector3.Lerp(JumpingJack, TargetSize, Values[3].ParamValue * Time.deltaTime);
            transform.localScale = JumpingJack;
        }
    }
    private void PosHandlingM()
    {
        // The offset grows by Values[0] every frame, with no deltaTime factor. At 0.02 per frame
        // and 60 frames per second, that is 1.2 units per second.
        OffsetDister += Values[0].ParamValue; Vector3 Zolom = transform.position;
        Vector3 Zalagandra = new Vector3();
        switch (Direction)
        {
            case Directions.GoingLeft: Zalagandra = StartPos + Vector3.left * OffsetDister; break;
            case Directions.GoingRight: Zalagandra = StartPos + Vector3.right * OffsetDister; break;
        }
        Zalagandra = new Vector3(Zalagandra.x, CenterHeigh, Zalagandra.z);
        // Each frame closes 35% of the gap to the target point, which has y pinned to CenterHeigh,
        // so the motion eases in.
        Zolom = Vector3.Lerp(Zolom, Zalagandra, 0.35f);
        transform.position = Zolom;
    }
    #endregion
}
