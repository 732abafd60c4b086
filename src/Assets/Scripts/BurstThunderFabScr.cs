/*
 * Places a pooled thunder sprite at a random spot around the player, with random tilt, flip,
 * opacity, animation and sound, and recycles it when its animation completes. Component lookups
 * are cached on the first enable, and every enable resets the sprite to BlankSpriteName before
 * positioning it.
 */
using UnityEngine;
using System.Collections.Generic;


/*										StringBuilder
 * 
 * 0 - Thunder Anim.
 * 
 * 
 */
 
 /*										FloatsBuilder
 * 
 * 0 - Distance in front of player.
 * 1 - Height Min.
 * 2 - Height Max.
 * 3 - Distance Away from Player.
 * 4 - Thunder Opacity Min.
 * 5 - Thunder Opacity Max.
 * 
 * 
 */

public class BurstThunderFabScr : MonoBehaviour
{
	private GameObject PlayerS;
	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Minator;
	public string BlankSpriteName;
	
	public AudioClip[] SoundEffects;
	
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void OnEnable ()
	{
		if(PlayerS == null)
		{
			Spritter = GetComponent<tk2dSprite>();
			Minator = GetComponent<tk2dSpriteAnimator>();
			PlayerS = Trackingtong.PlayerFindingMethod3();
		}
			
		Spritter.SetSprite(BlankSpriteName);
		transform.position = PlayerS.transform.position;
		
		// X is offset by up to ±Values[0], height is set between Values[1] and Values[2], and Z is
		// reduced by Values[3].
		transform.position += new Vector3(Random.Range(-Values[0].ParamValue,Values[0].ParamValue), Random.Range(Values[1].ParamValue, Values[2].ParamValue), -Values[3].ParamValue);
		
		// Bolts left of or level with the player tilt within ±75 degrees; those to the right use
		// the same spread turned by 180 degrees, from 105 to 255.
		if(transform.position.x <= PlayerS.transform.position.x )
			transform.rotation = Quaternion.Euler(0, 0, Random.Range(-75f, 75f));
		else
			transform.rotation = Quaternion.Euler(0, 0, Random.Range(105f, 255f));
		
		// Gives an about even chance of a horizontal flip.
		if(Random.Range(0, 10000) <= 5000)
			Spritter.FlipX = false;
		else
			Spritter.FlipX = true;
					
		Spritter.color = new Color(Spritter.color.r, Spritter.color.g, Spritter.color.b, Random.Range(Values[4].ParamValue, Values[5].ParamValue) );
		
		Minator.Play(Anims[Random.Range(0, Anims.Count - 1)].Text);
		
		Trackingtong.PlayOneShotOnSecondary(SoundEffects[Random.Range(0, SoundEffects.Length - 1)]);
	}
	
	void Update()
	{
		// The completion handler is reassigned every frame; it blanks the sprite and returns the
		// object to ObjectPool.
		Minator.AnimationCompleted = PlayerDelgator;
	}
	
	void PlayerDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		Spritter.SetSprite(BlankSpriteName);
		ObjectPool.Recycle<Transform>(transform);
	}
}
