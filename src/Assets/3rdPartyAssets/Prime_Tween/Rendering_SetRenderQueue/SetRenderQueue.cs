/*
 * Assigns render queue values from m_queues to the renderer's material instances by index in
 * Awake, stopping at whichever array is shorter.
 */
using UnityEngine;


[AddComponentMenu( "Rendering/SetRenderQueue" )]
public class SetRenderQueue : MonoBehaviour
{
    [SerializeField]
    protected int[] m_queues = new int[] { 3000 };   // default to transparent queue


    protected void Awake()
    {
        Material[] materials = renderer.materials;
        for( int i = 0, count = Mathf.Min( materials.Length, m_queues.Length ); i < count; i++ )
            materials[i].renderQueue = m_queues[i];
    }
}
