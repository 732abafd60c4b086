/*
 * Plays an animation on TargetObject and then hides both it and this object, optionally toggling
 * object lists and spawning a pooled item. In PlayAfterTalk mode it waits for the target's
 * DialogScript to become enabled and then disabled before playing; in PlayOnWake mode it plays
 * from the first Update. Start turns off the target's NpcConversationScript and its talk icon,
 * creates the pool when ExtraAction is SpawnItem, and starts DisappearingAu on this object's
 * audio. List toggling happens when the animation starts; item spawning happens when it completes,
 * through PlayedAnimDip.
 */
using UnityEngine;

public class MakePlayAndDispAfterTalk : MonoBehaviour 
{
	public GameObject TargetObject;
	public string AnimToPlay;
	tk2dSpriteAnimator TargetAnimator;
	DialogScript Talker;
	/// <summary>
	/// Set once the dialog is seen enabled, so that its later disabling marks the end of the talk.
	/// </summary>
	bool StartedTalking;
	public enum AdditionalActions
	{
		None,
		SpawnItem,
		EnablesObjects,
		Both
	}
	public enum TypeOfMakePlay
	{
		PlayAfterTalk,
		PlayOnWake
	}
	public TypeOfMakePlay TypeOfPlay;
	public AdditionalActions ExtraAction;
	public Component SpawnItem;
	public GameObject [] EnableObjects;
	public GameObject [] DisableObjects;
	public AudioClip DisappearingAu;
	void Start()
	{
		StartedTalking = false;
		TargetAnimator = TargetObject.GetComponent <tk2dSpriteAnimator>();
		if (TargetObject.GetComponent <DialogScript>())
		{
			Talker = TargetObject.GetComponent<DialogScript>();
			if (Talker.GetComponent <NpcConversationScript>())
			{
				Talker.GetComponent <NpcConversationScript>().enabled = false;
				Talker.GetComponent <NpcConversationScript>().TalkIcon.SetActive(false);
			}
		}
		if (ExtraAction == AdditionalActions.SpawnItem)
		{
			ObjectPool.CreatePool <Component>(SpawnItem);
		}
		PlayerTrackingFunctions Tracking = new PlayerTrackingFunctions();
		Tracking.PlayLoopedOnSpecific(audio, DisappearingAu);

	}
	void PlayedAnimDip(tk2dSpriteAnimator Pritter, tk2dSpriteAnimationClip Clipper)
	{
		// Hides the target first and then spawns at its position, which can still be read while it
		// is inactive. Deactivating this object last stops Update.
		TargetObject.SetActive(false);
		if (ExtraAction == AdditionalActions.Both || ExtraAction == AdditionalActions.SpawnItem)
		{
			ExtraActionMethod(false);
		}
		gameObject.SetActive(false);
	}
	void Update()
	{
		TypesMethod();
	}
	void TypesMethod()
	{
		switch(TypeOfPlay)
		{
		case TypeOfMakePlay.PlayAfterTalk:
			// Two-step detection: the first frame with Talker enabled sets the flag, and a later
			// frame with it disabled starts the animation.
			if(!StartedTalking)
			{
				if(Talker.enabled)
				{
					StartedTalking = true;
				}
			}
			else if (StartedTalking)
			{
				if(!Talker.enabled)
				{
					
					// The IsPlaying guard stops the lists being toggled and the clip restarted on
					// every frame while it runs.
					if(!TargetAnimator.IsPlaying(AnimToPlay))
					{
						if(ExtraAction == AdditionalActions.Both || ExtraAction == AdditionalActions.EnablesObjects)
						{
							ExtraActionMethod(true);
						}
						TargetAnimator.Play(AnimToPlay);
					}
					
					// Registered each frame after the talk; when the clip ends, the callback hides
					// both objects.
					TargetAnimator.AnimationCompleted = PlayedAnimDip;
				}
			}

			break;
		case TypeOfMakePlay.PlayOnWake:
			if(!TargetAnimator.IsPlaying(AnimToPlay))
			{
				if(ExtraAction == AdditionalActions.Both || ExtraAction == AdditionalActions.EnablesObjects)
				{
					ExtraActionMethod(true);
				}
				TargetAnimator.Play(AnimToPlay);
			}
		TargetAnimator.AnimationCompleted = PlayedAnimDip;
			break;
		}
	}
	void ExtraActionMethod(bool Enabling)
	{
		switch (ExtraAction)
		{
		case AdditionalActions.None:
			break;
		// This case spawns whatever the flag is, and it is reached only from PlayedAnimDip,
		// because the start-of-play calls happen only for EnablesObjects or Both.
		case AdditionalActions.SpawnItem:
			ObjectPool.Spawn(SpawnItem, new Vector3(TargetObject.transform.position.x, TargetObject.transform.position.y, -0.091f));
			break;
		case AdditionalActions.EnablesObjects:
			if(DisableObjects.Length > 0)
			{
				// Disabling runs before enabling, so an object listed in both arrays ends up
				// active.
				foreach(GameObject Obj in DisableObjects)
				{
					Obj.SetActive(false);
				}
			}
			if(EnableObjects.Length > 0)
			{
				for(int i= 0; i < EnableObjects.Length; i++)
				{
					EnableObjects[i].SetActive(true);
				}
			}
			break;
		case AdditionalActions.Both:
			// For Both, the flag picks the phase: true at animation start toggles the lists, false
			// at completion spawns the item.
			if(Enabling)
			{
				if(DisableObjects.Length > 0)
				{
					foreach(GameObject Obj in DisableObjects)
					{
						Obj.SetActive(false);
					}
				}
				if(EnableObjects.Length > 0)
				{
					for(int i= 0; i < EnableObjects.Length; i++)
					{
						EnableObjects[i].SetActive(true);
					}
				}
			}
			else if (!Enabling)
			{
				ObjectPool.Spawn(SpawnItem, new Vector3(TargetObject.transform.position.x, TargetObject.transform.position.y, -0.091f));
				
			}
			break;
		}
	}
}
