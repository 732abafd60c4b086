/*
 * Manages a chain of arm segments under a parent object. On enable it takes the facing from the
 * parent sprite, resets every arm to Growing in that direction and activates the first one.
 * ActivateFistAt extends the chain by enabling the next inactive segment, and MakeRecedeM starts
 * retraction from the last active one. The anchor's own state follows the first arm: Receding once
 * that arm recedes, and Done once it is Done. Its local x mirrors with the parent sprite every
 * frame.
 */
using System;
using UnityEngine;

public class StitchesZigZagAnchorScr : MonoBehaviour
{
    //-------------------------------------------
    //VARIABLES
    //-------------------------------------------

    private MrStitchesSackFigthScr Manager;
    private tk2dSprite MrSpritter;
    private GameObject PlayerS;
    public Vector3 Pooser;
    public StitchesZigZagArmScr[] ArmScrs;
    public Arms Arm;
    public enum Arms
    {
        LeftArm, RightArm
    }
    public Directions Direction;
    public Staters CurrState;
    public enum Staters
    {
        Growing, Receding, Done
    }

    public enum Directions
    {
        ToRight, ToLeft
    }
    //-------------------------------------------------
    //THE METHREDS, THE METHREDS.
    //-------------------------------------------------
    private void OnEnable()
    {
        if(PlayerS == null)
        {
            PlayerS = GameObject.FindWithTag("Player");
        }
        // Parent components are looked up only on the first enable, with MrSpritter as the flag.
        if(MrSpritter == null)
        {
            Manager = GetComponentInParent<MrStitchesSackFigthScr>();
            MrSpritter = GetComponentInParent<tk2dSprite>();
        }
        if (!MrSpritter.FlipX)
        {
            Direction = Directions.ToRight;
        }
        else
        {
            Direction = Directions.ToLeft;
        }
        ArmInitializingM();
        CurrState = Staters.Growing;
    }
    private void ArmInitializingM()
    {
        for(int J = 0; J < ArmScrs.Length; J++)
        {
            ArmScrs[J].CurrState = StitchesZigZagArmScr.Staters.Growing;
            ArmScrs[J].Direction = Direction;
        }
        // Only ArmScrs[0] is activated here; the other arms are switched on one at a time through
        // ActivateFistAt.
        ArmScrs[0].gameObject.SetActive(true);
    }
    private void Update()
    {
        UberM();
    }
    #region ZigZaggitee
    private void UberM()
    {
        PosMakerM();
        switch (CurrState)
        {
            case Staters.Growing: GrowDetectM(); break;
            case Staters.Receding: RecedeDetectM(); break;
        }
    }
    public void MakeRecedeM()
    {
        int Pozuelo = 0;
        // Keeps the highest index whose object is active; if none are active, index 0 is used.
        for(int I = 0; I < ArmScrs.Length; I++)
        {
            if (ArmScrs[I].gameObject.activeInHierarchy)
            {
                Pozuelo = I;
            }
        }
        ArmScrs[Pozuelo].CurrState = StitchesZigZagArmScr.Staters.Receding;
    }
    private void RecedeDetectM()
    {
        if(ArmScrs[0].CurrState == StitchesZigZagArmScr.Staters.Done)
        {
            CurrState = Staters.Done;
        }
    }
    private void GrowDetectM()
    {
        if(ArmScrs[0].CurrState == StitchesZigZagArmScr.Staters.Receding) 
        {
            CurrState = Staters.Receding;
        }
    }
    private void PosMakerM()
    {
        if (!MrSpritter.FlipX)
        {
            // Only x and z come from Pooser, and y keeps its current value. x is negated when the
            // parent sprite is flipped.
            transform.localPosition = new Vector3(Pooser.x, transform.localPosition.y, Pooser.z);
        }
        else
        {
            transform.localPosition = new Vector3(-Pooser.x, transform.localPosition.y, Pooser.z);
        }
    }
    public void ActivateFistAt(Vector3 Positioner, Vector3 Rotationer, StitchesZigZagArmScr CurrArm)
    {
        bool Cortes = false;
        int Paludomo = 0;
        // Finds the lowest-index arm that is still inactive.
        for(int U = 0; U < ArmScrs.Length; U++)
        {
            if(ArmScrs[U].gameObject.activeInHierarchy == false)
            {
                Cortes = true;
                Paludomo = U;
                break;
            }
        }
        if (Cortes)
        {
            // Adds a random tilt of up to ±15 degrees around z, so each new segment is angled a
            // little differently.
            Rotationer = new Vector3(Rotationer.x, Rotationer.y, Rotationer.z + UnityEngine.Random.Range(-15.0f, 15.0f));
            ArmScrs[Paludomo].gameObject.transform.position = Positioner;
            ArmScrs[Paludomo].gameObject.transform.rotation = Quaternion.Euler(Rotationer);
            ArmScrs[Paludomo].gameObject.SetActive(true);
        }
        else
        {
            // With every arm already active, the chain cannot grow, so the calling arm is set to
            // Receding instead.
            CurrArm.CurrState = StitchesZigZagArmScr.Staters.Receding;
        }
    }
    #endregion
}
