/// <summary>
/// Calls each group's Register in a fixed order: prefabs first, then the start, map and five level
/// scene builders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Prefabs.Register();
        StartScenes.Register();
        MapScenes.Register();
        Level1Scene.Register();
        Level2Scene.Register();
        Level3Scene.Register();
        Level4Scene.Register();
        Level5Scene.Register();
    }
}
