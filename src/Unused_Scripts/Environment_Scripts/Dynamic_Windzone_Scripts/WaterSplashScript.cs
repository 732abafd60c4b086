/*
 * Follows the player along x, clamped between MinHorizontalClamp and MaxHorizontalClamp, and when
 * a Player-tagged collider enters its trigger it plays a splash animation, a sound and a splash
 * effect. Start caches the player and the animator, and Update retries the player lookup by name
 * until it succeeds.
 */
using UnityEngine;

//SPLASH WITH TRIGGER Sotware Delopment Base Version. WATER and SALSA working versions.

public class WaterSplashScript : MonoBehaviour
{
		public float MinHorizontalClamp;
		public float MaxHorizontalClamp;
		public GameObject Playerote;
		public AudioClip SplashSound;
		private tk2dSpriteAnimator Animatoria;
		private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

		void OnTriggerEnter(Collider Torigger)
		{
				if (Torigger.gameObject.tag == "Player")
				{
						Animatoria.Play("Water Splash Enter");
						audio.PlayOneShot(SplashSound);
						// The named scene gets the salsa effect and every other scene the water
						// one; both spawn at this collider's lowest y.
						if (Application.loadedLevelName == "Island Salserisimo Scene")
						{
								Trackingtong.SpawnSalsaSplashFab(new Vector3(transform.position.x,collider.bounds.min.y,transform.position.z));
						}
						else
						{
								Trackingtong.SpawnWaterSplashFab(new Vector3(transform.position.x,collider.bounds.min.y,transform.position.z));
						}
				}
		}

		void Start ()
		{
				Playerote = GameObject.Find("Main Character(Clone)");
				Animatoria = GetComponent<tk2dSpriteAnimator>();
		}

		void Update ()
		{
				if (Playerote == null)
				{
						Playerote = GameObject.Find("Main Character(Clone)");
						if (Playerote == null)
						{
								return;
						}
				}

				transform.position = new Vector3(Mathf.Clamp(Playerote.transform.position.x,MinHorizontalClamp,MaxHorizontalClamp),transform.position.y,transform.position.z);
		}
}
