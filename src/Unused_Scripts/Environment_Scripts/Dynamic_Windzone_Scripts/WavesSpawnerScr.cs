/*
 * Creates a pool for each prefab in WavesFabs, then every HoldTime seconds counts the objects
 * tagged ForestLeaves and, if there are fewer than MaxWaves, spawns a random prefab at the
 * player's x plus up to ±OffsetX, a random y between MinY and MaxY, and this object's z.
 */
using UnityEngine;

//SPAWNER with MAX Sotware Delopment Base Version. Useds a "GameObject.FindGameObjectsWithTag" for the method.

public class WavesSpawnerScr : MonoBehaviour
{
		public Component[] WavesFabs;
		public int MaxWaves;
		public float MinY;
		public float MaxY;
		public float OffsetX;
		public float HoldTime;
		private float MaxTime;
		private GameObject PlayerS;
		private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
		
		void Start ()
		{
				for (int i = 0;i < WavesFabs.Length;i++)
				{
						ObjectPool.CreatePool(WavesFabs[i]);
				}
				MaxTime = Time.time;
		}

		void Update ()
		{
				if (Time.time > MaxTime)
				{
						GameObject[] LeavesAmount = GameObject.FindGameObjectsWithTag("ForestLeaves");
						if (LeavesAmount.Length < MaxWaves)
						{
								// A missing player is looked up first, and that tick spawns
								// nothing.
								if (PlayerS == null)
								{
										Trackingtong.PlayerFindingMethod2(ref PlayerS);
								}
								else
								{
										ObjectPool.Spawn(WavesFabs[Random.Range(0,WavesFabs.Length)],new Vector3(PlayerS.transform.position.x + Random.Range( - OffsetX,OffsetX),Random.Range(MinY,MaxY),transform.position.z)); 
								}
						}
						MaxTime = Time.time + HoldTime;
				}
		}
}
