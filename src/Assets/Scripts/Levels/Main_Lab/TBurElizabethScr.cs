using UnityEngine;
using System.Collections.Generic;

public class TBurElizabethScr : MonoBehaviour {
	//Dr. Elizabeth walking off in the lab cutscene and in the T-Bur fight. Anims[0] idle, Anims[1] walk.
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	//how much she walks per second, and how far she goes before she is off the scene (0 for never)
	public Vector3 MoveVect;
	public float LeaveDistance;
	private Vector3 WalkStart;
	private Staters PreState;
	private tk2dSpriteAnimator Minator;
	private tk2dSprite Spritter;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public Staters CurrState;
	public enum Staters {
		Idling,
		Moving
	}

	void Start () {
		Minator = GetComponent<tk2dSpriteAnimator>();
		Spritter = GetComponent<tk2dSprite>();
	}

	void Update () {
		switch(CurrState){
		case Staters.Idling:
			Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
			break;
		case Staters.Moving:
			MovingM();
			break;
		}
		PreState = CurrState;
	}

	void MovingM(){
		if(PreState != Staters.Moving){
			WalkStart = transform.position;
		}
		Spritter.FlipX = MoveVect.x < 0;
		Trackingtong.MakeAnimPlay(Minator, Anims[1].Text);
		transform.Translate(MoveVect * Time.deltaTime, Space.World);
		if(LeaveDistance > 0 && Vector3.Distance(WalkStart, transform.position) >= LeaveDistance){
			CurrState = Staters.Idling;
			gameObject.SetActive(false);
		}
	}
}
