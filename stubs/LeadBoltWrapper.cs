// Stands in for the LeadBolt ad service: it only logs.
using UnityEngine;

public static class LeadBoltWrapper
{
    public static void DestroyAds() => Debug.Log("LeadBolt: ads removed");
}
