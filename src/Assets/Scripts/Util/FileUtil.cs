using UnityEngine;

public static class FileUtil
{
	public static string streamingAssetPath
	{
		get { return (Application.platform == RuntimePlatform.Android ? "" : "file://") + Application.streamingAssetsPath + "/"; }
	}
}
