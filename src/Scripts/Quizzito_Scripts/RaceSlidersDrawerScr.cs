/*
 * Draws a race progress bar with the legacy GUI: a line texture and one icon each for the player
 * and another racer. Each icon is placed by how far its racer has moved in x between two world
 * positions. Update first looks up the player's movement component. After that it recomputes the
 * icon positions every frame and runs a fade state machine. The bar shows while the player is
 * exploring, face planting or tossed, and fades out otherwise. Fading works by changing the alpha
 * of the color that OnGUI applies.
 */
using UnityEngine;
using System.Collections.Generic;

public class RaceSlidersDrawerScr : MonoBehaviour
{
    public enum Staters
    {
        Active, FadingIn, FadingOut, Booting, Faded
    }

    public GameObject PlayerS;
    private Explore_Movement Explorer;
    public GameObject OtherRacer;

    private float PlayerProgress;
    private float OtherProgress;
    
    public Staters CurrState;

    public int Depther;
    public Color GuiColorer = Color.white;
    Matrix4x4 Matrixt;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Values is read by position: 0 is the alpha step per frame, 1 and 2 are the world x of start
    /// and finish, 3 and 4 the player icon's screen x range, 5 and 6 the other icon's range. It
    /// needs at least seven entries.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public IconAndRectBuild LineDraw;
    public IconAndRectBuild PlayerDraw;
    public IconAndRectBuild OtherDraw;

	// Use this for initialization
	void Start ()
    {
        // Start fully transparent in Booting. UberM has no case for Booting, so no fading happens
        // until CurrState is set to another state.
        GuiColorer.a = 0f;
		CurrState = Staters.Booting;

    }

    // Update is called once per frame
    void Update ()
    {
        UberM();
    }

    void OnGUI()
    {
        // Depth, color and matrix are set before drawing, so every texture below uses the current
        // fade alpha and the adjusted screen matrix.
        Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
        GUI.depth = Depther;
        GUI.color = GuiColorer;
        GUI.matrix = Matrixt;
        GUI.DrawTexture(LineDraw.Recter, LineDraw.Texturer);

        // The icon drawn second appears on top, so the racer in front covers the one behind; on a
        // tie, the other racer's icon is on top.
        if (PlayerProgress > OtherProgress)
        {
            GUI.DrawTexture(OtherDraw.Recter, OtherDraw.Texturer);
            GUI.DrawTexture(PlayerDraw.Recter, PlayerDraw.Texturer);
        }
        else 
        {
            GUI.DrawTexture(PlayerDraw.Recter, PlayerDraw.Texturer);
            GUI.DrawTexture(OtherDraw.Recter, OtherDraw.Texturer);
        }


    }

    void UberM ()
    {
        // Until a movement component is found, nothing is positioned or faded; the lookup is
        // retried each frame while PlayerS is set.
        if (Explorer == null)
        {
            if (PlayerS != null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else
        {
            PositionsDrawerM();

            switch (CurrState)
            {
                case Staters.Active:
                {
                    ActiveM();
                }
                break;


                case Staters.FadingOut:
                {
                    FadingOutM();
                }
                break;

                case Staters.Faded:
                {
                    FadedM();
                }
                break;

                case Staters.FadingIn:
                {
                    FadingInM();
                }
                break;
            }
        }
    }

    void PositionsDrawerM()
    {
        // InverseLerp clamps to 0..1, so a racer behind the start or past the finish pins its icon
        // at the end of its range. For example, start 0, finish 100 and x 25 give 0.25, which puts
        // the icon a quarter of the way from Values[3] to Values[4].
        PlayerProgress = Mathf.InverseLerp(Values[1].ParamValue, Values[2].ParamValue, PlayerS.transform.position.x);
        OtherProgress = Mathf.InverseLerp(Values[1].ParamValue, Values[2].ParamValue, OtherRacer.transform.position.x);
        PlayerDraw.Recter.x = Mathf.Lerp(Values[3].ParamValue, Values[4].ParamValue, PlayerProgress);
        OtherDraw.Recter.x = Mathf.Lerp(Values[5].ParamValue, Values[6].ParamValue, OtherProgress);
    }

    void FadedM()
    {
        // Faded and Active only watch the player's state; they leave the alpha where the fade left
        // it.
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Over_State == Explore_Movement.Player_States.FacePlanting || Explorer.Over_State == Explore_Movement.Player_States.Tossed)
        {
            CurrState = Staters.FadingIn;
        }
    }

    void FadingInM()
    {

         // Fading in turns into fading out as soon as the player leaves the three visible states.
         // Otherwise alpha grows by Values[0] each frame until it reaches 1, and it can overshoot:
         // a step of 0.3 gives 0.3, 0.6, 0.9, 1.2, then Active.
         if (Explorer.Over_State != Explore_Movement.Player_States.Exploring && Explorer.Over_State != Explore_Movement.Player_States.FacePlanting && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
        {
            CurrState = Staters.FadingOut;
        }

        else if (GuiColorer.a < 1f)
        {
            GuiColorer.a += Values[0].ParamValue;
        }
        else
        {
            CurrState = Staters.Active;
        }


    }

    void FadingOutM()
    {
       // The reverse of fading in: alpha drops by Values[0] per frame, can end below 0, and the
       // state becomes Faded once alpha is no longer positive.
       if (Explorer.Over_State == Explore_Movement.Player_States.Exploring || Explorer.Over_State == Explore_Movement.Player_States.FacePlanting || Explorer.Over_State == Explore_Movement.Player_States.Tossed)
        {
            CurrState = Staters.FadingIn;
        }

        else if (GuiColorer.a > 0f)
        {
            GuiColorer.a -= Values[0].ParamValue;
        }
        else
        {
            CurrState = Staters.Faded;
        }      
    }

    void ActiveM()
    {
        if (Explorer.Over_State != Explore_Movement.Player_States.Exploring && Explorer.Over_State != Explore_Movement.Player_States.FacePlanting && Explorer.Over_State != Explore_Movement.Player_States.Tossed)
        {
            CurrState = Staters.FadingOut;

        }
    }
}
