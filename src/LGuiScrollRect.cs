/*
 * A ScrollRect that first handles each drag event itself, then passes it to an optional m_parent
 * so an outer scroll view also moves. Begin and end drag also raise events carrying the current
 * normalizedPosition.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;

public class LGuiScrollRect : ScrollRect
{
    /// <summary>
    /// Assigned from code, not serialized. Null means no forwarding.
    /// </summary>
    [NonSerialized] public ScrollRect m_parent;
    [SerializeField] private ScrollRectEvent m_OnEndDrag = new ScrollRectEvent();
    /// <summary>
    /// Not serialized. SetBeginDrag replaces the whole event instead of adding a listener to it.
    /// </summary>
    private ScrollRectEvent m_OnBeginDrag = new ScrollRectEvent();

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        // Raised after the base handling, so listeners see the position at the end of the drag.
        m_OnEndDrag.Invoke(normalizedPosition);
        if (m_parent != null)
        {
            m_parent.OnEndDrag(eventData);
        }
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        m_OnBeginDrag.Invoke(normalizedPosition);
        if (m_parent != null)
        {
            m_parent.OnBeginDrag(eventData);
        }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        if (m_parent != null)
        {
            m_parent.OnDrag(eventData);
        }
    }

    public override void OnInitializePotentialDrag(PointerEventData eventData)
    {
        base.OnInitializePotentialDrag(eventData);
        if (m_parent != null)
        {
            m_parent.OnInitializePotentialDrag(eventData);
        }
    }

    /// <summary>
    /// 设置拖拽事件
    /// </summary>
    /// <param name="ev"></param>
    public void SetBeginDrag(ScrollRectEvent ev)
    {
        m_OnBeginDrag = ev;
    }
}
