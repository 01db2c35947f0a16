// Stand-in for the native ads/billing/network SDK bridge: no ads are shown, purchases answer unpaid, restores find nothing.
using System;
using UnityEngine;

public class PluginManager
{
    const string AdRemovedKey = "IsAdRemovedByIAP";

    static PluginManager s_instance;

    public static PluginManager Instance => s_instance ?? (s_instance = new PluginManager());

    public static bool netAvailable => true;

    public InternalSDK internalSDk { get; } = new InternalSDK();

    public bool StoreAnswersPaid { get; set; }

    public bool IsAdRemovedByIAP
    {
        get { return PlayerPrefs.GetInt(AdRemovedKey, 0) == 1; }
        set
        {
            PlayerPrefs.SetInt(AdRemovedKey, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public event Action<string> OnPurchaseSuccessEvent;
    public event Action<string[]> OnRestoreQuerySuccessEvent;
    public event Action OnStartIapEvent;
    public event Action OnEndIapEvent;
    public event Action<string> OnRestoreSuccessEvent { add { } remove { } }
    public event Action<AdType> OnAdsShowHandler { add { } remove { } }
    public event Action<AdType> OnAdsRemoveHandler { add { } remove { } }

    public void PurchaseById(string iapId)
    {
        OnStartIapEvent?.Invoke();
        if (StoreAnswersPaid)
            OnPurchaseSuccessEvent?.Invoke(iapId);
        OnEndIapEvent?.Invoke();
    }

    public void RestoreAllPurchases()
    {
        OnRestoreQuerySuccessEvent?.Invoke(new string[0]);
    }

    public void AddNetworkCheckCallBack(Action<string> callback)
    {
        callback("available");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
