/*
 * Spawns pooled copies of MitCube at random points around a platform, one every WaitTime seconds
 * while fewer than MaxCubes objects tagged "Counting 1" exist. Start works out spawn ranges from
 * the platform's bounds. There are strips beyond the left and right x edges, and strips beyond the
 * front and back z edges. Each strip lies between CloseOffset and FarOffset outside the edge, at
 * heights between two offsets above the collider's center.
 */
using UnityEngine;

public class RandomMitsCubeSpawner : MonoBehaviour
{

    public Component MitCube;
    public BoxCollider ArenaPlat;

    public float CloseOffset;
    public float FarOffset;
    public float SmallOffsetY;
    public float BigOffsetY;

    public int MaxCubes;
    public float WaitTime;
    private float Maxtime;

    private float MinX1;
    private float MinX2;
    private float MaxX1;
    private float MaxX2;

    private float MinZ1;
    private float MinZ2;
    private float MaxZ1;
    private float MaxZ2;

    private float MinY;
    private float MaxY;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Use this for initialization
    void Start()
    {
      // The pool has to exist before Update calls Spawn.
      ObjectPool.CreatePool<Component>(MitCube);
        // For example, bounds min x 0, CloseOffset 2 and FarOffset 5 give a left strip of -5..-2;
        // with max x 10, the right strip is 12..15.
        MinX1 = ArenaPlat.bounds.min.x - FarOffset;
        MaxX1 = ArenaPlat.bounds.min.x - CloseOffset;
        MaxX2 = ArenaPlat.bounds.max.x + FarOffset;
        MinX2 = ArenaPlat.bounds.max.x + CloseOffset;

        MinZ1 = ArenaPlat.bounds.min.z - FarOffset;
        MaxZ1 = ArenaPlat.bounds.min.z - CloseOffset;
        MaxZ2 = ArenaPlat.bounds.max.z + FarOffset;
        MinZ2 = ArenaPlat.bounds.max.z + CloseOffset;

        // Heights are measured from the collider's center.y, which is in the collider's local
        // space, not from its world bounds.
        MinY = ArenaPlat.center.y + SmallOffsetY;
        MaxY = ArenaPlat.center.y + BigOffsetY;
    }

    // Update is called once per frame
    void Update()
    {
        MitsSpawnerM();
    }

    void MitsSpawnerM ()
    {
        // Maxtime starts at 0, so the first check can spawn at once. The timer restarts only after
        // a spawn attempt, so while at the cap the count is checked again every frame.
        if (Time.time > Maxtime)
        {
           // The cap counts every active object in the scene with this tag, not only the ones this
           // spawner made.
           GameObject[] AvailableCubes =  GameObject.FindGameObjectsWithTag("Counting 1");

            if (AvailableCubes.Length < MaxCubes)
            {
                // Picks one of the four strips; a value that matches no case spawns nothing but
                // still restarts the timer.
                int Spawner = Trackingtong.RandomizerMethod(4, 0, 4000, 0);
             

                switch (Spawner)
                {
                    case 0:
                        {
                            ObjectPool.Spawn<Component>(MitCube, new Vector3(Random.Range(MinX1, MaxX1), Random.Range(MinY, MaxY), Random.Range(MaxZ1, MaxZ2)));
                        }
                        break;

                    case 1:
                        {

                            ObjectPool.Spawn<Component>(MitCube, new Vector3(Random.Range(MinX2, MaxX2), Random.Range(MinY, MaxY), Random.Range(MaxZ1, MaxZ2)));
                        }
                        break;

                    case 2:
                        {

                            ObjectPool.Spawn<Component>(MitCube, new Vector3(Random.Range(MaxX1, MaxX2), Random.Range(MinY, MaxY), Random.Range(MinZ1, MaxZ1)));
                        }
                        break;

                    case 3:
                        {

                            ObjectPool.Spawn<Component>(MitCube, new Vector3(Random.Range(MaxX1, MaxX2), Random.Range(MinY, MaxY), Random.Range(MinZ2, MaxZ2)));
                        }
                        break;
                }
                Maxtime = Time.time + WaitTime;
            }
        }
    }
}
