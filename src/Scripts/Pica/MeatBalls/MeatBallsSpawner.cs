/*
 * Spawns pooled meatballs at this object's position on a repeating random timer started in
 * OnEnable. Each coroutine run spawns one ball, waits a random time between MinWaitTime and
 * MaxWaitTime, and then starts a fresh coroutine. The chain keeps going while the GameObject stays
 * active.
 */
using UnityEngine;
using System.Collections;

public class MeatBallsSpawner : MonoBehaviour
{
    public Component MeatBaulls;
    public float MinWaitTime;
    public float MaxWaitTime;
    public float OffsetX;
    private bool Dicter;
    public float SpecialZ;
    private bool Created;
    public enum SpawnerTypes
    {
        Normal,
        LefterRighter
    }
    public SpawnerTypes SpawnType;

    void OnEnable()
    {
        if (!Created)
        {
            ObjectPool.CreatePool<Component>(MeatBaulls);
        }
        // The wait drawn here comes after the first spawn; the first ball appears as soon as the
        // object is enabled.
        StartCoroutine(SpawnerWaiter(Random.Range(MinWaitTime, MaxWaitTime)));
    }
    IEnumerator SpawnerWaiter(float Waiter)
    {
        switch (SpawnType)
        {
            case SpawnerTypes.Normal:
                // A SpecialZ of 0 means the default depth of -0.093 is used.
                if (SpecialZ == 0)
                {
                    ObjectPool.Spawn(MeatBaulls, new Vector3(transform.position.x, transform.position.y, -0.093f));
                }
                else
                {
                    ObjectPool.Spawn(MeatBaulls, new Vector3(transform.position.x, transform.position.y, SpecialZ));
                }
                break;
            case SpawnerTypes.LefterRighter:
                // Alternates sides starting with the right. Example: with x 10 and OffsetX 2,
                // balls go to 12, 8, 12 and so on, each at z -0.093.
                bool DickE = Dicter;
                if (DickE == false) 
                {
                    ObjectPool.Spawn(MeatBaulls, new Vector3(transform.position.x + OffsetX, transform.position.y, -0.093f));
                    Dicter = true;
                }
                else if (DickE == true)
                {
                    ObjectPool.Spawn(MeatBaulls, new Vector3(transform.position.x - OffsetX, transform.position.y, -0.093f));
                    Dicter = false;
                }
                break;
        }

        yield return new WaitForSeconds(Waiter);
        // Range is drawn again on each cycle, so each wait differs.
        StartCoroutine(SpawnerWaiter(Random.Range(MinWaitTime, MaxWaitTime)));
    }
}
