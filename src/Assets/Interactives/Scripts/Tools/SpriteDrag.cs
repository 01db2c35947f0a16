/*
 * Drags world objects with the mouse through OnMouseDown, which Unity raises only for objects that
 * have a collider. A drag starts on mouse down unless a UGUIDrag drag is in progress. Each frame
 * while the left button is held, Update moves the object to the pointer plus the grab offset,
 * shifts its z by dragOffsetZ and raises OnDragAction. On release it restores the original z and
 * raises OnEndDragAction.
 */
using System;
using UnityEngine;

public class SpriteDrag : MonoBehaviour
{
    public bool dragCheckUGUI = true;
    public float dragOffsetZ;
    public bool isDragOriginPoint;

    public event Action<SpriteDrag> OnBeginDragAction;
    public event Action<SpriteDrag> OnDragAction;
    public event Action<SpriteDrag> OnEndDragAction;

    private bool m_isDragging;
    private Vector3 m_offset;
    private float m_startZ;

    void OnMouseDown()
    {
        // With dragCheckUGUI set, a press that lands while a UI tool is being dragged does not
        // start a second drag.
        if (!enabled || (dragCheckUGUI && UGUIDrag.isDragging))
        {
            return;
        }

        m_isDragging = true;
        m_startZ = transform.position.z;
        // The offset keeps the grabbed point under the cursor. isDragOriginPoint snaps the
        // object's origin to the pointer instead, and z is zeroed so only x and y follow the
        // pointer.
        m_offset = isDragOriginPoint ? Vector3.zero : transform.position - PointerWorldPosition();
        m_offset.z = 0;

        if (OnBeginDragAction != null)
        {
            OnBeginDragAction(this);
        }
    }

    void Update()
    {
        if (!m_isDragging)
        {
            return;
        }

        if (Input.GetMouseButton(0))
        {
            Vector3 position = PointerWorldPosition() + m_offset;
            // z is recomputed from the starting z each frame. For example, a start of 0 with
            // dragOffsetZ = -1 holds the object at -1 while dragging and returns it to 0 on
            // release.
            position.z = m_startZ + dragOffsetZ;
            transform.position = position;

            if (OnDragAction != null)
            {
                OnDragAction(this);
            }
        }
        else
        {
            m_isDragging = false;
            Vector3 position = transform.position;
            position.z = m_startZ;
            transform.position = position;

            if (OnEndDragAction != null)
            {
                OnEndDragAction(this);
            }
        }
    }

    void OnDisable()
    {
        // Disabling stops the drag without raising OnEndDragAction and without restoring z.
        m_isDragging = false;
    }

    static Vector3 PointerWorldPosition()
    {
        Vector3 mouse = Input.mousePosition;
        // Converts with a distance of zero from Camera.main, which needs a camera tagged
        // MainCamera.
        return Camera.main.ScreenToWorldPoint(new Vector3(mouse.x, mouse.y, 0));
    }
}
