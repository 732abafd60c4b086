/*
 * Plays the PlayClip animation each time the component is enabled and disables itself when the
 * animator reports a completed clip; Update reassigns that callback every frame, replacing any
 * other handler.
 */
using UnityEngine;

public class ScreechPlayerScript : MonoBehaviour
{
    public string PlayClip;

    tk2dSpriteAnimator Scheechinator;

    void DisablerDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        enabled = false;
    }

    void OnEnable()
    {
        if (Scheechinator == null)
        {
            Scheechinator = GetComponent<tk2dSpriteAnimator>();
        }

        Scheechinator.Play(PlayClip);
    }

    void Update()
    {
        Scheechinator.AnimationCompleted = DisablerDelegate;
    }
}
