/*
 * Plays randomly timed idle and special animations for a background character, using Values
 * entries as shared timers. Values[0] holds the next play time, [1] the last play time and [2] the
 * current time. Pairs [3]-[4], [5]-[6] and [7]-[8] bound the random gaps for non-specific idle,
 * specific idle and special play. Anims[0]/[1] are the idle pair and [2]/[3] the special pair.
 * Non-specific states pick one of each pair at random; specific states pick by whether LookAtObjt
 * is left of this object. Values needs at least 9 entries and Anims at least 4.
 */
using UnityEngine;
using System.Collections.Generic;

public class BgAntRoverScr : MonoBehaviour
{
	public GameObject LookAtObjt;
	public List <StringsBuilder> Anims = new List<StringsBuilder>();
	public List <FloatsBuilder> Values = new List<FloatsBuilder>();
	tk2dSprite Spritter;
	tk2dSpriteAnimator Minator;
	public Staters CurrState;

	public enum Staters
	{
		NonSpecificIdle, SpecificIdle, NonSpecificSpecialAnim, SpecificSpecialAnim, None,
	
	}

	void Start()
	{
		Minator = GetComponent<tk2dSpriteAnimator>();
		CurrState = Staters.NonSpecificIdle;
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
		UberM();
	}

	void UberM()
	{

		// Refreshing the current time before the state step lets the specific states, which never
		// read Time.time themselves, compare against an up-to-date value.
		Values[2].ParamValue = Time.time;
	
		switch (CurrState) {
		
		case Staters.NonSpecificIdle:

			NonSpecificIdleM();

			break;
		
		case Staters.SpecificIdle:

			SpecificIdleM();
			
			break;
		
		case Staters.NonSpecificSpecialAnim:

			NonSpecificSpecialM();
			
			break;

		case Staters.SpecificSpecialAnim:
				
			SpecificSpecialM();
			
			break;
		
		case Staters.None:


			break;
		
		}
	
	}

	void NonSpecificSpecialM()

	{
		Values[2].ParamValue = Time.time;
		
		if (Values[2].ParamValue > Values[0].ParamValue) {
			
			// Of 20000 outcomes, exactly half are below 10000, so each special animation has an
			// even chance.
			if (Random.Range (0, 20000) < 10000) {
				
				Minator.Play(Anims[2].Text);
				
			} else {
				
				Minator.Play(Anims[3].Text);
				
			}
			
			Values[1].ParamValue = Values[2].ParamValue;
			
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
			
		}
		
	}

	void SpecificSpecialM()
	{
	
		if (Values[2].ParamValue > Values[0].ParamValue) {

			// A target at the same x counts as left and plays Anims[2].
			if (LookAtObjt.transform.position.x <= transform.position.x) {

				Minator.Play(Anims[2].Text);
	
			} else {

				Minator.Play(Anims[3].Text);

			}

			Values[1].ParamValue = Values[2].ParamValue;
			
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[7].ParamValue, Values[8].ParamValue);
		
		}
	
	}

	public void MakeSpecificIdleM()
	{

		Values[1].ParamValue = Values[2].ParamValue;
		
		// Example: Values[5] = 2, Values[6] = 5 and the current time is 10 put the next idle play
		// between 12 and 15.
		Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);

		CurrState = Staters.SpecificIdle;

	}

	void SpecificIdleM()
	{
		if (Values[2].ParamValue > Values[0].ParamValue) {
			
			if (LookAtObjt.transform.position.x <= transform.position.x) {

				Minator.Play(Anims[0].Text);
			
			} else {
				
				Minator.Play(Anims[1].Text);
			}
			
			
			Values[1].ParamValue = Values[2].ParamValue;
			
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
		}

	}
	public void MakeSpecificSpecialM()
	{
		
		Values[1].ParamValue = Values[2].ParamValue;
		
		// A fixed 0.1 s delay makes the special animation start almost at once instead of after a
		// random gap.
		Values[0].ParamValue = Values[1].ParamValue + 0.1f;
		
		CurrState = Staters.SpecificSpecialAnim;
		
	}

	void NonSpecificIdleM()
	{
		Values[2].ParamValue = Time.time;

		if (Values[2].ParamValue > Values[0].ParamValue) {
		
			if (Random.Range (0, 20000) < 10000) {

				Minator.Play(Anims[0].Text);

			} else {

				Minator.Play(Anims[1].Text);

			}
			
			Values[1].ParamValue = Values[2].ParamValue;
			
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);

		}

	}




}
