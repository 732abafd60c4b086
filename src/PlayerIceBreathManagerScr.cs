/*
 * Spawns pooled ice breath objects at the player while one of the listed animations plays, at
 * random intervals. The player and its components are found lazily over successive frames before
 * spawning starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerIceBreathManagerScr : MonoBehaviour {

	GameObject PlayerS;
	Explore_Movement Explorer;
	
	public Component BreathFab;
	public List<StringAndOffsetBuilder> AnimsOffsets = new List<StringAndOffsetBuilder>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	tk2dSpriteAnimator PlayerMinator;
	public bool Left = false;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void Start () {
		ObjectPool.CreatePool(BreathFab);
	}
	
	void Update () {
		if(PlayerS == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
		}
		else if(Explorer == null)
		{
			PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		else
		{
			// Values[2] holds the current time, [0] the next allowed spawn time and [1] the last
			// spawn time. [3] and [4] bound the random delay between spawns.
			Values[2].ParamValue = Time.time;
			if(Values[2].ParamValue > Values[0].ParamValue)
			{
				for(int i = 0; i < AnimsOffsets.Count; i++)
				{
					// The first listed animation that is playing decides the offset and the Left
					// flag.
					if(PlayerMinator.IsPlaying(AnimsOffsets[i].Texter))
					{					
						Left = AnimsOffsets[i].Booler;
						ObjectPool.Spawn(BreathFab,PlayerS.transform.position + AnimsOffsets[i].Offset);			
						Values[1].ParamValue = Values[2].ParamValue;
						Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
						break;
					}
				}
			}
		}
	}
}
