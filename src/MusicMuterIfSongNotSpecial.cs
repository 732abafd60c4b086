using UnityEngine;
using UnityEngine.UI;

public class MusicMuterIfSongNotSpecial : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        var musmutr = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
        // A missing key reads as 0 and mutes; a set flag is cleared, so it lasts one scene.
        if (PlayerPrefs.GetInt("NextSceneSpecialSong") == 0)
            musmutr.SceneType = MusicBoxScript.SceneTypes.Muted;
        else
            PlayerPrefs.SetInt("NextSceneSpecialSong", 0);

        this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
