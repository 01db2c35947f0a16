/*
 * Runs the home scene: shortly after start it enters the home module and starts the background
 * music, then each frame watches for the Escape key and asks the player to confirm quitting. The
 * module call passes true only when ads have not been removed by purchase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomePageManager : MonoBehaviour
{
    public AudioClip bgMusic;

    /// <summary>
    /// Set while the quit dialog is open so that repeated Escape presses don't stack more dialogs;
    /// either answer clears it.
    /// </summary>
    private bool m_showQuitDialog = false;

    // Use this for initialization
    IEnumerator Start()
    {
        // Waits 0.1 seconds before entering the module.
        yield return new WaitForSeconds(0.1f);
        ModuleManager.Instance.EnterModule("comb1.0_home", !PluginManager.Instance.IsAdRemovedByIAP);
        AudioManager.Instance.PlayBgMusic(bgMusic);
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyDown fires on the single frame the key goes down, so holding Escape opens at most
        // one dialog.
        if (Input.GetKeyDown(KeyCode.Escape) && !m_showQuitDialog)
        {
            m_showQuitDialog = true;
            ConfirmPopUpController confirmPopup = ConfirmPopUpController.CreateAlert();
            confirmPopup.Show("Are you sure you want to quit this game?", delegate(bool result)
            {
                m_showQuitDialog = false;
                if (result)
                {
                    PluginManager.Instance.QuitGame();
                }
            });
        }
    }
}
