using UnityEngine;

/// <summary>
/// Manages the main menu's sprite reporesenting the Hero or the Player
/// </summary>
public class MainMenuCharacterScript : MonoBehaviour
{
    /// <summary>
    /// Reference to the chosen character, although in the case of Player, there's only one, so...
    /// </summary>
    public CharacterChose CharacterDisplay;
    public enum CharacterChose
    {
        Hero,
        Player
    }

    /// <summary>
    /// Reference to the animator being used
    /// </summary>
    private tk2dSpriteAnimator Animalia;

    /// <summary>
    /// Clip for the Hero's idle state
    /// </summary>
    public string HeroIdle;

    /// <summary>
    /// Clip for the Hero run state
    /// </summary>
    public string HeroRun;

    /// <summary>
    /// Clip for the Player's idle state
    /// </summary>
    public string PlayerIdle;

    /// <summary>
    /// Clip for the Player's run state
    /// </summary>
    public string PlayerRun;

    /// <summary>
    /// Clip for the Player's death state
    /// </summary>
    public string PlayerDeath;

    // Use this for initialization
    void Start ()
    {
        Animalia = GetComponent<tk2dSpriteAnimator>();
        // 0, which is also the result for a missing key, picks the Hero and 1 the Player. Any
        // other value keeps the inspector's CharacterDisplay.
        switch (PlayerPrefs.GetInt("DisplayVillainOnMainMenu"))
        {
            case 0:
                {
                    CharacterDisplay = CharacterChose.Hero;
                    break;
                }

            case 1:
                {
                    CharacterDisplay = CharacterChose.Player;
                    break;
                }
        }
        // Only the idle clips are played here.
        switch(CharacterDisplay)
        {
            case CharacterChose.Hero:
                {
                    Animalia.Play(HeroIdle);
                    break;
                }

            case CharacterChose.Player:
                {
                    Animalia.Play(PlayerIdle);
                    break;
                }
        }
	}
	
    void Update()
    {
        
    }
}
