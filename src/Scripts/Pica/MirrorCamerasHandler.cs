/*
 * Switches between two cameras by the player's side of this object. At or right of its x, the
 * right camera is enabled at HiValue depth and the left one disabled at LowValue; left of it, the
 * reverse. The player lookup is retried each frame until it succeeds.
 */
using UnityEngine;

public class MirrorCamerasHandler : MonoBehaviour
{
    private GameObject PlayerS;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    public int LowValue;
    public int HiValue;
    public Camera RightCamera;
    public Camera LeftCamera;
    void Update()
    {
        CamerasCullerControl();
    }
    private void CamerasCullerControl()
    {
        if (PlayerS == null)
        {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else
        {
            if (PlayerS.transform.position.x >= transform.position.x)
            {
                // The depth check means the swap runs only when the side changes, not every frame.
                if (RightCamera.depth != HiValue)
                {
                    LeftCamera.depth = LowValue;
                    LeftCamera.enabled = false;
                    RightCamera.depth = HiValue;
                    RightCamera.enabled = true;
                }
            }
            else
            {
                if (RightCamera.depth != LowValue)
                {
                    LeftCamera.depth = HiValue;
                    LeftCamera.enabled = true;
                    RightCamera.depth = LowValue;
                    RightCamera.enabled = false;
                }
            }
        }
    }
}
