/*
 * Purchase flows as seen from the UI. In the home shop, an unpaid "full" purchase changes nothing,
 * and a paid one unlocks the full game and removes ads. In a level, a locked thermometer style
 * opens the mini shop; there a paid purchase unlocks the tools pack only and an unpaid one keeps
 * the style locked. StoreAnswersPaid chooses the store's answer before the scene starts.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void UnpaidPurchaseUnlocksNothing()
    {
        Start("HomePage");
        Play("wait 6\nclick btn_shop\nwait 1\nclick btn_full\nwait 3");
        Assert.False(UnlockManager.instance.isFullUnlocked);
        // No prefs entry is written under the full-game purchase id.
        Assert.False(PlayerPrefs.HasKey(AppConfigs.Iapid_Full));
        Assert.False(PluginManager.Instance.IsAdRemovedByIAP);
        // No block layer is left on screen after the failed purchase.
        Assert.Null(Find("BlockLayer(Clone)"));
    }

    [Fact]
    public void PaidPurchaseUnlocksTheFullGame()
    {
        PluginManager.Instance.StoreAnswersPaid = true;
        Start("HomePage");
        Play("wait 6\nclick btn_shop\nwait 1\nclick btn_full\nwait 3");
        Assert.True(UnlockManager.instance.isFullUnlocked);
        Assert.True(PluginManager.Instance.IsAdRemovedByIAP);
    }
}

public class MiniShopTests : GameTest
{
    /// <summary>
    /// Reaches the thermometer's style choices, picks the locked Style3 and presses unlock.
    /// </summary>
    const string OpenLockedStyle = "wait 13\ndrag Thermometer Armpit\nwait 2.5\nclick Style3\nwait 1\nclick btn_unlock\nwait 3";

    [Fact]
    public void LockedToolOpensTheMiniShopAndUnpaidKeepsItLocked()
    {
        Start("Level1");
        Play(OpenLockedStyle);
        Assert.NotNull(Find("MiniShop(Clone)"));
        Assert.True(UnlockManager.instance.Islocked(UnlockManager.UnLockTime.UnLockOnce, "thermometer_3", MiniShopController.ShopType.Tools));
        // The Lock clone under Style3 is still there, so the style still shows as locked.
        Assert.NotNull(Find("Style3/Lock(Clone)"));
    }

    [Fact]
    public void PaidMiniShopUnlocksTheTools()
    {
        PluginManager.Instance.StoreAnswersPaid = true;
        Start("Level1");
        Play(OpenLockedStyle);
        Assert.True(UnlockManager.instance.isToolsUnlocked);
        // The mini shop's purchase sets the tools pack only, not the full game.
        Assert.False(UnlockManager.instance.isFullUnlocked);
    }
}
