/*
 * Drives a burst of pieces that fly to the stamina bar. On enable it computes a point offset from
 * the object tagged Stamina Bar, hands that point to each piece, and activates them. While Active
 * it keeps each in-flight piece's EndPos on the bar. It switches to Inactive once every piece has
 * deactivated itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlashyStaminaFabScr : MonoBehaviour {
    public enum Staters { Active, Inactive, InPool}
    public Vector2 StaminaBarOffset;
    private Vector3 TargetGamePos;
    public Staters CurrState;
    private GameObject TargetBar;
    public GameObject[] Pieces;
    public Vector3 MinScale, MaxScale;
    public Color[] PiecesColor;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    void OnEnable() {
        if (TargetBar == null) {
            // Found once by tag and cached for later enables.
            TargetBar = GameObject.FindWithTag("Stamina Bar");
        }
        Vector3 TargetPos = TargetBar.transform.position;
        TargetGamePos = new Vector3(TargetPos.x + StaminaBarOffset.x, TargetPos.y + StaminaBarOffset.y, TargetPos.z + 0.01f);
        ActivatePiecesScr();
        CurrState = Staters.Active;
        // Light intensity is read from Values[9], an index that the pieces do not use.
        light.intensity = Values[9].ParamValue;
    }

	void Update () {
        UberM();
	}

    private void UberM() {
        switch (CurrState) {
            case Staters.Active:
                ActiveM();
                break;
            case Staters.Inactive:
                break;
        }
    }

    private void ActiveM() {
        bool ShouldGo = true;
        for (int i = 0; i < Pieces.Length; i++) {
            // Any active piece keeps the burst running.
            if (Pieces[i].activeInHierarchy) {
                ShouldGo = false;
                break;
            }
        }
        if (ShouldGo) {
            CurrState = Staters.Inactive;
        } else {
            Vector3 TargetPos = TargetBar.transform.position;
            // Recomputed every frame so that pieces still reach the bar if it moves.
            TargetGamePos = new Vector3(TargetPos.x + StaminaBarOffset.x, TargetPos.y + StaminaBarOffset.y, TargetPos.z + 0.01f);
            FlashyStaminaFabPieceScr TargetPieceScr = new FlashyStaminaFabPieceScr();
            for (int i = 0; i < Pieces.Length; i++) {
                TargetPieceScr = Pieces[i].GetComponent<FlashyStaminaFabPieceScr>();
                    // Only pieces already in flight get the new EndPos; pieces still drifting keep
                    // their random drift end.
                    if (TargetPieceScr.CurrState == FlashyStaminaFabPieceScr.Staters.GoingToTarget) {
                    TargetPieceScr.EndPos = TargetGamePos;
                }
            }
        }
    }

    private void ActivatePiecesScr() {
        FlashyStaminaFabPieceScr TargetPieceScr = new FlashyStaminaFabPieceScr();
        for (int i = 0; i < Pieces.Length; i++) {
            TargetPieceScr = Pieces[i].GetComponent<FlashyStaminaFabPieceScr>();
            TargetPieceScr.TargetPos = TargetGamePos;
            if (!TargetPieceScr.Initialized) {
                // Each piece gets its own copy because pieces write their phase times into
                // Values[0] and Values[1]. This must happen before SetActive, since the piece's
                // OnEnable reads these values.
                TargetPieceScr.Values = this.Values.ConvertAll(V => new FloatsBuilder { ParamName = V.ParamName, ParamValue = V.ParamValue });
                TargetPieceScr.MinScale = this.MinScale;
                TargetPieceScr.MaxScale = this.MaxScale;
                TargetPieceScr.Initialized = true;
            }
            Pieces[i].SetActive(true);
        }
    }
}
