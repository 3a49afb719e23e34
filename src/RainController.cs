/*
 * On wake this sets up Leanplum push messaging and iOS purchase tracking; on start it lets the
 * application keep running in the background.
 */
using UnityEngine;
using LeanplumSDK;

public class RainController : MonoBehaviour
{
    private const int maxRate = 50000;

    void Awake()
    {
        Leanplum.SetGcmSenderId(Leanplum.LeanplumGcmSenderId);
        Leanplum.RegisterForIOSRemoteNotifications();
        Leanplum.TrackIOSInAppPurchases();
    }

    void Start()
    {
            Application.runInBackground = true;
    }
}
