// Stand-ins for the analytics and ads SDKs: each call is logged; nothing is sent and no ad is shown.
using UnityEngine;

public class TJSDKBase
{
    public static readonly TJSDKBase Instance = new TJSDKBase();

    public void AnalyzeFinishLevel(string levelId)
    {
        Debug.Log("Analytics: FinishLevel " + levelId);
    }
}

public static class TJAds
{
    public class Param { }

    public static void ShowNormal(Param param)
    {
        Debug.Log("Ads: interstitial asked for");
    }
}
