using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manages the movement and animation states of the Main Menu logo game object
/// </summary>
public class MainMenuLogoScr : MonoBehaviour
{
    /// <summary>
    /// Reference to the tk2dSprite in this game object
    /// </summary>
    private tk2dSprite Spritter;

    /// <summary>
    /// Localized position when at the top of the fnade screen
    /// </summary>
    public Vector3 LogoPos;

    /// <summary>
    /// Localized position postable menus would issue.
    /// </summary>
    public Vector3 MenuPos;

    /// <summary>
    /// Localized size for the logo at the top of the screen
    /// </summary>
    public Vector3 LogoSizer;

    /// <summary>
    /// Localized size for the logo on postable menus.
    /// </summary>
    public Vector3 MenuSizer;

    /// <summary>
    /// Bounce curve used to give the animation a more roundish appearance.
    /// </summary>
    public AnimationCurve BounceCurve;

    /// <summary>
    /// Floating point values used for the fade in, appear content
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    /// <summary>
    /// Timer controll value to allow for independcy between the transition cycles
    /// </summary>
    public Staters CurrState;
    /// <summary>
    /// This class itself never enters TrasitioningToMenu, TrasitioningToLogo or Faded. They are
    /// reached only by assigning the public CurrState.
    /// </summary>
    public enum Staters
    {
        Inactive,
        Appearing,
        StartPressHolding,
        TrasitioningToMenu,
        MenuHolding,
        TrasitioningToLogo,
        Faded
    }
    
    // Use this for initialization
    void Start ()
    {
        Spritter = GetComponent<tk2dSprite>();
        transform.localScale = LogoSizer;
        CurrState = Staters.Inactive;
    }

    void Update()
    {
        // This runs before the state switch every frame and forces alpha to 0 in Faded and 1
        // otherwise, so alpha set anywhere else is overwritten.
        FadeDetectM();
        switch(CurrState)
        {
            case Staters.Inactive:
                {
                    break;
                }

            case Staters.Appearing:
                {
                    AppearingM();
                    break;
                }

            case Staters.StartPressHolding:
                {
                    break;
                }

            case Staters.TrasitioningToMenu:
                {
                    if (MovingToM(MenuPos))
                    {
                        CurrState = Staters.MenuHolding;
                    }

                    else
                    {
                        // Scale follows the remaining distance to MenuPos: 1 at LogoPos and 0 at
                        // MenuPos. For example, a 10-unit path with the logo 4 from MenuPos gives
                        // 0.4, so the scale is 40% of the way from MenuSizer to LogoSizer.
                        float Grader = Vector3.Distance(MenuPos, LogoPos);
                        Grader = Mathf.InverseLerp(0, Grader, Vector3.Distance(MenuPos, transform.position));
                        transform.localScale = Vector3.Lerp(MenuSizer, LogoSizer, Grader);
                    }
                    break;
                }

            case Staters.MenuHolding:
                {
                    break;
                }

            case Staters.TrasitioningToLogo:
                {
                    if (MovingToM(LogoPos))
                    {
                        CurrState = Staters.StartPressHolding;
                    }

                    else
                    {
                        float Grader = Vector3.Distance(MenuPos, LogoPos);
                        Grader = Mathf.InverseLerp(0, Grader, Vector3.Distance(MenuPos, transform.position));
                        transform.localScale = Vector3.Lerp(MenuSizer, LogoSizer, Grader);
                    }
                    break;
                }

            case Staters.Faded:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Being used to allow for better controll over the progress of the transition into a postable menu, this fades out the logo sprite when CurrState is Faded,
    /// since the localized color alpha is such a tricky thing to keep a hold of
    /// </summary>
    private void FadeDetectM()
    {
        Color Colorer = Spritter.color;
        if (CurrState == Staters.Faded)
        {
            Spritter.color = new Color(Colorer.r, Colorer.g, Colorer.b, 0);
        }
        else
        {
            Spritter.color = new Color(Colorer.r, Colorer.g, Colorer.b, 1);
        }
    }

    /// <summary>
    /// Moves the logo toward ToPos, snapping onto it once within Values[5] of it, and returns whether it has arrived
    /// </summary>
    private bool MovingToM(Vector3 ToPos)
    {
        bool IsThere = false;
        Vector3 TempPos = transform.position;
        // Arrival uses a square window of half-width Values[5] on x and y only. Inside it the logo
        // snaps exactly onto ToPos.
        if(TempPos.x >= ToPos.x - Values[5].ParamValue && TempPos.x <= ToPos.x + Values[5].ParamValue && TempPos.y >= ToPos.y - Values[5].ParamValue && TempPos.y <= ToPos.y + Values[5].ParamValue)
        {
            TempPos = ToPos;
            IsThere = true;
        }
        else
        {
            // This covers a fixed fraction Values[6] of the remaining gap per frame, not per
            // second; 0.1 closes 10% each frame. That approach never lands exactly, which is why
            // the snap window is needed.
            TempPos = Vector3.Lerp(TempPos, ToPos, Values[6].ParamValue);
        }
        transform.position = TempPos;
        return IsThere;
    }

    private void AppearingM()
    {
        // Progress runs from 0 at the start time to 1 at the end time, and is fed to BounceCurve
        // and scaled by Values[4]. For example, a start of 0, an end of 2 and now=0.5 evaluates
        // the curve at 0.25.
        Values[2].ParamValue = Time.time;
        if(Values[2].ParamValue > Values[0].ParamValue)
        {
            transform.position = LogoPos;
            CurrState = Staters.StartPressHolding;
        }
        else
        {
            transform.position = LogoPos + Vector3.up * (Values[4].ParamValue * BounceCurve.Evaluate(Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue)));
        }
    }

    /// <summary>
    /// Starts the logo's bouncing appearance.
    /// </summary>
    public void StartMeM()
    {
        // This stamps the start time and sets the end to now plus Values[3], the appear duration.
        Values[2].ParamValue = Time.time;
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
        CurrState = Staters.Appearing;
    }
}
