/*
 * Counts the player's inventory entries whose ItemID is 0 each time the component is enabled. The
 * next Update writes that count to this object's TextMesh and then disables the component, so the
 * text refreshes only when the component is enabled again.
 */
using System;
using System.Linq;
using UnityEngine;
 
public class AmountOfPotionsGetter : MonoBehaviour
{
    private PlayerInventory Getter;
    private bool Enabledos;
    private int Setter;
    private int Prestter;

    private void OnEnable()
    {
        Setter = 0;
        if( GameObject.FindWithTag("Player"))
        {
             Getter = GameObject.FindWithTag("Player").GetComponent<PlayerInventory>();
        }
        
        if(Getter.Inventory.Count > 0)
        {
            for (int i = 0; i < Getter.Inventory.Count; i++)
            {
                // Each matching entry adds one. For example, three entries with ItemID 0 display
                // "3".
                if(Getter.Inventory[i].ItemID == 0)
                {
                    Setter = Setter + 1;
                    Prestter = Setter;
                }
                if(i == Getter.Inventory.Count)
                {
                    Enabledos = false;
                }
            }
        }
        if(Getter.Inventory.Count == 0)
        {
            Setter = 0;
            Prestter = Setter;
        }
    }

    private void Update()
    {
            GetComponent<TextMesh>().text = Setter.ToString();
            // Setting enabled to true later runs OnEnable again, which recounts before the next
            // write.
            enabled = false;
    }
}
