/*
 * Runs a lip makeup pop-up in which three tool bars (colours, stickers and diamonds) take turns
 * inside one scroll content. Picking a tool calls back into this view to set the pen, load a
 * sticker or spawn a draggable diamond. Awake parks the bars hidden and off-screen, and Start
 * wires the buttons. A delayed init then hooks every tool and shows the colour bar. Update paints
 * under the pointer only while the colour bar is shown. Close hides the bars, removes the guide
 * finger, raises OnClose and hides the pop-up.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;
using DG.Tweening;

public class LipGlossView : PopView
{
    public event Action<LipGlossView> OnClose;

    /// <summary>
    /// AddSticker appends the tool index and ".png" to this path, so index 3 gives
    /// mousebilibili_3.png.
    /// </summary>
    const string m_stickerToolPath = "Level2/UI/LipGloss/LipGlossBilibili/mousebilibili_";

    [Header("Buttons")]
    public GameObject btnClose;
    public GameObject btnPaintTool;
    public GameObject btnStickerTool;
    public GameObject btnDiamondTool;
    public GameObject btnReset;

    [Header("Icons")]
    public ScrollRect scrollBar;
    public RectTransform iconsContent;
    public RectTransform colorIcons;
    public RectTransform stickerIcons;
    public RectTransform diamondIcons;

    [Header("Canvas")]
    public Transform mouthContainer;
    public Transform colliderContainer;
    public RenderTexturePainter lisptickPaint;
    public SpriteRenderer mouthLight;
    public SpriteRenderer sticker;

    /// <summary>
    /// Set the first time the colour bar is shown, so the finger guide appears only once for each
    /// view.
    /// </summary>
    bool m_guided;
    bool m_isInit;
    /// <summary>
    /// Counts tool picks; PlayClickSound uses it to voice only every third pick.
    /// </summary>
    int m_ClickSound;

    /// <summary>
    /// Guide hand created on the first showing of the colour bar; Close destroys it if it still
    /// exists.
    /// </summary>
    FingerTips m_finger;

    /// <summary>
    /// Pen colours looked up by a colour tool's toolIndex. The 20 entries cover indices 0 to 19,
    /// and -1 selects the colourful line instead.
    /// </summary>
    Color32[] m_listickColors = new Color32[]
    {
        new Color32(244,88,255,255),
        new Color32(132,101,255,255),
        new Color32(92,136,255,255),
        new Color32(37,161,231,255),
        new Color32(37,161,231,255),
        new Color32(100,202,8,255),
        new Color32(169,177,1,255),
        new Color32(207,112,13,255),
        new Color32(211,71,17,255),
        new Color32(204,113,168,255),
        new Color32(255,84,104,255),
        new Color32(87,178,177,255),
        new Color32(189,189,189,255),
        new Color32(255,92,229,255),
        new Color32(255,107,177,255),
        new Color32(54,222,118,255),
        new Color32(204,161,10,255),
        new Color32(170,121,212,255),
        new Color32(145,141, 54,255),
        new Color32(203,117,112,255)
    };

	void Awake()
    {
        // Every bar starts 2000 units up and inactive, and scroll inertia stays off until the
        // first slide-in tween completes.
        colorIcons.anchoredPosition = Vector2.up * 2000;
        stickerIcons.anchoredPosition = Vector2.up * 2000;
        diamondIcons.anchoredPosition = Vector2.up * 2000;
        colorIcons.gameObject.SetActive(false);
        stickerIcons.gameObject.SetActive(false);
        diamondIcons.gameObject.SetActive(false);
        m_guided = false;
        m_isInit = true;
        scrollBar.inertia = false;
    }

    protected override void Start()
    {
        base.Start();

        // Reactivates all three bars once the pop-up's show animation ends.
        OnShowEnd += () =>
        {
            m_isInit = true;
            colorIcons.gameObject.SetActive(true);
            stickerIcons.gameObject.SetActive(true);
            diamondIcons.gameObject.SetActive(true);
        };

        EventTriggerListener.Get(btnPaintTool).OnDown += delegate(GameObject go,PointerEventData eventData)
        {
            ShowToolBar(colorIcons);
        };

        EventTriggerListener.Get(btnStickerTool).OnDown += delegate(GameObject go,PointerEventData eventData)
        {
            ShowToolBar(stickerIcons);
        };

        EventTriggerListener.Get(btnDiamondTool).OnDown += delegate(GameObject go,PointerEventData eventData) 
        {
            ShowToolBar(diamondIcons);
        };

        EventTriggerListener.Get(btnReset).OnDown += delegate(GameObject go,PointerEventData eventData)
        {
            Reset();
        };

        EventTriggerListener.Get(btnClose).OnDown += delegate(GameObject go,PointerEventData eventData)
        {
            Close(); 
        };

        // The remaining setup runs 0.1 seconds later in DelayInit.
        StartCoroutine(DelayInit());
    }

    IEnumerator DelayInit()
    {
        yield return new WaitForSeconds(0.1f);

        // Binds the painter's render texture as the highlight material's _MaskTex; Reset binds it
        // again after ResetCanvas.
        mouthLight.material.SetTexture("_MaskTex", lisptickPaint.renderTexture);

        InitToolBar(colorIcons, ChangeLipstickColor);
        InitToolBar(stickerIcons, AddSticker);
        InitToolBar(diamondIcons, AddDiamond);
        ShowToolBar(colorIcons);
    }
		
    void Update()
    {
        // Painting runs only while the colour bar is the content's first child, meaning the bar
        // ShowToolBar last placed there. Holding the button draws at the mouse each frame, and
        // releasing it ends the stroke.
        if (m_isInit && iconsContent.childCount > 0 && iconsContent.GetChild(0) == colorIcons)
        {
            if (Input.GetMouseButton(0))
            {
                lisptickPaint.Drawing(Input.mousePosition);
            } 
            else if (Input.GetMouseButtonUp(0))
            {
                lisptickPaint.EndDraw();
            }
        }
    }
        
	void Close()
    {
        colorIcons.gameObject.SetActive(false);
        stickerIcons.gameObject.SetActive(false);
        diamondIcons.gameObject.SetActive(false);
                
        if (m_finger != null)
        {
            Destroy(m_finger.gameObject);
            m_finger = null;
        }

        if (OnClose != null)          
        {            
            OnClose(this);      
        } 

        hide(); 
    }

    void InitToolBar(RectTransform toolsRect, Action<CollisionClickTool> onPastered)
    {
        // Passing true includes inactive tools, so hidden bars are hooked as well; each tool gets
        // the handler and is locked against the shop's Tools type.
        CollisionClickTool[] tools = toolsRect.GetComponentsInChildren<CollisionClickTool>(true);
        if (tools == null)
        {
            return;
        }

        foreach (var item in tools)
        {
            item.OnPastered += onPastered;

            item.lockTool(MiniShopController.ShopType.Tools);
        }
    }

    void ShowToolBar(RectTransform bar)
    {
        // Sends the bar currently shown back out first, so this path keeps at most one bar in the
        // content.
        ClearSecondBarContent();

        bar.gameObject.SetActive(true);

        bar.SetParent(iconsContent);
        bar.localScale = Vector3.one;
        // The bar starts 30% of its width to the right and then slides to x 0, so a width of 1000
        // starts at x 300.
        bar.anchoredPosition = new Vector2(bar.sizeDelta.x * 0.3F, 0);
        // Content width is set to match the bar, so the scroll range fits it.
        iconsContent.sizeDelta = new Vector2(bar.sizeDelta.x, iconsContent.sizeDelta.y);
        iconsContent.anchoredPosition = Vector2.zero;

        // Stops any running tween on the bar, so a quick second press restarts the slide cleanly.
        bar.DOKill();
        // Slides in over one second after a 0.1 s delay with an overshooting ease; inertia turns
        // on once the slide finishes.
        bar.DOAnchorPosX(0, 1).SetDelay(0.1f).SetEase(Ease.OutBack).OnComplete(()=>
        {
            scrollBar.inertia = true;
        });

        // In colour mode every 2D collider under the mouth is turned off, including the diamonds'
        // colliders, and the other bars turn them back on.
        if (bar == colorIcons)
        {
            var mouthColliders = mouthContainer.GetComponentsInChildren<Collider2D>(true);
            foreach (var item in mouthColliders)
            {
                item.enabled = false;    
            }

            if (!m_guided)
            {
                // The flag is set before creation, so a null result from FingerTips.Create is not
                // retried.
                m_guided = true;

                m_finger = FingerTips.Create(GameObject.Find("TopCanvas").transform);
                if (m_finger != null)
                {
                    m_finger.showTips(mouthContainer.position + Vector3.left, mouthContainer.position + Vector3.right, 0.85f, 3);
                }
            }
        }
        else 
        {
            var mouthColliders = mouthContainer.GetComponentsInChildren<Collider2D>(true);
            foreach (var item in mouthColliders)
            {
                item.enabled = true;
            }
        }
    }

    void ClearSecondBarContent()
    {
        // Does nothing when the content is empty; otherwise moves the shown bar back under this
        // view, parks it 2000 units away and deactivates it.
        if (iconsContent.childCount > 0)
        {
            var currBar = iconsContent.GetChild(0) as RectTransform;
            currBar.SetParent(transform);
            currBar.anchoredPosition = new Vector2(2000f, 2000f);
            currBar.gameObject.SetActive(false);
        }
    }

	void ChangeLipstickColor(CollisionClickTool tool)
	{
        // Index -1 selects the multi-colour line; any other index selects one colour from
        // m_listickColors.
        if (tool.toolIndex == -1)
        {
            lisptickPaint.paintType = RenderTexturePainter.PaintType.DrawColorfulLine;
        }
        else
        {
            lisptickPaint.paintType = RenderTexturePainter.PaintType.DrawLine;
            lisptickPaint.penColor = m_listickColors[tool.toolIndex];
        }

        PlayClickSound();
    }

    void AddSticker(CollisionClickTool tool)
    {
        PlayClickSound();

        string stickerPath = m_stickerToolPath + tool.toolIndex + ".png";
        StartCoroutine(LoadSpriteAndReplace(stickerPath, sticker));
    }

    void AddDiamond(CollisionClickTool tool)
    {
        var group = mouthContainer.Find("Diamonds");
        // Diamonds are capped at 10; a pick at the cap adds nothing but still counts toward the
        // click sound.
        if (group.childCount < 10)
        {
            var img = tool.tool_default_Image;

            GameObject go = new GameObject(img.sprite.name);
            go.transform.parent = group;
            // The count is taken after parenting, so each diamond gets a lower z than the ones
            // before; the third diamond gets z -0.03.
            go.transform.localPosition = new Vector3(0, 0.6f, -0.01f * group.childCount);
            go.transform.localScale = Vector3.one;
            var sprRender = go.AddComponent<SpriteRenderer>();
            sprRender.sprite = img.sprite;
            sprRender.sortingLayerName = "UI";
            sprRender.sortingOrder = 3;
            var collider = go.AddComponent<BoxCollider2D>();
            collider.isTrigger = true;
            var drager = go.AddComponent<SpriteDrag>();
            drager.dragCheckUGUI = false;
            drager.dragOffsetZ = -0.1f;
            drager.isDragOriginPoint = true;
            drager.OnEndDragAction += (obj) =>
            {
                obj.transform.localScale = Vector3.one;
                // After a drop, a diamond that overlaps no collider on the UI layer is removed,
                // and one dropped over such a collider stays.
                Collider2D[] overlaps = Physics2D.OverlapPointAll(obj.transform.position, 1 << LayerMask.NameToLayer("UI"));
                if (overlaps == null || overlaps.Length == 0)
                {
                    var temp = obj.transform;
                    Destroy(obj);
                    temp.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
                    {
                        Destroy(temp.gameObject);
                    });
                }
            };
            drager.OnDragAction += (obj) =>
            {
                Collider2D[] overlaps = Physics2D.OverlapPointAll(obj.transform.position, 1 << LayerMask.NameToLayer("UI"));
                if (overlaps == null || overlaps.Length == 0)
                {
                    // Off any UI collider, the scale changes each frame by sin(frameCount)·0.1 and
                    // accumulates; back over a collider it resets to 1.
                    float scaleWith = Mathf.Sin(Time.frameCount) * 0.1f;
                    drager.transform.localScale = drager.transform.localScale + new Vector3(scaleWith, scaleWith, 0);
                }
                else
                {
                    obj.transform.localScale = Vector3.one;
                }
            };
        }

        PlayClickSound();
    }

    void Reset()
    {
        colorIcons.gameObject.SetActive(true);
        stickerIcons.gameObject.SetActive(true);

        colorIcons.GetComponent<ToggleGroup>().SetAllTogglesOff();
        colorIcons.GetChild(0).GetComponent<Toggle>().isOn = true;
        stickerIcons.GetComponent<ToggleGroup>().SetAllTogglesOff();

        // Bars that are not shown go back 2000 units up, and the shown bar keeps its place.
        if (colorIcons.parent != iconsContent)
        {
            colorIcons.anchoredPosition = Vector2.up * 2000;
        }

        if (stickerIcons.parent != iconsContent)
        {
            stickerIcons.anchoredPosition = Vector2.up * 2000;
        }

        if (diamondIcons.parent != iconsContent)
        {
            diamondIcons.anchoredPosition = Vector2.up * 2000;
        }

        lisptickPaint.ResetCanvas();
		mouthLight.material.SetTexture("_MaskTex",lisptickPaint.renderTexture);
        sticker.sprite = null;

        // Clears the painting and the sticker, then destroys every diamond, walking back from the
        // last child.
        var group = mouthContainer.Find("Diamonds");
        int count = group.childCount;
        if (count > 0)
        {
            for (int i = count - 1; i > -1; i--)
            {
                Destroy(group.GetChild(i).gameObject);
            }
        }
    }

    void PlayClickSound()
    {
        // The counter is checked before it increments, so picks 1, 4, 7 and so on play one of four
        // random cheers.
        if (m_ClickSound % 3 == 0)
        {
            string[] sounds = { "UI/great", "UI/perfect", "UI/good_job", "Lv2/sparkling" };
            AudioManager.Instance.PlaySoundEffect(sounds[UnityEngine.Random.Range(0, sounds.Length)],1f,0f);
        }
        m_ClickSound++;
    }
}
