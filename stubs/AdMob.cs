// Stands in for the AdMob ad service: it only logs.
using UnityEngine;

public static class AdMob
{
    public static void RemoveAds() => Debug.Log("AdMob: ads removed");
}
