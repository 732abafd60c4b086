/*
 * Returns the object to the pool when its sprite animation finishes. OnEnable caches the animator
 * and starts it if PlayOnWake is set, and every frame the completion callback is pointed at the
 * recycle method.
 */
using UnityEngine;

public class RecycleOnDelgate : MonoBehaviour
{

    tk2dSpriteAnimator Amminator;
    public bool PlayOnWake;
    
    void OnEnable()
    {
        if (Amminator == null)
        {
            Amminator = GetComponent<tk2dSpriteAnimator>();
        }
        if (PlayOnWake == true)
        {
            Amminator.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Plain assignment replaces any other completion handler every frame.
        Amminator.AnimationCompleted = RecycleDelgate;
    }

    void RecycleDelgate ( tk2dSpriteAnimator Minator,  tk2dSpriteAnimationClip Clippper)
    {
        ObjectPool.Recycle(this);
    }
}
