/*
 * Bobs an object up and down between its starting height and a point OffsetY above it, at Speed
 * units per second, switching direction when it passes either end.
 */
using UnityEngine;

public class SeaMoverScr : MonoBehaviour
{
    float BaseY;
    public float OffsetY;
    public float Speed;

    public enum Staters
    {
        Rising = 1,
        Downing = 2,
    }
    public Staters CurrState;
    
	void Start ()
    {
        //Storing the base y
        BaseY = transform.position.y;
        //Calculating its supposed final pos
        OffsetY = (transform.position.y + OffsetY);
        //Entering first state
        CurrState = Staters.Rising;
	}
	
	void Update ()
    {
        switch (CurrState)
        {
            case Staters.Rising:
                // The check runs before the move, so the object can pass the top by one frame's
                // step before turning. Translate moves in local space by default.
                if (transform.position.y <= OffsetY)
                {
                    transform.Translate(Vector3.up * Speed * Time.deltaTime);
                }
                else
                {
                    CurrState = Staters.Downing;
                }
                break;

            case Staters.Downing:
                if (transform.position.y >= BaseY)
                {
                    transform.Translate(Vector3.down * Speed * Time.deltaTime);
                }
                else
                {
                    CurrState = Staters.Rising;
                }
                break;
        }
	}
}
