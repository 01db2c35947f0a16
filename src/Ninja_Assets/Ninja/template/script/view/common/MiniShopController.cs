/*
 * A shop variant with one unlock button that buys either the tools product or the levels product,
 * chosen by shopType.
 */
using UnityEngine;

public class MiniShopController : ShopController
{
    public enum ShopType
    {
        Tools,
        Levels
    }

    public ShopType shopType;
    public GameObject btnUnlock;

    public static void ShowMiniShop(ShopType type)
    {
        GameObject go = PopUpManager.Instance.createView("PopView/MiniShop", null);
        go.GetComponent<MiniShopController>().shopType = type;
    }

    protected override void Init()
    {
        base.Init();
        // The base Init also wires whichever standard shop buttons this prefab has, since
        // addBuyButton skips unset ones.
        addBuyButton(btnUnlock, shopType == ShopType.Tools ? AppConfigs.Iapid_Tools : AppConfigs.Iapid_Levels);
    }
}
