/*
 * Defines integer ids 0 to 11 for the event kinds, and the base class that binds one handler to
 * one widget. Set clears the old binding through Destroy, stores handler, widget, argument and
 * param, then calls Init. The base input hooks are empty; subclasses override the ones they handle
 * and send them to Call.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace LGui
{
    public static class LGuiEventType
    {
        public static readonly int LGuiOnPress = 0;
        public static readonly int LGuiOnButton = 1;
        public static readonly int LGuiOnClickStrike = 2;
        public static readonly int LGuiOnClick = 3;
        public static readonly int LGuiNewClick = 4;
        public static readonly int LGuiOnDrop = 5;
        public static readonly int LGuiOnDrag = 6;
        public static readonly int LGuiOnUpdate = 7;
        public static readonly int LGuiOnTime = 8;
        public static readonly int LGuiEndDrag = 9;
        public static readonly int LGuiOnPressDown = 10;
        public static readonly int LGuiOnPressUp = 11;
        /// <summary>
        /// Max equals the number of kinds above, one past the last id.
        /// </summary>
        public static readonly int Max = 12;
    }

    //! 事件基类
    public class LGuiEvent
    {
        protected object m_Argument = null;
        protected LGuiBase m_widget = null;
        private FEventHandleLGui m_callFunc = null;
        private int m_soundId=0; 
        private bool m_enable = false;
        /// <summary>
        /// -1 means no parameter, and Destroy resets it to -1; LGuiOnButton reads a value above
        /// zero as a press scale factor.
        /// </summary>
        protected float mParam = -1f;

        public int soundId
        {
            get { return m_soundId; }
            set { m_soundId = value; }
        }

        public bool enabled
        {
            get { return m_enable; }
            set { m_enable = value; }
        }


        /// <summary>
        /// Destroy runs first so no handler, widget or argument from the previous binding survives
        /// a rebind, and Init runs last so subclass setup sees the new widget and param.
        /// </summary>
        public void Set(FEventHandleLGui handle,LGuiBase widget =null,object argument =null,float param=-1f)
        {
            Destroy();
            m_Argument = argument;
            m_callFunc = handle;
            mParam = param;
            m_widget = widget;
            enabled = true;
            Init();
        }


        public void PlaySound(int id)
        {

        }

        /// <summary>
        /// Does nothing when no handler is bound, as after Destroy; otherwise it plays soundId and
        /// passes the widget and argument stored by Set plus the hook's own arg.
        /// </summary>
        public void Call(object arg)
        {
            if (m_callFunc != null)
            {
                PlaySound(soundId);
                m_callFunc(m_widget, m_Argument, arg);
            }
        }

        protected virtual void Init() { }
        public virtual void Destroy()
        {
            m_Argument = null;
            m_callFunc = null;
            m_widget = null;
            mParam = -1f;
            enabled = false;

        }

        public virtual void OnPressDown(LGuiEventData arg)
        {

        }
        public virtual void OnPressUp(LGuiEventData arg)
        {

        }
        public virtual void OnPress(LGuiEventData arg)
        {

        }



        public virtual void OnClick(Vector2 pos)
        {

        }

        public virtual void OnDoubleClick()
        {

        }

        public virtual void OnDrag(LGuiDragData data)
        {

        }

        public virtual void OnEndDrag(Vector2 pos)
        {

        }

        public virtual void OnDragOut()
        {

        }

        public virtual void Update()
        {

        }
        public virtual void OnDisable()
        {

        }

        public virtual void OnDrop(Vector2 pos)
        {

        }

    }
}
