/*
 * Walks the object left at a slightly randomized speed while Moving, then plays the idle animation
 * and stops once x drops below TargetX; FinalKidsManagerScr sets Moving and waits for every mover
 * to report Idle.
 */
using UnityEngine;

public class FinalKidsMoverScr : MonoBehaviour {

	public enum Staters
	{
		Moving,
		Idle,
	}
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	tk2dSpriteAnimator Minator;
	public string MovingAnim;
	public string IdleAnim;
	public float TargetX;
	public float MoveSpeed;
	
	public Staters CurrState;

	void Start ()
	{
		// Applied once, so speeds spread by up to ±5% and the kids drift apart.
		MoveSpeed *= Random.Range(0.95f, 1.05f); //SLIGHT DIFFERENCES
		Minator = GetComponent<tk2dSpriteAnimator>();
		Minator.Play(IdleAnim);
	}

	void Update () 
	{
		switch (CurrState)
		{
		case Staters.Moving:
			if (transform.position.x < TargetX) //Bei gone in the void
			{
				Minator.Play(IdleAnim);
				CurrState = Staters.Idle;
			}
			else //Moven n shit
			{
				Trackingtong.MakeAnimPlay(Minator, MovingAnim);
				transform.Translate(Vector3.left * Time.deltaTime * MoveSpeed);
			}
		break;
		
		case Staters.Idle:
		break;
		}
	}
}
