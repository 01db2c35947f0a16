/*
 * Applies a tool with a click rather than a drag. A click raises OnPastered unless the tool is
 * locked for its shop type; a locked click plays the click sound and opens that mini shop instead.
 * lockTool records the shop type and adds or removes a lock overlay loaded from "UI/Lock". Once
 * the tool is unlocked, the first click destroys the overlay and then applies the tool.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class CollisionClickTool : BaseTool, IPointerClickHandler
{
    public int toolIndex;

    public event Action<CollisionClickTool> OnPastered;

    private GameObject m_lock;
    private MiniShopController.ShopType m_shopType;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!enabled || !canUse)
        {
            return;
        }

        // The unlock state is consulted only while an overlay exists, so a tool whose lockTool
        // found it unlocked, or that was never locked, applies on every click.
        if (m_lock != null)
        {
            if (isLocked())
            {
                AudioManager.Instance.PlaySoundEffect(SoundConfig.Sound_Click);
                MiniShopController.ShowMiniShop(m_shopType);
                return;
            }

            Destroy(m_lock);
            m_lock = null;
        }

        if (OnPastered != null)
        {
            OnPastered(this);
        }
    }

    public void lockTool(MiniShopController.ShopType shopType)
    {
        lockTool(shopType, Vector2.zero);
    }

    public void lockTool(MiniShopController.ShopType shopType, Vector2 lockOffset)
    {
        m_shopType = shopType;

        // The shop type is stored even when the tool is unlocked, so the later lock check uses the
        // latest type.
        if (!isLocked())
        {
            if (m_lock != null)
            {
                Destroy(m_lock);
                m_lock = null;
            }
            return;
        }

        if (m_lock == null)
        {
            m_lock = Instantiate(Resources.Load<GameObject>("UI/Lock"));
            m_lock.transform.SetParent(transform, false);
        }
        // The offset is applied on every call, so calling lockTool again moves the existing
        // overlay rather than creating a second one.
        m_lock.transform.localPosition = lockOffset;
    }

    bool isLocked()
    {
        return UnlockManager.instance.Islocked(UnlockManager.UnLockTime.UnLockOnce, toolName, m_shopType);
    }
}
