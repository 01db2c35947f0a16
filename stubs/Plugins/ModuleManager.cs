// Stand-in for the native SDK bridge's module tracker (ads/billing/network/analytics SDK): records modules entered.
using System.Collections.Generic;

public class ModuleManager
{
    static ModuleManager s_instance;

    public static ModuleManager Instance => s_instance ?? (s_instance = new ModuleManager());

    public readonly List<(string module, bool showAds)> EnteredModules = new List<(string module, bool showAds)>();

    public void EnterModule(string module, bool showAds)
    {
        EnteredModules.Add((module, showAds));
    }
}
