using UnityEngine;

/// <summary>
/// Five rings, each with a position and a chosen flag. The state begins at Starting.
/// </summary>
public class Puzzle1Script : MonoBehaviour {

	// rings that get lined up
	public GameObject Object1;
	public GameObject Object2;
	public GameObject Object3;
	public GameObject Object4;
	public GameObject Object5;


	// positions
	Vector3 Pos1;
	Vector3 Pos2;
	Vector3 Pos3;
	Vector3 Pos4;
	Vector3 Pos5;

	// state check bools
	bool Chose1;
	bool Chose2;
	bool Chose3;
	bool Chose4;
	bool Chose5;
	// timers 
	bool Timing;


	// states for this esisode
	public enum Puzzle1States { Moving, Standing, Starting, Selecting , Correct , Incorrect};
	// starting state
	public Puzzle1States CurrPuzzleState = Puzzle1States.Starting;


	// Called every time
	void OnEnable () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
