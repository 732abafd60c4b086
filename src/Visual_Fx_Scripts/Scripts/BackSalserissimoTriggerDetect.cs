/*
 * Trigger for the Salserissimo manager's back area. While it is Dancing, entering "ForestLeaves"
 * objects are recycled and their ItemId is passed to MakeEatingM. While it is in either slashing
 * state, a player staying inside calls SlashDetectionM on each physics step.
 */
using UnityEngine;

public class BackSalserissimoTriggerDetect : MonoBehaviour
{
    [SerializeField]
    private SalserissimoManagerScr Manager;

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "ForestLeaves" && Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.Dancing)
        {
            ObjectPool.Recycle(Detektor.transform);
            Manager.MakeEatingM(Detektor.gameObject.GetComponent<ItemIdHolderScript>().ItemId);
        }
    }
    void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            if (Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.SlashingH
            || Manager.CurrBackState == SalserissimoManagerScr.BackCombatStates.SlashingV)
            {
                Manager.SlashDetectionM();
            }
        }
    }
}
