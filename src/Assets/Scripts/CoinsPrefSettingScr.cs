/*
 * Gives each child coin a numbered pickup pref name from StartNumber and marks it Disappears, in
 * Awake, before the coins' Start reads it.
 */
using UnityEngine;

public class CoinsPrefSettingScr : MonoBehaviour
{
    public int StartNumber;
	void Awake () 
    {
	CoinMoneyYieldScript[] Coins = GetComponentsInChildren<CoinMoneyYieldScript>();
	    for(int i = 0; i<Coins.Length;i++){
	    Coins[i].Pref.PrefName = "WorldPickUpCoin" + (StartNumber+i).ToString();
	    Coins[i].Disappears = true;
	    }
	}
}
