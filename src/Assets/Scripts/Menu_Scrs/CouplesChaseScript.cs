/*
 * Paces back and forth along x between PosXs[0] on the left and PosXs[1] on the right at Speed
 * units per second. It plays Anims[0] while heading left and Anims[1] while heading right.
 */
using UnityEngine;

public class CouplesChaseScript : MonoBehaviour {
    public float[] PosXs;
    public float Speed;

    public enum GoingTo { Left, Right }
    public GoingTo Going;

    public string[] Anims;
    private tk2dSpriteAnimator Amminator;

    void Start() {
        Amminator = GetComponent<tk2dSpriteAnimator>();
    }

    // Update is called once per frame
    void Update() {
        switch (Going) {
            case GoingTo.Left:
                // The direction flips before this frame's move, so the move past the bound still
                // goes the old way and the turn shows on the next frame.
                if (transform.position.x < PosXs[0]) Going = GoingTo.Right;
                transform.Translate(Vector3.left * Speed * Time.deltaTime);
                if (!Amminator.IsPlaying(Anims[0])) Amminator.Play(Anims[0]);
                break;
            case GoingTo.Right:
                if (transform.position.x > PosXs[1]) Going = GoingTo.Left;
                transform.Translate(Vector3.right * Speed * Time.deltaTime);
                if (!Amminator.IsPlaying(Anims[1])) Amminator.Play(Anims[1]);
                break;
        }
    }
}
