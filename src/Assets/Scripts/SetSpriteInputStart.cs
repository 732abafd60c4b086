/*
 * Picks the tk2d sprite for the player's input type once: Update polls until Explorert is found,
 * sets KeySpritte or ControllerSprite, then disables itself on the next frame.
 */
using UnityEngine;

public class SetSpriteInputStart : MonoBehaviour 
{
	public string KeySpritte;
	public string ControllerSprite;

	private bool Setted;

	public Explore_Movement Explorert;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start () 
	{
		Setted = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Setted == false)
		{
			if (Explorert == null)
			{
				Explorert = Trackingtong.ExploreFiller(Explorert);
			}
			else
			{
				switch(Explorert.CurrentInput)
				{
					case Explore_Movement.InputType.MouseAndKey:
						GetComponent<tk2dSprite>().SetSprite(KeySpritte);
						break;
					case Explore_Movement.InputType.PcController:
						GetComponent<tk2dSprite>().SetSprite(ControllerSprite);
						break;					
				}
				// Marked done even when the input type matches neither case, leaving the sprite
				// unchanged.
				Setted = true;
			}
		}
		else
		{
			enabled = false;
		}
	}
}
