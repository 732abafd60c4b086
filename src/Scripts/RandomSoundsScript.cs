/*
 * Plays a random clip from Sounds on this object's AudioSource, first after StartTime seconds and
 * then after each random wait between MinWaitTime and MaxWaitTime.
 */
using UnityEngine;
using System.Collections;

public class RandomSoundsScript : MonoBehaviour
{

    public AudioClip[] Sounds;
    public float StartTime;
    public float MinWaitTime;
    public float MaxWaitTime;
    private float ActualWaitTime;

    IEnumerator StartWaitTime()
    {
       yield return new WaitForSeconds(StartTime);
       StartCoroutine(SounderTimer());
    }

    IEnumerator SounderTimer()
    {
        // The integer Range excludes its upper bound, so any index of Sounds can be picked; an
        // empty array throws here.
        audio.PlayOneShot(Sounds[Random.Range(0, Sounds.Length)]);
        ActualWaitTime = Random.Range(MinWaitTime, MaxWaitTime);
        yield return new WaitForSeconds(ActualWaitTime);
        // Each cycle starts a new coroutine rather than looping, so the chain runs until
        // coroutines on this object are stopped.
        StartCoroutine(SounderTimer());
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(StartWaitTime());
    }

    // Update is called once per frame
    void Update()
    {

    }
}
