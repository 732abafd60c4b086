/*
 * Turns health amounts and enemy damage into queued chunks of burst energy that drain into
 * Explore_Movement.CurrBurstEnergy over several frames. Other code either writes Val, which is
 * scaled against PlayerHeatlhScript.MaxHealth, or calls EnemyAddingStaminaM; each becomes a
 * PlayerStaminaChinksBuilder appended to Chunks. In Idle, Update waits for a nonzero Val while
 * energy is below max. In AddingStamina it feeds from the front chunk until the queue is empty,
 * then returns to Idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerBurstEnergyManagerScr : MonoBehaviour {
    public enum Staters {
        Idle,
        AwaitingFab,
        AddingStamina
    }
    /// <summary>
    /// Pending amount read by both Update states. Any nonzero value becomes one chunk and is reset
    /// to 0, so several writes between frames add together before being consumed.
    /// </summary>
    public int Val;
    public GameObject MeterObjt;
    private PlayerHeatlhScript HealthScr;
    private Explore_Movement Explorer;
    public float BurstAddingSpeed;
    public float DamageOnEnemyMult;
    public Staters CurrState = Staters.Idle;
    public List<PlayerStaminaChinksBuilder> Chunks = 
        new List<PlayerStaminaChinksBuilder>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void Start () {
        HealthScr = GetComponent<PlayerHeatlhScript>();
        Explorer = GetComponent<Explore_Movement>();
	}

	void Update () {
        switch (CurrState) {
            case Staters.Idle:
                AwaitingHealthDiffM();
                break;
            case Staters.AddingStamina:
                AddingBurstEnergyM();
                break;
        }
	}

    private void AddingBurstEnergyM() {
        if (Val != 0) {
            float HoldAmt = Val;
            // InverseLerp clamps to 0..1. Worked example: Val 25 with MaxHealth 100 gives 0.25;
            // times MaxBurstEnergy 40 gives a chunk of 10.
            HoldAmt = Mathf.InverseLerp(0.0F, (float)HealthScr.MaxHealth, HoldAmt);
            HoldAmt *= Explorer.MaxBurstEnergy;
            Chunks.Add(new PlayerStaminaChinksBuilder(HoldAmt));
            Chunks[Chunks.Count - 1].CanConsume = true;
            Val = 0;
        }
        if (Chunks.Count > 0) {
            // Moves a fixed BurstAddingSpeed each frame, without deltaTime. The last step can push
            // the yield below zero, and the chunk is then removed on the following frame.
            if (Chunks[0].StaminaYield > 0.0F) {
                Explorer.CurrBurstEnergy += BurstAddingSpeed;
                Chunks[0].StaminaYield -= BurstAddingSpeed;
            }
            else {
                Chunks.RemoveAt(0);
            }
        }
        else {
            CurrState = Staters.Idle;
        }
    }
    /// <summary>
    /// Worked example: Damage 30 of MaxHP 120 gives 0.25; times DamageOnEnemyMult 0.5 and
    /// MaxBurstEnergy 40 gives 5. Only Idle switches state, so hits during a transfer just join the
    /// queue.
    /// </summary>
    public void EnemyAddingStaminaM(int Damage, int MaxHP) {
        float HoldAmt = 0.0F;
        switch (CurrState) {
            case Staters.Idle:
                HoldAmt = Damage;
                HoldAmt = Mathf.InverseLerp(0.0F, (float)MaxHP, HoldAmt);
                HoldAmt *= DamageOnEnemyMult;
                HoldAmt *= Explorer.MaxBurstEnergy;
                Chunks.Add(new PlayerStaminaChinksBuilder(HoldAmt));
                Chunks[Chunks.Count - 1].CanConsume = true;
                CurrState = Staters.AddingStamina;
                break;
            case Staters.AddingStamina:
                HoldAmt = Damage;
                HoldAmt = Mathf.InverseLerp(0.0F, (float)MaxHP, HoldAmt);
                HoldAmt *= DamageOnEnemyMult;
                HoldAmt *= Explorer.MaxBurstEnergy;
                Chunks.Add(new PlayerStaminaChinksBuilder(HoldAmt));
                Chunks[Chunks.Count - 1].CanConsume = true;
                break;
        }
    }

    private void AwaitingHealthDiffM() {
        // At full energy, leftover chunks are discarded and Val is left untouched. Val is then
        // converted once energy drops below max.
        if (Explorer.CurrBurstEnergy < Explorer.MaxBurstEnergy) {
            if (Val != 0) {
                float HoldAmt = Val;
                HoldAmt = Mathf.InverseLerp(0.0F, (float)HealthScr.MaxHealth, HoldAmt);
                HoldAmt *= Explorer.MaxBurstEnergy;
                Chunks.Add(new PlayerStaminaChinksBuilder(HoldAmt));
                Chunks[Chunks.Count - 1].CanConsume = true;
                Val = 0;
                CurrState = Staters.AddingStamina;
            }
        }
        else {
            if (Chunks.Count > 0)
                Chunks.Clear();
        }
    }
}
