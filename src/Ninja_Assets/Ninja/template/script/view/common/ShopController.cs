/*
 * A shop popup that links each optional purchase button to its product id, with optional restore
 * and close buttons. A press plays a click sound and starts the purchase through BuyByIapId.
 * CheckIapId maps a purchased product id to its unlock flag on UnlockManager and broadcasts the
 * matching unlock event.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShopController : PurchaseController
{
    public GameObject btnFull;
    public GameObject btnTools;
    public GameObject btnLevels;
    public GameObject btnAds;
    public GameObject btnRestore;
    public GameObject btnClose;

    private bool m_closing;

    public static void ShowShop(Transform parent)
    {
        PopUpManager.Instance.createView("PopView/Shop", parent);
    }

    protected override void Init()
    {
        playOpenSound();
        addBuyButton(btnFull, AppConfigs.Iapid_Full);
        addBuyButton(btnTools, AppConfigs.Iapid_Tools);
        addBuyButton(btnLevels, AppConfigs.Iapid_Levels);
        addBuyButton(btnAds, AppConfigs.Iapid_Ads);
        // Restore and close buttons may be absent on a given prefab, so unset ones are skipped.
        if (btnRestore != null)
        {
            EventTriggerListener.Get(btnRestore).OnDown += (go, eventData) =>
            {
                AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_ClickBtn);
                Restore();
            };
        }
        if (btnClose != null)
        {
            EventTriggerListener.Get(btnClose).OnDown += OnClickClose;
        }
    }

    protected void addBuyButton(GameObject btn, string iapId)
    {
        if (btn == null)
        {
            return;
        }
        // Each lambda captures its own iapId, so each button buys its own product.
        EventTriggerListener.Get(btn).OnDown += (go, eventData) =>
        {
            AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_ClickBtn);
            BuyByIapId(iapId);
        };
    }

    void OnClickClose(GameObject go, PointerEventData eventData)
    {
        if (m_closing)
        {
            return;
        }
        m_closing = true;
        playCloseSound();
        // Unregistered at once, so PopUpManager stops tracking the shop while it animates out.
        PopUpManager.Instance.removeView(transform);
        // With a view effect the effect hides the shop; without one the shop is destroyed
        // directly.
        if (viewEffect != null)
        {
            viewEffect.disAppear();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    protected override void CheckIapId(string iapId)
    {
        // The full pack and the ads product both set IsAdRemovedByIAP; the full pack sets only
        // isFullUnlocked, not the tools or levels flags.
        if (iapId == AppConfigs.Iapid_Full)
        {
            UnlockManager.instance.isFullUnlocked = true;
            PluginManager.Instance.IsAdRemovedByIAP = true;
            Messenger.Broadcast(UnlockManager.EVENT_UNLOCK_FULL);
        }
        else if (iapId == AppConfigs.Iapid_Tools)
        {
            UnlockManager.instance.isToolsUnlocked = true;
            Messenger.Broadcast(UnlockManager.EVENT_UNLOCK_TOOLS);
        }
        else if (iapId == AppConfigs.Iapid_Levels)
        {
            UnlockManager.instance.isLevelsUnlocked = true;
            Messenger.Broadcast(UnlockManager.EVENT_UNLOCK_LEVELS);
        }
        else if (iapId == AppConfigs.Iapid_Ads)
        {
            // Ids that match none of the four products change nothing.
            UnlockManager.instance.isAdsUnlocked = true;
            PluginManager.Instance.IsAdRemovedByIAP = true;
            Messenger.Broadcast(UnlockManager.EVENT_UNLOCK_ADS);
        }
    }
}
