/*
 * Drives a splash screen. A full-screen overlay starts opaque black and fades out while the
 * sprites fade in. After WaitTime the overlay turns transparent white and fades in while the
 * sprites fade out, and once it is opaque the "Main Menu" scene loads. Fades step by FadeSpeed per
 * frame, so FadeSpeed 0.02 takes 50 frames each way.
 */
using UnityEngine;
using System.Collections;

public class ControlsSplasher : MonoBehaviour {
    public Texture2D Filter;
    public float FadeSpeed;
    public tk2dSprite[] Spritters;
    private Color Colorer = Color.white;
    public float WaitTime;


    public enum Staters { UNfading, Waiting, Fading}
    public Staters CurrState;
	void Start () {
        Colorer = Color.black;
        Colorer.a = 1;
        CurrState = Staters.UNfading;
        foreach (tk2dSprite Spritter in Spritters) {
            // Sprites start fully transparent so they appear as the overlay clears.
            Spritter.color = new Color(255, 255, 255, 0);
        }
	}
	
	// Update is called once per frame
	void Update () {
        UberM();
	}

    private void OnGUI() {
        GUI.depth = 0;
        GUI.color = Colorer;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
    }

    private void UberM() {
        switch (CurrState) {
            case Staters.UNfading:
                // Alpha can step past 0 (0.01 minus 0.02 gives -0.01); the next frame's check then
                // moves on to waiting.
                if (Colorer.a > 0) {
                    FaderM(0);
                } else {
                    // Waiting does nothing itself; the coroutine switches to Fading once WaitTime
                    // has passed.
                    StartCoroutine(WaiterTimer());
                    CurrState = Staters.Waiting;
                }
                break;
            case Staters.Waiting:

                break;
            case Staters.Fading:
                if (Colorer.a < 1) {
                    FaderM(1);
                } else {
                    Application.LoadLevel("Main Menu");
                }
                break;
        }
    }

    IEnumerator WaiterTimer() {
        yield return new WaitForSeconds(WaitTime);
        Colorer = Color.white;
        Colorer.a = 0;
        CurrState = Staters.Fading;
    }

    private void FaderM(float TargetM) {
        if (Colorer.a > TargetM) {
            // Sprites move opposite to the overlay, so they brighten as it clears and dim as it
            // fills.
            Colorer.a = Colorer.a - FadeSpeed;
            foreach (tk2dSprite Spritter in Spritters) {
                Spritter.color = new Color(255,255,255,Spritter.color.a + FadeSpeed);
            }
        } else if(Colorer.a < TargetM) {
            Colorer.a = Colorer.a + FadeSpeed;
            foreach (tk2dSprite Spritter in Spritters) {
                Spritter.color = new Color(255, 255, 255, Spritter.color.a - FadeSpeed);
            }
        }
    }
}
