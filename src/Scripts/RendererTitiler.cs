/*
 * Makes the renderer blink while enabled: it hides the renderer for half a second, shows it for
 * half a second, and repeats by starting the coroutine again.
 */
using UnityEngine;
using System.Collections;

public class RendererTitiler : MonoBehaviour
{

    private float Timet = 0.5f;

    void OnEnable()
    {
        StartCoroutine(TitilerWaiter());  
    }

    IEnumerator TitilerWaiter()
    {
        
        yield return new WaitForSeconds(Timet);
        renderer.enabled = false;
        yield return new WaitForSeconds(Timet);
        renderer.enabled = true;
        StartCoroutine(TitilerWaiter());
    }
}
