using UnityEngine;

public partial class Character_Follow : MonoBehaviour 
{
	//makes the target out of the followed x and y plus the heigh, kept inside the clampers unless these are ignored
	private void TargetClamperM(ref Vector3 Target, float Heigh)
	{
		if(IgnoreClampers)
		{
			Target = new Vector3(Target.x, Target.y + Heigh, -10);
		}
		else
		{
			// Heigh is added before clamping, so the clamp bounds the final camera y.
			Target = new Vector3(Mathf.Clamp(Target.x, MinX, MaxX), Mathf.Clamp(Target.y + Heigh, MinY, MaxY), -10);
		}
	}
}
