/*
 * On Awake, sets the attached music box's scene type and target type from the first Setters entry
 * whose option equals the past scene name stored in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicSceneStterOnPast : MonoBehaviour
{
    public List<PastSceneMusicTypesBuilder> Setters = new List<PastSceneMusicTypesBuilder>();
    void Awake()
    {
        MusicBoxScript Musicbox = GetComponent<MusicBoxScript>();
        if (Setters.Count > 0)
        {
            string PastSceneOption = PlayerPrefs.GetString("PastScene");
            for (int i = 0; i < Setters.Count; i++)
            {
                if (Setters[i].PastSceneOption == PastSceneOption)
                {
                    Musicbox.SceneType = Setters[i].Typer;
                    Musicbox.TargetType = Setters[i].Typer;
                    // Stopping here makes earlier entries win over later duplicates; with no
                    // match, both types keep their values.
                    break;
                }
            }
        }
    }
}
