using UnityEngine;

public partial class TriCameraFollowScr : MonoBehaviour
{
	// Height part of the static offset, the sides stay as made
	private void StaticHeighOffsetterM(ref Vector3 StaticOffset)
	{
		// The offset is passed by ref, so the caller's vector is changed in place.
		StaticOffset.y = StaticPooserOffsetVect.y;
	}
}
