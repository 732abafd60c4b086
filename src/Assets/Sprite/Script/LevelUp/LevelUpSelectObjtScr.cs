/*
 * Moves one level-up sprite between spots placed relative to the player and plays the animation
 * that matches its selection look. Each frame it recomputes its target from the player's current
 * position, eases toward it, and sets CurrPosState to the arrival state once within 0.005 on x and
 * y. The manager polls that state and writes new ones to start each move, and also sets
 * CurrSpriteState to pick the idle, selected or chosen animation. On reaching Quitted the object
 * deactivates itself, and enabling it again restarts it above its idle spot.
 */
using UnityEngine;

public class LevelUpSelectObjtScr : MonoBehaviour
{
    private GameObject PlayerS;
    public Vector3 IdlePos;
    public Vector3 ChosenPos;
    private Vector3 PlayerPos;
    public float MoveSpeed;
    public float OffscreenOffset;

    private tk2dSpriteAnimator Minator;
    public string IdleAnim;
    public string SelectedAnim;
    public string ChosenAnim;

    public SpriteStaters CurrSpriteState;
    public PosStaters CurrPosState;

    private void OnEnable()
    {
        if (PlayerS == null)
        {
            Minator = GetComponent<tk2dSpriteAnimator>();
            PlayerS = GameObject.FindWithTag("Player");
        }

        PlayerPos = PlayerS.transform.position;
        // Starts OffscreenOffset along world up from the idle spot, so GoingToStart brings it into
        // view.
        transform.position = PlayerPos + IdlePos + Vector3.up * OffscreenOffset;
        CurrSpriteState = SpriteStaters.Unselected;
        CurrPosState = PosStaters.GoingToStart;
    }

    void Update()
    {
        PlayerPos = PlayerS.transform.position;
        AnimsOnStateMakerM();

        switch (CurrPosState)
        {
            case PosStaters.GoingToStart: MoveToPosM(PlayerPos + IdlePos, PosStaters.AtStart); break;
            // The at-rest states keep calling the move, so the sprite follows the player while its
            // state stays the same.
            case PosStaters.AtStart: MoveToPosM(PlayerPos + IdlePos, PosStaters.AtStart); break;
            case PosStaters.ToChosen: MoveToPosM(PlayerPos + ChosenPos, PosStaters.AtChosen); break;
            case PosStaters.AtChosen: MoveToPosM(PlayerPos + ChosenPos, PosStaters.AtChosen); break;
            case PosStaters.LeavingFromStart: MoveToPosM(PlayerPos + IdlePos + Vector3.up * OffscreenOffset, PosStaters.Quitted); break;
            case PosStaters.LeavingFromChosen: MoveToPosM(PlayerPos + ChosenPos + Vector3.up * OffscreenOffset, PosStaters.Quitted); break;
            case PosStaters.Quitted: this.gameObject.SetActive(false); break;
        }
    } //Update

    private void AnimsOnStateMakerM()
    {
        switch (CurrSpriteState)
        {
            case SpriteStaters.Unselected: MakeMinatorPlay(IdleAnim); break;
            case SpriteStaters.Selected: MakeMinatorPlay(SelectedAnim); break;
            case SpriteStaters.Chosen: MakeMinatorPlay(ChosenAnim); break;
        }
    } //AnimsOnStateMakerM

    private void MakeMinatorPlay(string ToPlay)
    {
        if (!Minator.IsPlaying(ToPlay))
        {Minator.Play(ToPlay);}
    } //MakeMinatorPlay

    /// <summary>
    /// Each frame Lerp closes the fraction MoveSpeed of the remaining gap. Example: MoveSpeed 0.1
    /// and a gap of 1 leave 0.9^n after n frames, inside 0.005 after 51 frames; z is not checked.
    /// </summary>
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
    public enum SpriteStaters { Unselected, Selected, Chosen }
} //LevelUpSelectObjtScr
