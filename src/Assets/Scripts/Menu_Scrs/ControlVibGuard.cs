/*
 * Once Starter is set while input is PcController, it waits SafeTime (0.5 s). It then runs the
 * tracking helper's controller-connected check once and clears Starter, so the check doesn't
 * repeat until Starter is set again.
 */
using UnityEngine;

public class ControlVibGuard : MonoBehaviour {
    Explore_Movement Explorer;
    public bool Starter;
    private bool SettedStart;
    private float MaxTime;
    private float SafeTime=0.5f;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    private void Start() {
        Explorer = GetComponent<Explore_Movement>();
    }

    void Update() {
        // If input changes during the wait, SettedStart stays true and the old deadline is kept.
        if ((Explorer.CurrentInput == Explore_Movement.InputType.PcController)&&(Starter)) {
            if (!SettedStart) {
                MaxTime = Time.time + SafeTime;
                SettedStart = true;
            } else {
                if (Time.time >= MaxTime) {
                    Explore_Movement.InputType ControllerInput = Explore_Movement.InputType.MouseAndKey;
                    Trackingtong.CheckIfControllerConnectedM(ref ControllerInput);
                    SettedStart = false;
                    Starter = false;
                }
            }
        }
    }
}
