using UnityEngine;

/// <summary>
/// Walks left at MoveSpeed units per second until x is at or below MinX, then idles. Arrived does
/// nothing further.
/// </summary>
public class FirstSackDefeatCerezaScr : MonoBehaviour {
	public enum	Staters{
		Moving,
		Arrived
	}
	public float	MinX;	//	When she reaches it she stops moving
	public float	MoveSpeed;	//	Her moving speed in the seconds
	tk2dSpriteAnimator	Minator;	//	Aniamtion lol
	public string	MovingAnim;	//	Name of the moving animation
	public string	IdleAnim;	//	Name of the non moving one
	public Staters	CurrState;
	// Use this for initialization
	void Start () {
		CurrState = Staters.Moving;
		Minator = GetComponent<tk2dSpriteAnimator>();
		Minator.Play(MovingAnim);
	}
	
	// Update is called once per frame
	void Update () {
		switch(CurrState){
		case Staters.Moving:
			MovingM();
			break;
		case Staters.Arrived:
			break;
		}
		
	}
	
	void MovingM(){
		if(transform.position.x <= MinX){
			//	Playing the idle animation
			Minator.Play(IdleAnim);
			CurrState = Staters.Arrived;
		}else{
			transform.Translate(Vector3.left * MoveSpeed * Time.deltaTime);
		}
	}
}
