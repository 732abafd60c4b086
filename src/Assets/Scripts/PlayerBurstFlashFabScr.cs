/*
 * Drives one pooled burst-flash effect from each enable until it recycles itself. OnEnable slows
 * Time.timeScale and shows NegativeFilter at the player. InNegativeM then restores time, seeds the
 * Values list, moves behind the player and spawns the wave and light prefabs. Starting draws a
 * full-screen tinted texture and spawns waves at random gaps until a random count is passed.
 * AwaitingEnd waits for Lighter to go dark, and Ending recycles the object. Values is shared
 * indexed state, with Values[2] serving as the clock.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerBurstFlashFabScr : MonoBehaviour {
    public enum Staters {
        Starting, Waving, AwaitingEnd, Ending, NegativeTime
    }
    public GameObject PlayerS;
    private bool Setted;
    public Component WavesFab;
    public Component LightFab, BlueLightFab, NewKiFab;
    public Light Lighter;
    public List<FloatsBuilder> Values =
        new List<FloatsBuilder>();
    public Texture2D Filter;
    public Color GuiColor;
    public int GuiDepth;
    public GameObject NegativeFilter;
    public float SlowTimeMeasure, SlowDownTime;
    private float TimeHolder, NormalTimeMeasure;
    public Staters CurrState;

	void OnEnable () {
        // Pools and NormalTimeMeasure are set up once per instance. A later enable reuses them and
        // restores the time scale captured at the first enable.
        if (!Setted) {
            PlayerS = GameObject.FindWithTag("Player");
            ObjectPool.CreatePool<Component>(WavesFab);
            ObjectPool.CreatePool<Component>(LightFab);
            ObjectPool.CreatePool<Component>(BlueLightFab);
            ObjectPool.CreatePool<Component>(NewKiFab);
            NormalTimeMeasure = Time.timeScale;
            Setted = true;
        }
        Time.timeScale = SlowTimeMeasure;
        // Time.time runs at the slowed rate, so SlowTimeMeasure 0.2 with SlowDownTime 1 lasts
        // about five real seconds.
        TimeHolder = Time.time + SlowDownTime;
        NegativeFilter.transform.position = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y, PlayerS.transform.position.z - 5);
        NegativeFilter.SetActive(true);
        CurrState = Staters.NegativeTime;
	}
    void OnGUI() {
        if (CurrState == Staters.Starting) {
            GUI.depth = GuiDepth;
            GUI.color = GuiColor;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
        }
    }
	void Update () {
        // Refreshed every frame so that StartingM and WavesSpawnerM compare against the current
        // time.
        Values[2].ParamValue = Time.time;
        switch (CurrState) {
            case Staters.NegativeTime:
                InNegativeM();
                break;
            // Waves already spawn during Starting, before Waving takes over the spawning alone.
            case Staters.Starting:
                StartingM();
                WavesSpawnerM();
                break;
            case Staters.Waving:
                if (true == WavesSpawnerM())
                    CurrState = Staters.AwaitingEnd;
                break;
            case Staters.AwaitingEnd:
                LightCheckerM();
                break;
            case Staters.Ending:
                ObjectPool.Recycle<Transform>(transform);
                break;
        }
	}
    private void InNegativeM() {
        if (Time.time > TimeHolder) {
            Time.timeScale = NormalTimeMeasure;
            Lighter.intensity = Values[11].ParamValue;
            Values[10].ParamValue = 0;
            // Values[7] is the wave limit, drawn between Values[8] and Values[9]. Values[1] is the
            // next wave time, using a gap between Values[5] and Values[6]. Values[0] ends Starting
            // after Values[4] seconds, and Values[10] counts the waves spawned.
            Values[7].ParamValue = Random.Range(Values[8].ParamValue, Values[9].ParamValue);
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
            Values[0].ParamValue = Values[2].ParamValue + Values[4].ParamValue;
            // Position
            transform.position = (PlayerS.transform.position + (-PlayerS.transform.forward * Values[3].ParamValue));
            // Spawning
            ObjectPool.Spawn<Component>(WavesFab);
            ObjectPool.Spawn<Component>(LightFab);
            ObjectPool.Spawn<Component>(BlueLightFab);
            ObjectPool.Spawn<Component>(NewKiFab);
            CurrState = Staters.Starting;
        }
    }
    private void LightCheckerM() {
        // Ending is reached only once the light intensity is zero or below.
        if (Lighter.intensity <= 0.0F) {
            CurrState = Staters.Ending;
        }
    }
    private void StartingM() {
        if (Values[2].ParamValue > Values[0].ParamValue) {
            CurrState = Staters.Waving;
        }
        else {
            // NegativeFilter is hidden on the first Starting frame, once the restored time scale
            // is in effect.
            if (NegativeFilter.activeInHierarchy)
                NegativeFilter.SetActive(false);
        }
    }
    private bool WavesSpawnerM() {
        bool IsTime = false;
        if (Values[2].ParamValue >= Values[1].ParamValue) {
            // The comparison is strict: with a limit of 2.4, waves spawn at counts 0, 1 and 2, and
            // count 3 returns true.
            if (Values[10].ParamValue > Values[7].ParamValue) {
                IsTime = true;
            }
            else {
                ObjectPool.Spawn<Component>(WavesFab, transform.position);
                Values[10].ParamValue++;
                Values[1].ParamValue = Values[2].ParamValue + Random.Range(Values[5].ParamValue, Values[6].ParamValue);
            }
        }
        return IsTime;
    }
}
