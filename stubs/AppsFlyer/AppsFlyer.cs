// Stand-in for the AppsFlyer Unity SDK 4.x: nothing leaves the machine; init and each event are written to Debug.Log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    private static string appId = string.Empty;

    public static void setAppsFlyerKey(string key)
    {
    }

    public static void setAppID(string appleAppId)
    {
        appId = appleAppId;
    }

    public static void init(string devKey, string callbackObject)
    {
        Debug.Log("AppsFlyer init: app " + appId + ", callbacks to " + callbackObject);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        string values = eventValues == null ? string.Empty : string.Join(", ", eventValues.Select(pair => pair.Key + "=" + pair.Value));
        Debug.Log("AppsFlyer event " + eventName + " {" + values + "}");
    }
}
