/*
 * Waits for a dialog to open and then to reach line ThrowDialog. At that point it throws a stone
 * from the player's position: the stone is activated, pushed and spun with impulses mirrored to
 * the player's facing, a sound plays, and item IdToRemove is taken from the player's inventory.
 * States only move forward from Idle to WaitingThrow to Done, so the throw happens once.
 */
using System.Xml.Schema;
using UnityEngine;

public class StoneThrowDialogScr : MonoBehaviour
{

    public enum States
    {
        Idle,
        WaitingThrow,
        Done
    }

    private GameObject PlayerS;
    public GameObject Stone;
    public int IdToRemove;
    public DialogScript Dialogger;
    public int ThrowDialog;
    public Vector2 ThrowVect;
    public float ThrowForce;
    public AudioClip ThrowSound;

    public States CurrState;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    

    // Use this for initialization
    void Start()
    {

    }
    void Update()
    {
        if (PlayerS == null)
        {
            // Retried every frame until the player is found; no state advances before that.
            PlayerS = Trackingtong.PlayerFindingMethod3();
        }
        else
        {
            if (Dialogger != null)
            {
                switch (CurrState)
                {
                    case States.Idle:
                        // Idle waits for the DialogScript component to be enabled.
                        if (Dialogger.enabled == true)
                        {
                            CurrState = States.WaitingThrow;
                        }
                        break;
                    case States.WaitingThrow:
                        {
                            // Uses >= so a dialog that skips past ThrowDialog still triggers the
                            // throw.
                            if (Dialogger.CurrentDialog >= ThrowDialog)
                            {
                                Stone.transform.position = PlayerS.transform.position;
                                // Starts at the player's position, offset 0.01 on z.
                                Stone.transform.position += new Vector3(0, 0, 0.01f);
                                PlayerS.GetComponent<PlayerInventory>().RemoveItem(IdToRemove);
                                Stone.SetActive(true);
                                // The horizontal sign follows the player's facing. Example:
                                // ThrowVect (2, 3), ThrowForce 5, facing left gives an impulse of
                                // (-10, 15, 0).
                                Stone.rigidbody.AddForce(ThrowForce * new Vector3(ThrowVect.x * (PlayerS.GetComponent<Explore_Movement>().right ? 1 : -1), ThrowVect.y, 0), ForceMode.Impulse);
                                // The spin has the opposite sign to the throw and is scaled by 5.
                                // The same numbers facing left give a torque of (0, 0, 50).
                                Stone.rigidbody.AddTorque(ThrowForce * new Vector3(0, 0, ThrowVect.x * (PlayerS.GetComponent<Explore_Movement>().right ? -1 : 1)) * 5, ForceMode.Impulse);
                                Trackingtong.PlayOneShotOnSecondary(ThrowSound);
                                CurrState = States.Done;
                            }
                        }
                        break;
                    case States.Done:
                        break;
                }
            }
        }
    }
}
