/*
 * Toggles FlipX on every listed sprite once the dialog reaches line FlipDialog, and toggles it
 * back when the dialog is disabled.
 */
using UnityEngine;

public class SpritesFlipperOnDialogScr : MonoBehaviour
{
	//--Armables--
	public enum Staters{Inactive, Active};
	public DialogScript Dialogger;
	public int FlipDialog;
	public Staters CurrState;
	public tk2dSprite[] Spritters;
	
	//-Engine Functions
	
	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// FlipEmM toggles rather than sets, so the two calls restore the original facing; null
		// entries are skipped.
		switch(CurrState)
		{
		case Staters.Inactive:
			if(Dialogger != null && Dialogger.enabled && Dialogger.CurrentDialog >= FlipDialog)
			{
				FlipEmM();
				CurrState = Staters.Active;
			}
			break;
		case Staters.Active :
			if(!Dialogger.enabled)
			{
				FlipEmM();
				CurrState = Staters.Inactive;
			}
			break;
		}
	}

	void FlipEmM ()
	{
		if(Spritters.Length > 0)
		{
			for(int i = 0; i < Spritters.Length; i ++)
			{
				if(Spritters[i] != null)
				{
					Spritters[i].FlipX = !Spritters[i].FlipX;
				}
			}
		}
	}
}
