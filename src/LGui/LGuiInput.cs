/*
 * Wraps a Unity InputField as an LGui control. The InputField is looked up lazily, and the
 * reference is dropped before a prefab is saved. While enabled, pointer events hitting the
 * placeholder or text child are forwarded to the InputField, so clicks on those children still
 * reach it. The caret position is remembered whenever the field is clicked or changed while
 * focused, which lets AddString insert at that spot after focus has moved. Each value change is
 * passed to the single callback set by AddOnChange.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace LGui
{
    public class LGuiInput : LGuiBase
    {
        [SerializeField]
        private InputField m_input;

        /// <summary>
        /// Looked up on first use and kept; ToSavePrefab clears it so the next access fetches the
        /// component again.
        /// </summary>
        internal InputField CachedInput {
            get {
                if (m_input == null)
                {
                    m_input = gameObject.GetComponent<InputField>();
                }
                return m_input;
            }
        }

        void OnEnable()
        {
            // The placeholder and text objects are expected to carry an LGuiBase; their pointer
            // hooks are pointed at this control's forwarders.
            if (CachedInput.placeholder!=null)
            {
                LGuiBase lguiBase = CachedInput.placeholder.gameObject.GetComponent<LGuiBase>();
                lguiBase.m_pointClick = OnPointerClickEx;
                lguiBase.m_pointDown = OnPointerDownEx;
                lguiBase.m_pointUp = OnPointerUpEx;
            }
            if (CachedInput.textComponent!=null)
            {
                LGuiBase lguiBase = CachedInput.textComponent.gameObject.GetComponent<LGuiBase>();
                lguiBase.m_pointClick = OnPointerClickEx;
                lguiBase.m_pointDown = OnPointerDownEx;
                lguiBase.m_pointUp = OnPointerUpEx;
            }
            // Removed before adding so enabling the object again keeps a single listener.
            CachedInput.onValueChanged.RemoveListener(OnValueChangedEx);
            CachedInput.onValueChanged.AddListener(OnValueChangedEx);
        }


        public void OnPointerClickEx(PointerEventData eventData)
        {
            // Records the caret before forwarding the click; it is recorded only if the field was
            // already focused.
            CacheCarePos();
            CachedInput.OnPointerClick(eventData);
        }

        public void OnPointerDownEx(PointerEventData eventData)
        {
            CachedInput.OnPointerDown(eventData);
        }

        public void OnPointerUpEx(PointerEventData eventData)
        {
            CachedInput.OnPointerUp(eventData);
        }
        

        public Font Font
        {
            get {
                if (CachedInput.textComponent==null)
                {
                    return null;
                }
                return CachedInput.textComponent.font;
            }
            set
            {
                // The placeholder gets the same font when it is a Text, so the hint and the input
                // match.
                if (CachedInput.textComponent != null)
                {
                    CachedInput.textComponent.font = value;
                }
                if (CachedInput.placeholder != null)
                {
                    Text placeText = CachedInput.placeholder.gameObject.GetComponent<Text>();
                    if (placeText != null)
                    {
                        placeText.font = value;
                    }
                }
            }
        }


        public string Text
        {
            get
            {
                return CachedInput.text;
            }
            set
            {
                CachedInput.text = value;
            }
        }

        /// <summary>
        /// 初始文本
        /// </summary>
        public string InitText
        {
            get {
                if (CachedInput.placeholder==null)
                {
                    return "";
                }

                Text txt = CachedInput.placeholder.gameObject.GetComponent<Text>();
                if (txt==null)
                {
                    return "";
                }
                return txt.text;
            }
            set {
                if (CachedInput.placeholder == null)
                {
                    return;
                }

                Text txt = CachedInput.placeholder.gameObject.GetComponent<Text>();
                if (txt == null)
                {
                    return;
                }

                txt.text = value;
            }
        }

        #region 基类继承


        /// <summary>
        /// Sets the raycast target.
        /// </summary>
        /// <param name="flag">If set to <c>true</c> flag.</param>
        public override void SetRaycastTarget(bool flag)
        {

        }

        public override void ToModuleInit(LGuiRootMgr rootMgr)
        {
            if (CachedInput.textComponent!=null)
            {
                // The text child is made a raycast target so pointer events can reach the LGuiBase
                // hooks set in OnEnable.
                CachedInput.textComponent.raycastTarget = true;
            }
        }

        public override void ToSavePrefab()
        {
            base.ToSavePrefab();
            m_input = null;
        }

        /// <summary>
        /// Dos the alpha.
        /// </summary>
        /// <returns>The alpha.</returns>
        /// <param name="endValue">End value.</param>
        /// <param name="duration">Duration.</param>
        public override Tweener DOAlpha(float endValue , float duration)
        {
            return null;
        }

        #endregion


        #region 输入事件

        private void OnValueChangedEx(string strText)
        {
            CacheCarePos();
            if (OnChange!=null)
            {
                OnChange(this , m_Arg , strText);
            }
        }

        private Action<LGuiBase , object , string> OnChange;
        private object m_Arg;
        public void AddOnChange(Action<LGuiBase , object , string> func , object arg)
        {
            // Replaces any earlier callback rather than adding one; arg is handed back unchanged
            // on every change.
            OnChange = func;
            m_Arg = arg;
        }

        #endregion


        #region 添加字符

        /// <summary>
        /// Last caret position seen while the field was focused; AddString uses it once focus is
        /// gone.
        /// </summary>
        private int m_cacheCatePos = 0;

        private void CacheCarePos()
        {
            if (CachedInput.isFocused)
            {
                m_cacheCatePos = CachedInput.caretPosition;
            }
        }
        public int CharacterLimit
        {
            get {
                return CachedInput.characterLimit;
            }
            set {
                CachedInput.characterLimit = value;
            }
        }

        public void AddString(string text)
        {
            // Uses the live caret when focused, otherwise the cached one, clamped to the text
            // length. Example: text "abc", cached position 1, inserting "xy" gives "axybc" and
            // moves the cached position to 3.
            int index = CachedInput.isFocused ? CachedInput.caretPosition : m_cacheCatePos;
            if (CachedInput.text.Length<index)
            {
                index = CachedInput.text.Length;
            }
            CachedInput.text = CachedInput.text.Insert(index , text);
            m_cacheCatePos += text.Length;
        }

        #endregion

    }
}
