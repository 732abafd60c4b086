using UnityEngine;

[System.Serializable]						//To allow edit straight in inspector;
public class SongAllegadores
{
	public string Name;
	public AudioClip Track;
	public int BeatsPerTrick;
	public float Bands;
	public float BeatDuration;
}
