// Stand-in for the native SDK bridge's analytics events (ads/billing/network/analytics SDK): records them, sends nothing.
using System.Collections.Generic;

public static class EventHelper
{
    public static readonly List<string> SentSceneEvents = new List<string>();

    public static void sendEventByScene(string sceneName)
    {
        SentSceneEvents.Add(sceneName);
    }
}
