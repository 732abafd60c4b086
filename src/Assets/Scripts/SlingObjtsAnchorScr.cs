/*
 * Keeps this sprite on the enemy's side of the player. It sits at OffsetFromPlayer when only
 * EnemyRight is set, and at the x-mirrored offset with the sprite flipped when only EnemyLeft is
 * set. TheArrow is hidden while disabled and shown once positioning has run on enable.
 */
using UnityEngine;

public class SlingObjtsAnchorScr : MonoBehaviour
{

	public Explore_Movement Explorer;
	tk2dSprite Spritter;

	public Vector3 OffsetFromPlayer;


	public GameObject TheArrow;

	// Use this for initialization
	void OnEnable () {

		TheArrow.SetActive (false);

		if (Spritter==null) {
			Spritter = GetComponent<tk2dSprite> ();
		}

		FlippingAndPoosingM ();
	}

	void OnDisable()
	{
		TheArrow.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		FlippingAndPoosing2M();
	}

	void FlippingAndPoosing2M()
	{

			// If both side flags or neither are set, position and flip are left as they were.
			if (Explorer.EnemyRight && !Explorer.EnemyLeft) 
			{

				// Writes happen only when the position differs, so the flip is set again only on a
				// side change.
				if(transform.localPosition!=OffsetFromPlayer)
				{
					Spritter.FlipX = false;

				transform.localPosition = OffsetFromPlayer;
			}

		} 
			else if (!Explorer.EnemyRight && Explorer.EnemyLeft) 
			{
				if(transform.localPosition!=new Vector3(-OffsetFromPlayer.x, OffsetFromPlayer.y, OffsetFromPlayer.z))
				{
					Spritter.FlipX = true;

				transform.localPosition = new Vector3(-OffsetFromPlayer.x, OffsetFromPlayer.y, OffsetFromPlayer.z);

			}
		}
	}

	void FlippingAndPoosingM()
	{
		if (Explorer.EnemyRight && !Explorer.EnemyLeft) {

			if(transform.localPosition!=OffsetFromPlayer)
			{
				Spritter.FlipX = false;

				transform.localPosition = OffsetFromPlayer;
			}

		} 
		else if (!Explorer.EnemyRight && Explorer.EnemyLeft) 
			{
				if(transform.localPosition!=new Vector3(-OffsetFromPlayer.x, OffsetFromPlayer.y, OffsetFromPlayer.z))
				{
					Spritter.FlipX = true;

				transform.localPosition = new Vector3(-OffsetFromPlayer.x, OffsetFromPlayer.y, OffsetFromPlayer.z);

			}
		}
		// The arrow is shown only after positioning, so it never appears at the old side.
		if (!TheArrow.activeInHierarchy) 
		{
			TheArrow.SetActive(true);			
		}
	}
}
