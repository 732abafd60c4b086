/*
 * Moves the level-up letters sprite relative to an anchor object, using the same state steps,
 * easing and 0.005 arrival test as the icon mover but with no animation. The anchor can be set in
 * the inspector and falls back to the Player-tagged object. Unlike the icons, it starts right at
 * its idle spot instead of above it.
 */
using UnityEngine;

public class LevelUpSelectObjtScr2 : MonoBehaviour
{
    public GameObject AnchorObjt;
    public Vector3 IdlePos;
    public Vector3 ChosenPos;
    private Vector3 PlayerPos;
    public float MoveSpeed;
    public float OffscreenOffset;

    public PosStaters CurrPosState;

    private void OnEnable()
    {
        if (AnchorObjt == null)
        {AnchorObjt = GameObject.FindWithTag("Player");}

        PlayerPos = AnchorObjt.transform.position;
        transform.position = PlayerPos + IdlePos;
        CurrPosState = PosStaters.GoingToStart;
    }

    void Update()
    {
        // Read every frame, so targets track the anchor as it moves.
        PlayerPos = AnchorObjt.transform.position;

        switch (CurrPosState)
        {
            case PosStaters.GoingToStart: MoveToPosM(PlayerPos + IdlePos, PosStaters.AtStart); break;
            case PosStaters.AtStart: MoveToPosM(PlayerPos + IdlePos, PosStaters.AtStart); break;
            case PosStaters.ToChosen: MoveToPosM(PlayerPos + ChosenPos, PosStaters.AtChosen); break;
            case PosStaters.AtChosen: MoveToPosM(PlayerPos + ChosenPos, PosStaters.AtChosen); break;
            case PosStaters.LeavingFromStart: MoveToPosM(PlayerPos + IdlePos + Vector3.up * OffscreenOffset, PosStaters.Quitted); break;
            case PosStaters.LeavingFromChosen: MoveToPosM(PlayerPos + ChosenPos + Vector3.up * OffscreenOffset, PosStaters.Quitted); break;
            // Deactivating here lets OnEnable reset the position and state on the next activation.
            case PosStaters.Quitted: this.gameObject.SetActive(false); break;
        }
    } //Update

    private void MoveToPosM(Vector3 TargetPos, PosStaters StateToMake)
    {
        Vector3 MyPos = transform.position;
        if (MyPos.x >= (TargetPos.x - 0.005f) && MyPos.x <= (TargetPos.x + 0.005f) &&
            MyPos.y >= (TargetPos.y - 0.005f) && MyPos.y <= (TargetPos.y + 0.005f))
        {CurrPosState = StateToMake;}
        else
        {transform.position = Vector3.Lerp(MyPos, TargetPos, MoveSpeed);}
    }

    public enum PosStaters { GoingToStart, AtStart, ToChosen, AtChosen, LeavingFromStart, LeavingFromChosen, Quitted }
} //LevelUpSelectObjtScr2
