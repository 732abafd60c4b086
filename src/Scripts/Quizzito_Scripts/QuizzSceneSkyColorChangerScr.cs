/*
 * Tints the skybox material's "_Tint" color by easing it toward a target picked from Colors, and
 * picks a new target at random intervals between MinColorTime and MaxColorTime. A second color
 * from OtherColors is eased the same way. Both colors are picked with the same index, so the two
 * arrays are paired by position.
 */
using UnityEngine;

public class QuizzSceneSkyColorChangerScr : MonoBehaviour
{
	public Color[] Colors;
    public Color CurrColor;  
    private Color TargetColor;

    public Color[] OtherColors;
    public Color OtherCurrColor;
    private Color OtherTargetColor;

    public float LerpSpeed;
    private float StartTimeHolder;
    private float MaxTimeHolder;
    public float MinColorTime;
    public float MaxColorTime;

    void Start()
    {
        CurrColor = MakeColor();
        TargetColor = MakeColor2();
        MaxTimeHolder = Time.time + Random.Range(MinColorTime, MaxColorTime);
    }

    void Update()
    {
        StartTimeHolder = Time.time;
        if (StartTimeHolder > MaxTimeHolder)
        {
            TargetColor = MakeColor2();
            MaxTimeHolder = StartTimeHolder + Random.Range(MinColorTime, MaxColorTime);
        }
        else
        {
          // Each frame this closes a fixed fraction of the remaining gap, so the color approaches
          // the target gradually and the speed depends on frame rate; for example, LerpSpeed 0.1
          // closes ten percent of the gap per frame. On the frame a new target is picked, no
          // easing happens, but the tint is still applied.
          OtherCurrColor = Color.Lerp(OtherCurrColor, OtherTargetColor, LerpSpeed);
          CurrColor = Color.Lerp(CurrColor, TargetColor, LerpSpeed);
        }
        RenderSettings.skybox.SetColor("_Tint", CurrColor);
    }

    Color MakeColor()
    {
        // One index is used for both arrays, so OtherColors must be at least as long as Colors.
        int Placer = Random.Range(0, Colors.Length-1);
        OtherCurrColor = OtherColors[Placer];
        return Colors[Placer];
    }

    Color MakeColor2()
    {
      int Placer = Random.Range(0, Colors.Length-1);
      OtherTargetColor = OtherColors[Placer];
      return Colors[Placer];
    }
}
