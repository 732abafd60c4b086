using UnityEngine;

//this spr shows pictures. It is two things, it can monitor a monitor or it can take a
//floor sprite. this will know for how long to go
//this will have two kinds of ajastments kinds of pictures
public class TBurMonitorScr : MonoBehaviour {
	//	this is the sprite this will show
	private tk2dSprite Spritter;
	//this is the kind of sprites it can hold, first for a npc watchin something and another
	//if speaking
	public string[] IdleSprites;
	public string[] TalkingSprites;
	public string[] ShowcaseSprites;
	public enum MonitorTypes {ShowCaser, CutScene}
	public MonitorTypes MonitorType;
	//this tells what kind of state this is at the time
	public enum Staters {Off, TurningOn, On, TurningOff}
	public Staters CurrState;
	public enum PictureStates {IdleNpc,TalkingNpc,Showcasing}
	public PictureStates PictureState;
	//this will be the scripts for the methods to make it grow or shrink
	//it will have the following indexes:
	//0 Current timer
	//1 start timer
	//2 current time
	//3 for random range spriting, whatever
	//4 idem
	//5 for FSM of cycle of two pictures
	//6	for FSM, cycle of two pictures monitor pov
	//7 the timer for the method to turn on or off
	//8 and the fraction the yscale should wait before starting to grow
	//9 the timer for the waiting method AKA it has to hear the NPC talk or something of the sorts
	public System.Collections.Generic.List<FloatsBuilder> Values = new System.Collections.Generic.List<FloatsBuilder>();
	// Use this for initialization
	void Start () 
	{
		Spritter = GetComponent<tk2dSprite>();
		switch(MonitorType)
		{
			case MonitorTypes.ShowCaser:
				Spritter.SetSprite(ShowcaseSprites[0]);
				// ShowCaser needs at least five Values entries and a non-empty ShowcaseSprites.
				// With [3] = 1 and [4] = 3, the first change comes 1 to 3 seconds after Start.
				Values[2].ParamValue = Time.time;
				Values[1].ParamValue = Values[2].ParamValue;
				Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue,Values[4].ParamValue);
				PictureState = PictureStates.Showcasing;
				CurrState = Staters.On;
				break;
			case MonitorTypes.CutScene:
				//	needs the NPC Monitor to control it
				PictureState = PictureStates.IdleNpc;
				CurrState = Staters.Off;
				// A CutScene monitor starts hidden at zero scale and only appears through
				// MakeTurnOn.
				transform.localScale = Vector3.zero;
				break;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(CurrState)
		{
			case Staters.Off:
				break;
			case Staters.TurningOn:
				TurnOnM();
				break;
			case Staters.On:
				break;
			case Staters.TurningOff:
				TurnOffM();
				break;
		}
		// Sprites cycle in every state except Off, including while growing or shrinking.
		SpriteItM();
	}
	//this is the turning off
	void TurnOffM()
	{
		// Idle goes 0→1 over Values[9] seconds. Example: [9] = 2 shrinks the monitor to zero in 2
		// seconds, then it switches Off.
		float Idle = Mathf.InverseLerp (Values[1].ParamValue, Values[0].ParamValue, Time.time);
		this.transform.localScale = Vector3.Lerp (Vector3.one, Vector3.zero, Idle);	
		if(Idle>=1)
		{
			CurrState = Staters.Off;
		}
	}
	//this is the turning off method
	public void MakeTurnOff()
	{
        // This is ignored unless fully On, so a call made during TurnOn is lost.
        if (CurrState == Staters.On)
		{
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[9].ParamValue;
			PictureState = PictureStates.IdleNpc;
			CurrState = Staters.TurningOff;
		}
	}
	//	this is the method to sprite all kind of falling sprites
	void SpriteItM()
	{
		if(CurrState!=Staters.Off)
		{
			Values[2].ParamValue = Time.time;
			switch(PictureState)
			{
				case PictureStates.IdleNpc:
					NextSPriteM(Values[5].ParamValue, IdleSprites);
					break;
				case PictureStates.TalkingNpc:
					NextSPriteM(Values[6].ParamValue, TalkingSprites);
					break;
				case PictureStates.Showcasing:
					RandomSPriteM(ShowcaseSprites);
					break;
			}
		}
	}
	//this is the method to make the monitor show a random sprite
	void RandomSPriteM(string[] Stringy)
	{
		if(Values[2].ParamValue > Values[0].ParamValue)
		{
			if(Stringy.Length>0)
			{
				// Each index gets a band of 4000 numbers. With 3 sprites the roll is 0..11999, and
				// 5000 lands in band 1.
				Spritter.SetSprite(Stringy[RandomizerMethod(Stringy.Length,0,Stringy.Length*4000,0)]);
			}
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue,Values[4].ParamValue);
		}
	}
	/// <summary>
	/// Any leftover when Max does not divide evenly by Possibilities falls back to Returner.
	/// </summary>
	int RandomizerMethod(int Possibilities, int Min, int Max, int Returner)
	{
		int RandomNumber = Random.Range(Min,Max);
		int Divider = Max /Possibilities;
		for(int J = 0; J <Possibilities; J++)
		{
			if(RandomNumber >= Divider*J && RandomNumber < (Divider*(J+1)))
			{
				Returner = J;
				break;
			}
		}
		return Returner;
	}
	void NextSPriteM(float Timer, string[] Stringy)
	{
		if(Values[2].ParamValue > Values[0].ParamValue)
		{
			if(Stringy.Length>0)
			{
				// Steps to the next name and wraps to 0. If the current sprite is not in the list,
				// nothing changes, but the timer still restarts.
				for(int J = 0; J <Stringy.Length; J++)
				{
					if(Spritter.CurrentSprite.name == Stringy[J])
					{
						if(J>=Stringy.Length-1)
						{
							Spritter.SetSprite(Stringy[0]);
						}
						else
						{
							Spritter.SetSprite(Stringy[J+1]);
						}
						break;
					}
				}
			}
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Timer;
		}
	}
	//	this is the turning on method
	void TurnOnM()
	{
		//	0: end timer
		//	1: start timer
		//	2: current timer
		//	3: whatever
		//	4: whatever
		//	5: whatever
		//	6: whatever
		//	7: turn on timer
		//	8: turn on fraction
		float X = Mathf.InverseLerp (Values[1].ParamValue, 
		                             Values[1].ParamValue + Values[7].ParamValue*Values[8].ParamValue, 
		                             Time.time);
		// X and Z grow over the first Values[7]*Values[8] seconds, then Y grows over the rest.
		// Example: [7] = 2 and [8] = 0.25 give X and Z in 0..0.5 s and Y in 0.5..2 s.
		float Y = Mathf.InverseLerp (Values[1].ParamValue + Values[7].ParamValue*Values[8].ParamValue,
		                             Values[0].ParamValue, 
		                             Time.time);
		Vector3 Vect = new Vector3(Mathf.Lerp (0,1,X),Mathf.Lerp (0,1,Y),Mathf.Lerp (0,1,X));
		this.transform.localScale = Vect;
		if(Y>=1)
		{
			CurrState = Staters.On;
		}
	}
	//the method to make it turn on
	public void MakeTurnOn()
	{
		if(CurrState == Staters.Off)
		{
			// Only works from Off, and needs IdleSprites to have at least one entry.
			Spritter.SetSprite(IdleSprites[0]);
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[7].ParamValue;
			PictureState = PictureStates.IdleNpc;
			CurrState = Staters.TurningOn;
		}
	}
}
