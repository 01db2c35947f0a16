/*
 * Runs Init and then plays an optional ViewEffect once at start, optionally after a preload.
 * Subclasses override Init for setup and can call the two helpers for the shared pop-up sounds.
 */
using UnityEngine;

public class SoundView : MonoBehaviour {

    protected ViewEffect viewEffect;

    // Use this for initialization
    protected virtual void Start() {

        // Cached before Init so subclasses can use it there; stays null when the object has no
        // ViewEffect.
        viewEffect = GetComponent<ViewEffect>();

        // A PreLoadResourcesManager on this object only decides whether to wait. The preload
        // itself runs on the shared Instance, and Init and show follow in its callback.
        if (GetComponent<PreLoadResourcesManager>() != null)
        {
            PreLoadResourcesManager.Instance.StartPreLoad(() =>
            {
                Init();
                if (viewEffect != null)
                {
                    viewEffect.show();
                }
            });
        }
        else
        {
            Init();
            if (viewEffect != null)
            {
                viewEffect.show();
            }
        }
	}


    protected virtual void Init(){ }

    protected void playOpenSound()
    {
        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_Pop_Up_Open);
    }

    protected void playCloseSound()
    {
        AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_Pop_Up_Close);
    }
}
