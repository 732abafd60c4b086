/*
 * Plays a talk-prompt icon animation driven by input. Each frame it picks the pressed,
 * already-talked or untalked state and plays the matching tk2d clip. Pressed is cleared on enable,
 * so the icon goes back to the untalked clip whenever it is re-enabled.
 */
using UnityEngine;

public class CombatTalkIconScr : MonoBehaviour {
    public enum AnimStaters {
        PlayingNew,
        PlayingOld,
        PlayPressed
    }
    private tk2dSpriteAnimator Minator;
    public string UntalkedAnim;
    public string TalkedAnim;
    public string PressedAnim;
    public bool Pressed;
    public AnimStaters CurrAnimState;

    void OnEnable() {
        if (Minator == null) Minator = GetComponent<tk2dSpriteAnimator>();
        Pressed = false;
    }

    // Update is called once per frame
    void Update() {
        StatesMakerM();
        switch (CurrAnimState) {
            case AnimStaters.PlayingNew:
                MakeMinatorPlayM(UntalkedAnim);
                break;
            case AnimStaters.PlayingOld:
                MakeMinatorPlayM(TalkedAnim);
                break;
            case AnimStaters.PlayPressed:
                MakeMinatorPlayM(PressedAnim);
                break;
        }
    }

    private void StatesMakerM() {
        // An axis value above 0.5 keeps the pressed clip while held. GetKeyDown is true only on
        // the arrow's first frame, so the keyboard shows that clip for one frame before the talked
        // clip.
        if ((Input.GetAxis("Combat X") > 0.5f) || Input.GetKeyDown(KeyCode.RightArrow)) {
            if (!Pressed) {
                Pressed = true;
            }
            CurrAnimState = AnimStaters.PlayPressed;
        } else if (Pressed) {
            CurrAnimState = AnimStaters.PlayingOld;
        } else {
            CurrAnimState = AnimStaters.PlayingNew;
        }
    }

    private void MakeMinatorPlayM(string ToPlay) {
        // The guard keeps the clip from restarting every frame.
        if (!Minator.IsPlaying(ToPlay)) {
            Minator.Play(ToPlay);
        }
    }
}
