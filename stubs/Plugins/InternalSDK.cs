// Stand-in for the native SDK bridge's dialog service (ads/billing/network/analytics SDK): prints the alert.
using UnityEngine;

public class InternalSDK
{
    public void popAlertDialog(string message)
    {
        Debug.Log("Alert: " + message);
    }
}
