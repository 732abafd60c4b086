/*
 * Lets the player drink coffee at a table to heal. When the player is in the trigger and the
 * helper allows interaction, a drinking sound plays, the player is locked in the Other state and a
 * coffee clip plays that matches their facing. A coroutine then restores full health and Normal
 * status, spawns healing particles and returns the player to exploring. While in use, the player's
 * velocity is zeroed every frame.
 */
using UnityEngine;
using System.Collections;

public class CoffeTableScript : MonoBehaviour
{
    GameObject Player;
    bool PlayerHere;
    bool UsingTable;
    public GameObject ActionIcon;
    public AudioClip DrinkingSound;
    private PlayerTrackingFunctions Trackington = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detector)
    {
        if (Detector.gameObject.tag == "Player")
        {
        PlayerHere = true;
        }
    }

    void OnTriggerExit(Collider Detector)
    {
        if (Detector.gameObject.tag == "Player")
        {

            PlayerHere = false;
        }
    }
    IEnumerator CoffeTimer(GameObject Playerote) 
    {
        // After a fixed delay, the heal and the return to exploring happen together, all through
        // the player object that was passed in.
        yield return new WaitForSeconds(1.76f);
        Playerote.GetComponent<Explore_Movement>().SpawnHealingPaticlesM();
        Playerote.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
        Trackington.GivePlayerStatus(PlayerHeatlhScript.Statuses.Normal);
       Playerote.GetComponent<PlayerHeatlhScript>().CurrentHealth = Playerote.GetComponent<PlayerHeatlhScript>().MaxHealth;
        UsingTable = false;
    }
    void Start()
    {
        Player = null;
        PlayerHere = false;
        UsingTable = false;
    }

    void Update()
    {
        if (Player == null)
        {
            Player = Trackington.PlayerFindingMethod(Player);
        }
        else
        {
            // The icon follows PlayerHere every frame, even while the table is in use.
            Trackington.ActionIconEnabler(ActionIcon, PlayerHere);
            if (Trackington.CheckIfCanInteract(Player.GetComponent<Explore_Movement>()) && PlayerHere)
            {
                audio.PlayOneShot(DrinkingSound);
                UsingTable = true;
                Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Other;
                // The R or L clip is chosen from the player's right-facing flag.
                if (Player.GetComponent<Explore_Movement>().right)
                {
                    Player.GetComponent<tk2dSpriteAnimator>().Play("Coffe Break R");
                }
                else
                {
                    Player.GetComponent<tk2dSpriteAnimator>().Play("Coffe Break L");
                }
                StartCoroutine(CoffeTimer(Player));
            }
            if (UsingTable)
            { 
            // Zeroing the velocity every frame keeps the player from sliding during the animation.
            Player.rigidbody.velocity = Vector3.zero;
            }
        }
    
    }
}
