/*
 * Controls a rotating group of TBurElectricityScr rays through Starting, Active and Ending states.
 * Starting waits until every ray reports Maxed, then picks a random active time and a number of
 * direction changes. Active waits out that time and tells the rays to shrink. Ending deactivates
 * the object once all rays report Disabled. Rotation runs every frame before the state step, and
 * outside the first two damage phases it pauses or reverses at the start of each time slice.
 */
using UnityEngine;

public class LittleNickyAnchorScr : MonoBehaviour {

	public TBurFightManager Manager;
	public TBurElectricityScr[] ElecRays;
	public float MinActiveTime, MaxActiveTime;
	float ActTime;
	float StartTime;
	float MaxTime;
	public float MinRotatingSpeed, MaxRotatingSpeed;
	float ActRotatingSpeed;
	public bool Turns;
	public int MinTurners, MaxTurners;
	int Turner;
	public bool[] Turnips;
	public Staters CurrState;
	public RottStaters CurrRotter;
	RottStaters PreRotter;

	void OnEnable() {
		
		// This gives a roughly even chance of either spin direction.
		if(Random.Range(0, 200) < 100) {
			CurrRotter = RottStaters.Cockwise;
		} else {
			CurrRotter = RottStaters.AntiCockwise;
		}

		if(Manager.CurrDamageLevel != TBurFightManager.DamageLevels.FirstPhase1 && Manager.CurrDamageLevel != TBurFightManager.DamageLevels.FirstPhase2) {
			Turns = true;
		} else {
			Turns = false;
		}
		ActRotatingSpeed = Random.Range(MinRotatingSpeed, MaxRotatingSpeed);
		if(ElecRays.Length == 0) {
			// Rays are taken from the children only when none were assigned.
			ElecRays = GetComponentsInChildren<TBurElectricityScr>();
		}
		CurrState = Staters.Starting;
	}
	// Update is called once per frame
	void Update () {
		UberM();
	}

	void UberM() {
		RottingM();
		switch (CurrState) {
		case Staters.Starting:
			StartingM();
			break;
		case Staters.Active:
			ActiveM();
			break;
		case Staters.Ending:
			EndingM();
			break;
		}
	}

	void RottingM() {
		switch (CurrRotter) {
		case RottStaters.Cockwise:
			transform.Rotate(Vector3.forward * -ActRotatingSpeed * Time.deltaTime);
			break;
		case RottStaters.AntiCockwise:
			transform.Rotate(Vector3.forward * ActRotatingSpeed * Time.deltaTime);
			break;
		case RottStaters.Static:
			break;
		}

		if(Turns) {
			for(int i=0; i<Turnips.Length; i++) {
				float FTime = Time.time;
				// Each slice is entered only once, and the break limits this to one direction
				// change per frame. A spinning group pauses, and a paused one resumes opposite to
				// PreRotter.
				if(FTime > StartTime + (ActTime * i) && FTime < StartTime + (ActTime * (i+1)) && !Turnips[i]) {
					switch (CurrRotter) {
					case RottStaters.Cockwise:
						PreRotter = CurrRotter;
						CurrRotter = RottStaters.Static;
						break;
					case RottStaters.Static:
						switch (PreRotter) {
						case RottStaters.AntiCockwise:
							CurrRotter = RottStaters.Cockwise;
							break;
						case RottStaters.Cockwise:
							CurrRotter = RottStaters.AntiCockwise;
							break;
						}
						break;
					case RottStaters.AntiCockwise:
						PreRotter = CurrRotter;
						CurrRotter = RottStaters.Static;
						break;
					}
					Turnips[i] = true;
					break;
				}
			}
		}
	}

	void EndingM() {
		bool Disss = false;
		for(int i=0; i<ElecRays.Length; i++) {
			if(ElecRays[i].CurrState != TBurElectricityScr.Staters.Disabled) {
				break;
			} else {
				if(i == ElecRays.Length - 1) {
					Disss = true;
				}
			}
		}
		if(Disss) {
			gameObject.SetActive(false);
		}
	}
	void ActiveM() {
		if(Time.time > MaxTime) {
			for(int i=0; i<ElecRays.Length; i++) {
				ElecRays[i].MakeShrinkM();
			}
			CurrState = Staters.Ending;
		}
	}
	void StartingM() {
		bool Canner = false;
		for(int i=0; i<ElecRays.Length; i++) {
			if(ElecRays[i].CurrState != TBurElectricityScr.Staters.Maxed) {
				break;
			} else {
				if(i == ElecRays.Length - 1) {
					Canner = true;
				}
			}
		}

		if(Canner) {
			ActTime = Random.Range(MinActiveTime, MaxActiveTime);
			StartTime = Time.time;
			MaxTime = StartTime + ActTime;
			// Random.Range with ints excludes MaxTurners, so 2 and 5 give 2 to 4 slices.
			Turner = Random.Range(MinTurners, MaxTurners);
			// ActTime becomes the slice length: 6 seconds over 3 turns gives slices starting at 0,
			// 2 and 4 seconds, while MaxTime keeps the full 6.
			ActTime /= Turner;
			Turnips = new bool[Turner];
			for(int i=0; i<Turnips.Length; i++) {
				Turnips[i] = false;
			}
			CurrState = Staters.Active;
		}
	}

	public enum RottStaters {
		Cockwise,
		Static,
		AntiCockwise
	}
	public enum Staters {
		Starting,
		Active,
		Ending
	}
}
