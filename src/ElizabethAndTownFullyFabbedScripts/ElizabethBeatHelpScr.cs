/*
 * Switches this object's sprite between two named frames every frame, following whether the tagged
 * beat detector reports a beat.
 */
using UnityEngine;

public class ElizabethBeatHelpScr : MonoBehaviour {

	SpectrumDetektor Beater;
	tk2dSprite Spritter;
	public string NonBeatSprite;
	public string BeatSprite;
	
	void Start () {
		Spritter = GetComponent<tk2dSprite>();
	}

	void Update () {
		UberM();
	}
	
	void UberM()
	{
		// Until an object tagged BeatBox exists, no sprite is set and the lookup is retried on the
		// next frame.
		if( Beater == null ) 
		{ 
			if( GameObject.FindGameObjectWithTag("BeatBox") ) 
			{ Beater = GameObject.FindGameObjectWithTag("BeatBox").GetComponent<SpectrumDetektor>(); } 
		}
		else if( !Beater.Beated )
		{ MakeSprite( NonBeatSprite ); }
		else
		{ MakeSprite( BeatSprite ); }
	}
	
	void MakeSprite( string Namer )
	{ 
		// SetSprite is called only when the name differs, so a held beat does not reset the sprite
		// every frame.
		if( Spritter.CurrentSprite.name != Namer )
		{ Spritter.SetSprite( Namer ); }
	}
}
