/// <summary>
/// Holds the in-app purchase product identifiers for the full version, the tools unlock, the levels
/// unlock and ad removal.
/// </summary>
public static class AppConfigs
{
	public const string Iapid_Full = "com.ninja.cheerleadersrevenge.fullversion";
	public const string Iapid_Tools = "com.ninja.cheerleadersrevenge.unlocktools";
	public const string Iapid_Levels = "com.ninja.cheerleadersrevenge.unlocklevels";
	public const string Iapid_Ads = "com.ninja.cheerleadersrevenge.removeads";
}
