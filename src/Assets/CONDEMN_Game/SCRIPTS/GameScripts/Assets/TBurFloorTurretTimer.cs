using UnityEngine;

public class TBurFloorTurretTimer : MonoBehaviour {
	//This is the timer's state machine methods
	public enum Staters {Inactive, Active}
	public Staters CurrState;
	//this is the turret
	private FactoryTurrestScr TurretScr;
	//this is the time that'll make the turret go down or up
	public float Timer;
	//this is the max time
	private float MaxTime;
	// Use this for initialization
	void Start () {
		// The turret has to be on this object or a child. It stays in StandBy until ActivateM.
		TurretScr = this.GetComponentInChildren<FactoryTurrestScr>();
		TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.StandBy;
		CurrState = Staters.Inactive;
	}
	
	// Update is called once per frame
	void Update () {
		UberM();
	}
	//this is the method's state machine
	void UberM()
	{
		switch(CurrState)
		{
		case Staters.Inactive:
			break;
		case Staters.Active:
			if(TimingM())
			{
				TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.StandBy;
				CurrState = Staters.Inactive;
			}
			break;
		}
	}
	bool TimingM()
	{
		bool Timer = false;
		if(Time.time >MaxTime)
		{
			Timer = true;
		}
		return Timer;
	}
	//this is what'll sart the turret
	public void ActivateM()
	{
		// The deadline is fixed at activation. Example: Time.time 10 and Timer 3 return the turret
		// to StandBy after 13. Calling again restarts the count.
		MaxTime = Time.time + Timer;
		TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.Waiting;
		CurrState = Staters.Active;
	}
}
