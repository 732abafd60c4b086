/*
 * Each time the object is enabled, starts its sprite animation and restarts the current clip from
 * a random frame, so copies of the prop play out of step.
 */
using UnityEngine;

public class RandomFramePropStarterScr : MonoBehaviour
{


    void OnEnable()
    {
        tk2dSpriteAnimator Minator = GetComponent<tk2dSpriteAnimator>();
        Minator.Play();
        Minator.PlayFromFrame(Minator.CurrentClip, Random.Range(0, Minator.CurrentClip.frames.Length-1));
    }
}
