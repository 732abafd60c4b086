using UnityEngine;

public class StaminaBarSizer : MonoBehaviour 
{
	//Sizes the filler of an enemy's stamina bar to its current / max stamina and tints it from MinColor (empty) to MaxColor (full)
	public EnemyHealthPointsScript EnemScr;
	public int CurrStaminaIndex;
	public int MaxStaminaIndex;
	
	public Color MinColor = Color.white;
	public Color MaxColor = Color.white;
	
	Vector3 FullScale;
	tk2dSprite Spritter;
	
	void Awake()
	{
		FullScale = transform.localScale;
		Spritter = GetComponent<tk2dSprite>();
	}
	
	void Update() 
	{
		float Fraction = 0f;
		if(EnemScr != null && EnemScr.Values[MaxStaminaIndex].ParamValue > 0f)
		{
			Fraction = Mathf.Clamp01(EnemScr.Values[CurrStaminaIndex].ParamValue / EnemScr.Values[MaxStaminaIndex].ParamValue);
		}
		
		transform.localScale = new Vector3(FullScale.x * Fraction, FullScale.y, FullScale.z);
		
		if(Spritter != null)
		{
			Spritter.color = Color.Lerp(MinColor, MaxColor, Fraction);
		}
	}
}
