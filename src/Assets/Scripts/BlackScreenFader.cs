using UnityEngine;

/// <summary>
/// Attach this script to a GameObject in the scene to gradually fade the screen out to black when the scene loads.
/// </summary>
public class BlackScreenFader : MonoBehaviour
{
    private Texture2D Filter; // 1x1 pixel black texture to overlay on the screen and create a fade perspective.
    private Color GuiColor;

    void Start()
    {
        //Init
        GuiColor.a = 0;
        Filter = Resources.Load<Texture2D>("GUI Elements/Menu Elements/PureBlackFilter");
    }

    /// <summary>
    /// Alpha rises by about 1/30 per frame, not per second, so the screen is fully black after
    /// about 30 frames at any frame rate.
    /// </summary>
    void Update()
    {
        //Every fade step, bring our fade alpha value closer to 1 (max opacity) by small increments.
        if (GuiColor.a < 1.0f)
            GuiColor.a += 0.033333335f;
    }

    void OnGUI()
    {
        GUI.color = GuiColor;
        // Lower GUI.depth draws on top, so OnGUI content with depth below 2 stays visible over the
        // fade.
        GUI.depth = 2; //Shadow depth.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
    }
}
