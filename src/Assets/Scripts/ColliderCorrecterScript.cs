/*
 * Moves the centres of the object's capsule and box colliders to one of two saved sets, depending
 * on which side of the object the player is. The player is found by name and looked up again
 * whenever the reference is missing.
 */
using UnityEngine;

public class ColliderCorrecterScript : MonoBehaviour
{
    public Vector3 Collider1Left;
    public Vector3 Collider2Left;
    public Vector3 Collider1Right;
    public Vector3 Collider2Right;
    public GameObject PlayerGamer;
    void Start()
    {
        PlayerGamer = GameObject.Find("Main Character(Clone)");
    }

    void Update()
    {
        if (PlayerGamer == null)
        {
            PlayerGamer = GameObject.Find("Main Character(Clone)");
        }
        // When the player is at exactly the same x, neither branch runs and the colliders keep
        // their last centres.
        if (PlayerGamer.transform.position.x > transform.position.x)
        {
            GetComponent<CapsuleCollider>().center = new Vector3(Collider1Right.x, Collider1Right.y, Collider1Right.z);
            GetComponent<BoxCollider>().center = new Vector3(Collider2Right.x, Collider2Right.y, Collider2Right.z);
        }
        if (PlayerGamer.transform.position.x < transform.position.x)
        {
            GetComponent<CapsuleCollider>().center = new Vector3(Collider1Left.x, Collider1Left.y, Collider1Left.z);
            GetComponent<BoxCollider>().center = new Vector3(Collider2Left.x, Collider2Left.y, Collider2Left.z);
        }
    }
}
