/*
 * Drives an eye make-up popup with four tool bars (shadow colour, lashes, stickers, diamonds) that
 * share one scroll area. ShowToolBar moves the chosen bar into iconsContent, and
 * ClearSecondBarContent parks the previous bar off-screen, so iconsContent holds at most one bar.
 * Each tool reports taps through OnPastered to its bar's handler, which changes the pen colour,
 * loads a lash or sticker sprite, or spawns a draggable diamond. Update paints onto a render
 * texture only while the colour bar is the one shown, and that texture is fed to the highlight
 * material as a mask. Reset clears everything, and Close raises OnClose before hiding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class EyeStyleView : PopView
{
    [Header("Buttons")]
    public GameObject btnClose;
    public GameObject btnPaintTool;
    public GameObject btnLashTool;
    public GameObject btnStickerTool;
    public GameObject btnDiamondTool;
    public GameObject btnReset;

    [Header("Icons")]
    public ScrollRect scrollBar;
    public RectTransform iconsContent;
    public RectTransform colorIcons;
    public RectTransform lashIncons;
    public RectTransform stickerIcons;
    public RectTransform diamondIcons;

    [Header("Canvas")]
    public Transform eyeShadowContainer;
    public Transform colliderContainer;
    public RenderTexturePainter eyeShadowPaint;
    public SpriteRenderer eyeShadowLight;
    public SpriteRenderer sticker;
    public Image eyeLash;

    /// <summary>
    /// Pen colours for the shadow tools, indexed by toolIndex, so a fixed-colour tool's index must
    /// lie between 0 and 19; -1 is handled separately as the multi-colour pen.
    /// </summary>
    private Color32[] m_eyeShadowColors = new Color32[]
    {
        new Color32(255,48,47,255),
        new Color32(225,149,17,255),
        new Color32(255,71,183,255),
        new Color32(57,186,252,255),
        new Color32(51,239,1,255),
        new Color32(181,63,255,255),
        new Color32(255,106,70,255),
        new Color32(18,122,255,255),
        new Color32(1,194,172,255),
        new Color32(48,219,17,255),
        new Color32(242,96,147,255),
        new Color32(215,137,255,255),
        new Color32(226,140,24,255),
        new Color32(58,255,213,255),
        new Color32(255,236,65,255),
        new Color32(255,80,12,255),
        new Color32(255,43,79,255),
        new Color32(69,0,247,255),
        new Color32(141,173,141,255),
        new Color32(255,58,236,255),
    };

    private const string m_stickerToolPath = "Level2/UI/EyeStyleView/EyeShadowBilibili/Sticker_";
    private const string m_eyeLashPath = "Level2/UI/EyeStyleView/EyeLashes_Detail/eyelash_";
    /// <summary>
    /// Set once the first painting hint has been shown; nothing clears it, so the hint appears once
    /// per instance.
    /// </summary>
    private bool m_guided;
    /// <summary>
    /// Stays false until the show animation ends, which keeps Update from painting before the bars
    /// are set up.
    /// </summary>
    private bool m_isInit;
    /// <summary>
    /// Counts click sounds so that only every third one plays praise.
    /// </summary>
    private int m_ClickSound;
    private FingerTips m_finger;

    /// <summary>
    /// Index of the loaded lash sprite, or -1 for the starting lash; ChangeLash sets it only after
    /// a load completes.
    /// </summary>
    public int eyeLashIndex { get; private set; }

    public event Action<EyeStyleView> OnClose;

    void Awake()
    {
        // The bars are parked 2000 units up and inactive until the show animation ends;
        // ShowToolBar, ClearSecondBarContent and Reset use the same offset.
        colorIcons.anchoredPosition = Vector2.up * 2000;
        stickerIcons.anchoredPosition = Vector2.up * 2000;
        diamondIcons.anchoredPosition = Vector2.up * 2000;
        lashIncons.anchoredPosition = Vector2.up * 2000;
        colorIcons.gameObject.SetActive(false);
        stickerIcons.gameObject.SetActive(false);
        diamondIcons.gameObject.SetActive(false);
        lashIncons.gameObject.SetActive(false);

        m_guided = false;
        m_isInit = false;
        eyeLashIndex = -1;
        // Inertia stays off until a bar finishes sliding in.
        scrollBar.inertia = false;
    }

    protected override void Start()
    {
        base.Start();
        OnShowEnd += () =>
        {
            m_isInit = true;
            colorIcons.gameObject.SetActive(true);
            lashIncons.gameObject.SetActive(true);
            stickerIcons.gameObject.SetActive(true);
            diamondIcons.gameObject.SetActive(true);
            // Each tool in a bar is wired to that bar's handler and locked with the Tools shop
            // type.
            InitToolBar(colorIcons, ChangeEyeShadowColor);
            InitToolBar(lashIncons, ChangeLash);
            InitToolBar(stickerIcons, AddSticker);
            InitToolBar(diamondIcons, Adddiamond);
            ShowToolBar(colorIcons);
        };
        EventTriggerListener.Get(btnPaintTool).OnDown += delegate(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            ShowToolBar(colorIcons);
        };
        EventTriggerListener.Get(btnLashTool).OnDown += delegate(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            ShowToolBar(lashIncons);
        };
        EventTriggerListener.Get(btnStickerTool).OnDown += delegate(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            ShowToolBar(stickerIcons);
        };
        EventTriggerListener.Get(btnDiamondTool).OnDown += delegate(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            ShowToolBar(diamondIcons);
        };
        EventTriggerListener.Get(btnReset).OnDown += delegate(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            Reset();
        };
        EventTriggerListener.Get(btnClose).OnDown += delegate(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            Close();
        };
        StartCoroutine(DelayInit());
    }

    IEnumerator DelayInit()
    {
        yield return new WaitForSeconds(0.1f);
        // The short wait gives the painter's render texture time to exist before it is bound as
        // the highlight material's mask.
        eyeShadowLight.material.SetTexture("_MaskTex", eyeShadowPaint.renderTexture);
        // Index -1 loads the starting lash, the same path Reset uses.
        yield return LoadSpriteAndReplace(m_eyeLashPath + eyeLashIndex + ".png", eyeLash);
    }

    public override void show(Vector3 startPos)
    {
        base.show(startPos);
        eyeLashIndex = -1;
    }

    void Update()
    {
        // Painting is live only while the colour bar is child 0 of iconsContent; because
        // ShowToolBar keeps a single bar there, choosing any other tool stops painting.
        if (m_isInit && iconsContent.childCount > 0 && iconsContent.GetChild(0) == colorIcons)
        {
            if (Input.GetMouseButton(0))
            {
                // Called every frame the button is held, with the screen position; EndDraw on
                // release closes the stroke.
                eyeShadowPaint.Drawing(Input.mousePosition);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                eyeShadowPaint.EndDraw();
            }
        }
    }

    void Close()
    {
        colorIcons.gameObject.SetActive(false);
        stickerIcons.gameObject.SetActive(false);
        diamondIcons.gameObject.SetActive(false);
        lashIncons.gameObject.SetActive(false);

        if (m_finger != null)
        {
            Destroy(m_finger.gameObject);
            m_finger = null;
        }
        
        // Listeners run before hide is called, and receive this view so they can read
        // eyeLashIndex.
        if (OnClose != null)
        {
            OnClose(this);
        }
        hide();
    }

    void InitToolBar(RectTransform toolsRect, Action<CollisionClickTool> onPastered)
    {
        // GetComponentsInChildren without true skips inactive children, which is why the bars are
        // activated before this runs.
        var tools = toolsRect.GetComponentsInChildren<CollisionClickTool>();
        if (tools == null)
        {
            return;
        }
        for (int i = 0; i < tools.Length; i++)
        {
            tools[i].OnPastered += onPastered;
            tools[i].lockTool(MiniShopController.ShopType.Tools);
        }
    }

    void ShowToolBar(RectTransform bar)
    {
        ClearSecondBarContent();
        bar.gameObject.SetActive(true);
        bar.SetParent(iconsContent);
        bar.localScale = Vector3.one;
        // The bar starts shifted right by 30% of its width and slides to 0 with an overshoot; for
        // example, a 1000-wide bar moves from x 300 to 0 over one second after a 0.1 s delay.
        bar.anchoredPosition = new Vector2(bar.sizeDelta.x * 0.3f, 0);
        // Matching the content width to the bar lets the scroll view span the whole bar, and
        // resetting the content position scrolls back to the start.
        iconsContent.sizeDelta = new Vector2(bar.sizeDelta.x, iconsContent.sizeDelta.y);
        iconsContent.anchoredPosition = Vector2.zero;
        // Killing earlier tweens stops a half-finished slide from competing with the new one when
        // the same bar is picked again quickly.
        bar.DOKill();
        bar.DOAnchorPosX(0f, 1f)
            .SetDelay(0.1f)
            .SetEase(Ease.OutBack)
            .OnComplete(() => scrollBar.inertia = true);

        if (bar == colorIcons)
        {
            // Passing true includes inactive colliders; disabling them while painting keeps
            // diamonds and other eye-area colliders from taking the touch.
            foreach (var col in eyeShadowContainer.GetComponentsInChildren<Collider2D>(true))
            {
                col.enabled = false;
            }

            if (!m_guided)
            {
                m_guided = true;
                m_finger = FingerTips.Create(eyeLash.transform);
                if (m_finger != null)
                {
                    // The hint sweeps from one unit left to one unit right, half a unit above the
                    // eye area.
                    m_finger.showTips(eyeShadowContainer.transform.position + Vector3.up * 0.5f + Vector3.left,
                        eyeShadowContainer.transform.position + Vector3.up * 0.5f + Vector3.right, 0.85f, 3);
                }
            }
        }
        else
        {
            foreach (var col in eyeShadowContainer.GetComponentsInChildren<Collider2D>(true))
            {
                col.enabled = true;
            }
        }
    }

    void ClearSecondBarContent()
    {
        if (iconsContent.childCount > 0)
        {
            // Only child 0 is moved out, which is enough because ShowToolBar never leaves more
            // than one bar in iconsContent.
            RectTransform child = iconsContent.GetChild(0) as RectTransform;
            child.SetParent(this.transform);
            child.anchoredPosition = Vector2.up * 2000;
        }
    }

    void ChangeEyeShadowColor(CollisionClickTool tool)
    {
        // toolIndex -1 marks the multi-colour pen; any other value picks a fixed colour from the
        // table.
        if (tool.toolIndex == -1)
        {
            eyeShadowPaint.paintType = RenderTexturePainter.PaintType.DrawColorfulLine;
        }
        else
        {
            eyeShadowPaint.paintType = RenderTexturePainter.PaintType.DrawLine;
            eyeShadowPaint.penColor = m_eyeShadowColors[tool.toolIndex];
        }
        PlayClickSound();
    }

    void ChangeLash(CollisionClickTool tool)
    {
        PlayClickSound();
        StartCoroutine(LoadSpriteAndReplace(m_eyeLashPath + tool.toolIndex + ".png", eyeLash, false, t =>
        {
            // The index is set in the load callback, so it changes only once the new lash sprite
            // is in place.
            eyeLashIndex = tool.toolIndex;
        }));
    }

    void AddSticker(CollisionClickTool tool)
    {
        PlayClickSound();
        StartCoroutine(LoadSpriteAndReplace(m_stickerToolPath + tool.toolIndex + ".png", sticker, null));
    }

    void Adddiamond(CollisionClickTool tool)
    {
        Transform diamonds = eyeShadowContainer.Find("Diamonds");
        // At most ten diamonds can sit on the eye; further taps only play the click sound.
        if (diamonds.childCount < 10)
        {
            Image img = tool.tool_default_Image;
            GameObject goD = new GameObject(img.sprite.name);
            goD.transform.parent = diamonds;
            // The new diamond is already parented, so childCount includes it: the first gets z
            // -0.01 and the second -0.02, placing newer diamonds slightly in front.
            goD.transform.localPosition = new Vector3(0, 0.6f, -0.01f * diamonds.childCount);
            goD.transform.localScale = Vector3.one;
            SpriteRenderer sprRender = goD.AddComponent<SpriteRenderer>();
            sprRender.sprite = img.sprite;
            sprRender.sortingLayerName = "UI";
            sprRender.sortingOrder = 4;
            // A trigger collider lets the drag component pick up the diamond without physical
            // collisions.
            BoxCollider2D col = goD.AddComponent<BoxCollider2D>();
            col.isTrigger = true;
            SpriteDrag drager = goD.AddComponent<SpriteDrag>();
            drager.dragCheckUGUI = false;
            drager.dragOffsetZ = -0.1f;
            drager.isDragOriginPoint = true;
            drager.OnEndDragAction += obj =>
            {
                obj.transform.localScale = Vector3.one;
                // 1 << layer builds a mask of the UI layer alone; a diamond dropped where no
                // UI-layer collider lies is shrunk and removed.
                Collider2D[] cols = Physics2D.OverlapPointAll(obj.transform.position, 1 << LayerMask.NameToLayer("UI"));
                if (cols == null || cols.Length == 0)
                {
                    var temp = obj.transform;
                    Destroy(obj);
                    temp.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InBack).OnComplete(() => Destroy(temp.gameObject));
                }
            };
            drager.OnDragAction += obj =>
            {
                Collider2D[] cols = Physics2D.OverlapPointAll(obj.transform.position, 1 << LayerMask.NameToLayer("UI"));
                if (cols == null || cols.Length == 0)
                {
                    // Time.frameCount is a whole number used as radians, so the sine gives a value
                    // in [-0.1, 0.1] that jumps from frame to frame. Adding it to the scale makes
                    // an off-target diamond wobble in size until it is back over a UI collider.
                    var factor = Mathf.Sin(Time.frameCount) * 0.1f;
                    drager.transform.localScale += new Vector3(factor, factor, 0);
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
        // The three bars are activated so their toggle groups can be reset; any bar not currently
        // shown is then moved back off-screen.
        colorIcons.gameObject.SetActive(true);
        stickerIcons.gameObject.SetActive(true);
        lashIncons.gameObject.SetActive(true);
        //重置颜色
        colorIcons.GetComponent<ToggleGroup>().SetAllTogglesOff();
        // After all toggles are switched off, the first colour toggle is switched back on so one
        // colour stays selected.
        colorIcons.GetChild(0).GetComponent<Toggle>().isOn = true;
        //重置贴纸
        stickerIcons.GetComponent<ToggleGroup>().SetAllTogglesOff();
        //重置睫毛
        lashIncons.GetComponent<ToggleGroup>().SetAllTogglesOff();
        if (colorIcons.parent != iconsContent)
        {
            colorIcons.anchoredPosition = Vector2.up * 2000;
        }
        if (lashIncons.parent != iconsContent)
        {
            lashIncons.anchoredPosition = Vector2.up * 2000;
        }
        if (stickerIcons.parent != iconsContent)
        {
            stickerIcons.anchoredPosition = Vector2.up * 2000;
        }
        if (diamondIcons.parent != iconsContent)
        {
            diamondIcons.anchoredPosition = Vector2.up * 2000;
        }
        //这里清除了颜料面板中的画线，重置了睫毛到初始状态，贴纸为空，光为初始状态
        eyeShadowPaint.ResetCanvas();
        // The mask is bound again after the canvas reset so the highlight reads the painter's
        // current texture.
        eyeShadowLight.material.SetTexture("_MaskTex", eyeShadowPaint.renderTexture);
        sticker.sprite = null;
        eyeLashIndex = -1;
        StartCoroutine(LoadSpriteAndReplace(m_eyeLashPath + eyeLashIndex + ".png", eyeLash));

        Transform diamonds = eyeShadowContainer.Find("Diamonds");
        int count = diamonds.childCount;
        if (count > 0)
        {
            // Children are destroyed from the last index down; Destroy takes effect at frame end,
            // so the count read above stays valid during the loop.
            for (int i = count - 1; i > -1; i--)
            {
                Destroy(diamonds.GetChild(i).gameObject);
            }
        }
    }

    void PlayClickSound()
    {
        // The check runs before the increment, so the first click and every third after it (calls
        // 0, 3, 6 and so on) play one of four praise sounds picked at random.
        if (m_ClickSound % 3 == 0)
        {
            string[] soundPaths = new string[]
            {
                "UI/great", "UI/perfect", "UI/good_job", "Lv2/sparkling"
            };
            AudioManager.Instance.PlaySoundEffect(soundPaths[Random.Range(0, soundPaths.Length)]);
        }

        m_ClickSound++;
    }
}
