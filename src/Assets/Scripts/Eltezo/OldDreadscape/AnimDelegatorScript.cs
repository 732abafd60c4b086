/*
 * Plays DelegateAnim whenever the sprite animator finishes a clip. Update reassigns the completion
 * callback every frame, replacing any other delegate set there.
 */
using UnityEngine;
 
public class AnimDelegatorScript : MonoBehaviour
{
    private tk2dSpriteAnimator Amminator;
    public string DelegateAnim;

    private void Start()
    {
        Amminator = GetComponent<tk2dSpriteAnimator>();
    }
    private void Update()
    {
        Amminator.AnimationCompleted = AnimDelegator;
    }
    private void AnimDelegator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if(DelegateAnim != null)
        {
            Amminator.Play(DelegateAnim);
        }
    }
}
