using UnityEngine;
#pragma warning disable 168
#pragma warning disable 219

///Script needs to be dabbed to every FIXED object and wall (including floor and ceiling of cave), other objects can not have this script, but must have their parallaxing script.
///FIXED object is an object which is not affected by paralllaxing, but is inside already parallaxed object. It is used, because other option for 
///moving objects to layers very far away (e.g. 50-100) works only with the version of Tk2d toolkit, where can be less than 32 layers.
///There would not be enough layers for this project (very little though). Solution is to move objects on one layer only (in Zet position)
///and to control their visibility by their position to camera. This script will still parallax them in X axis, but will give them
///full power in Y axis.
public class BackGroundMovement : MonoBehaviour
{
    public enum TypeOfMovementY
    {
        Fixed,
        Front,
        Back
    }
    public GameObject Playerote;
    public float Offsetter;
    private float CurrPosX;
    private float PrePos;
    private bool lefter;
    private bool righter;
    public float MoveSpeed;
    public float CurrPosYs;
    public float FixedY;
    private float StartingY;
    public float CameraOffsetY;
    public float ObjectOffsetY;
    public TypeOfMovementY MoverY;
    private float TemperY;
    private float DifferY = .002f;
    
    void Start()
    {
        StartingY = transform.position.y;
        CurrPosX = 0f;
        PrePos = 0f;
        // Requires an object named "Main Camera".
        Playerote = GameObject.Find("Main Camera");
        CurrPosX = Playerote.transform.position.x;
        PrePos = CurrPosX;
    }
    void Update()
    {
        ParallaxingMethodX();
        ParallaxingMethodY();

    }
    /// <summary>
    /// Once the camera has moved more than Offsetter from the last recorded position, moves
    /// opposite to it at MoveSpeed. PrePos updates only on movement, so small drifts add up until
    /// the threshold is crossed.
    /// </summary>
    void ParallaxingMethodX()
    {
        CurrPosX = Playerote.transform.position.x;
        if (CurrPosX < PrePos - Offsetter)
        {
            lefter = true;
            righter = false;
        }
        else if (CurrPosX > PrePos + Offsetter)
        {
            lefter = false;
            righter = true;
        }
        else if (CurrPosX > PrePos - Offsetter && CurrPosX < PrePos + Offsetter)
        {
            lefter = false;
            righter = false;
        }
        if (righter)
        {
            transform.Translate(Vector3.left * Time.deltaTime * MoveSpeed);
            PrePos = CurrPosX;
        }
        if (lefter)
        {
            transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed);
            PrePos = CurrPosX;
        }
    }
    //The metod moves position of objects, walls and floral layers to fit upper and lower bounds of camera, so backgrounds too.
    void ParallaxingMethodY()
    {
        CurrPosYs = Playerote.transform.position.y;
        switch (MoverY)
        {
            case TypeOfMovementY.Fixed:
                break;
            case TypeOfMovementY.Back:
// For objects and layers which are positioned behind wall positions.
// Goes +Time/-Cam (moves upwards correctly)
                if (CurrPosYs >= FixedY)
                {
                    // InverseLerp clamps to 0-1, so the shift never exceeds ObjectOffsetY. For
                    // example, FixedY 0, CameraOffsetY 10, ObjectOffsetY 2 and camera y 5 give
                    // StartingY + 1.
                    TemperY = StartingY + ObjectOffsetY * Mathf.InverseLerp(FixedY, FixedY + CameraOffsetY, CurrPosYs);
                }
                else if (CurrPosYs < FixedY)
                {
                    TemperY = StartingY - ObjectOffsetY * Mathf.InverseLerp(FixedY, FixedY - CameraOffsetY, CurrPosYs);
                }
                // Only Y is set, so the X translation done just before is kept.
                transform.position = new Vector3(transform.position.x, TemperY, transform.position.z);
                break;
            case TypeOfMovementY.Front:
// For objects and walls which are positioned in front of wall positions.
// Goes +Cam/-Time (moves Downwards correctly)
                if (CurrPosYs >= FixedY)
                {
                    // Same as Back with the signs swapped.
                    TemperY = StartingY - ObjectOffsetY * Mathf.InverseLerp(FixedY, FixedY + CameraOffsetY, CurrPosYs);
                }
                else if (CurrPosYs < FixedY)
                {
                    TemperY = StartingY + ObjectOffsetY * Mathf.InverseLerp(FixedY, FixedY - CameraOffsetY, CurrPosYs);
                }
                transform.position = new Vector3(transform.position.x, TemperY, transform.position.z);
                break;
        }
    }
}
