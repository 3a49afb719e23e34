using UnityEngine;

/// <summary>
/// While enabled, measures the frame time and shows it with the frame rate.
/// </summary>
public class FPSDisplay : MonoBehaviour
{
    private float m_FrameTime;

    private void Update()
    {
        m_FrameTime = Time.unscaledDeltaTime;
    }

    private void OnGUI()
    {
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height * 0.02f),
                  string.Format("{0:0.0} ms ({1:0} fps)", m_FrameTime * 1000.0f, 1.0f / m_FrameTime));
    }
}
