using UnityEngine;

/// <summary>
/// Waits in real time, so it runs on while Time.timeScale is 0.
/// </summary>
public class WaitForRealSeconds : CustomYieldInstruction
{
    private readonly float m_WaitUntil;

    public WaitForRealSeconds(float seconds)
    {
        m_WaitUntil = Time.realtimeSinceStartup + seconds;
    }

    public override bool keepWaiting
    {
        get { return Time.realtimeSinceStartup < m_WaitUntil; }
    }
}
