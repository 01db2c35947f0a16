/// <summary>
/// Holds the name of the scene that was active before the most recent MySceneManager scene load.
/// </summary>
public static class SceneLoading
{
	public static string preSceneName;
}
