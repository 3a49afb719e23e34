// Stands in for the ad network behind AdCentral: it logs the placement and shows nothing.
using UnityEngine;

public static class AdCentral
{
    public static void ShowAd(string placement)
    {
        Debug.Log("AdCentral.ShowAd " + placement);
    }
}
