/*
 * Widens a Character_Follow camera's horizontal bounds while it follows something other than the
 * player. Start records the camera's original four bounds. Each frame, the bounds are restored for
 * FollowingPlayer, or X is extended by MinX_Adder on the left and MaxX_Adder on the right for
 * FollowingOther; Y always keeps its base values.
 */
using UnityEngine;

public class FinalFightCameraOtherHelper : MonoBehaviour {

	public float MinX_Adder;
	public float MaxX_Adder;
	
	private Character_Follow Cameraman;
	#region StandardMethods
	// Use this for initialization
	private float BaseMinX;
	private float BaseMaxX;
	private float BaseMinY;
	private float BaseMaxY;
	
	void Start () {
		Cameraman = this.GetComponent<Character_Follow>();
		
		BaseMinX = Cameraman.MinX;
		BaseMaxX = Cameraman.MaxX;
		BaseMinY = Cameraman.MinY;
		BaseMaxY = Cameraman.MaxY;
	}
	// Update is called once per frame
	void Update () {
		UberM();
	}
	#endregion StandardMethods
	
	#region HandlerMethods
	void UberM(){
		OffsetterHelperM();
	}
	void OffsetterHelperM(){
		if(Cameraman.CurrentStates == Character_Follow.CameraStates.FollowingPlayer){
			// MaxX serves as the marker for which set is applied, so the writes happen once per
			// mode change. If MaxX_Adder is 0, both modes expect the same MaxX and the MinX
			// widening is skipped.
			if(Cameraman.MaxX != BaseMaxX){
				Cameraman.MinX 	= BaseMinX;
				Cameraman.MinY	= BaseMinY;
				Cameraman.MaxY	= BaseMaxY;
				Cameraman.MaxX	= BaseMaxX;			
			}
		}
		else if(Cameraman.CurrentStates == Character_Follow.CameraStates.FollowingOther){
			if(Cameraman.MaxX != BaseMaxX + MaxX_Adder){
				Cameraman.MinX 	= BaseMinX - MinX_Adder;
				Cameraman.MinY	= BaseMinY;
				Cameraman.MaxY	= BaseMaxY;
				Cameraman.MaxX	= BaseMaxX + MaxX_Adder;	
			}	
		}
	}
	#endregion HandlerMethods
}
