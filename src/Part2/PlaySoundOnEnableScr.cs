/*
 * Each time the object is enabled, plays Sounder once through the PlayerTrackingFunctions method
 * chosen by Type, passing this object's audio source, only the clip, or the object itself.
 */
using UnityEngine;

public class PlaySoundOnEnableScr : MonoBehaviour
{
	public enum Typers{PlayOnThis, PlayOnSecondary, TryOnThis};
	public AudioClip Sounder;
	public Typers Type;
	
	PlayerTrackingFunctions Trackingtong=new PlayerTrackingFunctions();
	
	void OnEnable ()
	{
		switch (Type) {
		case Typers.PlayOnThis:
			Trackingtong.PlayOneShotOnSpecific (audio, Sounder);
			break;
		case Typers.PlayOnSecondary:
			Trackingtong.PlayOneShotOnSecondary (Sounder);
			break;
		case Typers.TryOnThis:
			Trackingtong.TrySinglePlayOnObjtOrSecond (gameObject, Sounder);
			break;
		}
	}
}
