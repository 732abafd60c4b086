using UnityEngine;
using System.Collections.Generic;

public class FinalGregLanceScr : MonoBehaviour {
//Makes this SHREKIFICKJ IS AN ARROW/STAFF LAKDSJFLKJDsLAKDJFLAJDFLKAJDFLAKDFJ
public List<FloatsBuilder> Values = new List<FloatsBuilder>();
/*
0 XOffset
1 YOffset
2 CarryDistance
3 MoveSpeed
4 CarryGoThruPoint
5 BreakPointStopX
*/
public GameObject MrStitches;
bool Carried;
bool Carrying;
Vector3 CarryOffsetVect;
	void Start () {
		Vector3 PointObjtVect = MrStitches.transform.position;
		// The lance starts offset from MrStitches by Values[0] and Values[1]. The extra 0.01 in z
		// keeps the two from sharing a depth.
		transform.position = new Vector3(PointObjtVect.x + Values[0].ParamValue, PointObjtVect.y + Values[1].ParamValue, PointObjtVect.z + 0.01f);
	}

	void Update () {
		// Translate works in local space, so the lance moves along its own right axis in every
		// state.
		transform.Translate(Vector3.right * Values[3].ParamValue * Time.deltaTime); //Always moving
		
		if (Carried == false) //If it han't been to stitch yet
		{
			if (Carrying == false) //Not carrying MrStitches
			{
				if (Vector3.Distance(transform.position, MrStitches.transform.position) < Values[2].ParamValue)
				{
					// The offset is captured once so MrStitches keeps the same position relative
					// to the lance while carried.
					CarryOffsetVect = MrStitches.transform.position - transform.position;
					Carrying = true; //start carrying
				}
			}
			else //ELSEE
			{
				// Values[4] is an absolute world x, not a distance.
				if (transform.position.x > Values[4].ParamValue)
				{
					MrStitches.GetComponent<MrStitchesSackFigthScr>().MakePushEndM();
					Carrying = false; //stop carrying
					// Carried latches true, so the pickup can only ever happen once.
					Carried = true; //Annnd for completion
				}
				else
				{
					MrStitches.transform.position = transform.position + CarryOffsetVect;
				}
			}
		}
		else //If it has been, destroy the arrow sometime after ya dun pushed that shit
		{
			// Values[5] is also an absolute world x. The lance keeps moving until it passes it.
			if (transform.position.x > Values[5].ParamValue)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
