using UnityEngine;

public class MajorLazerScr : MonoBehaviour {
	//the big lazer turret, when activated it fires while it sweeps from the face it's at to the other one
	private FactoryTurrestScr TurretScr;
	public enum Staters {Inactive, Active}
	public Staters CurrTurretState;
	public enum TurretFace {Left, Right}
	public TurretFace CurrTurretFace;
	private TurretFace TargetFace;
	//the z angle of each face, and the degrees per second of the sweep
	public float LeftAngle;
	public float RightAngle;
	public float Speed;
	private float CurrAngle;
	// Use this for initialization
	void Start () {
		TurretScr = this.GetComponentInChildren<FactoryTurrestScr>();
		CurrAngle = FaceAngleM(CurrTurretFace);
		transform.localRotation = Quaternion.Euler(0, 0, CurrAngle);
		DeactivateM();
	}
	
	// Update is called once per frame
	void Update () {
		if(CurrTurretState == Staters.Active)
		{
			float Step = Speed * Time.deltaTime;
			CurrAngle += Mathf.Clamp(FaceAngleM(TargetFace) - CurrAngle, -Step, Step);
			transform.localRotation = Quaternion.Euler(0, 0, CurrAngle);
			BeamM();
			if(CurrAngle == FaceAngleM(TargetFace))
			{
				CurrTurretFace = TargetFace;
				DeactivateM();
			}
		}
	}
	//the beam goes where the turret aims, it hurts t-bur if he's down in it
	void BeamM()
	{
		Vector3 From = TurretScr.transform.position;
		foreach(RaycastHit Hit in Physics.RaycastAll(From, TurretScr.SpawnPointTrans.position - From))
		{
			TburFightScr Tbur = Hit.collider.GetComponent<TburFightScr>();
			if(Tbur != null && (Tbur.CurrState == TburFightScr.Staters.Grounded || Tbur.CurrState == TburFightScr.Staters.Sliding))
			{
				Tbur.MakeHurtingM();
			}
		}
	}
	float FaceAngleM(TurretFace Face)
	{
		if(Face == TurretFace.Left)
		{
			return LeftAngle;
		}
		return RightAngle;
	}
	public void ActivateM()
	{
		if(CurrTurretFace == TurretFace.Left)
		{
			TargetFace = TurretFace.Right;
		}
		else
		{
			TargetFace = TurretFace.Left;
		}
		TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.Waiting;
		CurrTurretState = Staters.Active;
	}
	public void DeactivateM()
	{
		TurretScr.CurrTurretState = FactoryTurrestScr.TurretStates.StandBy;
		CurrTurretState = Staters.Inactive;
	}
}
