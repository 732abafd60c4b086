/*
 * Collider on a meatball: when it hits a floor, platform or back-plane tag, it reflects the
 * referenced ball's rigidbody velocity about the contact normal, but only in RigidbodyAndBounce
 * mode; JustRigidbody leaves the physics alone.
 */
using UnityEngine;

public class MeatBallBouncerScr : MonoBehaviour
{
    [SerializeField]
    private PicaMeatBallScr BallSct;
    void OnCollisionEnter(Collision Detektor)
    {
        if (Detektor.collider.tag == "Floor"
            || Detektor.collider.tag == "Platform"
            || Detektor.collider.tag == "BackPlane"
            || Detektor.collider.tag == "BackPlatform")
        {
            switch (BallSct.MoveType)
            {
                case PicaMeatBallScr.MoveTyper.JustRigidbody:
                    break;
                case PicaMeatBallScr.MoveTyper.RigidbodyAndBounce:
                    Rigidbody MuzzFizz = BallSct.rigidbody;
                    MuzzFizz.velocity = Vector3.Reflect (MuzzFizz.velocity, Detektor.contacts[0].normal);
                    break;
            }
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Pinned to its parent's origin every frame so it keeps following the ball.
        transform.localPosition = Vector3.zero;
    }
}
