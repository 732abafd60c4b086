using UnityEngine;

public class TBurWallTurretMover : MonoBehaviour {
	//the turret on the wall
	private FactoryTurrestScr TurretScr;
	public enum Staters {Inactive, Active}
	public Staters CurrState;
	//this is the place it can go
	public enum Siders {LeftTurret,RightTurret}
	public Siders Side;
	//this is the current position
	public enum Poosers {Top,Bottom}
	public Poosers AtPos;
	private Poosers TargetPos;
	//this is the speed it'll use
	public float Speed;
	//the max and min of the va'rs Y
	public float MinY;
	public float MaxY;
	// Use this for initialization
	void Start () {
		TurretScr = this.GetComponentInChildren<FactoryTurrestScr>();
		TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.StandBy;
		CurrState = Staters.Inactive;
	}
	
	// Update is called once per frame
	void Update () {
		UberM();
	}
	//this is the method'state machine methods
	void UberM()
	{
		switch(CurrState)
		{
		case Staters.Inactive:
			break;
		case Staters.Active:
			if(MovingM())
			{
				// AtPos only changes on arrival.
				AtPos = TargetPos;
				TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.StandBy;
				CurrState = Staters.Inactive;
			}
			break;
		}
	}
	//	this is the method to make it go transtale
	bool MovingM()
	{
		bool Arrived = false;
		switch(TargetPos)
		{
		case Poosers.Bottom:
			// Travel is along local x, so the object has to be rotated for y to change. Left and
			// right turrets step in opposite local directions.
			if(this.transform.position.y>MinY)
			{
				switch(Side)
				{
				case Siders.LeftTurret:
					this.transform.Translate(Vector3.left * Speed * Time.deltaTime);
					break;
				case Siders.RightTurret:
					this.transform.Translate(Vector3.right * Speed * Time.deltaTime);
					break;
				}
			}
			else
			{
				Arrived = true;
			}
			break;
		case Poosers.Top:
			if(this.transform.position.y<MaxY)
			{
				switch(Side)
				{
				case Siders.LeftTurret:
					this.transform.Translate(Vector3.right * Speed * Time.deltaTime);
					break;
				case Siders.RightTurret:
					this.transform.Translate(Vector3.left * Speed * Time.deltaTime);
					break;
				}
			}
			else
			{
				Arrived = true;
			}
			break;
		}
		return Arrived;
	}
	public void ActivateM()
	{
		// The target is the opposite of AtPos. Since AtPos has not changed yet, activating
		// mid-move keeps the same target.
		switch(AtPos)
		{
		case Poosers.Top:
			TargetPos = Poosers.Bottom;
			break;
		case Poosers.Bottom:
			TargetPos = Poosers.Top;
			break;
		}
		TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.Waiting;
		CurrState = Staters.Active;
	}

}
