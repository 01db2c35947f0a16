/*
 * Drives the ward-room girl and her paper box. After StartGame, a ten-second countdown leads to a
 * cry animation with a shaking, ringing paper box, and only then can the paper tool be dragged.
 * Dragging the paper zooms the scene in, and a successful rub resets the tool, returns her to
 * StandBy and zooms back out. Switching to StandBy or TakeTemperature stops the shake and restarts
 * the countdown, so the crying comes back. Thermometer and medicine calls go to their own objects,
 * and the medicine sequence raises OnMedicineComplete when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class WardRoomNpc : MonoBehaviour {
    public enum NpcAniTrigger {
        StandBy,
        Cry,
        TakeTemperature, PickPhone, TemperatureFinish, TalkTip, TakeMedicine
    }

    public Animator girl;

    public TheMometer mometer;

    public WardRoomPaperTool paperTool;
    public SpriteRenderer paperBox;

    public Animator medicine;

    Coroutine m_coroutine;

    void Start()
    {
        InitPaper();
    }

    public void StartGame()
    {
        // The resting scale is captured here, so zooming in and out is measured from the scale in
        // effect when the game starts.
        sceneScale = transform.localScale;
        m_coroutine = StartCoroutine(AutoCry());
    }

    public void ChangeAniState(NpcAniTrigger trigger)
    {
        girl.SetTrigger(trigger.ToString());
        // Only these two triggers restart the cry countdown; Cry does not, so the call from
        // AutoCry does not recurse.
        if (trigger == NpcAniTrigger.StandBy || trigger == NpcAniTrigger.TakeTemperature)
        {
            StopPaperAni();
            m_coroutine = StartCoroutine(AutoCry());
        }
    }

    IEnumerator AutoCry()
    {
        // Paper drag stays off for the 10 s wait and is turned back on once the shake starts, so
        // the paper can only be used while she cries.
        paperTool.drag.enabled = false;
        yield return new WaitForSeconds(10f);
        ChangeAniState(NpcAniTrigger.Cry);
        //设置物体抖动
        paperBox.transform.DOKill();
        int time = 0;
        paperBox.transform.DOLocalRotate(new Vector3(0, 0, 15), 0.125f).OnComplete(() =>
        {
            paperBox.transform.DOLocalRotate(new Vector3(0, 0, -15), 0.25f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).OnStepComplete(() =>
            {
                // Each half swing lasts 0.25 s. The bell rings on the first step and then every 12
                // steps, because time runs from 1 to 12 and then resets, so it rings about once
                // every 3 s.
                if (time % 12 == 0)
                {
                    AudioManager.Instance.PlaySoundEffect("Lv1/Bell");
                    time = 0;
                }
                time++;
            });
        });
        paperTool.drag.enabled = true;
    }

    public void StopPaperAni()
    {
        // StopAllCoroutines halts every coroutine on this component, including a medicine sequence
        // if one is running.
        StopAllCoroutines();
        paperBox.transform.DOKill();
        paperBox.transform.localRotation = Quaternion.Euler(Vector3.zero);
        if (!string.IsNullOrEmpty(guid))
        {
            AudioManager.Instance.StopMusicByGUID(guid);
            guid = null;
        }
    }

    public void StopNpcAni()
    {
        girl.speed = 0;
    }


    string guid;
    public void SetMometer(int index)
    {
        mometer.SetStyle(index);
    }

    public void PlayMometerAni(System.Action complete = null)
    {
        mometer.Play(complete);
    }



    void OnPaperDragStart()
    {
        ZoomInScene();
    }

    void OnPaperDragEnd()
    {
        ZoomOutScene();
    }

    void InitPaper()
    {
        paperTool.onToolStart.AddListener(OnPaperDragStart);
        paperTool.onToolEnd.AddListener(OnPaperDragEnd);

        paperTool.OnRubSuccessEvent += OnPaperRubSuccess;
    }

    void OnPaperRubSuccess(RubTool tool, Collider2D col)
    {
        tool.finishTool();
        tool.drag.BackImmediate();
        tool.ResetStatus();
        ChangeAniState(NpcAniTrigger.StandBy);

        ZoomOutScene();
    }

    Vector3 sceneScale;
    void ZoomInScene()
    {
        if (transform.localScale.x > sceneScale.x)
        {
            foreach (var col in paperTool.colliders)
            {
                if (col != null && col.enabled && col.gameObject.activeSelf)
                {
                    paperTool.showIndicator(col);
                }
            }
            return;
        }
        else
        {
            foreach (var col in paperTool.colliders)
            {
                if (col != null && col.enabled && col.gameObject.activeSelf)
                {
                    paperTool.showIndicator(col, Vector3.right);
                }
            }
        }
        transform.DOKill();
        transform.DOMoveX(1, 0.5f);
        // Example: a resting scale of (1,1,1) zooms to (1.3,1.3,1.3) over 0.5 s while the scene
        // moves to x = 1.
        transform.DOScale(sceneScale * 1.3f, 0.5f);
    }

    void ZoomOutScene()
    {
        transform.DOKill();
        transform.DOMoveX(0, 0.5f);
        transform.DOScale(sceneScale, 0.5f);
    }

    #region 吃药
    public event System.Action OnMedicineComplete;
    public void TakeMedicine()
    {
        StartCoroutine(DoTakeMedicine());
    }

    IEnumerator DoTakeMedicine()
    {
        medicine.gameObject.SetActive(true);
        medicine.Play("PourOut");
        // The whole sequence takes 5 s: 1.75 + 1.75 s pouring, then 0.75 + 0.75 s drinking. Ending
        // on StandBy also restarts the cry countdown.
        yield return new WaitForSeconds(1.75f);
        AudioManager.Instance.PlaySoundEffect("Lv1/water_drop");
        yield return new WaitForSeconds(1.75f);
        girl.SetTrigger(NpcAniTrigger.TakeMedicine.ToString());
        medicine.SetTrigger("Drink");
        yield return new WaitForSeconds(0.75f);
        AudioManager.Instance.PlaySoundEffect("Lv1/Drink2");
        yield return new WaitForSeconds(0.75f);
        ChangeAniState(NpcAniTrigger.StandBy);
        medicine.gameObject.SetActive(false);
        if (OnMedicineComplete != null)
            OnMedicineComplete.Invoke();
    }
    #endregion

    public void PickPhone()
    {
        girl.SetTrigger(NpcAniTrigger.PickPhone.ToString());
    }

    public void ChangeTalkTip()
    {
        girl.SetTrigger(NpcAniTrigger.TalkTip.ToString());
    }
}
