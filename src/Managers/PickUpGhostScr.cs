/*
 * ActivatePickUpM hands over the party ghost and the hat and starts the trip. Update then moves
 * the ghost at Speed per second through MoveToBoolerM, moving to the next state each time that
 * call returns true. Gravity on the hat is switched off at pickup and back on in DropHatM.
 * MakeLeaveM cuts the trip short and drops the hat first if it is being carried. RestPos is taken
 * in Start, so the ghost always returns to where it began.
 */
using UnityEngine;

public class PickUpGhostScr : MonoBehaviour {
	//The ghost that brings a fallen party hat back: it flies to the hat, carries it over its party ghost,
	//lets it fall on it, and flies back to where it waits.
	public float Speed;
	public Vector3 HatOffset;
	public float DropHeight;
	private Vector3 RestPos;
	private GameObject PartyGhost;
	private PartyGhostHatScr HatScr;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public enum Staters {ResetAwaitnigPickUp, GoingToHat, Bringing, Leaving}
	public Staters CurrState;

	void Start()
	{
		RestPos = transform.position;
		CurrState = Staters.ResetAwaitnigPickUp;
	}

	public void ActivatePickUpM(GameObject Ghost, PartyGhostHatScr Hat)
	{
		PartyGhost = Ghost;
		HatScr = Hat;
		CurrState = Staters.GoingToHat;
	}

	public void MakeLeaveM()
	{
		if(CurrState == Staters.Bringing)
		{
			DropHatM();
		}
		CurrState = Staters.Leaving;
	}

	void Update()
	{
		float Step = Speed * Time.deltaTime;
		switch(CurrState)
		{
		case Staters.GoingToHat:
			// The ghost aims HatOffset below the hat, so pinning the hat at position + HatOffset
			// afterwards leaves it exactly where it was.
			if(Trackingtong.MoveToBoolerM(gameObject, HatScr.transform.position - HatOffset, Step, 0.01f))
			{
				HatScr.rigidbody.useGravity = false;
				HatScr.rigidbody.velocity = Vector3.zero;
				HatScr.CurrState = PartyGhostHatScr.Staters.BeingBrought;
				CurrState = Staters.Bringing;
			}
			break;
		case Staters.Bringing:
			HatScr.transform.position = transform.position + HatOffset;
			// Subtracting HatOffset puts the hat, not the ghost, DropHeight above the party ghost
			// when the drop happens.
			if(Trackingtong.MoveToBoolerM(gameObject, PartyGhost.transform.position + Vector3.up * DropHeight - HatOffset, Step, 0.01f))
			{
				DropHatM();
				CurrState = Staters.Leaving;
			}
			break;
		case Staters.Leaving:
			if(Trackingtong.MoveToBoolerM(gameObject, RestPos, Step, 0.01f))
			{
				CurrState = Staters.ResetAwaitnigPickUp;
			}
			break;
		}
	}

	void DropHatM()
	{
		HatScr.rigidbody.useGravity = true;
		HatScr.CurrState = PartyGhostHatScr.Staters.Falling;
	}
}
