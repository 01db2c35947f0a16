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
        Assert.False(PlayerPrefs.HasKey(AppConfigs.Iapid_Full));
        Assert.False(PluginManager.Instance.IsAdRemovedByIAP);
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
