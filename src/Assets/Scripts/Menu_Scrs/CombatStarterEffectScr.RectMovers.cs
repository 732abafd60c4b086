using UnityEngine;

public partial class CombatStarterEffectScr : MonoBehaviour {
    //slides the rect left or right by the speed, per second
    private void RectXAdderM(ref Rect Recter, float Speed) {
        // Speed is per second, so 200 with a 0.02 s frame moves x by 4.
        Recter.x += Speed * Time.deltaTime;
    }

    private void RectXMakerM(ref Rect Recter, float ToX) {
        Recter.x = ToX;
    }
}
