/*
 * Pools one prefab at start and spawns it at this object's x and y with a fixed z of -0.092. It
 * spawns only when the PlayerPrefs integer named by Preffer equals its PrefValue. With Testing on,
 * pressing J triggers the spawn.
 */
using UnityEngine;

public class ObjectSpawnerOnCmdScr : MonoBehaviour 
{
    public Component Fabb;
    public PrefsBuilderScript Preffer;

    void Start()
    {
        ObjectPool.CreatePool<Component>(Fabb);
    }
    [SerializeField]
    bool Testing;
    
    void Update()
    {
        if(Testing)
        if(Input.GetKeyDown(KeyCode.J))
        {
            SpawnM();
        }
    }

    public void SpawnM()
    {
        if (PlayerPrefs.GetInt(Preffer.PrefName) == Preffer.PrefValue)
        {
            ObjectPool.Spawn<Component>(Fabb, new Vector3(transform.position.x, transform.position.y, -0.092f));
        }
    }

   
}
