/*
 * A gold chest whose PrefGetter key is 1 while it is unopened. A talk key press in range opens it:
 * the key is set to 0, the sprite changes, the opening sound plays and a three-second spawning
 * window starts. During that window, pooled coins appear at the chest, spaced 3 / AmountOfCoins
 * seconds apart, until a coroutine clears Dropping.
 */
using UnityEngine;
using System.Collections;

public class CoinsChestScript : MonoBehaviour
{
    public bool PlayerOn;
    public bool Useable;
    public string PrefGetter;
    public int CoinsValue;
    public int AmountOfCoins;
    public Component CoinDrop;
    public GameObject PlayerP;
    public AudioClip OpenSounds;
    public AudioClip ShootingSound;
    public GameObject ActionIcon;
    bool Dropping;
    float difftime;
    float measuretime;
    int droppedcoins;
    void OnTriggerEnter(Collider HeIsHere)
    {

        if (HeIsHere.gameObject.tag == "Player")
        {

            PlayerOn = true;
        }
    }

    void OnTriggerExit(Collider HeIsHere)
    {

        if (HeIsHere.gameObject.tag == "Player")
        {

            PlayerOn = false;
        }

    }

    void Start()
    {
        PlayerP = GameObject.Find("Main Character(Clone)");
        // A pref of 1 makes the chest usable and creates the coin pool, and 0 shows it as opened.
        // Any other value matches neither branch, so Useable keeps its Inspector value.
        if (PlayerPrefs.GetInt(PrefGetter) == 1)
        {
            Useable = true;
            Dropping = false;
            ObjectPool.CreatePool(CoinDrop);
        }

        if (PlayerPrefs.GetInt(PrefGetter) == 0)
        {
            Useable = false;
            GetComponent<tk2dSprite>().SetSprite("Gold Chest 2");


        }
        // The value is written onto the CoinDrop component, so every coin spawned from it carries
        // CoinsValue.
        CoinDrop.GetComponent<CoinMoneyChestScript>().CashAmount = CoinsValue;
    }

    void Update()
    {
        if (PlayerP == null)
        {
            PlayerP = GameObject.Find("Main Character(Clone)");
        }

        if (PlayerOn && Useable)
        {
            if (!ActionIcon.activeInHierarchy)
            {
                ActionIcon.SetActive(true);


            }


        }
        else
        {
            if (ActionIcon.activeInHierarchy)
            {
                ActionIcon.SetActive(false);
            }

        }
        if (PlayerOn == true)
        {
            if (Input.GetKeyDown(KeyCode.Return) && Useable)
            {
                GetComponent<tk2dSprite>().SetSprite("Gold Chest 2");
                audio.PlayOneShot(OpenSounds);
                PlayerPrefs.SetInt(PrefGetter, 0);
                Useable = false;
                Dropping = true;
                droppedcoins = 0;
                // Spreads the coins over three seconds. For example, 6 coins give one every 0.5 s.
                difftime = 3f / AmountOfCoins;
                measuretime = Time.time;
                StartCoroutine(CoinDroppingScript());
            }
            if (Input.GetButtonDown("joystick button 2") && Useable)
            {
                GetComponent<tk2dSprite>().SetSprite("Gold Chest 2");
                audio.PlayOneShot(OpenSounds);
                PlayerPrefs.SetInt(PrefGetter, 0);
                Useable = false;
                Dropping = true;
                droppedcoins = 0;
                difftime = 3f / AmountOfCoins;
                measuretime = Time.time;
                StartCoroutine(CoinDroppingScript());
            }
        }
        if (Dropping)
        {
            CoinDroppingMethod();
        }
        // Once the chest is used, its collider is switched off, which ends its trigger events.
        if (!Useable)
        {
            collider.enabled = false;
        }

    }
    void CoinDroppingMethod()
    {
        if (droppedcoins < AmountOfCoins && Time.time >= (measuretime + difftime))
        {
            // The coin takes the player's z, so it sits in the same depth plane as the player.
            ObjectPool.Spawn(CoinDrop, new Vector3(transform.position.x, transform.position.y, PlayerP.transform.position.z));
            audio.PlayOneShot(ShootingSound);
            measuretime = Time.time;
        }

    }
    /// <summary>
    /// Ends the spawning window three seconds after opening.
    /// </summary>
    IEnumerator CoinDroppingScript()
    {
        yield return new WaitForSeconds(3);
        Dropping = false;
    }
}
