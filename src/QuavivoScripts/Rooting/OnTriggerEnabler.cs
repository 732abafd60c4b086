/*
 * When a collider tagged Player enters this object's 3D trigger, every object in ToEnable is
 * activated. SingleUse then deactivates this GameObject so the trigger fires once, while MultiUse
 * leaves it armed.
 */
using UnityEngine;



public class OnTriggerEnabler : MonoBehaviour
{
    public GameObject[] ToEnable;

    public enum UseType
    {
        SingleUse,
        MultiUse,
    };

    public UseType Use;

    void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player")
        {
            for (int i = 0; i < ToEnable.Length; i++)
            {
                ToEnable[i].SetActive(true);
            }
            CheckUseTypeM();
        }
    }

    private void CheckUseTypeM()
    {
        switch (Use)
        {
            case UseType.SingleUse:
                this.gameObject.SetActive(false);
                break;
            case UseType.MultiUse:
                break;
        }
    }
}
