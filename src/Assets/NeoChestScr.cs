/*
 * Drives a treasure chest through a one-way sequence of states. Start reads a PlayerPrefs flag and
 * boots the chest either already opened or closed, and Update then dispatches on CurrState each
 * frame. Idle waits for the player in the trigger to interact, and Opening brightens OpenLight
 * while the opening clip plays. When that clip completes, the callback either spawns one loot
 * object or switches to SpittingCoins, which spawns pooled loot at random intervals. Fading dims
 * the light, and its completion callback leaves the chest in OpenIdle with the component disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class NeoChestScr : MonoBehaviour
{
    private tk2dSpriteAnimator Minator;

    public GameObject PlayerS;
    private bool PlayerHere;

    /// <summary>
    /// Clip names by index: 0 when booting unopened, 1 on interaction, 2 while spitting coins, 3
    /// before fading, 4 for the opened resting state.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Read by index: 0 next deadline, 1 time of the last event, 2 copy of the current time, 3
    /// coins still to come after the current one, 4 and 5 the shortest and longest delay between
    /// coins, 6 full light intensity. The list needs at least seven entries.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// PlayerPrefs key read in Start; 0 marks the chest as already opened.
    /// </summary>
    public string ChestUsePref;

    public Component LootFab;
    public GameObject ActionIcon;

    public Vector3 SpawnOffset;

    public AudioClip OpeningSound;
    public AudioClip CoinsLoopSound;

    public Light OpenLight;

    public ChestType TypeOfChest;
    public Staters CurrState;
    public PrefSettingTypes PrefType;

    public enum ChestType { SingleSpawn, MoneyChest }
    public enum PrefSettingTypes { ChestSetsIt, OtherSetsIt}
    public enum Staters { Idle, Opening, SpittingCoins, Fading, OpenIdle }

    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            // Keeps the first player object seen; later entries only set the flag.
            if (PlayerS == null)
            {
                PlayerS = Detektor.gameObject;
            }

            PlayerHere = true;
        }
    }

    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            PlayerHere = false;
        }
    }

    private void Start()
    {
        Minator = GetComponent<tk2dSpriteAnimator>();

        // GetInt returns 0 for a key that was never written, so such a chest also boots as opened.
        if (PlayerPrefs.GetInt(ChestUsePref) == 0)
        {
            UsedBootM();
        }
        else
        {
            UnUsedBootM();
        }    
    }

    private void Update()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                IdleM();
            break;

            case Staters.Opening:
                OpeningM();
            break;

            case Staters.SpittingCoins:
                SpittingCoinsM();
            break;

            case Staters.Fading:
                FadingM();
            break;

            default:

            break;
        }
    }

    private void LerpLightM(float FromIntent, float ToIntent)
    {
        Values[2].ParamValue = Time.time;

        // Light progress follows the animation frame, not elapsed time: with a 5-frame clip, frame
        // 2 gives 0.5. InverseLerp returns 0 when both bounds are equal, so a one-frame clip
        // leaves the light at FromIntent.
        float LerpingVal = Mathf.InverseLerp(0,Minator.CurrentClip.frames.Length-1, Minator.CurrentFrame);

        OpenLight.intensity = Mathf.Lerp(FromIntent, ToIntent, LerpingVal);
    }

    private void FadingM()
    {
        LerpLightM(Values[6].ParamValue, 0);

        // Assigned each frame; FadingDelgator runs when the clip started on entering Fading
        // finishes.
        Minator.AnimationCompleted = FadingDelgator;
    }

    private void FadingDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
    {
        Minator.Play(Anims[4].Text);

        this.collider.enabled = false;
        ActionIcon.SetActive(false);

        switch (PrefType)
        {
            case PrefSettingTypes.ChestSetsIt:
                // Writing 0 makes Start boot this chest as opened on later loads; with OtherSetsIt
                // the key is left for other code to write.
                PlayerPrefs.SetInt(ChestUsePref,0);
            break;

            default:

            break;
        }

        CurrState = Staters.OpenIdle;

        // Disabling stops Update, so the chest stays in OpenIdle.
        this.enabled = false;
    }

    private void SpittingCoinsM()
    {
        Values[2].ParamValue = Time.time;

        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Vector3 Loottner = transform.position + SpawnOffset;

            // Loot takes the player's z so it lands on the player's depth plane.
            Loottner = new Vector3(Loottner.x ,Loottner.y ,PlayerS.transform.position.z);

            ObjectPool.Spawn<Component>(LootFab,Loottner);

            Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, CoinsLoopSound);

            // Counts down the remaining coins: starting at 2, the spawns take it 2→1, then 1→0,
            // and the third spawn moves to Fading, so a count of N yields N+1 coins.
            if (Values[3].ParamValue <= 0)
            {
                Minator.Play(Anims[3].Text);

                Values[1].ParamValue = Values[2].ParamValue;
                Values[0].ParamValue = Values[1].ParamValue + Minator.ClipTimeSeconds;

                CurrState = Staters.Fading;
            }
            else
            {
                Values[3].ParamValue -= 1;
                Values[1].ParamValue = Values[2].ParamValue;
                // Schedules the next coin after a random delay between Values[4] and Values[5]
                // seconds.
                Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[4].ParamValue,Values[5].ParamValue);
            }



        }
    }

    private void OpeningM()
    {
        LerpLightM(0, Values[6].ParamValue);

        // OpeningDelgator runs when the opening clip finishes.
        Minator.AnimationCompleted = OpeningDelgator;
    }

    private void OpeningDelgator(tk2dSpriteAnimator Minatoria, tk2dSpriteAnimationClip Clipper)
    {
        switch(TypeOfChest)
        {
            case ChestType.SingleSpawn:
                // SingleSpawn drops one loot object immediately and goes straight to fading.
                Minator.Play(Anims[3].Text);

                Vector3 Lootner = transform.position + SpawnOffset;

                Lootner = new Vector3(Lootner.x ,Lootner.y ,PlayerS.transform.position.z);

                ObjectPool.Spawn<Component>(LootFab,Lootner);

                Values[2].ParamValue = Time.time;

                Values[1].ParamValue = Values[2].ParamValue;
                Values[0].ParamValue = Values[1].ParamValue + Minator.ClipTimeSeconds;

                CurrState = Staters.Fading;
            break;

            case ChestType.MoneyChest:
                // MoneyChest defers all loot to SpittingCoinsM.
                Minator.Play(Anims[2].Text);

                CurrState = Staters.SpittingCoins;
            break;
        }

    }

    private void IdleM()
    {
        Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);

        // Opening needs both the trigger flag and the player's Explore_Movement to allow
        // interaction.
        if (PlayerHere && Trackingtong.CheckIfCanInteract(PlayerS.GetComponent<Explore_Movement>()))
        {
            PlayerHere = false;

            Minator.Play(Anims[1].Text);

            Trackingtong.TrySinglePlayOnObjtOrSecond(this.gameObject, OpeningSound);

            Values[2].ParamValue = Time.time;

            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Minator.ClipTimeSeconds;

            // Collider and icon go off at once so the chest cannot be triggered again while it
            // opens.
            this.collider.enabled = false;
            ActionIcon.SetActive(false);

            CurrState = Staters.Opening;
        }
    }

    private void UnUsedBootM()
    {
        // The loot pool is created only on this path, since an opened chest never spawns loot.
        ObjectPool.CreatePool<Component>(LootFab);

        PlayerHere = false;

        Minator.Play(Anims[0].Text);

        this.collider.enabled = true;
        ActionIcon.SetActive(false);

        CurrState = Staters.Idle;
    }

    private void UsedBootM()
    {
        Minator.Play(Anims[4].Text);

        this.collider.enabled = false;
        ActionIcon.SetActive(false);

        CurrState = Staters.OpenIdle;

        this.enabled = false;
    }
}
