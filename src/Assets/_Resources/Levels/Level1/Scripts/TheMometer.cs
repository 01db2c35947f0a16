/*
 * A thermometer prop that stays hidden at zero scale until it is styled. SetStyle empties the bar
 * and loads the down sprite and then the up sprite for the given index, one after the other. It
 * grows the prop to full size only from the second load's callback. Play then raises the bar in
 * steps, shrinks the prop away and calls the optional callback.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
//温度计
public class TheMometer : BaseLoad
{

    [SerializeField]
    private Transform m_bar;
    [SerializeField] 
    private SpriteRenderer m_down ,m_up;

    private const float m_barMaxScaleY = 3f;

    private const string m_BasePath = "Level1/Prop/Mometer/thermometer_";

    void Start()
    {
        transform.localScale = Vector3.zero;
    }

    public void SetStyle(int index)
    {

        transform.localScale = Vector3.zero;
        if (m_bar.localScale.y > 0)
        {
            // The zero-duration tween snaps the bar empty, so a restyled thermometer always starts
            // from nothing.
            m_bar.DOScaleY(0, 0);
        }

        StartCoroutine(LoadSpriteAndReplace(m_BasePath + index + "_down.png", m_down, delegate (Texture2D texture)
        {
            StartCoroutine(LoadSpriteAndReplace(m_BasePath + index + "_up.png", m_up, delegate (Texture2D _texture)
            {
                transform.DOScale(Vector3.one, .3f);
            }));
        }));
    }


    public void Play(System.Action complete = null)
    {
        StartCoroutine(DoPlay(complete));
    }

    IEnumerator DoPlay(System.Action complete)
    {

        AudioManager.Instance.PlaySoundEffect("Lv1/GoUp");
        for (int i = 0; i < 3; i++)
        {

            // The three steps scale the bar's Y to 1, 2 and 3, each after a 0.2 s delay, and each
            // waits for the previous step to finish.
            yield return m_bar.DOScaleY(1*(i+1), .3f).SetDelay(.2f).WaitForCompletion();

        }

        yield return transform.DOScale(Vector3.zero, .3f).SetDelay(.5f).WaitForCompletion();
        if (null != complete)
            complete();
    }
}
