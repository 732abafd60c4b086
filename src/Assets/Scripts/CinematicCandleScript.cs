/*
 * Lights a candle when the player touches it while it is unlit, and saves this in the CandlePref
 * key. Start works out whether the candle is lit from whether the fire object is active after the
 * pref helper has run.
 */
using UnityEngine;

public class CinematicCandleScript : MonoBehaviour
{
    public GameObject CandleFire;
    public string CandlePref;
    public AudioClip LittingSound;
    public enum CandleStates{OnCandle,OffCandle}
    public CandleStates CurrState;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && CurrState == CandleStates.OffCandle)
        {
            // The pref is written before the fire appears, so the lit state is kept even if the
            // scene is left at once.
            PlayerPrefs.SetInt(CandlePref, 1);
            Trackingtong.PlayOneShotOnSpecific(audio, LittingSound);
            CandleFire.SetActive(true);
        }
    }

    void Start()
    {
        Trackingtong.GameObjectDisablerOnPref(CandleFire, CandlePref, false);
        // This check depends on the helper call above having already set the fire's active state.
        if (CandleFire.activeInHierarchy)
        {
            CurrState = CandleStates.OnCandle;
        }
        else
        {
            CurrState = CandleStates.OffCandle;
        }

    
    
    }
}
