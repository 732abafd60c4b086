using UnityEngine;

//WALL WAVE Sotware Delopment Base Version. is a set of Colliders that basically creates a wall of waves.

public class WavesWallerScr : MonoBehaviour
{
		public Component WavesSpawner;
		public float WaitTime;
		private float TimeHolder;
		private bool PlayerHere;

		void OnCollisionEnter(Collision Detektor)
		{
				Debug.Log(Detektor.gameObject.name);
				if (Detektor.gameObject.tag == "Player")
				{
						SpawnM(Detektor.contacts[0].point,Detektor.gameObject.transform.rotation.eulerAngles.y);
						// PlayerHere is set after SpawnM, so the first contact can spawn and later
						// contacts while touching cannot.
						PlayerHere = true;
				}
		}

		void OnCollisionExit (Collision Detektor)
		{
				if (Detektor.gameObject.tag == "Player")
				{
						PlayerHere = false;
				}
		}

		void SpawnM(Vector3 Pooser,float Rott)
		{
				if (Time.time > TimeHolder && !PlayerHere)
				{
						// The spawner takes the player's y rotation plus 90, tilted 90 on x.
						ObjectPool.Spawn(WavesSpawner,Pooser,Quaternion.Euler(90f,Rott + 90f,0f));
						TimeHolder = Time.time + WaitTime;
				}
		}

		void Start ()
		{
				ObjectPool.CreatePool(WavesSpawner);
		}
}
