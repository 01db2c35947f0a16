// Stand-in for the native SDK bridge's analytics events (ads/billing/network/analytics SDK): sends nothing.
public static class EventHelper
{
    public static void sendEventByScene(string sceneName)
    {
    }
}
