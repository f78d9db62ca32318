/*
 * Concrete LGuiEvent subclasses, each overriding the hooks for one gesture and usually calling
 * Call only when a widget is bound. LGuiOnButton keeps state across a press: it records position
 * and hit bounds, can tween the scale by mParam with DOTween, and fires the handler at most once
 * per press on release, drop or click. LGuiOnClickStrike and LGuiNewClick raycast at the pointer
 * and re-send pointer events to the first hit other than the widget.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using System.Collections.Generic;

namespace LGui
{
    public class LGuiOnPress : LGuiEvent
    {
        protected override void Init()
        {
        }
        public override void OnPress(LGuiEventData arg)
        {
            if (m_widget == null)
            {
                return;
            }
            Call(arg);
        }
    }

    public class LGuiOnPressDown : LGuiEvent
    {
        protected override void Init()
        {
        }
        public override void OnPressDown(LGuiEventData arg)
        {
            if (m_widget == null)
            {
                return;
            }
            Call(arg);
        }
    }
    public class LGuiOnPressUp : LGuiEvent
    {
        protected override void Init()
        {
        }
        public override void OnPressUp(LGuiEventData arg)
        {
            if (m_widget == null)
            {
                return;
            }
            Call(arg);
        }
    }

    public class LGuiOnClickStrike : LGuiEvent
    {
        /// <summary>
        /// Empty override, so the base reset is skipped and Set simply overwrites the fields.
        /// </summary>
        public override void Destroy()
        {
        }

        protected override void Init()
        {
        }

        /// <summary>
        /// Raycasts the synthetic pointer and runs function on the first result in the list that is
        /// not current, then stops; if there is no other hit, nothing is sent.
        /// </summary>
        private void PassEvent<T>(GameObject current, PointerEventData data, ExecuteEvents.EventFunction<T> function)
           where T : IEventSystemHandler
        {
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(data, results);
            for (int i = 0; i < results.Count; i++)
            {
                if (current != results[i].gameObject)
                {
                    ExecuteEvents.Execute(results[i].gameObject, data, function);
                 
                    break;
                }
            }
        }
        /// <summary>
        /// Builds a fresh PointerEventData at arg.pos and passes pointer-down on press or
        /// pointer-up on release to what lies under the widget; presses never reach the handler.
        /// </summary>
        public override void OnPress(LGuiEventData arg)
        {
            if (m_widget == null)
            {
                return;
            }
            PointerEventData pointer = new PointerEventData(EventSystem.current);
            pointer.position = arg.pos;
            if (arg.isPress)
            {
                PassEvent(m_widget.gameObject, pointer, ExecuteEvents.pointerDownHandler);
            }
            else
            {
                PassEvent(m_widget.gameObject, pointer, ExecuteEvents.pointerUpHandler);
            }
        }
        public override void OnClick(Vector2 pos)
        {
            if (m_widget == null)
            {
                return;
            }
            PointerEventData pointer = new PointerEventData(EventSystem.current);
            pointer.position = pos;
            PassEvent(m_widget.gameObject, pointer, ExecuteEvents.pointerClickHandler);
            // After the click is passed on, the handler still runs with a null argument.
            Call(null);
        }


    }

    public class LGuiOnButton : LGuiEvent
    {
        /// <summary>
        /// World position at the last press, compared in OnDrop to detect that the widget moved
        /// while held.
        /// </summary>
        private Vector3 m_initPos = Vector3.zero;
        private Vector3 m_initScale = Vector3.one;
        /// <summary>
        /// Hit bounds in the widget's local units relative to the pivot, recomputed on each press.
        /// </summary>
        private float m_startX;
        private float m_endX;
        private float m_startY;
        private float m_endY;
        /// <summary>
        /// Set once the handler has fired for the current press, and cleared only when a new press
        /// starts.
        /// </summary>
        private bool m_isCall;
        /// <summary>
        /// True while the press scale-up is in effect; Init checks it so that a rebind during the
        /// effect does not capture the enlarged scale as the rest scale.
        /// </summary>
        private bool m_isDoingScale = false;

        public override void Destroy()
        {
            base.Destroy();
            m_initPos = Vector3.zero;
        }

        protected override void Init()
        {
            m_initPos = Vector3.zero;
            if (!m_isDoingScale && m_widget != null)
            {
                m_initScale = m_widget.CachedRectTransform.localScale;
            }
            soundId = 20001;
        }




        public override void OnPress(LGuiEventData arg)
        {
            if (m_widget == null)
            {
                return;
            }

            if (arg.isPress)
            {
                m_initPos = m_widget.CachedRectTransform.position;

                float height = m_widget.CachedRectTransform.rect.height;
                float width = m_widget.CachedRectTransform.rect.width;
                m_isCall = false;
                Vector2 pivot = m_widget.CachedRectTransform.pivot;
                // With width 100 and pivot.x 0.5, m_startX is -50 and m_endX is |100 - 50| = 50;
                // pivot.x 0 gives 0..100, and pivot.x 1 gives -100..0.
                m_startX = pivot.x * -1 * width;
                m_endX = Mathf.Abs(width - Mathf.Abs(m_startX));
                m_startY = pivot.y * -1 * height;
                m_endY = Mathf.Abs(height - Mathf.Abs(m_startY));
                //! 参数保存缩放值
                if (mParam > 0)
                {
                    m_isDoingScale = true;
                    float daleValue = mParam;
                    Vector3 doScale = new Vector3(m_widget.CachedRectTransform.localScale.x * daleValue, m_widget.CachedRectTransform.localScale.y * daleValue, 1);
                    // DOKill stops any tween still running on the widget; scale 1 with mParam 1.1
                    // then tweens to (1.1, 1.1, 1) over 0.12 s.
                    m_widget.DOKill();
                    m_widget.DOScale(doScale, 0.12f);
                }
                return;
            }
            //! 松开，恢复缩放
            if (mParam > 0)
            {
                float daleValue = mParam;
                m_widget.DOKill();
                // The rest scale is restored on every release, drags included, and the flag is
                // cleared only when this tween completes.
                m_widget.DOScale(m_initScale, 0.12f).OnComplete(() =>
                {
                    m_isDoingScale = false;
                });
            }
            if (arg.isDrag)
            {
                //! 如果是拖拽移动出来，那么不回调
                return;
            }
            DoCall(arg.pos);
        }

        public override void OnDrop(Vector2 pos)
        {
            //! 如果松手位置和按下位置不一样的话，不能回调
            Vector3 offset = m_initPos - m_widget.CachedRectTransform.position;
            // A move of more than 20 units on either axis since the press blocks the callback.
            if (Mathf.Abs(offset.x) > 20 || Mathf.Abs(offset.y) > 20)
            {
                //! 如果是拖拽移动出来，那么不回调
                return;
            }
            DoCall(pos);
        }
        public void DoCall(Vector2 argPos)
        {
            int offset = 20;
            Vector2 pos = m_widget.ScreenPosToLocal(argPos);
            if (mParam > 0f)
            {
                // With mParam 1.1, a local point (40, 0) becomes (44, 0) before the bounds test.
                pos = pos * mParam;
            }
            // Each bound widens by offset: with bounds -50..50, x must lie in -70..70, so a
            // release just past the edge still counts.
            if (pos.x < m_startX - offset || pos.x > m_endX + offset)
            { return; }
            if (pos.y < m_startY - offset || pos.y > m_endY + offset)
            { return; }

            // This flag limits DoCall, OnDrop and OnClick together to one callback per press.
            if (!m_isCall)
            {
                m_isCall = true;
                Call(null);
            }
        }

        /// <summary>
        /// Fires with no bounds or drag check, but only if nothing has fired since the last press.
        /// </summary>
        public override void OnClick(Vector2 pos)
        {
            if (!m_isCall)
            {
                m_isCall = true;
                Call(null);
            }
        }
    }

    public class LGuiOnClick : LGuiEvent
    {
        private Vector3 m_initPos = Vector3.zero;

        public override void Destroy()
        {
            base.Destroy();
            m_initPos = Vector3.zero;
        }

        protected override void Init()
        {
            m_initPos = Vector3.zero;
            soundId = 20001;
        }

        /// <summary>
        /// The press only records anchoredPosition; the handler fires from OnClick and receives the
        /// click position.
        /// </summary>
        public override void OnPress(LGuiEventData arg)
        {
            if (m_widget == null)
            {
                return;
            }
            if (arg.isPress)
            {
                m_initPos = m_widget.CachedRectTransform.anchoredPosition;
            }
        }

        public override void OnClick(Vector2 pos)
        {
            if (m_widget == null)
            {
                return;
            }

            Call(pos);
        }
    }

    
    public class LGuiNewClick : LGuiEvent
    {
        public override void Destroy()
        {
            base.Destroy();
        }
        /// <summary>
        /// Like LGuiOnClickStrike.PassEvent, but it also skips exceptOb and sends down, up and
        /// click, in that order, to the first remaining hit before stopping.
        /// </summary>
        public void PassEventAll(Vector2 pos,GameObject exceptOb=null)
        {
            PointerEventData pointer = new PointerEventData(EventSystem.current);
            pointer.position = pos;
            GameObject current = m_widget.gameObject;
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pointer, results);
            for (int i = 0; i < results.Count; i++)
            {
                bool r1 = current == results[i].gameObject;
                if (!r1)
                {
                    bool r2 = exceptOb == results[i].gameObject;
                    if (!r2)
                    {
                        ExecuteEvents.Execute(results[i].gameObject, pointer, ExecuteEvents.pointerDownHandler);
                        ExecuteEvents.Execute(results[i].gameObject, pointer, ExecuteEvents.pointerUpHandler);
                        ExecuteEvents.Execute(results[i].gameObject, pointer, ExecuteEvents.pointerClickHandler);
                     

                        break;
                    }
                 
                }

              
            }
        }

        public override void OnClick(Vector2 pos)
        {
            if (m_widget == null)
            {
                return;
            }
            Call(pos);
        }


    }

    public class LGuiOnDrop : LGuiEvent
    {
        protected override void Init()
        {
        }
        /// <summary>
        /// Drop, drag and end-drag pass their payload to the handler unchanged, and only while a
        /// widget is bound.
        /// </summary>
        public override void OnDrop(Vector2 pos)
        {
            if (m_widget != null)
            {
                Call(pos);
            }
        }
    }

    public class LGuiOnDrag : LGuiEvent
    {
        protected override void Init()
        {
        }
        public override void OnDrag(LGuiDragData data)
        {
            if (m_widget != null)
            {
                Call(data);
            }
        }
    }

    public class LGuiOnEndDrag : LGuiEvent
    {
        protected override void Init()
        {
        }
        public override void OnEndDrag(Vector2 pos)
        {
            if (m_widget != null)
            {
                Call(pos);
            }
        }
    }




}
