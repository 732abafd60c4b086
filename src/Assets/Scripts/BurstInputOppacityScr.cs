/*
 * Lerps this sprite's alpha toward 1 while CanUse is true and toward TransparentNumber otherwise.
 * ReadySound plays once through PlayerTrackingFunctions each time CanUse becomes true, and the
 * Sounded flag clears when CanUse goes false so the sound can play again.
 */
using UnityEngine;

public class BurstInputOppacityScr : MonoBehaviour
{
	private tk2dSprite Spritter;
	public bool CanUse;
	
	public float TransparentNumber;
	public float LerpSpeed;
	
	private bool Sounded;
	public AudioClip ReadySound;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	// Use this for initialization
	void Start ()
	{
		Spritter = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(CanUse)
		{
			MakeColorM(1);
			
			if(!Sounded)
			{
				Trackingtong.PlayOneShotOnSecondary(ReadySound);
				Sounded = true;
			}
		}
		else
		{
			MakeColorM(TransparentNumber);
			
			if(Sounded)
				Sounded = false;
		}
	}
	
	void MakeColorM(float ToMake)
	{
		Color X = Spritter.color;
		X.a = Mathf.Lerp(X.a, ToMake, LerpSpeed);
		
		Spritter.color = X;
	}
}
