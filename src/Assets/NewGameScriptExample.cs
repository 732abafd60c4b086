/*
 * Overwrites PlayerPrefs with starting values whenever this object's Start runs: temporary player
 * stats, per-scene progress flags and a main-menu flag are always set, while the two volume
 * settings are set to 5 only when their stored value is 0.
 */
using UnityEngine;

public class NewGameScriptExample : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
        PlayerPrefs.SetInt("TempPlayerPower",3);

        PlayerPrefs.SetInt("TempTotalExp",0);
        PlayerPrefs.SetInt("TempLevelExp",0);
        PlayerPrefs.SetInt("TempRequiredExp",80);
        PlayerPrefs.SetInt("TempPlayerLevel",1);

        PlayerPrefs.SetInt("TempMaxHealth",50);
        PlayerPrefs.SetInt("TempCurrHealth",50);

        PlayerPrefs.SetInt("TempPlayerMoney",0);

        PlayerPrefs.SetInt("TempMaxPotions",3);
        PlayerPrefs.SetInt("TempMaxRunners",2);
        PlayerPrefs.SetInt("TempInventorySlots",0);

        PlayerPrefs.SetInt("ForestScene1Dialog1",1);
        // NeoChestScr boots a chest as unopened when its key holds a nonzero value.
        PlayerPrefs.SetInt("ForestScene1Chest1",1);
        PlayerPrefs.SetInt("ForestScene1Chest2",1);
        PlayerPrefs.SetInt("ForestScene1Gate",1);
        PlayerPrefs.SetInt("ForestScene1SuperAminowana",1);

        PlayerPrefs.SetInt("ForestScene2Chest1",1);

        PlayerPrefs.SetInt("ForestScene3Chest1",1);
        PlayerPrefs.SetInt("ForestTreeDungeonDoor",1);

        PlayerPrefs.SetInt("ForestScene4Gate",1);
        PlayerPrefs.SetInt("FloodedForestTree",0);
        PlayerPrefs.SetInt("ForestScene4Dialog1",1);
        PlayerPrefs.SetInt("ForestScene4Dialog2",1);

        PlayerPrefs.SetInt("BarmanDialog1",1);
        PlayerPrefs.SetInt("BarmanDialog2",0);

        //Main Menu Settings///////
        PlayerPrefs.SetInt("DisplayVillainOnMainMenu",1);

        //Sound Setting Default
        if(PlayerPrefs.GetFloat("SFXVolume") == 0)
		{
			// GetFloat returns 0 for a missing key, so this gives a first run its default, but it
			// also replaces a volume saved as 0; MusicVolume follows the same rule.
			PlayerPrefs.SetFloat("SFXVolume" , 5f);
		}

		if(PlayerPrefs.GetFloat("MusicVolume") == 0)
		{
			PlayerPrefs.SetFloat("MusicVolume" , 5f);
		}
	}

	// Update is called once per frame
	void Update () 
    {
	
	}
}
