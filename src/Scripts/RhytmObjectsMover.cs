/*
 * Slides this object horizontally, opposite to the direction the button sequence manager reports,
 * within OffsetX of its starting x. When the manager is idle, it moves the object back toward the
 * base object's x. Movement is at MoveSpeed units per second, using Translate in the object's
 * local space.
 */
using UnityEngine;

public class RhytmObjectsMover : MonoBehaviour
{

    public ButtonsSequenceManager Guider;
    public float OffsetX;
    float InitialPos;

    float MinX;
    float MaxX;
    public float MoveSpeed;

    public GameObject BaseObjt;

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Use this for initialization
    void Start()
    {
        // The idle rest position is the base object's starting x, not this object's own start.
        InitialPos = BaseObjt.transform.position.x;

        // The limits are fixed at Start around the starting x; for example, start 3 and OffsetX 1
        // allow 2..4. The check runs before each step, so the object can pass a limit by one
        // frame's movement.
        MinX = transform.position.x - OffsetX;
        MaxX = transform.position.x + OffsetX;

        
    }

    // Update is called once per frame
    void Update()
    {
        MoverMethod1();
    }

    void MoverMethod1()
    {
        switch (Guider.Going)
        {
            case ButtonsSequenceManager.Directions.GoingRight:
                {
                    if (transform.position.x > MinX)
                    {
                        transform.Translate((Vector3.left * MoveSpeed) * Time.deltaTime);
                    }
                }
                break;

            case ButtonsSequenceManager.Directions.GoingLeft:
                {
                    if (transform.position.x < MaxX)
                    {
                        transform.Translate((Vector3.right * MoveSpeed) * Time.deltaTime);
                    }
                }
                break;

            case ButtonsSequenceManager.Directions.Idle:
                {
                    // The 0.02 dead zone on each side keeps the object from hunting back and forth
                    // once it is near the rest point.
                    if (transform.position.x < InitialPos-0.02f)
                    {
                        transform.Translate((Vector3.right * MoveSpeed) * Time.deltaTime);
                    }
                    else if (transform.position.x > InitialPos+0.02f)
                    {
                        transform.Translate((Vector3.left * MoveSpeed) * Time.deltaTime);
                    }
                }
                break;
        }
    }
}
