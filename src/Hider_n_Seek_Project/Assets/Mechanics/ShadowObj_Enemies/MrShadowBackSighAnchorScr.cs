/*
 * Keeps a child marker on the side its parent sprite faces. When FlipX and the sign of local x
 * disagree, x is mirrored and the tilt is set to -45 or 45 degrees. Matching sides leave it
 * untouched, so the swap happens once per facing change.
 */
using UnityEngine;

public class MrShadowBackSighAnchorScr : MonoBehaviour {

    private tk2dSprite MrSpritter;
    // Use this for initialization
	void Start () {
        MrSpritter = GetComponentInParent<tk2dSprite>();
	}

    // Update is called once per frame
	void Update () {
        PosAndRottHandlerM();
	}
    void PosAndRottHandlerM(){
        bool MrTrue = true;
        Vector3 MrP = transform.localPosition;
        bool MrBool = MrSpritter.FlipX;
        if (!MrBool)
        {
            if (MrP.x >= 0f)
            {
                MrP = new Vector3(-MrP.x, MrP.y, MrP.z);
                transform.localRotation = Quaternion.Euler(0f, 0f, -45f);
                transform.localPosition = MrP;
            }
        }
        else if(MrBool == MrTrue){
            if (MrP.x < 0f)
            {
                MrP = new Vector3(-MrP.x, MrP.y, MrP.z);
                transform.localRotation = Quaternion.Euler(0f, 0f, 45f);
                transform.localPosition = MrP;
            }
        }
    }
}
