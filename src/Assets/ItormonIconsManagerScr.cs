/*
 * Drives the icon overlay above an enemy: each frame it maps the enemy's combat state, or the
 * helper's broken state, to a display state, and on a change it hides every icon and prepares data
 * before the new state draws. Each state method spots its first frame by finding an object it
 * shows still inactive. In the choice phase three rows get a base and a correct pick; when the
 * response phase starts one row is chosen, and player input, or none once the health script's slot
 * 2 passes its slot 0, is reported as correct or an error.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItormonIconsManagerScr : MonoBehaviour
{
	public EnemyHealthPointsScript EnemScr;
    public ItormonHelperScr Helper;
	private tk2dSprite EnemSpritter;
	public GameObject PlayerS;
	private Explore_Movement Explorer;

	public bool FirstOne;
	public GameObject TopLeftObjt;
	private tk2dSprite TopLeftIcon;
	public GameObject TopRightObjt;
	private tk2dSprite TopRightIcon;
	public GameObject MidLeftObjt;
	private tk2dSprite MidLeftIcon;
	public GameObject MidRightObjt;
	private tk2dSprite MidRightIcon;
	public GameObject BottomLeftObjt;
	private tk2dSprite BottomLeftIcon;
	public GameObject BottomRightObjt;
	private tk2dSprite BottomRightIcon;
	public GameObject[] CenterObjts;
	public GameObject BigIconObjt;
	private tk2dSprite BigIcon;
	public GameObject LeftSelectObjt;
	private tk2dSprite LeftSelectIcon;
	public GameObject CenterSelectObjt;
	public GameObject RightSelectObjt;
	private tk2dSprite RightSelectIcon;

	public Staters CurrState;
	public enum Staters
	{
		IdleActive
		, IdleBroken
		, Off
		, ShowingAllSelections
		, CountingDown
		, AwaitingResponse
		, Correct
		, Wrong
		, Attacking
        , AwaitingAttack
        , HintingFlash
	}
	private Staters PreState;
    public enum SelectionsEnums
	{
		Sword
		, Hammer
		, Slingshot
		, Jump
		, Crouch
		, Error
		, Shield
		, Any
	}
	private SelectionsEnums Selected;
	public ItormonSelectionsBuilder TopBaseSelect;
	public ItormonSelectionsBuilder TopCorrectSelect;
	public ItormonSelectionsBuilder MidBaseSelect;
	public ItormonSelectionsBuilder MidCorrectSelect;
	public ItormonSelectionsBuilder BottomBaseSelect;
	public ItormonSelectionsBuilder BottomCorrectSelect;
	private ItormonSelectionsBuilder FinalBaseSelect;
	private ItormonSelectionsBuilder FinalCorrectSelect;
	/// <summary>
	/// Slots for the idle and hint flashers: 2 holds the current time, 0 the time of the next
	/// sprite change, 3 and 4 the two idle sprite durations, and 5 the hint step length.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/// <summary>
	/// Sprite names by index as the code uses them: 1 to 3 for the countdown, 4 for the left
	/// response icon, 5, 6 and 7 for the single-icon states, 9 and 10 for the idle pair, and 11 to
	/// the end for the hint cycle.
	/// </summary>
	public List<StringsBuilder> SpritesList = new List<StringsBuilder>();
	/// <summary>
	/// Pool that SetSelectionsM draws from; each draw is independent, so rows can repeat a
	/// selection.
	/// </summary>
	public List<ItormonSelectionsBuilder> Selections = new List<ItormonSelectionsBuilder>();
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private void Start()
	{
        // RightSelectIcon is the last reference cached, so a non-null value means the lookups
        // already ran.
        if (RightSelectIcon == null)
        {
            EnemSpritter = EnemScr.gameObject.GetComponent<tk2dSprite>();
            BigIcon = BigIconObjt.GetComponent<tk2dSprite>();
            TopLeftIcon = TopLeftObjt.GetComponent<tk2dSprite>();
            TopRightIcon = TopRightObjt.GetComponent<tk2dSprite>();
            MidLeftIcon = MidLeftObjt.GetComponent<tk2dSprite>();
            MidRightIcon = MidRightObjt.GetComponent<tk2dSprite>();
            BottomLeftIcon = BottomLeftObjt.GetComponent<tk2dSprite>();
            BottomRightIcon = BottomRightObjt.GetComponent<tk2dSprite>();
            LeftSelectIcon = LeftSelectObjt.GetComponent<tk2dSprite>();
            RightSelectIcon = RightSelectObjt.GetComponent<tk2dSprite>();
        }
        // Everything starts hidden and PreState equals CurrState, so the first change
        // PreStateSetterM sees comes from StatesSetterM.
        DeactivateAllM();
        PreState = Staters.IdleActive;
        CurrState = Staters.IdleActive;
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
            // Order matters: the state is mapped, a change then clears the icons and rolls
            // selections, the overlay is mirrored, and only then the current state draws, so a new
            // state never draws with the previous state's picks.
            StatesSetterM();
            PreStateSetterM();
            LefterRighterM();
            switch (CurrState)
            {
                case Staters.IdleActive:
                    IdleActiveM();
                    break;
                case Staters.Off:
                    break;
                case Staters.ShowingAllSelections:
                    ShowingSelectionsM();
                    break;
                case Staters.CountingDown:
                    CountingDownM();
                    break;
                case Staters.AwaitingResponse:
                    AwaitingResponseM();
                    break;
                case Staters.Correct:
                    BigSimpleDisplayM(5);
                    break;
                case Staters.AwaitingAttack:
                    BigSimpleDisplayM(7);
                    break;
                case Staters.Wrong:
                    BigSimpleDisplayM(6);
                    break;
                case Staters.Attacking:
                    BigSimpleDisplayM(6);
                    break;
                case Staters.HintingFlash:
                    HintingM();
                    break;
                case Staters.IdleBroken:
                    break;
            }
        }
    }
    /// <summary>
    /// Keeps the overlay on the negative local x side when the enemy sprite is flipped and the
    /// positive side otherwise, negating x only when it sits on the wrong side, e.g. x 0.5 with
    /// FlipX true becomes -0.5 and stays there. While in combat and Hurting, PlayerLeft picks the
    /// side instead of the sprite flip.
    /// </summary>
    private void LefterRighterM()
    {
        Vector3 Pasur = transform.localPosition;
        if (Helper.CurrOverState == ItormonHelperScr.OverStaters.BrokenIdle || Helper.CurrOverState == ItormonHelperScr.OverStaters.BrokenTalking)
        {
            if (EnemSpritter.FlipX == true)
            {
                if (Pasur.x >= 0)
                {
                    Pasur = new Vector3(-Pasur.x, Pasur.y, Pasur.z);
                }
            }
            else
            {
                if (Pasur.x < 0)
                {
                    Pasur = new Vector3(-Pasur.x, Pasur.y, Pasur.z);
                }
            }
        }
        else
        {
            if (EnemScr.InCombat == true)
            {
                if (EnemScr.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hurting)
                {
                    if (EnemScr.PlayerLeft == true)
                    {
                        if (Pasur.x >= 0)
                        {
                            Pasur = new Vector3(-Pasur.x, Pasur.y, Pasur.z);
                        }
                    }
                    else
                    {
                        if (Pasur.x < 0)
                        {
                            Pasur = new Vector3(-Pasur.x, Pasur.y, Pasur.z);
                        }
                    }
                }
                else
                {
                    if (EnemSpritter.FlipX == true)
                    {
                        if (Pasur.x >= 0)
                        {
                            Pasur = new Vector3(-Pasur.x, Pasur.y, Pasur.z);
                        }
                    }
                    else
                    {
                        if (Pasur.x < 0)
                        {
                            Pasur = new Vector3(-Pasur.x, Pasur.y, Pasur.z);
                        }
                    }
                }
            }
            else
            {
                if (EnemSpritter.FlipX == true)
                {
                    if (Pasur.x >= 0)
                    {
                        Pasur = new Vector3(-Pasur.x, Pasur.y, Pasur.z);
                    }
                }
                else
                {
                    if (Pasur.x < 0)
                    {
                        Pasur = new Vector3(-Pasur.x, Pasur.y, Pasur.z);
                    }
                }
            }
        }
        transform.localPosition = Pasur;
    }
    /// <summary>
    /// The sprite is set before activation so the icon never shows a stale sprite on its first
    /// visible frame; later frames change it only if the name differs.
    /// </summary>
    private void BigSimpleDisplayM(int MakeNumber)
	{
		if (BigIconObjt.activeInHierarchy == false)
		{
            MakeSpritterSpriteM(BigIcon, SpritesList[MakeNumber].Text);
			BigIconObjt.SetActive(true);
		}
		else
		{
            MakeSpritterSpriteM(BigIcon, SpritesList[MakeNumber].Text);
		}
	}
	/// <summary>
	/// The first frame only shows the three response icons; input is read from the next frame on,
	/// so a press on the activation frame is not counted.
	/// </summary>
	private void AwaitingResponseM()
	{
		if (RightSelectObjt.activeInHierarchy == false)
		{
            MakeSpritterSpriteM(LeftSelectIcon, SpritesList[4].Text);
            MakeSpritterSpriteM(RightSelectIcon, FinalBaseSelect.SelectionSprites[0]);
			LeftSelectObjt.SetActive(true);
			CenterSelectObjt.SetActive(true);
			RightSelectObjt.SetActive(true);
		}
		else
		{
			SelectionDetectionM();
            MakeSpritterSpriteM(LeftSelectIcon, SpritesList[4].Text);
            MakeSpritterSpriteM(RightSelectIcon, FinalBaseSelect.SelectionSprites[0]);
		}
	}
	/// <summary>
	/// The else-if order sets priority when inputs come together: keys A, D, W, Down, Up or Space,
	/// then Shift; controller buttons 2, 1, 3, a downward axis, button 0 or an upward axis, then
	/// the trigger. Each outer test lists exactly its inner inputs, so madeSelec is true only after
	/// Selected was assigned.
	/// </summary>
	private void SelectionDetectionM()
	{
        bool madeSelec = false;
		switch (Explorer.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
				if (Input.GetKeyDown(KeyCode.A) == true
				|| Input.GetKeyDown(KeyCode.D) == true
				|| Input.GetKeyDown(KeyCode.W) == true
				|| Input.GetKeyDown(KeyCode.DownArrow) == true
				|| Input.GetKeyDown(KeyCode.UpArrow) == true
				|| Input.GetKeyDown(KeyCode.Space) == true
				|| Input.GetKeyDown(KeyCode.RightShift) == true
				|| Input.GetKeyDown(KeyCode.LeftShift) == true)
				{
					if (Input.GetKeyDown(KeyCode.A) == true)
					{
						Selected = ItormonIconsManagerScr.SelectionsEnums.Sword;
					}
					else if (Input.GetKeyDown(KeyCode.D) == true)
					{
						Selected = ItormonIconsManagerScr.SelectionsEnums.Hammer;
					}
					else if (Input.GetKeyDown(KeyCode.W) == true)
					{
						Selected = ItormonIconsManagerScr.SelectionsEnums.Slingshot;
					}
					else if (Input.GetKeyDown(KeyCode.DownArrow) == true)
					{
						Selected = ItormonIconsManagerScr.SelectionsEnums.Crouch;	
					}
					else if (Input.GetKeyDown(KeyCode.UpArrow) == true || Input.GetKeyDown(KeyCode.Space) == true)
					{
						Selected = ItormonIconsManagerScr.SelectionsEnums.Jump;
					}
					else if (Input.GetKeyDown(KeyCode.RightShift) == true || Input.GetKeyDown(KeyCode.LeftShift) == true)
					{
						Selected = ItormonIconsManagerScr.SelectionsEnums.Shield;
					}
                    madeSelec = true;
				}
				break;
			case Explore_Movement.InputType.PcController:
				// Axis tests read held values, unlike GetButtonDown, so a stick or trigger held
				// past its threshold counts as input on every frame of this state.
				if (Input.GetButtonDown("joystick button 2") == true
				|| Input.GetButtonDown("joystick button 1") == true
				|| Input.GetButtonDown("joystick button 3") == true
				|| Input.GetButtonDown("joystick button 0") == true
				|| (Input.GetAxis("RT axis") > 0.3f)
				|| (Input.GetAxis("Y axis") > 0.5f)
				|| (Input.GetAxis("Combat Y") < -0.5f)
				|| (Input.GetAxis("Y axis") < -0.5f))
				{
					if (Input.GetButtonDown("joystick button 2") == true)
					{
						Selected = ItormonIconsManagerScr.SelectionsEnums.Sword;
					}
					else if (Input.GetButtonDown("joystick button 1") == true)
					{
						Selected = ItormonIconsManagerScr.SelectionsEnums.Hammer;
					}
					else if (Input.GetButtonDown("joystick button 3") == true)
					{
						Selected = ItormonIconsManagerScr.SelectionsEnums.Slingshot;
					}
					else if ((Input.GetAxis("Combat Y") < -0.5f) || (Input.GetAxis("Y axis") < -0.5f))
					{
						Selected = ItormonIconsManagerScr.SelectionsEnums.Crouch;	
					}
					else if (Input.GetButtonDown("joystick button 0") == true || (Input.GetAxis("Y axis") > 0.5f))
					{
						Selected = ItormonIconsManagerScr.SelectionsEnums.Jump;
					}
					else if (Input.GetAxis("RT axis") > 0.3f)
					{
						Selected = ItormonIconsManagerScr.SelectionsEnums.Shield;
					}
                    madeSelec = true;
				}
				break;
		}
		// With no input nothing is reported until the health script's slot 2 passes its slot 0;
		// then holding back counts as correct only when the row's correct pick is Error.
		if (madeSelec == false)
		{
            if (EnemScr.Values[2].ParamValue > EnemScr.Values[0].ParamValue)
			{
				if (FinalCorrectSelect.Selection == ItormonIconsManagerScr.SelectionsEnums.Error)
				{
					EnemScr.ItormonMakeCorrectM();
				}
				else
				{
					EnemScr.ItormonMakeErrorM();
				}
			}
		}
		else
		{
			// A press is scored against the chosen row; no input maps to Error, so a press never
			// matches an Error answer.
			if (Selected == FinalCorrectSelect.Selection)
			{
				EnemScr.ItormonMakeCorrectM();
			}
			else
			{
				EnemScr.ItormonMakeErrorM();
			}
		}
	}
	private void CountingDownM()
	{
		// The activation frame keeps whatever sprite BigIcon last had; the countdown sprite is set
		// from the next frame.
		if (BigIconObjt.activeInHierarchy == false)
		{
			BigIconObjt.SetActive(true);
		}
		else
		{
            // The gap between the health script's slots 0 and 2 picks the sprite, e.g. 0.5 shows
            // index 1, 1.5 index 2, and 3 index 3.
            float Dats = EnemScr.Values[0].ParamValue - EnemScr.Values[2].ParamValue;
			if (Dats <= 1)
			{
                MakeSpritterSpriteM(BigIcon, SpritesList[1].Text);
			}
			else if (Dats > 1 && Dats <= 2)
			{
                MakeSpritterSpriteM(BigIcon, SpritesList[2].Text);
			}
			else
			{
                MakeSpritterSpriteM(BigIcon, SpritesList[3].Text);
			}
		}
	}
	private void ShowingSelectionsM()
	{
		// Each row shows its correct pick on the left and its base pick on the right, always from
		// sprite 0 of the selection, which RandomizeSprittersM may have swapped.
		if (BottomRightObjt.activeInHierarchy == false)
		{
            MakeSpritterSpriteM(TopLeftIcon, TopCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(TopRightIcon, TopBaseSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(MidLeftIcon, MidCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(MidRightIcon, MidBaseSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(BottomLeftIcon, BottomCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(BottomRightIcon, BottomBaseSelect.SelectionSprites[0]);

			for (int Go =0 ; Go < CenterObjts.Length; Go++)
			{
				CenterObjts[Go].SetActive(true);
			}
			
			TopLeftObjt.SetActive(true);
			TopRightObjt.SetActive(true);
			MidLeftObjt.SetActive(true);
			MidRightObjt.SetActive(true);
			BottomLeftObjt.SetActive(true);
			BottomRightObjt.SetActive(true);
		}
		else
		{
            MakeSpritterSpriteM(TopLeftIcon, TopCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(TopRightIcon, TopBaseSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(MidLeftIcon, MidCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(MidRightIcon, MidBaseSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(BottomLeftIcon, BottomCorrectSelect.SelectionSprites[0]);
            MakeSpritterSpriteM(BottomRightIcon, BottomBaseSelect.SelectionSprites[0]);
		}

	}
	private void StatesSetterM()
	{
        // Broken helper states take precedence over combat; enemy states not listed leave
        // CurrState unchanged. Names differ between the two machines, e.g. the enemy's Attacking
        // shows as AwaitingResponse and its Tired as AwaitingAttack.
        if (Helper.CurrOverState == ItormonHelperScr.OverStaters.BrokenIdle || Helper.CurrOverState == ItormonHelperScr.OverStaters.BrokenTalking)
        {
            MakeStateM(Staters.IdleBroken);
        }
        else
        {
            if (EnemScr.InCombat == false)
            {
                MakeStateM(Staters.IdleActive);
            }
            else
            {
                switch(EnemScr.CurrCombatState)
                {
                    case EnemyHealthPointsScript.CombatStates.Friendly:
                        MakeStateM(Staters.IdleActive);
                        break;
                    case EnemyHealthPointsScript.CombatStates.Prepping:
                        MakeStateM(Staters.IdleActive);
                        break;
                    case EnemyHealthPointsScript.CombatStates.Hinting:
                        MakeStateM(Staters.ShowingAllSelections);
                        break;
                    case EnemyHealthPointsScript.CombatStates.Responding:
                        MakeStateM(Staters.CountingDown);
                        break;
                    case EnemyHealthPointsScript.CombatStates.Attacking:
                        MakeStateM(Staters.AwaitingResponse);
                        break;
                    case EnemyHealthPointsScript.CombatStates.MovingIn:
                        MakeStateM(Staters.Correct);
                        break;
                    case EnemyHealthPointsScript.CombatStates.Tired:
                        MakeStateM(Staters.AwaitingAttack);
                        break;
                    case EnemyHealthPointsScript.CombatStates.MovingOut:
                        MakeStateM(Staters.Wrong);
                        break;
                    case EnemyHealthPointsScript.CombatStates.SecondMoveIn:
                        MakeStateM(Staters.HintingFlash);
                        break;
                    case EnemyHealthPointsScript.CombatStates.OtherAttacking:
                        MakeStateM(Staters.Off);
                        break;
                    case EnemyHealthPointsScript.CombatStates.Hurting:
                        MakeStateM(Staters.Off);
                        break;
                    case EnemyHealthPointsScript.CombatStates.Stunned:
                        MakeStateM(Staters.Off);
                        break;
                }
            }
        }
	}
	private void MakeStateM(Staters ToMake)
	{
        if (CurrState != ToMake)
		{
            CurrState = ToMake;
		}
	}
	private void PreStateSetterM()
	{
        // Runs once per change. Entering ShowingAllSelections rolls six new picks and entering
        // AwaitingResponse chooses the row to answer, so the row comes from the picks shown most
        // recently.
        if (PreState != CurrState)
		{
			DeactivateAllM();
			if (CurrState == Staters.ShowingAllSelections)
			{
				SetSelectionsM();
			}
			else if (CurrState == Staters.AwaitingResponse)
			{
				SetFinalSelectionsM();
			}
			PreState = CurrState;
		}
	}
	private void SetFinalSelectionsM()
	{
		int Num = 0;
		// Results 0 to 2 map to top, middle and bottom; any other value keeps the previous final
		// row.
		Num = Trackingtong.RandomizerMethod(3 ,0, 15000, 0);
		switch (Num)
		{
			case 0:
				FinalCorrectSelect = TopCorrectSelect;
				FinalBaseSelect = TopBaseSelect;
				break;
			case 1:
				FinalCorrectSelect = MidCorrectSelect;
				FinalBaseSelect = MidBaseSelect;
				break;
			case 2:
				FinalCorrectSelect = BottomCorrectSelect;
				FinalBaseSelect = BottomBaseSelect;
				break;
		}
	}
	private void SetSelectionsM()
	{
		int Num = 0;
		
		// Draws a base and a correct pick for each row, then shuffles the displayed sprite of any
		// Error pick.
		Num = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count*2000, 0);
		TopBaseSelect = Selections[Num];
		Num = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count*2000, 0);
		TopCorrectSelect = Selections[Num];

		Num = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count*2000, 0);
		MidBaseSelect = Selections[Num];
		Num = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count*2000, 0);
		MidCorrectSelect = Selections[Num];

		Num = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count*2000, 0);
		BottomBaseSelect = Selections[Num];
		Num = Trackingtong.RandomizerMethod(Selections.Count, 0, Selections.Count*2000, 0);
		BottomCorrectSelect = Selections[Num];

		RandomizeSprittersM(ref TopBaseSelect);
		RandomizeSprittersM(ref TopCorrectSelect);
		RandomizeSprittersM(ref MidBaseSelect);
		RandomizeSprittersM(ref MidCorrectSelect);
		RandomizeSprittersM(ref BottomBaseSelect);
		RandomizeSprittersM(ref BottomCorrectSelect);
	}
	private void RandomizeSprittersM(ref ItormonSelectionsBuilder Selektor)
	{
        // Only Error picks change: a random entry is swapped into slot 0, the displayed slot, e.g.
        // [a, b, c] with index 2 becomes [c, b, a], and index 0 leaves it as is. The array is the
        // one held by the Selections entry, so the swap persists into later draws.
        if (Selektor.Selection == ItormonIconsManagerScr.SelectionsEnums.Error)
		{
			string Spritude = string.Empty;
			int Randodo = Trackingtong.RandomizerMethod(Selektor.SelectionSprites.Length, 0, Selektor.SelectionSprites.Length*2000, 0);
			Spritude = Selektor.SelectionSprites[Randodo];
			Selektor.SelectionSprites[Randodo] = Selektor.SelectionSprites[0];
			Selektor.SelectionSprites[0] = Spritude;
		}
	}
    private void HintingM()
	{
		if (BigIconObjt.activeInHierarchy == false)
		{
			MakeSpritterSpriteM(BigIcon, SpritesList[11].Text);
            // On entry the cycle starts at index 11 and the next step is due Values[5] later.
            Values[2].ParamValue = Time.time;
            Values[0].ParamValue = Values[2].ParamValue + Values[5].ParamValue;
			BigIconObjt.SetActive(true);
		}
		else
		{
            Values[2].ParamValue = Time.time;
            if (Values[2].ParamValue > Values[0].ParamValue)
			{
                // Steps from index 11 to the last and wraps back to 11; the last index is handled
                // here first, so Go + 1 in the loop stays in range. A sprite outside that span
                // stays unchanged, but the timer still restarts.
                if (BigIcon.CurrentSprite.name == SpritesList[SpritesList.Count - 1].Text)
				{
					MakeSpritterSpriteM(BigIcon, SpritesList[11].Text);
				}
				else
				{
					for (int Go = 11; Go < SpritesList.Count; Go++)
					{
                        if (BigIcon.CurrentSprite.name == SpritesList[Go].Text)
						{
							MakeSpritterSpriteM(BigIcon, SpritesList[Go+1].Text);
							break;
						}
					}
				}
                Values[0].ParamValue = Values[2].ParamValue + Values[5].ParamValue;
			}
		}
	}
	private void IdleActiveM()
	{
		if (BigIconObjt.activeInHierarchy == false)
		{
            // Alternates sprite 9 for Values[3] and sprite 10 for Values[4]; any sprite other than
            // 9 is replaced by 9.
            MakeSpritterSpriteM(BigIcon, SpritesList[9].Text);
            Values[2].ParamValue = Time.time;
            Values[0].ParamValue = Values[2].ParamValue + Values[3].ParamValue;
			BigIconObjt.SetActive(true);
		}
		else
		{
            Values[2].ParamValue = Time.time;
            if (Values[2].ParamValue > Values[0].ParamValue)
			{
				bool Did = false;
                if (BigIcon.CurrentSprite.name == SpritesList[9].Text)
				{
					MakeSpritterSpriteM(BigIcon, SpritesList[10].Text);
                    Values[0].ParamValue = Values[2].ParamValue + Values[4].ParamValue;
					Did = true;
				}
				if (Did == false)
				{
					MakeSpritterSpriteM(BigIcon, SpritesList[9].Text);
                    Values[0].ParamValue = Values[2].ParamValue + Values[3].ParamValue;
				}
			}
		}
	}
	private void MakeSpritterSpriteM(tk2dSprite Spitter, string ToMake)
	{
		// Comparing names avoids calling SetSprite every frame when nothing changed.
		if (Spitter.CurrentSprite.name != ToMake)
		{
			Spitter.SetSprite(ToMake);
		}
	}
	/// <summary>
	/// Called on start and on every state change; the first-frame checks in the state methods rely
	/// on this.
	/// </summary>
	private void DeactivateAllM()
	{
		DeactivateBigIconM();
		DeactivateSelectIconsM();
		DeactivateSmallIconsM();
	}
	private void DeactivateBigIconM()
	{
		BigIconObjt.SetActive(false);
	}
	private void DeactivateSelectIconsM()
	{
		LeftSelectObjt.SetActive(false);
		CenterSelectObjt.SetActive(false);
		RightSelectObjt.SetActive(false);
	}
	private void DeactivateSmallIconsM()
	{
		for (int Go =0 ; Go < CenterObjts.Length; Go++)
		{
			CenterObjts[Go].SetActive(false);
		}
		TopLeftObjt.SetActive(false);
		TopRightObjt.SetActive(false);
		MidLeftObjt.SetActive(false);
		MidRightObjt.SetActive(false);
		BottomLeftObjt.SetActive(false);
		BottomRightObjt.SetActive(false);
	}
}
