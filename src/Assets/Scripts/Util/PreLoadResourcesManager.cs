/*
 * Loads each path in resourcePaths from Resources and keeps the loaded objects, then runs the
 * callback one frame later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PreLoadResourcesManager : MonoBehaviour
{
	public string[] resourcePaths;

	private static PreLoadResourcesManager m_instance;
	/// <summary>
	/// Holding references stops Resources.UnloadUnusedAssets from freeing these assets.
	/// </summary>
	private List<UnityEngine.Object> m_resources = new List<UnityEngine.Object> ();

	public static PreLoadResourcesManager Instance
	{
		get
		{
			// AddComponent runs Awake immediately, and Awake sets m_instance before it is
			// returned.
			if (m_instance == null)
				new GameObject ("PreLoadResourcesManager").AddComponent<PreLoadResourcesManager> ();
			return m_instance;
		}
	}

	void Awake()
	{
		m_instance = this;
	}

	public void StartPreLoad(Action callback)
	{
		StartCoroutine (preLoad (callback));
	}

	IEnumerator preLoad(Action callback)
	{
		if (resourcePaths != null)
		{
			foreach (string path in resourcePaths)
			{
				UnityEngine.Object resource = Resources.Load<UnityEngine.Object> (path);
				// Paths that load nothing are skipped without an error.
				if (resource != null) m_resources.Add (resource);
			}
		}
		yield return null;

		if (callback != null) callback ();
	}
}
