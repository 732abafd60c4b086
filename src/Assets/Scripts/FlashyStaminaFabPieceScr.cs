/*
 * Animates one particle of a stamina burst. On enable it grows from zero scale while drifting a
 * random distance. It then flies toward TargetPos, shrinking, and deactivates itself on arrival.
 * Every phase interpolates with Mathf.InverseLerp between a start time in Values[1] and an end
 * time in Values[0]. FlashyStaminaFabScr sets TargetPos and moves EndPos during flight.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlashyStaminaFabPieceScr : MonoBehaviour {
    public enum Staters { Starting, GoingToTarget, Done, Transitioning}
    /// <summary>
    /// Set by FlashyStaminaFabScr once it has copied its Values and scales here, so that copy is
    /// made once per piece.
    /// </summary>
    public bool Initialized;
    private tk2dSprite Spritter;
    private Vector2 SpawnMoveDir;
    private float Tir;
    public Vector3 MinScale, MaxScale;
    private Vector3 TargetScale;
    public Vector3 TargetPos, StartPos, EndPos;
    /// <summary>
    /// Indexes: 0 phase end time, 1 phase start time, 2-3 spawn duration range, 4-5 drift distance
    /// range, 6-7 flight duration range, 8 arrival tolerance.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public Staters CurrState;

    void OnEnable() {
        this.transform.localPosition = Vector3.zero;
        this.transform.rotation = Quaternion.Euler(Vector3.zero);
        if (Spritter == null) {
            Spritter = this.GetComponent<tk2dSprite>();
        }
        this.transform.localScale = Vector3.zero;
        // Only the x components of MinScale and MaxScale are read; the size is uniform on every
        // axis.
        float Sizey = Random.Range(MinScale.x, MaxScale.x);
        TargetScale = new Vector3(Sizey, Sizey, Sizey);
        // The direction is drawn from a square and not normalized, so the drift length varies:
        // (1,1) travels about 1.41 times MoveRangy.
        SpawnMoveDir = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
        Tir = Time.time;
        Values[1].ParamValue = Tir;
        // For example, Tir 10 and a draw of 0.3 give an end time of 10.3.
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[2].ParamValue, Values[3].ParamValue);
        StartPos = this.transform.position;
        float MoveRangy = Random.Range(Values[4].ParamValue, Values[5].ParamValue);
        EndPos = new Vector3(StartPos.x + SpawnMoveDir.x * MoveRangy, StartPos.y + SpawnMoveDir.y * MoveRangy, StartPos.z);
        CurrState = Staters.Starting;
    }

	void Update () {
        UberM();
	}

    private void UberM() {
        Tir = Time.time;
        MovingM();
        switch (CurrState) {
            case Staters.Starting:
                StartingM();
                break;
            case Staters.Transitioning:
                TransistingM();
                break;
            case Staters.GoingToTarget:
                GoingToTargetM();
                break;
            case Staters.Done:
                break;
        }
    }

    private void TransistingM() {
        StartPos = this.transform.position;
        EndPos = TargetPos;
        Values[1].ParamValue = Tir;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[6].ParamValue, Values[7].ParamValue);
        CurrState = Staters.GoingToTarget;
    }

    private void GoingToTargetM() {
        // TargetPos is overwritten with the current position; FlashyStaminaFabScr sets it again on
        // the next enable.
        TargetPos = this.transform.position;
        // Arrival is a square box of half-width Values[8] in x and y; z is ignored.
        if (TargetPos.x >= EndPos.x - Values[8].ParamValue && TargetPos.x <= EndPos.x + Values[8].ParamValue &&
           TargetPos.y >= EndPos.y - Values[8].ParamValue && TargetPos.y <= EndPos.y + Values[8].ParamValue) {
            CurrState = Staters.Done;
            this.gameObject.SetActive(false);
        } else {
            float T = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Tir);
            // The clamp at 0.75 keeps at least a quarter of TargetScale until arrival.
            this.transform.localScale = Vector3.Lerp(TargetScale, Vector3.zero, Mathf.Clamp(T, 0, 0.75f));
        }
    }

    private void StartingM() {
        if (Tir > Values[0].ParamValue) {
            CurrState = Staters.Transitioning;
        } else {
            float T = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Tir);
            this.transform.localScale = Vector3.Lerp(Vector3.zero, TargetScale, T);
        }
    }

    private void MovingM() {
        // InverseLerp clamps T to 0..1, so the piece rests at EndPos after the end time; for
        // example, start 10, end 10.4 and time 10.1 give T 0.25.
        float T = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Tir);
        this.transform.position = Vector3.Lerp(StartPos, EndPos, T);
    }
}
