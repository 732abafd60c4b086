/*
 * Makes a platform vanish after the player stands on it. When the platform reports the player on
 * it while exploring, WaitToDisp waits, plays the second animation and clip, then fades the sprite
 * to OpacityAtDisp and disables the platform script and box collider for WaitToCalm seconds before
 * restoring the calm state. Angry blocks a second start, so once begun the sequence runs to its
 * end even if the player steps off. While the player is off and nothing is running, Update
 * reapplies the calm state every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlatformGeistScript : MonoBehaviour
{
	tk2dSprite Spritter;
	tk2dSpriteAnimator Aminator;
	BoxCollider Boxer;
	PlatformScript PlatScript;
	
	bool Angry;
	
	public string[] Anims;
	
	public float WaitToAngry;
	public float AngryTime;
	public float WaitToCalm;
	
	public float OpacityAtDisp;
	
	public Light FrontLight;
	float FrontIntent;
	public Light BackLight;
	float BackIntent;
	public Color BlueColor;
	public Color OrangeColor;

	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder> ();
	
	PlayerTrackingFunctions Trackingtong=new PlayerTrackingFunctions();

	void Start ()
	{
		FrontIntent = FrontLight.intensity;
		BackIntent = BackLight.intensity;
		
		Spritter = GetComponent<tk2dSprite> ();
		Aminator = GetComponent<tk2dSpriteAnimator> ();
		Boxer = GetComponent<BoxCollider> ();
		PlatScript = GetComponent<PlatformScript> ();
		Angry = false;
	}

	void Update ()
	{

		bool Trueness = true;
		LightsSetterM ();
		bool Checker = PlatScript.PlayerOnThis;
		if (!Checker) {
			if (!Angry) {
				StopAllCoroutines ();

				PlatScript.PlayerOnThis = false;
				PlatScript.enabled = true;
				Spritter.color = new Color (Spritter.color.r, Spritter.color.g, Spritter.color.b, 1f);
				Aminator.Play (Anims [0]);

				Angry = false;
				Trackingtong.PlayLoopedOnSpecific(audio, AuClips[0].Clip);
			}
		} else if (Checker == Trueness) {
			// A start also needs the platform to have cached the player's movement component.
			if (!Angry && PlatScript.Checker != null && PlatScript.Checker.Over_State == Explore_Movement.Player_States.Exploring) {
				StartCoroutine (WaitToDisp ());
				
				Angry=true;
			}
		}
	}

	IEnumerator WaitToDisp ()
	{	
		Trackingtong.PlayLoopedOnSpecific(audio, AuClips[0].Clip);
		yield return new WaitForSeconds (WaitToAngry);
		
		Aminator.Play (Anims [1]);
		Trackingtong.PlayLoopedOnSpecific(audio, AuClips[1].Clip);
		yield return new WaitForSeconds (AngryTime);

		Spritter.color = new Color (Spritter.color.r, Spritter.color.g, Spritter.color.b, OpacityAtDisp);
		Trackingtong.PlayOneShotOnSpecific(audio, AuClips[2].Clip);
		PlatScript.enabled = false;
		Boxer.enabled = false;
		yield return new WaitForSeconds (WaitToCalm);

		PlatScript.PlayerOnThis = false;
		PlatScript.enabled = true;
		Spritter.color = new Color (Spritter.color.r, Spritter.color.g, Spritter.color.b, 1f);
		Aminator.Play (Anims [0]);
		Angry = false;
	}
	
	void LightsSetterM ()
	{
		if (Aminator.IsPlaying (Anims [1])) {
			if (BackLight.color != OrangeColor) {
				FrontLight.color = OrangeColor;
				BackLight.color = OrangeColor;
			}
		} else {
			if (BackLight.color != BlueColor) {
				FrontLight.color = BlueColor;
				BackLight.color = BlueColor;
			}
			// Outside the angry animation, light intensity follows sprite alpha: with
			// OpacityAtDisp 0.3, both lights shine at 30% of their starting intensity while faded.
			FrontLight.intensity = FrontIntent*Spritter.color.a;
			BackLight.intensity = BackIntent*Spritter.color.a;
		}
	}
}
