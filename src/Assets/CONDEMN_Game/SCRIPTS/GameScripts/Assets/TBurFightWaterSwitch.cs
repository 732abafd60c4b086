using UnityEngine;

/// <summary>
/// Switch that moves between two heights and reports explosion hits to the water manager. The state
/// and movement type come from the inspector.
/// </summary>
public class TBurFightWaterSwitch : MonoBehaviour {
	//this is the from one side and the other
	public float OffsetX;
	//this is the speed of the counter weights
	public float Speed;
	//This is the method's enum
	public enum Staters {Inactive, Active,Used}
	public Staters CurrState;
	//this is the type of switch to see what it's going to do
	public enum SwitchTypes {Static, UpMover,DownMover,BroadMover}
	public SwitchTypes Type;
	private float MinY;
	private float MaxY;
	//this is the side it'll move
	public enum Switchers {Right,Left}
	public Switchers SwitchSide;
	//this is the direction it is moving
	public enum Directions {GoingUp, GoingDown, NoGo}
	public Directions Direction;
	public float PushForce;
	public int Damage;
	[SerializeField]
	private FactoryWorldWaterManager Manager;
	private tk2dSprite Spritter;
	//Tracking tongue to get the player's player tracker script for the attacker's damaging methos
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private BoxCollider[] Boxers;
	public string UseableSprite;
	public string PressedSprite;
	bool Used;

    //	this is the thing to damage, it'll damage only the player
    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Explosion")
        {
            if (Spritter.CurrentSprite.name == UseableSprite && !Used)
            {
                // Through the trigger, only an explosion object in the Tackling state presses. It
                // sends 0 and false, where the collision path sends a height and true.
                if(Detektor.gameObject.GetComponent<TburFightScr>().CurrState==TburFightScr.Staters.Tackling)
                {
                    Manager.DownSwitchPressM(0, false);
                    // After a trigger press the sprite is no longer UseableSprite, so clearing
                    // Used on exit does not re-arm this path until the sprite is set back.
                    Spritter.SetSprite(PressedSprite);
                    Used = true;
                }
            }
        }
        if (Detektor.gameObject.tag == "Player")
        {
            //	you need to carry an idiot so you can damage them
            Trackingtong.PlayerDamageAndToss(Detektor.gameObject, Damage, (Detektor.gameObject.transform.position - this.transform.position).normalized, PushForce);
        }
    }
    void OnTriggerExit(Collider Detektor)
    {
        //reset the switch
        if (Detektor.gameObject.tag == "Explosion")
        {
            // Clearing Used on exit lets the next entry press again, as long as the sprite still
            // reads UseableSprite.
            Used = false;
        }
    }
    void OnCollisionEnter(Collision Detektor)
	{
		if(Detektor.gameObject.tag == "Explosion")
		{
			//if the sprite is useable and the collider hit it,
			//it'll press the switch on the water manager
			if(Spritter.CurrentSprite.name == UseableSprite && !Used)
			{
				// The collision path passes the explosion's world y and does not change the
				// sprite, so it can fire again after each exit.
				Manager.DownSwitchPressM(Detektor.gameObject.transform.position.y, true);
				Used = true;
			}
		}
	}
    void OnCollisionExit(Collision Detektor)
    {
        //reset the switch
        if (Detektor.gameObject.tag == "Explosion")
        {
            Used = false;
        }
    }
    // Use this for initialization
    void Start () {
		Spritter = this.GetComponent<tk2dSprite>();
		Boxers = this.GetComponents<BoxCollider>();
		// The bounds are taken from the position at Start. Moving the object before Start shifts
		// the whole range.
		HeighsSetterM();
	}
	
	// Update is called once per frame
	void Update () {
		UberState();
	}
	//this is the method's state machine
	void UberState()
	{
		// Only Active moves. Inactive and Used both leave the switch where it is.
		switch(CurrState)
		{
		case Staters.Inactive:
			break;
		case Staters.Active:
			MovingM();
			break;
		case Staters.Used:
			break;
		}
	}
	public void MakeInactiveM()
	{
		CurrState = Staters.Inactive;
	}
	//this is the mover that go up and down
	void MovingM()
	{
		if(Direction!=Directions.NoGo)
		{
			switch(Direction)
			{
			case Directions.GoingDown:
				if(MoveTo(MinY, Vector3.down))
				{
					Direction = Directions.GoingUp;
				}
				break;
			case Directions.GoingUp:
				if(MoveTo(MaxY, Vector3.up))
				{
					Direction = Directions.GoingDown;
				}
				break;
			}
		}
	}
	/// <summary>
	/// Only the sign of Vect.y picks the branch, and the bound always comes from MaxY or MinY.
	/// Translate works in local space, so the switch only changes y if the object is rotated. Right
	/// and Left switches step in opposite local directions.
	/// </summary>
	bool MoveTo(float Target, Vector3 Vect)
	{
		bool Arrived = false;
		if(Vect.y >=0)
		{
			// Arrival is reported only once y has passed the bound, so the switch can overshoot by
			// one frame's step before it turns.
			if(this.transform.position.y >MaxY)
			{
				Arrived = true;
			}
			else
			{
				switch(SwitchSide)
				{
					case Switchers.Right:
						this.transform.Translate(Vector3.right * Speed * Time.deltaTime);
						break;
					case Switchers.Left:
						this.transform.Translate(Vector3.left * Speed * Time.deltaTime);
						break;
				}
			}
		}
		else
		{
			if(this.transform.position.y <MinY)
			{
				Arrived = true;
			}
			else
			{
				switch(SwitchSide)
				{
					case Switchers.Right:
						this.transform.Translate(Vector3.left * Speed * Time.deltaTime);
						break;
					case Switchers.Left:
						this.transform.Translate(Vector3.right * Speed * Time.deltaTime);
						break;
				}
			}
		}
		return Arrived;
	}
	public void MakeActiveM()
	{
		CurrState = Staters.Active;
	}
	/// <summary>
	/// Example with y = 5 and OffsetX = 2: DownMover gives 3..5, UpMover 5..7, BroadMover 3..7.
	/// Static leaves both bounds at 0 and never moves.
	/// </summary>
	void HeighsSetterM()
	{
		switch(Type)
		{
			case SwitchTypes.Static:
				Direction = Directions.NoGo;
				break;
			case SwitchTypes.DownMover:
				MaxY = this.transform.position.y;
				MinY = MaxY - OffsetX;
				Direction = Directions.GoingDown;
				break;
			case SwitchTypes.UpMover:
				MinY = this.transform.position.y;
				MaxY = MinY + OffsetX;
				Direction = Directions.GoingUp;
				break;
			case SwitchTypes.BroadMover:
				MaxY = this.transform.position.y + OffsetX;
				MinY = this.transform.position.y - OffsetX;
				// The integer range 0..99 makes the start direction an even 50/50.
				if(Random.Range(0,100)<50)
				{
					Direction = Directions.GoingUp;
				}
				else
				{
					Direction = Directions.GoingDown;
				}
				break;
		}
	}
	/// <summary>
	/// Uses the colliders gathered in Start, so it must not run before Start.
	/// </summary>
	void BoxersTrigger(bool ToMake)
	{
		for(int J = 0; J <Boxers.Length; J++)
		{
			Boxers[J].isTrigger = ToMake;
		}
	}
}
