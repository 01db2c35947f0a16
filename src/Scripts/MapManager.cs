/*
 * Starts preloading and enters the map module, passing false when arriving from StoryPage and
 * otherwise true unless ads were removed by purchase.
 */
using UnityEngine;

public class MapManager : BasePageManager {
	// Use this for initialization
	protected virtual void Start () 
	{
		StartPreLoad ();
		if(SceneLoading.preSceneName == "StoryPage") {
			ModuleManager.Instance.EnterModule("comb1.0_map", false);
		} else {
			ModuleManager.Instance.EnterModule("comb1.0_map", !PluginManager.Instance.IsAdRemovedByIAP);
		}
	}

	protected override void PreLoadComplete ()
	{
		base.PreLoadComplete ();

	}
}
