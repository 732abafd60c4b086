/*
 * Runs one enemy through two lives: while undefeated it hovers, drifting left and right around its
 * spawn x and bobbing vertically, and enters a combat mode when its EnemyHealthPointsScript
 * reports combat. When that script's HP reaches zero, it stores 1 under DefeatedPref in
 * PlayerPrefs and becomes a grounded object the player can talk to. Start reads that flag, so an
 * enemy defeated earlier loads already broken. Update waits until the player and its
 * Explore_Movement are found, then dispatches on CurrOverState.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItormonHelperScr : MonoBehaviour
{
	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Minator;
	private EnemyHealthPointsScript EnemScr;
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    public string DefeatedPref;
    public bool FacesLeftBroken;
    /// <summary>
    /// Numbered slots for the movement methods: 0 ends and 1 starts the bob segment, 2 is the
    /// current time, 3 and 4 bound a segment's length, 5 is the base height, 6 the amplitude drawn
    /// from 7 and 8, 9 the 0 to 1 progress, 10 the wander center x, 11 its half-width drawn from 12
    /// and 13, and 14 the side speed redrawn from 15 and 16.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public int DefeatedColliderLayer;
    public Collider FinalColl;
    private CapsuleCollider CapsColl;
    /// <summary>
    /// Only updated by the trigger callbacks while in BrokenIdle, the state that turns the capsule
    /// into a trigger.
    /// </summary>
    private bool PlayerHere;
    public GameObject TalkIcon;
    public AnimationCurve FloatCurve;

    public OverStaters CurrOverState;
    public GoingDirs Goer;
    public enum OverStaters
	{
		InNonCombat
		, InCombat
		, BrokenIdle
        , BrokenTalking
	}
	public enum GoingDirs
	{
		Left
		, Right
	}
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private void OnTriggerEnter(Collider Detektor)
    {
        if (CurrOverState == OverStaters.BrokenIdle)
        {
            if (Detektor.gameObject == PlayerS)
            {
                PlayerHere = true;
            }
        }
    }
    private void OnTriggerExit(Collider Detektor)
    {
        if (CurrOverState == OverStaters.BrokenIdle)
        {
            if (Detektor.gameObject == PlayerS)
            {
                PlayerHere = false;
            }
        }
    }
    private void Start()
    {
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
        EnemScr = GetComponent<EnemyHealthPointsScript>();
        CapsColl = GetComponent<CapsuleCollider>();
        // GetInt returns 0 for a missing key, so an enemy with no stored flag starts in its
        // functional form.
        if (PlayerPrefs.GetInt(DefeatedPref) == 1)
		{
            BrokenBootM();
		}
		else
		{
			FunctionalBootM();
		}
    }
	private void FunctionalBootM()
	{
        // Spawn height becomes the bob baseline and spawn x the wander center; the half-width is
        // rolled once, e.g. center 5 with half-width 3 turns back above x 8 or below x 2.
        Values[5].ParamValue = transform.position.y;
        Values[10].ParamValue = transform.position.x;
        Values[11].ParamValue = UnityEngine.Random.Range(Values[12].ParamValue, Values[13].ParamValue);
        // Only results 0 and 1 pick a direction; any other value keeps Goer as set in the
        // inspector.
        int Randie = Trackingtong.RandomizerMethod(2, 0, 20000, 0);
        switch (Randie)
        {
            case 0:
                Goer = ItormonHelperScr.GoingDirs.Left;
                break;
            case 1:
                Goer = ItormonHelperScr.GoingDirs.Right;
                break;
        }
        FinalColl.enabled = false;
        rigidbody.useGravity = false;
        CurrOverState = OverStaters.InNonCombat;
    }
    private void BrokenBootM()
	{
        // Turns off the health script and the main collider, moves the object to layer 0, and lets
        // gravity drop it onto the final collider.
        EnemScr.enabled = false;
        collider.enabled = false;
        gameObject.layer = 0;
        FinalColl.enabled = true;
        rigidbody.useGravity = true;
        CurrOverState = OverStaters.BrokenIdle;
	}
    private void Update()
    {
        UberM();
    }
    private void UberM()
	{
        if (Explorer == null)
        {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
            if (PlayerS != null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
        }
        else
        {
            switch (CurrOverState)
            {
                case ItormonHelperScr.OverStaters.InNonCombat:
                    InNonCombatM();
                    break;
                case ItormonHelperScr.OverStaters.InCombat:
                    InCombatM();
                    break;
                case ItormonHelperScr.OverStaters.BrokenIdle:
                    BrokenIdleM();
                    break;
                case ItormonHelperScr.OverStaters.BrokenTalking:
                    BrokenTalkM();
                    break;
            }
        }
	}
    private void BrokenTalkM()
    {
        // Leaving talk clears PlayerHere, and OnTriggerEnter does not fire again for a player
        // already inside, so the talk icon returns only after the player leaves and re-enters.
        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
        {
            PlayerHere = false;
            CurrOverState = OverStaters.BrokenIdle;
        }
    }
    private void BrokenIdleM()
    {
        // The first BrokenIdle frame only converts the capsule to a trigger; icon and interaction
        // checks begin on the next frame.
        if (CapsColl.isTrigger == false)
        {
            CapsColl.isTrigger = true;
        }
        else
        {
            Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
            if (PlayerHere)
            {
                if (Trackingtong.CheckIfCanInteract(Explorer) == true)
                {
                    MakeDialogM();
                }
            }
        }
    }
    private void MakeDialogM()
    {
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        GetComponent<DialogScript>().enabled = true;
        CurrOverState = OverStaters.BrokenTalking;
    }
    private void InCombatM()
	{
        LerpingM();
        FloaterM();
        // Storing the flag before BrokenBootM makes later loads start in the broken form.
        if (EnemScr.HP <= 0)
        {
            PlayerPrefs.SetInt(DefeatedPref, 1);
            BrokenBootM();
        }
	}
    private void InNonCombatM()
	{
        LerpingM();
        FloaterM();
		MoverM();
        OffBattleSpritterM();        
        if (EnemScr.InCombat)
		{
            CurrOverState = OverStaters.InCombat;
		}
	}
    private void OffBattleSpritterM()
	{
		switch (Goer)
		{
			case GoingDirs.Left:
				if (Spritter.FlipX == false)
				{
					Spritter.FlipX = true;
				}
				break;
			case GoingDirs.Right:
				if (Spritter.FlipX == true)
				{
					Spritter.FlipX = false;
				}
				break;
		}
	}
	private void MoverM()
	{
		switch (Goer)
		{
			case ItormonHelperScr.GoingDirs.Left:
                SideTranslaterM(-Values[14].ParamValue);
				break;
			case ItormonHelperScr.GoingDirs.Right:
                SideTranslaterM(Values[14].ParamValue);
				break;
		}
		float Xer = transform.position.x;
        // Crossing either edge of center plus or minus half-width reverses Goer and rolls a new
        // speed, e.g. center 5, half-width 3: at x 8.1 the enemy heads back left.
        if (Xer > (Values[10].ParamValue + Values[11].ParamValue))
		{
			switch (Goer)
			{
				case ItormonHelperScr.GoingDirs.Left:
					Goer = ItormonHelperScr.GoingDirs.Right;
					break;
				case ItormonHelperScr.GoingDirs.Right:
					Goer = ItormonHelperScr.GoingDirs.Left;
					break;
			}
            Values[14].ParamValue = UnityEngine.Random.Range(Values[15].ParamValue, Values[16].ParamValue);
		}
		else if (Xer < (Values[10].ParamValue - Values[11].ParamValue))
		{
			switch (Goer)
			{
				case ItormonHelperScr.GoingDirs.Left:
					Goer = ItormonHelperScr.GoingDirs.Right;
					break;
				case ItormonHelperScr.GoingDirs.Right:
					Goer = ItormonHelperScr.GoingDirs.Left;
					break;
			}
            Values[14].ParamValue = UnityEngine.Random.Range(Values[15].ParamValue, Values[16].ParamValue);
		}
	}
    private void SideTranslaterM(float Speed)
	{
        transform.Translate(transform.right * Speed * Time.deltaTime);
    }
	private void FloaterM()
	{
        Vector3 TranPos = transform.position;
        // Height is baseline plus amplitude times the curve at the current progress, e.g. base 2,
        // amplitude 0.5 and curve value 0.4 give y 2.2; x and z are kept.
        TranPos = new Vector3(TranPos.x, Values[5].ParamValue + (Values[6].ParamValue * FloatCurve.Evaluate(Values[9].ParamValue)), TranPos.z);
		transform.position = TranPos;
	}
    private void LerpingM()
	{
        Values[2].ParamValue = Time.time;
        // Once the time passes the segment end, a new amplitude and a segment from now to now plus
        // a random length are drawn, and slot 9 keeps its old value that frame. Otherwise slot 9
        // is the time's position in the segment, e.g. start 10, end 12, time 11 gives 0.5.
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Values[6].ParamValue = UnityEngine.Random.Range(Values[7].ParamValue, Values[8].ParamValue);
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);
        }
        else
        {
            Values[9].ParamValue = (Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, Values[2].ParamValue));
        }
	}
}
