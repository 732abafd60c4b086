/*
 * A pooled coin thrown out of a chest. Start plays a colour clip chosen from its value, throws the
 * coin with a random impulse and turns its collider on only after ColliderTime. Touching the
 * player adds CashAmount to the player's money, hides the coin, plays its sound and shows the
 * amount as a number. It is recycled two seconds later.
 */
using UnityEngine;
using System.Collections;

public class CoinMoneyChestScript : MonoBehaviour
{
    public int CashAmount;
    public AudioClip MoneySound;
    public TextMesh Texter;
    public float MinX;
    public float MaxX;
    public float MinY;
    public float MaxY;
    public float ColliderTime;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
     IEnumerator DispTimer()
    {
        yield return new WaitForSeconds(2);
        // The coin goes back to the pool only after the wait, so the pickup sound can finish while
        // the coin is hidden.
        ObjectPool.Recycle(this);

    }
    void OnCollisionEnter(Collision Yielder)
    {
    
        if (Yielder.gameObject.tag == "Player")
        {
            // The collider is turned off at once so one coin cannot pay out twice.
            collider.enabled = false;
            rigidbody.useGravity = false;
          Yielder.gameObject.GetComponent<PlayerPurseScript>().PlayerMoney = Yielder.gameObject.GetComponent<PlayerPurseScript>().PlayerMoney + CashAmount;
            GetComponent<MeshRenderer>().enabled = false;
            if(MoneySound!=null){
            audio.PlayOneShot(MoneySound);
            }
            Trackingtong.MakeGoldNumbers(Yielder.gameObject, CashAmount.ToString());
            StartCoroutine(DispTimer());
        }
    } 
    IEnumerator ColliderON()
    {
        yield return new WaitForSeconds(ColliderTime);
        collider.enabled = true;
    }
    void Start()
    {
        GetComponent<tk2dSpriteAnimator>().Play(Trackingtong.GetCoinColorM(CashAmount));
        // The impulse is random within the ranges. For example, with X in -2..2 and Y in 3..5,
        // each coin flies up and to one side.
        rigidbody.AddForce(new Vector3(Random.Range(MinX, MaxX), Random.Range(MinY, MaxY), 0), ForceMode.Impulse);
        StartCoroutine(ColliderON());
    }
}
