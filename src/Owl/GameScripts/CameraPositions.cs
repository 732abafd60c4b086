/*
 * Stores a position and a transform; InitializerM renames the transform, parents it under Parenter
 * and places it at Pos relative to that parent. Setting Position later changes only the stored
 * value.
 */
using UnityEngine;

internal struct CameraPositions
{
	public Vector3 Position
	{
		get
		{
			return positioner;
		}
		set
		{
			positioner = value;
		}
	}
	
	public Transform Transformer
	{
		get
		{
			return transformer;
		}
		set
		{
			transformer = value;
		}
	}
	
	
	public void InitializerM (string CamName, Vector3 Pos, Transform Trans, Transform Parenter){
		positioner = Pos;
		transformer = Trans;
		transformer.name= CamName;
		transformer.parent=Parenter;
		transformer.localPosition = Vector3.zero;
		transformer.localPosition = positioner;
	}
	
	private Vector3 positioner;
	
	private Transform transformer;
};
