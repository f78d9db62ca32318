/*
 * Wraps a Unity Slider on the same GameObject, reached through the lazily cached CachedSlider, and
 * exposes its range, value, direction and whole-number settings as properties. ExValue adds a
 * display mode: a non-positive value hides the handle image, and a positive value that is too
 * small is raised to a minimum fraction taken from m_ExMinValue and the rect width. DOValue
 * animates Value with DOTween. SetValueChangeFunc sends the slider's change event to one stored
 * callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace LGui
{
    public class LGuiSlider : LGuiBase
    {
        /// <summary>
        /// Values 0 to 3 follow the order of Unity's Slider.Direction, which the Direction property
        /// relies on when it casts between the two enums.
        /// </summary>
        public enum SliderDirection //方向
        {
            LeftToRight = 0,
            RightToLeft = 1,
            BottomToTop = 2,
            TopToBottom = 3
        }

        [SerializeField]
        private Slider m_slider;

        [SerializeField]
        private LGuiImage m_image;

        [SerializeField]
        private LGuiImage m_handleImage;

        [SerializeField]
        public bool m_IsExValue = false; //是否扩展Value 最小值 永远大于 0 这个值 是为了显示滑块

        /// <summary>
        /// Smallest handle span, in the same units as Rect.width; ExValue divides it by that width
        /// to get the lowest slider value it will show.
        /// </summary>
        [SerializeField]
        private float m_ExMinValue = 0f;

        /// <summary>
        /// Last value given to ExValue, before any raising; it can differ from the slider's own
        /// value.
        /// </summary>
        private float m_value = 0f;
        public float ExValue
        {
            get
            {
                return m_value;
            }
            set
            {
                m_value = value;
                if (!m_IsExValue)
                    return;
                if (m_handleImage == null)
                    return;
                if (value <= 0)
                {
                    m_handleImage.gameObject.SetActive(false);
                    return;
                }
                m_handleImage.gameObject.SetActive(true);
                // Example: m_ExMinValue 12 and a width of 240 give min 0.05, so ExValue 0.02 shows
                // the slider at 0.05 while the getter still returns 0.02.
                float min = m_ExMinValue / this.Rect.width;
                if (m_value < min)
                    CachedSlider.value = min;
                else
                    CachedSlider.value = m_value;
            }
        }

        internal Slider CachedSlider
        {
            get
            {
                if (m_slider == null)
                {
                    m_slider = gameObject.GetComponent<Slider>();
                }
                return m_slider;
            }
        }

        public LGuiImage Background
        {
            get
            {
                return m_image;
            }
        }

        public LGuiImage Handle
        {
            get
            {
                // Reads the LGuiImage on the slider's fill rect, returning null when there is no
                // fill rect or it has no LGuiImage.
                if (CachedSlider.fillRect != null)
                {
                    LGuiImage lGuiImage = CachedSlider.fillRect.gameObject.GetComponent<LGuiImage>();
                    if (lGuiImage != null)
                    {
                        return lGuiImage;
                    }
                }
                return null;
            }
        }

        public override void SetRaycastTarget(bool flag)
        {
            CachedSlider.interactable = flag;
            Background.SetRaycastTarget(flag);
        }

        public override void ToSavePrefab()
        {
            base.ToSavePrefab();
            m_slider = null;
            Background.ToSavePrefab();
            if (Handle != null)
            {
                Handle.ToSavePrefab();
            }
        }

        public override Tweener DOAlpha(float endValue, float duration)
        {
            return null;
        }

        public Tweener DOValue(float endValue, float duration)
        {
            // Goes through Value, so each step writes CachedSlider.value and the slider's clamping
            // and whole-number rounding apply; the target lets the tween be found or killed
            // through the rect transform.
            Tweener tweener = DOTween.To(() => Value, x => Value = x, endValue, duration);
            tweener.SetTarget(CachedRectTransform);
            tweener.SetEase(Ease.Linear);
            return tweener;
        }

        public override void SetNativeSize()
        {
            if (Background != null)
            {
                // Sizes the slider to the background image's width and height as reported by the
                // manager.
                float w = LGuiGlobal.Mgr.ImageWidth(Background.ImageName);
                float h = LGuiGlobal.Mgr.ImageHeight(Background.ImageName);
                SizeDelta = new Vector2(w, h);
            }
        }

        public SliderDirection Direction
        {
            get
            {
                return (SliderDirection)CachedSlider.direction;
            }
            set
            {
                CachedSlider.direction = (Slider.Direction)value;
            }
        }

        public float MaxValue
        {
            get
            {
                return CachedSlider.maxValue;
            }
            set
            {
                CachedSlider.maxValue = value;
            }
        }

        public float MinValue
        {
            get
            {
                return CachedSlider.minValue;
            }
            set
            {
                CachedSlider.minValue = value;
            }
        }

        public float NormalizedValue
        {
            get
            {
                return CachedSlider.normalizedValue;
            }
            set
            {
                CachedSlider.normalizedValue = value;
            }
        }

        public virtual float Value
        {
            get
            {
                return CachedSlider.value;
            }
            set
            {
                CachedSlider.value = value;
            }
        }

        public bool WholeNumbers
        {
            get
            {
                return CachedSlider.wholeNumbers;
            }
            set
            {
                CachedSlider.wholeNumbers = value;
            }
        }

        public System.Action<float> m_valueChange;
        public void ValueChange(float value)
        {
            if (m_valueChange == null)
                return;
            m_valueChange(value);
        }

        public void SetValueChangeFunc(System.Action<float> func)
        {
            // Only the first non-null callback is kept; later calls return here and leave it in
            // place.
            if (m_valueChange != null)
                return;
            // A new event replaces any listeners already on onValueChanged, so ValueChange is the
            // only listener and passes each new value on to m_valueChange.
            Slider.SliderEvent e = new Slider.SliderEvent();
            e.AddListener(ValueChange);
            CachedSlider.onValueChanged = e;
            m_valueChange = func;
        }
    }

}
