/*
 * Shared in-level controls. A quit button plays a click sound and raises OnQuit. A checklist has
 * child items whose Done mark is toggled by tool name.
 */
using DG.Tweening;
using System;
using UnityEngine;

public class PublicBtnListController : MonoBehaviour
{

    public GameObject btnQuit;
    //子节点以道具的toolName命名, 每个子节点下有完成标记"Done"
    public Transform checkList;

    public event Action OnQuit;

    void Start()
    {
        EventTriggerListener.Get(btnQuit).OnDown += (go, eventData) =>
        {
            AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_ClickBtn);
            if (OnQuit != null)
            {
                OnQuit();
            }
        };
    }

    public void UpdateCheckList(string toolName, bool done = true)
    {
        Transform item = checkList.Find(toolName);
        // Tool names with no matching child are ignored.
        if (item == null)
        {
            return;
        }

        Transform mark = item.Find("Done");
        mark.DOKill();
        mark.gameObject.SetActive(done);

        if (done)
        {
            // When marking an item done, the mark pops from zero to full scale with a sound;
            // unmarking only hides it.
            mark.localScale = Vector3.zero;
            mark.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
            AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_ToolDoneIcon);
        }
    }
}
