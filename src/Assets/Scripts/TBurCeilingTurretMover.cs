using UnityEngine;

public class TBurCeilingTurretMover : MonoBehaviour {
	//the turret on the ceiling
	private FactoryTurrestScr TurretScr;
	public enum Staters {Inactive, Active}
	public Staters CurrState;
	//this is the current position along the ceiling
	public enum Poosers {Left,Right}
	public Poosers AtPos;
	private Poosers TargetPos;
	//this is the speed it'll use
	public float Speed;
	//the min and max of its X
	public float MinX;
	public float MaxX;
	// Use this for initialization
	void Start () {
		TurretScr = this.GetComponentInChildren<FactoryTurrestScr>();
		TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.StandBy;
		CurrState = Staters.Inactive;
	}
	
	// Update is called once per frame
	void Update () {
		switch(CurrState)
		{
		case Staters.Inactive:
			break;
		case Staters.Active:
			if(MovingM())
			{
				AtPos = TargetPos;
				TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.StandBy;
				CurrState = Staters.Inactive;
			}
			break;
		}
	}
	//this slides it along the ceiling, it says when it got there
	bool MovingM()
	{
		switch(TargetPos)
		{
		case Poosers.Left:
			if(this.transform.position.x>MinX)
			{
				this.transform.Translate(Vector3.left * Speed * Time.deltaTime, Space.World);
				return false;
			}
			break;
		case Poosers.Right:
			if(this.transform.position.x<MaxX)
			{
				this.transform.Translate(Vector3.right * Speed * Time.deltaTime, Space.World);
				return false;
			}
			break;
		}
		return true;
	}
	public void ActivateM()
	{
		switch(AtPos)
		{
		case Poosers.Left:
			TargetPos = Poosers.Right;
			break;
		case Poosers.Right:
			TargetPos = Poosers.Left;
			break;
		}
		TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.Waiting;
		CurrState = Staters.Active;
	}
}
