// Stand-in for the AppsFlyer SDK: an attribution service, not rebuilt. Each call is logged as one
// line and nothing is sent.
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppID(string appID) { Debug.Log("AppsFlyer setAppID: " + appID); }

    public static void init(string devKey) { Debug.Log("AppsFlyer init"); }
}
