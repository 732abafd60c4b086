/*
 * Each frame, moves every face light to an offset from the boss chosen by his current sprite frame
 * name. The X offset is mirrored when the sprite is not flipped, and each light keeps its own Z.
 */
using UnityEngine;
using System.Collections.Generic;

public class GregFaceLightScript : MonoBehaviour {
	
	public GameObject Gregory;
	private tk2dSprite GregSpritter;
	
	public GameObject[] Lights;
	public List<FloatsBuilder> OffsetsX = new List<FloatsBuilder>();
	public List<FloatsBuilder> OffsetsY = new List<FloatsBuilder>();
	
	void Start () {
		GregSpritter = Gregory.GetComponent<tk2dSprite>();
	}
	void Update () {
		LightPositionersMethod();
	}
	void LightPositionersMethod()
	{
		for (int i = 0; i < OffsetsX.Count; i++)
		{
			// The offset lists are paired by index. Only the first matching name is used, and if
			// nothing matches, the lights stay where they were.
			if (GregSpritter.CurrentSprite.name == OffsetsX[i].ParamName)
			{
				for (int a = 0; a < Lights.Length; a++)
				{
					switch (GregSpritter.FlipX)
					{
					case false:
				        Lights[a].transform.position = 
					new Vector3(Gregory.transform.position.x - OffsetsX[i].ParamValue,
					            Gregory.transform.position.y + OffsetsY[i].ParamValue,
					            Lights[a].transform.position.z);
						break;
						
					case true:
						Lights[a].transform.position = 
							new Vector3(Gregory.transform.position.x + OffsetsX[i].ParamValue,
							            Gregory.transform.position.y + OffsetsY[i].ParamValue,
							            Lights[a].transform.position.z);
						break;
					}
				}
				break;
			}
		}
	}
}
