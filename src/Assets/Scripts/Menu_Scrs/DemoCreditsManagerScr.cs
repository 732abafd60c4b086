using UnityEngine;

public class DemoCreditsManagerScr : MonoBehaviour {
    //Rolls the credits objects below it; Inactive once every one of them is done.
    public enum Staters { Rolling, Inactive }
    public Staters CurrState;
    private CreditsObjtsManagerScr[] Credits;

    void Start() {
        Credits = GetComponentsInChildren<CreditsObjtsManagerScr>();
        CurrState = Staters.Rolling;
    }

    void Update() {
        if (CurrState == Staters.Rolling) {
            for (int i = 0; i < Credits.Length; i++) {
                if (Credits[i].CurrState != CreditsObjtsManagerScr.Staters.Done) return;
            }
            CurrState = Staters.Inactive;
        }
    }

    //skips the credits: all that still show fade away
    public void KillThemM() {
        for (int i = 0; i < Credits.Length; i++) {
            if (Credits[i].CurrState == CreditsObjtsManagerScr.Staters.Rising) Credits[i].CurrState = CreditsObjtsManagerScr.Staters.Fading;
        }
    }
}
