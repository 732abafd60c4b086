using UnityEngine;

public class StitchesGhostScr : MonoBehaviour
{
	//The ghosts that carry the player and Cereza. Offsets are the moves asked by MakeOffset, counted from where the ghost is at the call.
	public Vector3[] Offsets;
	public float Speed;
	public GameObject TargetObjt;
	public bool PickedUp;
	private bool Holding;
	private Vector3 HoldVect;
	private Vector3 Destination;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public Staters CurrState;
	public enum Staters
	{
		Moving, Done
	}

	void OnEnable()
	{
		MakeOffset(0);
	}

	public void MakeOffset(int Index)
	{
		Destination = transform.position + Offsets[Index];
		CurrState = Staters.Moving;
	}

	void Update()
	{
		if (TargetObjt == null)
		{
			Trackingtong.PlayerFindingMethod2(ref TargetObjt);
		}
		if (CurrState == Staters.Moving)
		{
			if (Trackingtong.MoveToBoolerM(gameObject, Destination, Speed * Time.deltaTime, 0.005f))
			{
				CurrState = Staters.Done;
			}
		}
		CarryingM();
	}

	private void CarryingM()
	{
		if (!PickedUp)
		{
			Holding = false;
			return;
		}
		if (!Holding)
		{
			HoldVect = TargetObjt.transform.position - transform.position;
			Holding = true;
		}
		TargetObjt.transform.position = transform.position + HoldVect;
	}
}
