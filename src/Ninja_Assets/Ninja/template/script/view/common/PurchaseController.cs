/*
 * Connects purchase and restore buttons to PluginManager and turns its purchase events into
 * granted items and dialogs. Handlers are attached in OnEnable and detached in OnDisable, so
 * results only arrive while the component is enabled. A completed purchase and each id from a
 * restore query both go to CheckIapId, which subclasses override to grant the item.
 * OnProductRequestBegin and OnProductRequestEnd show and remove the BlockLayer around a request.
 */
using UnityEngine;

public class PurchaseController : SoundView {

    public void BuyByIapId(string iapId) {

        // In the Windows or macOS editor no store call is made. The id is fed to the restore-query
        // handler, so CheckIapId runs at once with no dialog or BlockLayer.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
        {
            var iapIds = new string[] { iapId };
            OnRestoreQuerySuccess(iapIds);
            return;
        }

        PluginManager.Instance.PurchaseById(iapId);
    }

    public void Restore() { 
        // With no network the restore is not started, and the user only sees an alert.
        if(PluginManager.netAvailable){
            PluginManager.Instance.RestoreAllPurchases();
        }else{
            PluginManager.Instance.internalSDk.popAlertDialog("Network is NOT available.");
        }
    }

    void OnEnable() 
    {
        PluginManager.Instance.OnPurchaseSuccessEvent += OnPurchaseSuccess;
        PluginManager.Instance.OnRestoreQuerySuccessEvent += OnRestoreQuerySuccess;
        PluginManager.Instance.OnRestoreSuccessEvent += OnRestoreSuccess;
        PluginManager.Instance.OnStartIapEvent += OnProductRequestBegin;
        PluginManager.Instance.OnEndIapEvent += OnProductRequestEnd;
    }

    void OnDisable() 
    {
        PluginManager.Instance.OnPurchaseSuccessEvent -= OnPurchaseSuccess;
        PluginManager.Instance.OnRestoreQuerySuccessEvent -= OnRestoreQuerySuccess;
        PluginManager.Instance.OnRestoreSuccessEvent -= OnRestoreSuccess;
        PluginManager.Instance.OnStartIapEvent -= OnProductRequestBegin;
        PluginManager.Instance.OnEndIapEvent -= OnProductRequestEnd;
    }

    protected virtual void OnPurchaseSuccess(string iapId)
    {
        Debug.Log("OnPurchaseSuccess");
        // The item is granted before the thank-you dialog appears and before the BlockLayer is
        // removed.
        CheckIapId(iapId);
        PluginManager.Instance.internalSDk.popAlertDialog("Thank you for your purchase.");
        BlockLayer.Remove();
    }

    void OnPurchaseFailed(string iapId)
    {
        PluginManager.Instance.internalSDk.popAlertDialog("Purchase failed.");
    }

    void OnPurchaseCancelled(string iapId)
    {
        PluginManager.Instance.internalSDk.popAlertDialog("Your purchase was canceled. No purchase was made and your account was not charged.");
    }

    void OnRestoreFailed(string iapId)
    {
        PluginManager.Instance.internalSDk.popAlertDialog("We have detected a problem restoring your purchases. No purchases were restored. Please check your device settings and storage and try again later..");
    }

    void OnRestoreQuerySuccess(string[] iapIds)
    {
        // A null or empty array grants nothing; otherwise CheckIapId runs once per entry, repeats
        // included.
        if (iapIds != null && iapIds.Length > 0)
        {
            for (var i = 0; i < iapIds.Length; i++)
            {
                var iapId = iapIds[i];
                CheckIapId(iapId);
            }
        }
    }

    /// <summary>
    /// Does nothing; restored ids reach CheckIapId through OnRestoreQuerySuccess.
    /// </summary>
    void OnRestoreSuccess(string iapId)
    {   
 
    }

    void OnRestoreCancelled(string iapId)
    {
        PluginManager.Instance.internalSDk.popAlertDialog("Sorry, restore transaction failed !");
    }

    void OnNoRestore()
    {
        PluginManager.Instance.internalSDk.popAlertDialog("Sorry! It looks like you haven't purchased anything yet.");
    }

    void OnProductRequestBegin()
    {
        BlockLayer.Show();
    }

    void OnProductRequestEnd()
    {
        Debug.Log("OnProductRequestEnd");
        BlockLayer.Remove(2);
    }

    void OnProductsNotReady()
    {
        PluginManager.Instance.internalSDk.popAlertDialog("Purchase not ready.");
    }

    /// <summary>
    /// Empty in the base class, so without an override purchases and restores grant nothing.
    /// </summary>
    protected virtual void CheckIapId(string iapId)
    {

    }

}
