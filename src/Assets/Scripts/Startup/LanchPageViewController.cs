/*
 * Runs the launch scene: it loads saved game data and unlock state, marks ads as removed if the
 * player owns the full or ads unlock, and sets up data on first run. It reports the scene name as
 * an event, then waits for the network check callback, which starts a coroutine that waits five
 * seconds, starts the music and replaces the scene with the home page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LanchPageViewController : MonoBehaviour {
    public AudioClip bgMusic;
    public GameObject tweenObj;

    // Use this for initialization
    IEnumerator Start()
    {
        GameData.Instance.loadDatas();
        UnlockManager.instance.loadData();

        // Must come after loadData, which fills these flags from PlayerPrefs; before it they are
        // still false.
        if (UnlockManager.instance.isFullUnlocked || UnlockManager.instance.isAdsUnlocked)
        {
            PluginManager.Instance.IsAdRemovedByIAP = true;
        }
        //init gamedata
        if (GameData.Instance.isFirstRun())
        {
            GameData.Instance.initGameData();
        }
        EventHelper.sendEventByScene(SceneManager.GetActiveScene().name);

        PluginManager.Instance.AddNetworkCheckCallBack((string msg) =>
        {
            // The home page is loaded from this callback, not from Start.
            StartCoroutine(LoadScene());
        });

        yield return new WaitForSeconds(5.1f);
    }

    IEnumerator DoAnimation()
    {
        var duration = 4.1f;
        var originalScale = transform.localScale;
        var t = 0f;
        while (t < duration)
        {
            // Scale follows |sin(2t)|, so it falls to zero at t = 0, about 1.57 and about 3.14; t
            // advances at 0.9 times real time, so the 4.1 span lasts about 4.56 seconds.
            transform.localScale = Mathf.Abs(Mathf.Sin(t * 2)) * originalScale;
            Debug.Log("do --->"+ originalScale + "   " + transform.localScale + "  " + Mathf.Abs(Mathf.Sin(t * 2)));
            t += Time.deltaTime * 0.9f;
            yield return null;
        }
    }

    IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(5f);

        if (bgMusic != null)
            AudioManager.Instance.PlayBgMusic(bgMusic);

        MySceneManager.Instance.replaceSceneNoAds("HomePage", false);
    }
}
