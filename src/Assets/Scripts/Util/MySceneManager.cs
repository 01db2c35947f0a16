/*
 * A lazily created scene switcher that survives scene loads. It broadcasts the replace-scene
 * event, and optionally the UI disappear event that UIButton listens for. It then loads the target
 * scene after an optional delay, recording the outgoing scene name in SceneLoading first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MySceneManager : MonoBehaviour
{
	private const string EVENT_REPLACE_SCENE = "event_replace_scene";
	private const string EVENT_UI_DISAPPEAR_EFFECT = "event_ui_disappear_effect";

	public static string[] LevelScenes = { "Level1", "Level2", "Level3", "Level4", "Level5" };

	private static MySceneManager m_instance;
	private Coroutine m_loadCoroutine;

	public static MySceneManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				GameObject go = new GameObject ("MySceneManager");
				DontDestroyOnLoad (go);
				m_instance = go.AddComponent<MySceneManager> ();
			}
			return m_instance;
		}
	}

	public void replaceSceneNoAds(string sceneName, bool uiEffect, float delay = 0)
	{
		Messenger.Broadcast (EVENT_REPLACE_SCENE);
		if (uiEffect)
			Messenger.Broadcast (EVENT_UI_DISAPPEAR_EFFECT);

		// A new request cancels a pending delayed load, so only the latest requested scene is
		// loaded.
		if (m_loadCoroutine != null)
			StopCoroutine (m_loadCoroutine);
		m_loadCoroutine = StartCoroutine (loadScene (sceneName, delay));
	}

	IEnumerator loadScene(string sceneName, float delay)
	{
		if (delay > 0)
			yield return new WaitForSeconds (delay);

		// Cleared before loading so that a later call does not try to stop this finished
		// coroutine.
		m_loadCoroutine = null;
		SceneLoading.preSceneName = SceneManager.GetActiveScene ().name;
		SceneManager.LoadScene (sceneName);
	}
}
