using UnityEngine;

//WALL WAVE Sotware Delopment Base Version. is a handy utility that is useful to help provide a uecessary control over the number of waves spawned in a given time.
//			and to regulate over the time they appear.
//			Overall a very simple utility for the Wall of Waves being used in several levels and environments.


public class WallWavesSpawnerScr : MonoBehaviour
{
		public Component WavesFab;
		private bool MadeFabs;
		public int MinWaves;
		public int MaxWaves;
		private int WavesAmount;
		private int Counter;
		public float MinWaitTime;
		public float MaxWaitTime;
		private float TimeHolder;
		private float Tir;

		void OnEnable()
		{
				if (!MadeFabs)
				{
						ObjectPool.CreatePool(WavesFab);
				}
				Counter = 0;
				// With integer arguments Random.Range excludes the maximum, so MaxWaves itself is
				// never picked.
				WavesAmount = Random.Range(MinWaves,MaxWaves);
				TimeHolder = Time.time + Random.Range(MinWaitTime,MaxWaitTime);
		}

		void Update ()
		{
				Tir = Time.time;
				if (Tir > TimeHolder)
				{
						if (Counter < WavesAmount)
						{
								ObjectPool.Spawn(WavesFab, transform.position, transform.rotation);
								Counter ++;
								TimeHolder = Tir + Random.Range(MinWaitTime,MaxWaitTime);
						}
						else
						{
								// Once all waves are out, the spawner recycles itself at its next
								// due time; OnEnable resets Counter for reuse.
								ObjectPool.Recycle(transform);
						}
				}
		}

}
