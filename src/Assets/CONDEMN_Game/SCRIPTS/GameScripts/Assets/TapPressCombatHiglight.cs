using UnityEngine;

//this is the thing to higlight the contol pad to show the player that this is the tap to deflate contoller
public class TapPressCombatHiglight : MonoBehaviour {
	//this is the exploer
	public Explore_Movement Explorer;
	//	the sprite itself
	private tk2dSprite Spritter;
	//	then the controller sprites
	public string[] UseableKeyBoardSprites;
	public string[] UseableControllerSprites;
	public string[] DisablerKeyBoardSprites;
	public string[] DisablerControllerSprites;
	//this is to know the current sprite
	private int Counter;
	//	then the higlighting time per frame
	public float PerSpriteTime;
	//the time counter
	private float MaxTimeHolder;
	//and whether it is used or not
	private bool Changed;
	// Use this for initialization
	void Start () {
		Changed = false;
		Counter = 0;
		Spritter = GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
		SpriteChangerM();
	}
	void SpriteChangerM()
	{
		float Timer = Time.time;
		if(Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting)
		{
			// Counter is reset on each mode switch but raised before use, so with more than one
			// sprite the first one shown is index 1.
			if(!Changed)
			{
				Counter = 0;
				Changed = true;
			}
			// MaxTimeHolder starts at 0, so the first frame changes the sprite right away.
			if (Timer > MaxTimeHolder)
			{
				Counter++;
				// Wraps by the keyboard array's length, so the controller array needs at least as
				// many entries.
				if (Counter >= DisablerKeyBoardSprites.Length)
				{
					Counter = 0;
				}
				// Other input types leave the sprite as it is, but the timer still moves on.
				switch(Explorer.CurrentInput)
				{
				case Explore_Movement.InputType.MouseAndKey:
					Spritter.SetSprite(DisablerKeyBoardSprites[Counter]);
					break;
				case Explore_Movement.InputType.PcController:
					Spritter.SetSprite(DisablerControllerSprites[Counter]);
					break;
				}
				MaxTimeHolder = Timer + PerSpriteTime;
			}
		}
		else
		{
			if(Changed)
			{
				Counter = 0;
				Changed = false;
			}
			if (Timer > MaxTimeHolder)
			{
				Counter++;
				if (Counter >= UseableKeyBoardSprites.Length)
				{
					Counter = 0;
				}
				switch(Explorer.CurrentInput)
				{
				case Explore_Movement.InputType.MouseAndKey:
					Spritter.SetSprite(UseableKeyBoardSprites[Counter]);
					break;
				case Explore_Movement.InputType.PcController:
					Spritter.SetSprite(UseableControllerSprites[Counter]);
					break;
				}
				MaxTimeHolder = Timer + PerSpriteTime;
			}
		}
	}
}
