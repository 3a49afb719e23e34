using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Counts the power-up ad watches and sends the count off as a custom analytics event.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
    private static AnalyticsManager instance;
    public static AnalyticsManager Instance { get { return instance; } }

    private int m_PowerUpWatches;

    private void Awake()
    {
        instance = this;
    }

    public void IncrementPowerUpWatches()
    {
        m_PowerUpWatches++;
    }

    public void SendOffPowerUpVideos()
    {
        Analytics.CustomEvent("PowerUpVideos", new Dictionary<string, object>
        {
            { "watches", m_PowerUpWatches }
        });
    }
}
