/*
 * Locks the player onto a stall when the player lands on it from above. The player must be
 * exploring and be falling, grounded or sinking in water at that moment. The landing switches the
 * player to interacting, starts the stage animation and shows the name object. From then on,
 * Update snaps the player to the stall's position plus OffsetY every frame. SettingM moves the
 * stall from SettingPlayer to HoldingPlayer and sets the player's state to Other, but only while
 * the quiz manager is in its intro dialog.
 */
using UnityEngine;

public class QuizzStallScr : MonoBehaviour
{
	public QuizzManagerScr Manager;
	tk2dSprite Spritter;
	[SerializeField]
	private BoxCollider Coll;

    public GameObject PlayerS;
    public Explore_Movement Explorer;

	public GameObject StageObjt;
	public GameObject NameObjt;

	public float OffsetY;

	public enum Staters
	{
		Inactive, SettingPlayer,  HoldingPlayer
	}

	public Staters CurrState;

	public bool Used;

    void OnCollisionEnter(Collision Detektor)
	{

		
		if (Detektor.gameObject.tag == "Player")
		{

            // The player and its movement component are cached from the first player collision and
            // reused on later ones.
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }

			if (CurrState == Staters.Inactive)
			{
				// Only landings from above are accepted: the player's pivot must be above the top
				// of the collider, the first contact point must be at or above it, and the pivot
				// must lie strictly between the left and right edges.
				if (PlayerS.transform.position.y > Coll.bounds.max.y)
				{
					if (Detektor.contacts[0].point.y >= Coll.bounds.max.y)
					{
						if (PlayerS.transform.position.x > Coll.bounds.min.x)
						{
							if (PlayerS.transform.position.x < Coll.bounds.max.x )
							{ 

								if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
								{
									// && binds tighter than ||, so this accepts falling while
									// airborne, any grounded state, or descending while swimming;
									// the last grounded-with-water-bottom term is already covered
									// by the plain grounded one.
									if (Explorer.Exp_State == Explore_Movement.Exploring_States.Airborne && Explorer.Falling || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded || Explorer.Exp_State == Explore_Movement.Exploring_States.Swinming && Explorer.WaterDescend || Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded && Explorer.WaterBottom)
									{
										PressM();
									}
								}
							}
						}
					}
				}
			}
		}
	}

	// Use this for initialization
	void Start ()
	{

		Used = false;
		CurrState = Staters.Inactive;
	}
	
	// Update is called once per frame
	void Update ()
	{
		UberM();
	}

	void UberM()
	{
		switch (CurrState)
		{
			case Staters.Inactive:
			{

			}
			break;

			case Staters.SettingPlayer:
			{
				KeepPlayerAtM();
			}
			break;

			case Staters.HoldingPlayer:
			{
				KeepPlayerAtM();
			}
			break;

		}
	}

	void SettingM()
	{
		if (Manager.CurrState == QuizzManagerScr.Staters.IntroDialog)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Other;
			CurrState = Staters.HoldingPlayer;
		}
	}

	void KeepPlayerAtM()
	{
		// Only x and y are overwritten; the player's z is kept.
		PlayerS.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + OffsetY, PlayerS.transform.position.z);
	}
	/// <summary>
	/// This leaves Inactive, and only Start sets CurrState back to Inactive, so a stall catches the
	/// player once per run of Start.
	/// </summary>
	void PressM()
	{
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		Explorer.left = false;
		Explorer.right = true;
        PlayerS.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + OffsetY, PlayerS.transform.position.z);
		StageObjt.GetComponent<tk2dSpriteAnimator>().Play ();
		NameObjt.SetActive (true);
		CurrState = Staters.SettingPlayer;
		Used = true;
	}
}
