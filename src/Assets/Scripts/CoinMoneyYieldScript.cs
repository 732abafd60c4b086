/*
 * A coin placed in the world that adds CashAmount to the player's purse on contact. If Disappears
 * is set, Pref records the pickup after a two-second delay, and Start hides the coin on later
 * loads.
 */
using UnityEngine;
using System.Collections;

public class CoinMoneyYieldScript : MonoBehaviour
{
    public int CashAmount;
    public AudioClip MoneySound;
    public TextMesh Texter;
    public bool Disappears;
    public PrefsBuilderScript Pref;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
     IEnumerator DispTimer()
    {
        yield return new WaitForSeconds(2);
        if (Disappears)
        {
            // The pickup is saved only when the delay ends, just before recycling.
            PlayerPrefs.SetInt(Pref.PrefName, Pref.PrefValue);
        }
      
        ObjectPool.Recycle(this);

    }
    void OnCollisionEnter(Collision Yielder)
    {

        if (Yielder.gameObject.tag == "Player")
        {
            collider.enabled = false;
            rigidbody.useGravity = false;
            GetComponent<MeshRenderer>().enabled = false;
            Yielder.gameObject.GetComponent<PlayerPurseScript>().PlayerMoney = Yielder.gameObject.GetComponent<PlayerPurseScript>().PlayerMoney + CashAmount;
            if(MoneySound!=null){
            audio.PlayOneShot(MoneySound);
            }
            Trackingtong.MakeGoldNumbers(Yielder.gameObject, CashAmount.ToString());
            StartCoroutine(DispTimer());
        }
    }
    void Start()
    {
        // SetActive(false) does not stop Start, so the clip below still plays on a coin that is
        // already hidden.
        if (Disappears && PlayerPrefs.GetInt(Pref.PrefName) == Pref.PrefValue)
        {
            gameObject.SetActive(false);
        }
        GetComponent<tk2dSpriteAnimator>().Play(Trackingtong.GetCoinColorM(CashAmount));
        
    }
}
