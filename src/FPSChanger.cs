/*
 * Turns vsync off at start, so the frame rate set through ChangeFps takes effect.
 */
using UnityEngine;

public class FPSChanger : MonoBehaviour
{
    void Start()
    {
        QualitySettings.vSyncCount = 0;  // VSyncをOffにする
    }

    public void ChangeFps(int f)
    {
        Application.targetFrameRate = f;
    }
}
