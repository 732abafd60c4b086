using UnityEngine;

public class TburBridgesManager : MonoBehaviour {
	//this method will basically make twoa tiled sprites rescale theri width from the left to the right
	//or the inverse
	public enum Staters {Full, Receding, Receded, Growing}
	public Staters CurrState;
	//this is the min size
	public float MinSize;
	//the max size it was started with
	private float MaxSize;
	//the speed it receives when moving
	public float Speed;
	//this is the array of things to make grow or shrink
	[SerializeField]
	private tk2dTiledSprite[] Spritters;
	// Use this for initialization
	void Start () {
		// All sprites grow and shrink by the same amount up to this width, taken from the first
		// sprite at Start.
		MaxSize = Spritters[0].dimensions.x;
	}
	
	// Update is called once per frame
	void Update () {
		UberM();
	}
	//this is the method's FSM
	void UberM()
	{
		switch(CurrState)
		{
		case Staters.Full:
			// H toggles the bridge. Pressing it mid-motion reverses direction.
			if(Input.GetKeyDown(KeyCode.H))
			{
				CurrState = Staters.Receding;
			}
			break;
		case Staters.Receding:
			ShrinkingM();
			if(Input.GetKeyDown(KeyCode.H))
			{
				CurrState = Staters.Growing;
			}
			break;
		case Staters.Receded:
			if(Input.GetKeyDown(KeyCode.H))
			{
				CurrState = Staters.Growing;
			}
			break;
		case Staters.Growing:
			GrowingM ();
			if(Input.GetKeyDown(KeyCode.H))
			{
				CurrState = Staters.Receding;
			}
			break;
		}
	}
	void GrowingM()
	{
		// Only the last sprite's width is checked, and it can pass the limit by one frame's step.
		if(Spritters[Spritters.Length-1].dimensions.x<MaxSize)
		{
			for(int J =0; J<Spritters.Length; J++)
			{
				Vector2 Vect = new Vector2(Spritters[J].dimensions.x + Speed *Time.deltaTime, Spritters[J].dimensions.y);
				Spritters[J].dimensions = Vect;
			}
		}
		else
		{
			CurrState = Staters.Full;
		}
	}
	void ShrinkingM()
	{
		if(Spritters[Spritters.Length-1].dimensions.x>MinSize)
		{
			for(int J =0; J<Spritters.Length; J++)
			{
				Vector2 Vect = new Vector2(Spritters[J].dimensions.x - Speed *Time.deltaTime, Spritters[J].dimensions.y);
				Spritters[J].dimensions = Vect;
			}
		}
		else
		{
			CurrState = Staters.Receded;
		}
	}
}
