/*
 * Starts the shared resource preload and, when it finishes, sends an event named after the active
 * scene; subclasses may override PreLoadComplete.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BasePageManager : MonoBehaviour
{
	public void StartPreLoad()
	{
		PreLoadResourcesManager.Instance.StartPreLoad (PreLoadComplete);
	}

	protected virtual void PreLoadComplete()
	{
		EventHelper.sendEventByScene (SceneManager.GetActiveScene ().name);
	}
}
