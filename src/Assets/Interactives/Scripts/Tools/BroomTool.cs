/*
 * Sweeps away items by rubbing. When a rub ends on a collider, dragging stops and a sweep plays:
 * sound, a particle at the drag trigger point and a sprite-frame loop. The swept object is then
 * deactivated. Finish refreshes the colliders: if some remain, the broom tweens back and dragging
 * turns on again through OnTweenOverAction; otherwise that hook is swapped for finishTool.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BroomTool : RubTool
{
    public Sprite[] sweepAniFrames;

    public AudioClip sweepAudio;
    public GameObject sweepParticle;

    /// <summary>
    /// Number of passes through sweepAniFrames per sweep.
    /// </summary>
    public int loopNum = 1;

    protected override void Start()
    {
        base.Start();
        m_drag.OnTweenOverAction += SetDragEnabled;
    }

    protected override void OnRubEnd(Collider2D col)
    {
        SetDragEnable(false);
        StartCoroutine(Sweep(col));
    }

    IEnumerator Sweep(Collider2D col)
    {
        removeIndicator(col.gameObject.name);
        
        if (sweepAudio)
        {
            AudioManager.Instance.PlaySoundEffect(sweepAudio);
        }
        GameObject particle = null;
        if (sweepParticle)
        {
            particle = Instantiate(sweepParticle);
            particle.transform.SetParent(transform, false);
            particle.transform.position = drag.triggerPos.position;
        }
        
        yield return SweepAni();

        if (particle)
        {
            GameObject.Destroy(particle);
        }

        col.gameObject.SetActive(false);
        
        Finish(col);
    }

    IEnumerator SweepAni()
    {
        int i = 0;
        int _loopNum = 0;
        while (_loopNum < loopNum)
        {
            yield return new WaitForSeconds(0.15f);
            // Frames advance with a pre-increment from index 1, and i resets when it reaches the
            // last index. So frame 0 only shows at rest. For example, with 4 frames and loopNum 1,
            // frames 1, 2 and 3 show 0.15 s apart. At least two frames are needed.
            tool_default_Image.sprite = sweepAniFrames[++i];
            if (i >= sweepAniFrames.Length - 1)
            {
                i = 0;
                _loopNum++;
            }
        }
        yield return new WaitForSeconds(0.3f);
        tool_default_Image.sprite = sweepAniFrames[0];
    }
    
    void Finish(Collider2D col)
    {
        updateContainer();
        if (colliders.Length > 0)
        {
            m_drag.BackPosition();
            showToolParticles(col.transform.position);
            Indicators.Instance.removeIndicators();
            //防止切换时会重播音效
            clickToolSound = null;
            startDragSound = null;
        }
        else
        {
            // The re-enable hook is removed so dragging stays off while the broom returns for the
            // final finish.
            m_drag.OnTweenOverAction -= SetDragEnabled;

            showToolParticles(col.transform.position);
            Indicators.Instance.removeIndicators();
            
            SetDragEnable(false);
            m_drag.OnTweenOverAction += (obj) => { finishTool(); };
            m_drag.BackPosition();
        }
    }

    void SetDragEnabled(UGUIDrag drag)
    {
        SetDragEnable(true);
    }
}
