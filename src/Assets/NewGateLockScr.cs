/*
 * Runs the lock on a story gate. Once the player and its Explore_Movement are found, Update steps
 * through states each frame. In Idle it shows the action icon while the player is in the trigger,
 * and on interaction it either spends inventory item 1 and plays the opening clip or hands control
 * to a DialogScript. After the opening clip comes a random delay in which pooled explosion effects
 * appear around the lock, then the boom clip and sound. When that clip completes, the gate is told
 * to rise and the lock object deactivates.
 */
using UnityEngine;

using System.Collections.Generic;

public class NewGateLockScr : MonoBehaviour 
{
	private bool PlayerOn;
    private bool PlayerHasKey;
    private bool UsedKey;

    public StoryGateManagerScr Gate;

    public AudioClip KeyUsingSound;
	public AudioClip ExplosionSound;

    private GameObject PlayerS;
	private Explore_Movement Explorer;
	
	public GameObject ActionIcon;
	private tk2dSpriteAnimator Minator;
	
	//Animation Types
	public string OpeningAnim;
	public string BoomAnim;

	public Component ExplosionFab;

    public Staters CurrState;

	/// <summary>
	/// Read by index: 0 boom time, 1 next effect time, 2 current time, 3 and 4 the delay range
	/// before booming, 5 and 6 the range between effects, 7 accumulated z offset, 8 z step per
	/// effect, 9 and 10 x and y jitter half-widths.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public enum Staters { Idle, PlayingOpening, Booming, Done, PreBooming}

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void OnTriggerEnter(Collider HeIsHere)
	{
		if(HeIsHere.gameObject.tag == "Player")
		{
			PlayerOn = true;
		}
	}
	
	void OnTriggerExit(Collider HeIsHere)
	{
		if(HeIsHere.gameObject.tag == "Player")
		{
			PlayerOn = false;
		}
	}
	
	void Start ()
	{
        ObjectPool.CreatePool<Component>(ExplosionFab);
		
		Minator = GetComponent<tk2dSpriteAnimator>();

        PlayerHasKey = false;
        UsedKey = false;

        CurrState = Staters.Idle;
    }
	
	void Update () 
	{
		// The state machine does not run until both the player and its Explore_Movement have been
		// found.
		if(Explorer == null)
		{
			if(PlayerS == null)
			{
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			}
			
			else
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		}
		
		else
		{
            switch (CurrState)
            {
                case Staters.Idle:
                    IdleM();
                break;

                case Staters.PlayingOpening:
                    OpeningM();
                break;

                case Staters.PreBooming:
                    PreBoomingM();
                break;

                case Staters.Booming:
                    BoomingM();
                break;

                case Staters.Done:

                break;

                default:

                break;
            }
		}
	}

    private void BoomingM()
    {
        // Assigned each frame; BoomingDelgator runs when the boom clip finishes.
        Minator.AnimationCompleted = BoomingDelgator;
    }

    private void BoomingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        Gate.MakeRiseM();

        CurrState = Staters.Done;

        this.gameObject.SetActive(false);
    }

    private void OpeningM()
    {
        Trackingtong.ActionIconEnabler(ActionIcon, false);

        Minator.AnimationCompleted = OpeningDelgator;
    }

    private void PreBoomingM()
    {
        Values[2].ParamValue = Time.time;

        // The boom deadline is checked first; before it, an effect spawns whenever its own timer
        // has passed.
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Minator.Play(BoomAnim);

            Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, ExplosionSound);

            CurrState = Staters.Booming;
        }
        else if (Values[2].ParamValue > Values[1].ParamValue)
        {
            Vector3 Exlosioners = transform.position;

            // Each effect lands within ±Values[9] in x and ±Values[10] in y of the lock, at a z
            // reduced by the growing offset: with a step of 0.01, effects sit at z, z−0.01, z−0.02
            // and so on.
            ObjectPool.Spawn<Component>(ExplosionFab, new Vector3(Exlosioners.x + Random.Range(-Values[9].ParamValue, Values[9].ParamValue), Exlosioners.y + Random.Range(-Values[10].ParamValue, Values[10].ParamValue), Exlosioners.z - Values[7].ParamValue));

            Values[7].ParamValue += Values[8].ParamValue;

            Values[1].ParamValue = Values[2].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
        }
    }

    private void OpeningDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // The delegate stays attached after the state changes, so only a completion during
        // PlayingOpening starts the pre-boom phase.
        if (CurrState == Staters.PlayingOpening)
        {
            // Resets the z offset so the effects start at the lock's own z.
            Values[7].ParamValue = 0;

            Values[2].ParamValue = Time.time;
            Values[0].ParamValue = Values[2].ParamValue + Random.Range(Values[3].ParamValue,Values[4].ParamValue);

            CurrState = Staters.PreBooming;
        }
    }

    private void IdleM()
    {
        
        Trackingtong.ActionIconEnabler(ActionIcon, PlayerOn);

        if (PlayerOn)
        {
            if (Trackingtong.CheckIfCanInteract(Explorer))
            {
                // Item 1 is the key that is checked here and removed below.
                if (PlayerS.GetComponent<PlayerInventory>().CheckIfInventoryContains(1))
                {
                    PlayerHasKey = true;
                }
                else
                {
                    PlayerHasKey = false;
                }

                if (PlayerHasKey)
                {
                    PlayerS.GetComponent<PlayerInventory>().RemoveItem(1);
                    Minator.Play(OpeningAnim);

                    Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, KeyUsingSound);

                    CurrState = Staters.PlayingOpening;
                }

                // Without the key, the player is put into Interacting and the DialogScript is
                // enabled; the lock stays Idle.
                if (!PlayerHasKey)
                {
                    PlayerS.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
                    this.GetComponent<DialogScript>().enabled = true;
                }
            }
        }
        else if (Gate.CurrState == StoryGateManagerScr.Staters.Open)
        {
            // Checked only while the player is outside the trigger: once the gate is open, the
            // lock hides itself.
            this.gameObject.SetActive(false);
        }
    }
}
