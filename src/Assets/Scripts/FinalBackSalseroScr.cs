/*
 * Moves an object straight up at Values[2] units per second until its y passes Values[3], then
 * parks it in AtTop. In Descending it moves down at the same speed and deactivates itself once y
 * drops below Values[4]. Nothing in this class sets Descending.
 */
using UnityEngine;
using System.Collections.Generic;

public class FinalBackSalseroScr : MonoBehaviour {
	
	public enum Staters{
		Rising,
		AtTop,
		Descending
	}
	public Staters CurrState;
	
	/// <summary>
	/// Read by index: 2 is speed, 3 is the top y and 4 is the bottom y, so the list needs at least
	/// five entries.
	/// </summary>
	public List<FloatsBuilder> Values=  new List<FloatsBuilder>();
	#region StandardMethods
	// Use this for initialization
	void Start () {
		CurrState = Staters.Rising;
	}
	// Update is called once per frame
	void Update () {
		UberM();
	}
	#endregion StandardMethods
	
	#region HandlerMethods
	void UberM(){
		switch (CurrState){
		case Staters.Rising:
			RisingM();
			break;
		case Staters.AtTop:
			break;
		case Staters.Descending:
			DescendingM();
			break;
		}
	}
	void RisingM(){
		if(this.transform.position.y > Values[3].ParamValue){//maxposy
			CurrState = Staters.AtTop;
		}
		else{
			this.transform.Translate(Vector3.up * Values[2].ParamValue * Time.deltaTime);//speed
		}
	}
	void DescendingM(){
		if(this.transform.position.y < Values[4].ParamValue){//miny
			this.gameObject.SetActive(false);
		}
		else{
			this.transform.Translate(Vector3.up * -Values[2].ParamValue * Time.deltaTime);//speed
		}
	}
	#endregion HandlerMethods
}
