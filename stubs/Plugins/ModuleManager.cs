// Stand-in for the native SDK bridge's module tracker (ads/billing/network/analytics SDK): entering a module does nothing.
public class ModuleManager
{
    static ModuleManager s_instance;

    public static ModuleManager Instance => s_instance ?? (s_instance = new ModuleManager());

    public void EnterModule(string module, bool showAds)
    {
    }
}
