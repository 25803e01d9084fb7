// Stand-in for the vehicle camera package's RCC_Camera: only ChangeCamera, which steps through its
// camera modes. Nothing is rendered.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public int modeCount = 3;
    public int cameraMode;

    public void ChangeCamera()
    {
        cameraMode = (cameraMode + 1) % modeCount;
        Debug.Log("RCC_Camera: camera mode " + cameraMode);
    }
}
