/*
 * Serializable holder that pairs each Gran Greg piece's GameObject with its script component
 * (head, torso, both arms, both legs, lance), so Unity shows them as one Inspector group.
 */
using UnityEngine;

[System.Serializable]
public class GrandGregPiecesHold {

    public GameObject GregHeadObj;
    public GranGregHead GregHeadScr;
    public GameObject GregTorsoObj;
    public GranGregTorso GregTorsoScr;
    public GameObject GregLeftArmObj;
    public GranGregArm GregLeftArmScr;
    public GameObject GregRightArmObj;
    public GranGregArm GregRightArmScr;
    public GameObject GregLeftLegObj;
    public GranGregLeg GregLeftLegScr;
    public GameObject GregRightLegObj;
    public GranGregLeg GregRightLegScr;
    public GameObject GregLanceObj;
    public GranGregLance GregLanceScr;
}
