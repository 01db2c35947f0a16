/*
 * Progress and unlock rules checked straight on GameData and UnlockManager, with no scene loaded.
 * They cover the first-run flag, completion counting that survives a reload, single-item unlocks,
 * pack flags, 24-hour timed unlocks and level locks relative to MaxAvailableId.
 */
using System;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void FirstRunStartsAtLevelOneWithNothingComplete()
    {
        Assert.True(GameData.Instance.isFirstRun());
        GameData.Instance.initGameData();
        // initGameData ends the first run, and starts progress at level 1 with no completions.
        Assert.False(GameData.Instance.isFirstRun());
        Assert.Equal(1, GameData.Instance.MaxAvailableId);
        Assert.Equal(0, GameData.Instance.LevelCompleteTimes);
    }

    [Fact]
    public void CompletionsAreCountedAndKeptButResetIsNot()
    {
        GameData.Instance.completeLevel(1);
        GameData.Instance.completeLevel(2);
        // The test expects this call with a second argument of 0 to leave the count at 2.
        GameData.Instance.completeLevel(1, 0);
        EngineHost.Reset();
        // Resetting the host and reloading shows the count of 2 is read back from the saved data.
        GameData.Instance.loadDatas();
        Assert.Equal(2, GameData.Instance.LevelCompleteTimes);
    }

    [Fact]
    public void NamedItemsAreLockedUntilBought()
    {
        var unlock = UnlockManager.instance;
        Assert.True(unlock.Islocked(UnlockManager.UnLockTime.UnLockOnce, "lipgloss_5", MiniShopController.ShopType.Tools));
        Assert.False(unlock.Islocked(UnlockManager.UnLockTime.UnLockOnce, "", MiniShopController.ShopType.Tools));
        // Saving the single name unlocks just that item.
        unlock.SaveUnlock(UnlockManager.UnLockTime.UnLockOnce, "lipgloss_5");
        Assert.False(unlock.Islocked(UnlockManager.UnLockTime.UnLockOnce, "lipgloss_5", MiniShopController.ShopType.Tools));
    }

    [Fact]
    public void PacksOpenTheirOwnKindAndFullOpensAll()
    {
        var unlock = UnlockManager.instance;
        unlock.isToolsUnlocked = true;
        // A pack flag opens only its own ShopType: tools open a Tools item but not a Levels item,
        // and the other way round. The full flag opens both.
        Assert.False(unlock.Islocked(UnlockManager.UnLockTime.UnLockOnce, "a", MiniShopController.ShopType.Tools));
        Assert.True(unlock.Islocked(UnlockManager.UnLockTime.UnLockOnce, "a", MiniShopController.ShopType.Levels));
        unlock.isToolsUnlocked = false;
        unlock.isLevelsUnlocked = true;
        Assert.False(unlock.Islocked(UnlockManager.UnLockTime.UnLockOnce, "a", MiniShopController.ShopType.Levels));
        Assert.True(unlock.Islocked(UnlockManager.UnLockTime.UnLockOnce, "a", MiniShopController.ShopType.Tools));
        unlock.isLevelsUnlocked = false;
        unlock.isFullUnlocked = true;
        Assert.False(unlock.Islocked(UnlockManager.UnLockTime.UnLockOnce, "a", MiniShopController.ShopType.Tools));
        // Switched back off so the flag set here is not left on the instance.
        unlock.isFullUnlocked = false;
    }

    [Fact]
    public void TimedUnlockLastsTwentyFourHours()
    {
        var unlock = UnlockManager.instance;
        // The timed unlock is stored as DateTime ticks written as a string. 23 hours ago is inside
        // the 24-hour window, so the item is open; 25 hours ago is outside it, so the item is
        // locked.
        PlayerPrefs.SetString("a", (DateTime.Now - TimeSpan.FromHours(23)).Ticks.ToString());
        Assert.False(unlock.Islocked(UnlockManager.UnLockTime.UnLockInTime, "a", MiniShopController.ShopType.Tools));
        PlayerPrefs.SetString("a", (DateTime.Now - TimeSpan.FromHours(25)).Ticks.ToString());
        Assert.True(unlock.Islocked(UnlockManager.UnLockTime.UnLockInTime, "a", MiniShopController.ShopType.Tools));
    }

    [Fact]
    public void LevelsBelowTheFrontierAreOpenOthersNeedTheirUnlock()
    {
        GameData.Instance.setMaxAvailableId(3);
        var unlock = UnlockManager.instance;
        Assert.False(unlock.isLevelLocked(2));
        // With MaxAvailableId 3, level 2 is open but level 3 is locked, until a "Level3" unlock is
        // saved.
        Assert.True(unlock.isLevelLocked(3));
        unlock.SaveUnlock(UnlockManager.UnLockTime.UnLockOnce, "Level3");
        Assert.False(unlock.isLevelLocked(3));
    }
}
