/*
 * Shows the pre object and hides the post object at Start, then swaps them the first frame
 * HandyNpc is inactive in the hierarchy and disables itself so the swap happens once.
 */
using UnityEngine;

public class ElizabethHandyDialogSwitcher : MonoBehaviour {
	
	public enum Staters
	{
		First,
		Second
	}
	
	public GameObject HandyNpc;
	public GameObject PreHandyObjt;
	public GameObject PostHandyObjt;

	public Staters CurrState;
	
	void Start () {
		PreHandyObjt.SetActive( true );
		PostHandyObjt.SetActive( false );
		
		CurrState = Staters.First;
	}
	
	void Update () {
		if( CurrState == Staters.First
		   && !HandyNpc.activeInHierarchy )
		{
			PreHandyObjt.SetActive( false );
			PostHandyObjt.SetActive( true );
			CurrState = Staters.Second;
			enabled = false;
		}
	}
}
