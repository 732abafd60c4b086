/*
 * On each enable, plays the sprite animator's default clip and the attached audio, then returns
 * this object to ObjectPool after WaitTime seconds. The return is timed by WaitTime, not by the
 * end of the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
 
public class AnimationCompleteDisabler : MonoBehaviour
{
    private tk2dSpriteAnimator Minator;
    public float WaitTime;
    #region MonoBehaviour Functions


    private void OnEnable()
    {
        Minator = GetComponent<tk2dSpriteAnimator>();
        Minator.Play();
        audio.Play();
        StartCoroutine(Destroyer());
    }

    private void Update()
    {
    }

    private IEnumerator Destroyer()
    {
        yield return new WaitForSeconds(WaitTime);
        ObjectPool.Recycle(this);
    }
    #endregion
}
