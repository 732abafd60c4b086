/*
 * Gate that moves between a closed position, where it starts, and an open position Values[0] above
 * it along its up axis, using Values[1] as speed. On Start a GatePref of 1 leaves it closed in
 * place; any other value moves it straight to open. MakeRiseM and MakeFallM start movement, and
 * the MakeRise and MakeFall flags trigger them from the inspector. While moving it loops
 * MovingSound; on arrival it plays StoppingSound and stores the resulting state in GatePref. Dust
 * spawns at both lower corners when a rise starts and when a fall ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryGateManagerScr : MonoBehaviour
{

    public enum Staters
    {
        Closed,
        Rising,
        Open,
        Falling
    }

    /// <summary>
    /// Needs at least two entries: [0] is the rise height and [1] the speed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public string GatePref;
    private Vector3 StartPos;
    private PlayerTrackingFunctions Trakingtong = new PlayerTrackingFunctions();

    public Component LeftDusterFab;
    public Vector3 LeftDusterOffset;
    public Component RightDusterFab;
    public Vector3 RightDusterOffset;

    public bool MakeRise;
    public bool MakeFall;

    public AudioClip MovingSound;
    public AudioClip StoppingSound;

    public Staters CurrState;

    // Use this for initialization
    void Start()
    {
        StartPos = transform.position;
        ObjectPool.CreatePool(LeftDusterFab);
        ObjectPool.CreatePool(RightDusterFab);
        // Computed once from the bounds before any boot move, so the dust always appears at the
        // closed position: 0.1 beyond each side, 0.12 above the bottom, and 0.01 forward on z.
        LeftDusterOffset = new Vector3(collider.bounds.min.x - 0.1f, collider.bounds.min.y + 0.12f, -0.01f);
        RightDusterOffset = new Vector3(collider.bounds.max.x + 0.1f, collider.bounds.min.y + 0.12f, -0.01f);
        // A missing key reads 0, so the gate opens unless the pref is exactly 1.
        if (PlayerPrefs.GetInt(GatePref) != 1)
        {
            OpenedBootM();
        }
        else
        {
            ClosedBootM();
        }
    }

	// Update is called once per frame
	void Update () 
    {
        TestingM();
        switch (CurrState)
        {
            case Staters.Closed:
                
                break;
            case Staters.Rising:
                RisingM();
                break;
            case Staters.Open:
                
                break;
            case Staters.Falling:
                FallingM();
                break;
        }
	}

    private void TestingM()
    {
        // Each flag is cleared after use so it acts once. If both are set in the same frame, the
        // rise runs last and wins.
        if (MakeFall == true)
        {
            MakeFallM();
            MakeFall = false;
        }
        if (MakeRise == true)
        {
            MakeRiseM();
            MakeRise = false;
        }
    }

    private void FallingM()
    {
        // Arrival is detected once y is at or below the start height. GatePref 1 then makes the
        // next Start boot closed.
        if (transform.position.y <= StartPos.y)
        {
            PlayerPrefs.SetInt(GatePref,1);
            SpawnDustersM();
            ClosedBoot2M();
        }
        else
        {
            transform.Translate(transform.up * -Values[1].ParamValue * Time.deltaTime);
            // The loop restarts only if nothing is playing, so it is not retriggered every frame.
            if (audio.isPlaying == false)
            {
                Trakingtong.PlayLoopedOnSpecific(audio, MovingSound);
            }
        }
    }

    public void MakeFallM()
    {
        CurrState = Staters.Falling;
    }

    private void RisingM()
    {
        // Example: a start y of 2 and height 3 stop the rise at y 5 or above, and OpenedBoot2M
        // then snaps the gate to the exact open position.
        if (transform.position.y >= StartPos.y+Values[0].ParamValue)
        {
            PlayerPrefs.SetInt(GatePref, 0);
            OpenedBoot2M();
        }
        else
        {
            transform.Translate(transform.up*Values[1].ParamValue*Time.deltaTime);
            if (audio.isPlaying == false)
            {
                Trakingtong.PlayLoopedOnSpecific(audio, MovingSound);
            }
        }
    }

    public void MakeRiseM()
    {
        SpawnDustersM();
        CurrState = Staters.Rising;
    }
    
    /// <summary>
    /// Boot variants stop sound without playing StoppingSound; the 2 variants used on arrival also
    /// play it.
    /// </summary>
    private void ClosedBootM()
    {
        if (audio.isPlaying == true)
        {
            Trakingtong.AuSourceStopper(audio);
        }

        CurrState = Staters.Closed;
    }

    private void ClosedBoot2M()
    {
        if (audio.isPlaying == true)
        {
            Trakingtong.AuSourceStopper(audio);
        }

        Trakingtong.PlayOneShotOnSpecific(audio, StoppingSound);
        CurrState = Staters.Closed;
    }

    private void OpenedBootM()
    {
        if (audio.isPlaying == true)
        {
            Trakingtong.AuSourceStopper(audio);
        }

        // Snaps to the open position with no movement, for a gate already opened earlier.
        transform.position = StartPos + transform.up*Values[0].ParamValue;
        CurrState = Staters.Open;
    }

    private void OpenedBoot2M()
    {
        if (audio.isPlaying == true)
        {
            Trakingtong.AuSourceStopper(audio);
        }

        Trakingtong.PlayOneShotOnSpecific(audio, StoppingSound);
        transform.position = StartPos + transform.up * Values[0].ParamValue;
        CurrState = Staters.Open;
    }

    private void SpawnDustersM()
    {
        // Both dust effects use the world positions fixed in Start.
        ObjectPool.Spawn(LeftDusterFab, LeftDusterOffset);
        ObjectPool.Spawn(RightDusterFab, RightDusterOffset); 
    }
}
