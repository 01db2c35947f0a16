/*
 * Holds the player's purchased unlocks as a lazily created singleton backed by PlayerPrefs.
 * loadData reads the four flags into fields; each property setter writes its key as 1 or 0 and
 * saves at once. Islocked answers whether an item is locked, checking the full unlock, then the
 * unlock for the item's shop type, then a per-item key that is either a permanent flag or a
 * timestamp good for 24 hours. SaveUnlock writes those per-item keys, and isLevelLocked applies
 * the check to level scenes.
 */
using UnityEngine;
using System;

public class UnlockManager
{
    public enum UnLockTime
    {
        None,
        UnLockOnce,
        UnLockInTime
    }
	private static UnlockManager m_instance;
	private bool m_isFullUnlocked;
	private bool m_isToolsUnlocked;
	private bool m_isLevelsUnlocked;
	private bool m_isAdsUnlocked;

	public const string EVENT_UNLOCK_TOOLS = "event_unlock_tools";
	public const string EVENT_UNLOCK_LEVELS = "event_unlock_levels";
	public const string EVENT_UNLOCK_ADS = "event_unlock_ads";
	public const string EVENT_UNLOCK_FULL = "event_unlock_full";

	/// <summary>
	/// Each setter saves PlayerPrefs immediately, so the value survives a crash or quit right after
	/// purchase.
	/// </summary>
	public bool isFullUnlocked
	{
		get { return m_isFullUnlocked; }
		set
		{
			m_isFullUnlocked = value;
			if (m_isFullUnlocked) PlayerPrefs.SetInt (AppConfigs.Iapid_Full, 1);
			else PlayerPrefs.SetInt (AppConfigs.Iapid_Full, 0);
			PlayerPrefs.Save ();
		}
	}

	public bool isToolsUnlocked
	{
		get { return m_isToolsUnlocked; }
		set 
		{
			m_isToolsUnlocked = value;
			if (m_isToolsUnlocked) PlayerPrefs.SetInt(AppConfigs.Iapid_Tools,1);
			else PlayerPrefs.SetInt(AppConfigs.Iapid_Tools,0);
			PlayerPrefs.Save ();
		}
	}

	public bool isLevelsUnlocked
	{
		get { return m_isLevelsUnlocked; }
		set
		{
			m_isLevelsUnlocked = value;
			if (m_isLevelsUnlocked) PlayerPrefs.SetInt(AppConfigs.Iapid_Levels,1);
			else PlayerPrefs.SetInt(AppConfigs.Iapid_Levels,0);
			PlayerPrefs.Save ();
		}
	}
		
	public bool isAdsUnlocked
	{
		get { return m_isAdsUnlocked; }
		set
		{
			m_isAdsUnlocked = value;
			if (m_isAdsUnlocked) PlayerPrefs.SetInt(AppConfigs.Iapid_Ads,1);
			else PlayerPrefs.SetInt(AppConfigs.Iapid_Ads,0);
			PlayerPrefs.Save ();
		}
	}

	public static UnlockManager instance
	{
		get 
		{
			if (m_instance == null) m_instance = new UnlockManager ();
			return m_instance;
		}
	}

	private UnlockManager()
	{

	}

	/// <summary>
	/// Writes the fields directly instead of going through the setters, so loading never writes
	/// back to PlayerPrefs.
	/// </summary>
	public void loadData()
	{
		m_isFullUnlocked = PlayerPrefs.GetInt (AppConfigs.Iapid_Full, 0) == 1 ? true : false; 
		m_isToolsUnlocked = PlayerPrefs.GetInt (AppConfigs.Iapid_Tools, 0) == 1 ? true : false; 
		m_isLevelsUnlocked = PlayerPrefs.GetInt (AppConfigs.Iapid_Levels, 0) == 1 ? true : false; 
		m_isAdsUnlocked = PlayerPrefs.GetInt (AppConfigs.Iapid_Ads, 0) == 1 ? true : false; 
	}

	/// <summary>
	/// An empty or null lockId counts as unlocked; with UnLockTime.None and a non-empty id the item
	/// is always locked.
	/// </summary>
	public bool Islocked(UnLockTime unlockTime, string lockId, MiniShopController.ShopType shopType)
    {
		if (m_isFullUnlocked)
			return false;
		
		if (shopType == MiniShopController.ShopType.Levels && m_isLevelsUnlocked) 
			return false;
		
		if (shopType == MiniShopController.ShopType.Tools && m_isToolsUnlocked) 
			return false;
		
		if (string.IsNullOrEmpty(lockId))
			return false;
		
		if (unlockTime == UnLockTime.UnLockOnce)
        {
			if (PlayerPrefs.GetInt(lockId,0) == 1)
				return false;
		}
        else if (unlockTime == UnLockTime.UnLockInTime)
        {
			if (PlayerPrefs.HasKey(lockId))
            {
				// Throws FormatException if the stored string is not a number.
				long tempTicks = Int64.Parse(PlayerPrefs.GetString(lockId));
				// Ticks are 100 nanosecond units, so times 1e-7 gives seconds and /3600 gives
				// hours; a value saved 12 hours ago differs by 432,000,000,000 ticks, which gives
				// 12 hours and reads as unlocked.
				float hours = (DateTime.Now.Ticks - tempTicks) * 1.0f * 1e-7f  / 3600;
				if (hours < 24.0f)
					return false;
			}
		}

		return true;
	}
	
	/// <summary>
	/// Once-unlocks store 1; timed unlocks store the current tick count as text, which Islocked
	/// compares against a 24 hour window; None or an empty id writes nothing.
	/// </summary>
	public void SaveUnlock(UnLockTime unlockTime, string lockId)
    {
		if (!string.IsNullOrEmpty(lockId))
        { 
			if (unlockTime == UnLockTime.UnLockOnce)
            {
				PlayerPrefs.SetInt(lockId,1);
				PlayerPrefs.Save();
			}
            else if (unlockTime == UnLockTime.UnLockInTime)
            {
				PlayerPrefs.SetString(lockId,DateTime.Now.Ticks.ToString());
				PlayerPrefs.Save();
			}
		}
	}

	public bool isLevelLocked(int levelId)
	{
		// Levels below MaxAvailableId are always open; for example with MaxAvailableId 3, level 2
		// is open and level 3 checks the key LevelScenes[2].
		if (levelId < GameData.Instance.MaxAvailableId)
			return false;
		
		return Islocked(UnLockTime.UnLockOnce, MySceneManager.LevelScenes[levelId - 1], MiniShopController.ShopType.Levels);
	}
}
