/*
 * Places one shared talk icon at a given object plus the offset chosen by size, and shows it. The
 * icon starts hidden.
 */
using UnityEngine;

public class ConvTalkIconManagerScr : MonoBehaviour {
    public GameObject TalkIcon;
    public Vector3 SmallOffset;
    public Vector3 MediumOffset;
    public Vector3 LargeOffset;

    void Start() {
        TalkIconDisablerM();
    }

    /// <summary>
    /// Offset values outside the three cases leave the icon where it is but still show it.
    /// </summary>
    public void ActivateIconAtM(GameObject BaseObjt, DialogScript.TalkIconOffsets Offset) {
        switch (Offset) {
            case DialogScript.TalkIconOffsets.Small:
                TalkIcon.transform.position = BaseObjt.transform.position + SmallOffset;
                break;
            case DialogScript.TalkIconOffsets.Medium:
                TalkIcon.transform.position = BaseObjt.transform.position + MediumOffset;
                break;
            case DialogScript.TalkIconOffsets.Large:
                TalkIcon.transform.position = BaseObjt.transform.position + LargeOffset;
                break;
        }
        // SetActive is called only when the icon is hidden, so repeated calls don't re-toggle it.
        if (!TalkIcon.activeInHierarchy) TalkIcon.SetActive(true);
    }

    public void TalkIconDisablerM() {
        if (TalkIcon.activeInHierarchy) TalkIcon.SetActive(false);
    }
}
