using UnityEngine;

public class SnowAmbientSoundScr : MonoBehaviour
{
	/* Script looks to PlayerPrefs (SnowPref) to check which snowstorm the
	 * currently playing level has. If it's 1, play light snow sound.
	 * Otherwise play heavy snow sound. The sound follows the player.
	 */
	
	public string SnowPref;				//Snow Preference local int;
	public AudioClip HeavySnowSound;	//Obviously snow sound for heavy snowstorms;
	public AudioClip LightSnowSound;	//Obviously snow sound for light snowstorms;
	
	private Transform PlayerPost;		//Position of player transform to be obviously in that spot;
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void Start()
	{
		bool MakeMusic = false;
		// A missing pref reads as 0 and picks heavy snow. If the chosen clip is unassigned, the
		// object deactivates rather than using the other clip.
		if (PlayerPrefs.GetInt(SnowPref) == 1)
		{
			if (LightSnowSound != null)
			{
				audio.clip = LightSnowSound;
				MakeMusic = true;
			}
		}
		else
		{
			if (HeavySnowSound != null)
			{
				audio.clip = HeavySnowSound;
				MakeMusic = true;
			}
		}
		if (MakeMusic == false)
		{
			gameObject.SetActive(false);
		}
		else
		{
			audio.Play();
		}
	}
	
	void Update()
	{
		// Keeps searching each frame until the player exists. A destroyed player's Transform reads
		// as null, so the search resumes.
		if (PlayerPost == null)
		{
			PlayerPost = Trackingtong.PlayerFindingMethod3().transform;
		}
		else
		{
			transform.position = PlayerPost.position;
		}
	}
}
