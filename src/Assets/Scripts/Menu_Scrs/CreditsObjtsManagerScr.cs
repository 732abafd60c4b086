/*
 * Moves a credits group up until its y passes TargetY, then keeps moving while fading every
 * TextMesh and tk2d sprite in it together, and deactivates the object once faded. OverAlpha is the
 * shared alpha written to each element every frame; each element keeps its own RGB.
 */
using UnityEngine;

public class CreditsObjtsManagerScr : MonoBehaviour {
    public float OverAlpha;
    public float AlphaLerpSpeed;
    public float AlphaZeroOffset;
    public float Speed;
    public float TargetY;
    public TextMesh[] Texters;
    public tk2dSprite[] Spritters;
    public enum Staters { Rising, Fading, Done }
    public Staters CurrState;

    void Start() {
        // Overrides any inspector value so the group starts opaque.
        OverAlpha = 1;
        SetTextersColorM();
        SetSprittersColorM();
    }

    // Update is called once per frame
    void Update() {
        switch (CurrState) {
            case Staters.Rising:
                RisingM();
                break;
            case Staters.Fading:
                FadingM(0);
                break;
        }
        SetTextersColorM();
        SetSprittersColorM();
    }

    private void FadingM(float TargetAlpha) {
        transform.Translate(transform.up*Speed*Time.deltaTime);
        // The lerp approaches 0 without reaching it, so AlphaZeroOffset must be above 0 for the
        // fade to finish. Example: AlphaLerpSpeed 0.1 multiplies alpha by 0.9 each frame, and with
        // offset 0.05 it finishes once alpha reaches 0.9^29 ≈ 0.047, after 29 steps.
        if ((OverAlpha >= TargetAlpha - AlphaZeroOffset) && (OverAlpha <= TargetAlpha + AlphaZeroOffset)) {
            CurrState = Staters.Done;
            gameObject.SetActive(false);
        } else {
            // The factor is per frame and not scaled by time, so fade length is counted in frames.
            OverAlpha = Mathf.Lerp(OverAlpha, TargetAlpha, AlphaLerpSpeed);
        }
    }

    private void RisingM() {
        transform.Translate(transform.up*Speed*Time.deltaTime);
        if (transform.position.y > TargetY) {
            CurrState = Staters.Fading;
        }
    }

    private void SetSprittersColorM() {
        if (Spritters.Length > 0) {
            Color Colorer = new Color();
            for (int i = 0; i < Spritters.Length; i++) {
                Colorer = Spritters[i].color;
                Colorer.a = OverAlpha;
                Spritters[i].color = Colorer;
            }
        }
    }

    private void SetTextersColorM() {
        if (Texters.Length > 0) {
            Color Colorer = new Color();
            for (int i = 0; i < Texters.Length; i++) {
                Colorer = Texters[i].color;
                Colorer.a = OverAlpha;
                Texters[i].color = Colorer;
            }
        }
    }
}
