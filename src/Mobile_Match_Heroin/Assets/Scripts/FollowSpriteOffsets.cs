/*
 * Each frame, places this object relative to Gregory using the offset pair whose name matches
 * Gregory's current sprite, mirroring X when that sprite is flipped.
 */
using UnityEngine;

public class FollowSpriteOffsets : MonoBehaviour {

public GameObject Gregory;

public System.Collections.Generic.List<FloatsBuilder> OffsetsX = new System.Collections.Generic.List<FloatsBuilder>();
public System.Collections.Generic.List<FloatsBuilder> OffsetsY = new System.Collections.Generic.List<FloatsBuilder>();

private tk2dSprite GregSpritter;

	void Start () {

		GregSpritter = Gregory.GetComponent<tk2dSprite> ();
	
	}

	void Update () {

		PositionerMethod ();
	
	}

	void PositionerMethod() {

		bool ActBool = true;

		for (int i = 0; i < OffsetsX.Count; i++ ) {

			// The loop does not stop at a match, so with duplicate names the last one wins;
			// OffsetsY is read at the same index.
			if (GregSpritter.CurrentSprite.name == OffsetsX[i].ParamName) {

				bool FlipEquality = GregSpritter.FlipX;

				if (FlipEquality == false) {

					// With Gregory at (10, 2) and offsets 1.5 and 0.5, this object goes to (8.5,
					// 2.5), or to (11.5, 2.5) when flipped; Z is kept.
					transform.position = new Vector3 (Gregory.transform.position.x - OffsetsX [i].ParamValue, Gregory.transform.position.y + OffsetsY [i].ParamValue, transform.position.z);

				} else if (FlipEquality == ActBool) {

					transform.position = new Vector3 (Gregory.transform.position.x + OffsetsX [i].ParamValue, Gregory.transform.position.y + OffsetsY [i].ParamValue, transform.position.z);

				}

			}

		}

	}

}
