using UnityEngine;

public class MrHandyCharacterScript : MonoBehaviour {
	//Mr Handy floats behind the player, flies to LittinVector to light (or relight from) candles and lamps,
	//and his candle burns down one CandleLifeTime per frame.
	
	public enum MrHandyStates {Following, LittingCandles, Still}
	public MrHandyStates CurrHandyState;
	
	public int CandleLifeTime;
	public int MaxCandleLife;
	public Vector3 LittinVector;
	
	public Vector3 FollowOffset;	//Where he floats from the player, when the player faces right
	public float FollowSpeed = 4f;
	public float LitSpeed = 6f;
	public GameObject Fire;	//The candle's flame
	
	GameObject PlayerS;
	Explore_Movement Explorer;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void Update () {
		switch(CurrHandyState){
		case MrHandyStates.Following:
			if(Explorer == null){
				PlayerS = Trackingtong.PlayerFindingMethod3();
				if(PlayerS != null){Explorer = PlayerS.GetComponent<Explore_Movement>();}
			}else{
				float BehindX = Explorer.right ? -FollowOffset.x : FollowOffset.x;
				Vector3 Target = PlayerS.transform.position + new Vector3(BehindX, FollowOffset.y, 0);
				Target.z = transform.position.z;
				transform.position = Vector3.Lerp(transform.position, Target, FollowSpeed * Time.deltaTime);
			}
			break;
		case MrHandyStates.LittingCandles:
			transform.position = Vector3.Lerp(transform.position, LittinVector, LitSpeed * Time.deltaTime);
			if((transform.position - LittinVector).sqrMagnitude < 0.0004f){transform.position = LittinVector;}
			break;
		case MrHandyStates.Still:
			break;
		}
		
		if(CandleLifeTime > 0){
			CandleLifeTime--;
		}else if(CandleLifeTime < 0){
			CandleLifeTime = 0;
		}
		if(Fire != null && Fire.activeSelf != (CandleLifeTime > 0)){
			Fire.SetActive(CandleLifeTime > 0);
		}
	}
	
	public void KillTheFireMethod(){
		CandleLifeTime = 0;
		if(Fire != null){Fire.SetActive(false);}
	}
}
