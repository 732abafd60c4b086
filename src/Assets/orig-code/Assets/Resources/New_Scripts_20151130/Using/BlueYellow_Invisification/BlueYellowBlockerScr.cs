/*
 * Runs a gate block that slides aside along one axis by its collider's y size, or back again. At
 * Start it moves its children under "Ends Holder", adds a box collider and computes the hide
 * position from the collider. It then picks a starting state from the gate colour: yellow hides
 * and blue stays out, and the Different flag reverses this. Each frame the block lerps toward its
 * target position until it is within PosOffset on x and y, then it takes the given end state.
 * Other code changes direction through MakeState.
 */
using UnityEngine;

public class BlueYellowBlockerScr : MonoBehaviour 
{
	public enum Colores
	{
		Yellow, 
		Blue
	}
	public Colores GateColor;

	public enum HidingDirs
	{
		HidesLeft,
		HidesRight,
		HidesUp,
		HidesDown
	}
	public HidingDirs HideDirection;


	public enum Staters
	{
		Outside,
		Hidding,
		Hidden,
		UnHidding
	}

	public Staters CurrState;

	Vector3 IniPos;
	Vector3 HidePos;

	float Speed = 0.02f;

	BoxCollider Coll;
	float PosOffset = 0.005f;

	public bool Different = false;

	void Start ()
	{
		DesheredadorM ();
		// CollerM must run before PosMakerM, because the hide offset reads Coll.size.
		CollerM ();

		PosMakerM ();

		if(Different)
		{
			if(GateColor == Colores.Yellow)
			{
				MakeState (Staters.Outside);
			}
			else
			{
				MakeState (Staters.Hidding);
			}
		}
		else
		{
			if(GateColor == Colores.Yellow)
			{
				MakeState (Staters.Hidding);
			}
			else
			{
				MakeState (Staters.Outside);
			}
		}	
	}

	void Update ()
	{
		UberM ();
	}

	void UberM ()
	{
		switch(CurrState)
		{
			case Staters.Outside:
			{
				break;
			}
			case Staters.Hidding:
			{
				MakePosM(HidePos, Staters.Hidden);
				break;
			}
			case Staters.Hidden:
			{
				break;
			}
			case Staters.UnHidding:
			{
				// The end state passed here is UnHidding itself, so after the block arrives it
				// stays in UnHidding and the position check keeps passing without moving it.
				MakePosM(IniPos, Staters.UnHidding);
				break;
			}
		}
	}

	public void MakeState (Staters MakeState)
	{
		CurrState = MakeState;
	}

	void MakePosM (Vector3 Pos, Staters MakeState)
	{
		// Only x and y are compared, each within ±PosOffset; z is ignored.
		if(transform.position.x >= Pos.x - PosOffset && transform.position.x <= Pos.x + PosOffset
		   && transform.position.y >= Pos.y - PosOffset && transform.position.y <= Pos.y + PosOffset)
		{
			CurrState = MakeState;
		}
		else
		{
			// Each frame covers 2% of the remaining distance: a gap of 1 becomes 0.98, then
			// 0.9604, until it falls under PosOffset.
			transform.position = Vector3.Lerp(transform.position, Pos, Speed);
		}
	}

	void PosMakerM ()
	{
		IniPos = transform.position;

		switch(HideDirection)
		{
			case HidingDirs.HidesLeft:
			{
				// Every direction, horizontal ones included, uses the collider's y size as the
				// slide distance.
				HidePos = new Vector3(IniPos.x - Coll.size.y, IniPos.y, IniPos.z);
				break;
			}
			case HidingDirs.HidesRight:
			{
				HidePos = new Vector3(IniPos.x + Coll.size.y, IniPos.y, IniPos.z);
				break;
			}
			case HidingDirs.HidesDown:
			{
				HidePos = new Vector3(IniPos.x, IniPos.y - Coll.size.y, IniPos.z);
				break;
			}
			case HidingDirs.HidesUp:
			{
				HidePos = new Vector3(IniPos.x, IniPos.y + Coll.size.y, IniPos.z);
				break;
			}
		}
	}

	void CollerM ()
	{
		Coll = this.gameObject.AddComponent< BoxCollider >();
		// The x and y sizes are kept from the newly added collider; only the depth is set to 10.
		Coll.size = new Vector3(Coll.size.x, Coll.size.y, 10.0f);
	}

	void DesheredadorM ()
	{
		Transform Dadder = this.transform.parent;

		// GetComponentsInChildren includes this transform too, so the loop also reparents this
		// transform. The reassignment after the loop puts it back under its original parent, while
		// all descendants end up as direct children of "Ends Holder".
		Transform[] Trand = this.transform.GetComponentsInChildren<Transform>();

		for( int i = 0; i < Trand.Length; i++)
		{
			Trand[i].parent = null;
			Trand[i].parent = GameObject.Find ("Ends Holder").transform;
		}

		this.transform.parent = Dadder;
	}
}	
