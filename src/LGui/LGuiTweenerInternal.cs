/*
 * Combines several tween kinds on one UI object. OnEnable snapshots the transform, the rect and
 * any image, empty or text state, then loads the tween list named by jsonName from the manager.
 * Tweens sit in a dictionary keyed by type, so each type holds at most one. Show calls Init if it
 * has not run yet, then Reset kills running tweens on the transform and writes back snapshot
 * values for each stored type, and finally every tweener starts with DO. Save writes only the
 * tweens whose Condition passes and whose type CanShow allows for the components present.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

namespace LGui
{
    // 动效内部，把所有类型的动效组合
    [ExecuteInEditMode]
    public class LGuiTweenerInternal : MonoBehaviour
    {
        // 初始位置
        private Vector2 m_init_pos2;
        // 初始尺寸
        private Vector2 m_init_size;
        // 初始位置
        private Vector3 m_init_pos;
        // 初始旋转
        private Quaternion m_init_rot;
        // 初始大小缩放
        private Vector3 m_init_scale;
        // 初始的Widht
        private int m_init_width;
        // 初始的Height
        private int m_init_height;
        private float m_init_alpha;
        // 初始透明度
        private float m_initAlpha = 1.0f;
        // 初始字体大小
        private int m_init_fontSize;
        // 初始X方向间距
        private int m_init_spaceX;
        // 初始Y方向间距
        private float m_init_spaceY;
        // 初始颜色
        private Color m_init_color;
        // 初始disable颜色
        private Color m_init_disColor;
        private Color m_init_topColor;
        private Color m_init_bottomColor;
        // 初始填充值
        private float m_initFillAmount;
        // 文本
        public LGuiText m_label;
        // Sprite
        public LGuiImage m_sprite;
        // 透明组件
        public LGuiEmpty m_empty;

        // 配置json
        public string jsonName = "";
        // 动效列
        public Dictionary<LGuiTweenerType, LGuiTweenerBase> m_tweeners = new Dictionary<LGuiTweenerType, LGuiTweenerBase>(20);
        /// <summary>
        /// Null when the object has no RectTransform, in which case Reset restores localPosition
        /// instead of the anchored position.
        /// </summary>
        private RectTransform m_rectTransform;
        /// <summary>
        /// Set by Init, so Show loads from jsonName only if nothing has initialised the tweens yet.
        /// </summary>
        private bool m_isInit;

        #region 独立类函数
        void OnEnable()
        {
            // Snapshots are retaken on every enable, so whatever values are present at that moment
            // become Reset's baseline.
            m_rectTransform = GetComponent<RectTransform>();
            if(m_rectTransform != null)
            {
                m_init_pos2 = m_rectTransform.anchoredPosition;
                m_init_size = m_rectTransform.sizeDelta;
            }
            m_init_pos = transform.localPosition;
            m_init_rot = transform.localRotation;
            m_init_scale = transform.localScale;

            m_sprite = transform.GetComponent<LGuiImage>();
            if (m_sprite != null)
            {
                // The cast truncates, so a 120.7-wide image resets to 120.
                m_init_width = (int)m_sprite.SizeDelta.x;
                m_init_height = (int)m_sprite.SizeDelta.y;
                m_init_color = m_sprite.Color;
                m_initFillAmount = m_sprite.FillAmount;
            }

            m_empty = transform.GetComponent<LGuiEmpty>();
            if (m_empty != null)
            {
                m_initAlpha = m_empty.Alpha;
            }

            m_label = transform.GetComponent<LGuiText>();
            if (m_label != null)
            {
                m_init_fontSize = m_label.FontSize;
                // When an object has both an image and a text, the text's color is the one kept as
                // the baseline.
                m_init_color = m_label.Color;
                m_init_spaceY = m_label.LineSpacing;
            }

            if (!string.IsNullOrEmpty(jsonName))
            {
                // Loading here sets m_isInit, so a later Show uses these tweens without reloading.
                Init(jsonName, LGuiGlobal.Mgr.GetTweener(jsonName));
            }
        }

        #endregion

        #region API

        // 删除动效
        public void Delete(LGuiTweenerType type)
        {
            if (m_tweeners.ContainsKey(type))
            {
                m_tweeners.Remove(type);
            }
        }

        // 添加动效
        public void Add(LGuiTweenerType type)
        {
            // Replaces any existing tweener of that type with one built by LGuiTweenerBase.Get
            // with no JSON.
            m_tweeners[type] = LGuiTweenerBase.Get(type, null);
        }

        // 初始化动效
        public void Init(string jsonName)
        {
            Init(jsonName, LGuiGlobal.Mgr.GetTweener(jsonName));
        }

        // 初始化动效
        public void Init(string _jsonName, LGuiTweenerBase[] tweener)
        {
            // Marked as initialised even when tweener is null, so Show will not try to load again.
            m_isInit = true;
            jsonName = _jsonName;
            if (tweener != null)
            {
                foreach(LGuiTweenerBase t in tweener)
                {
                    // Entries are merged by type. A later array item overwrites an earlier one of
                    // the same type, and types already stored but absent from the array are kept.
                    m_tweeners[t.TweenType] = t;
                }
            }
        }

        // 类别是否能显示
        public bool CanShow(LGuiTweenerType type)
        {
            // Position, rotation, scale and path always apply. Size and fill need an image, font
            // size and line spacing need text, color needs an image or text, and alpha needs an
            // empty, image or text. Any type not listed returns false.
            bool show = false;
            switch (type)
            {
                case LGuiTweenerType.Pos:
                case LGuiTweenerType.PosX:
                case LGuiTweenerType.PosY:
                case LGuiTweenerType.PosZ:
                case LGuiTweenerType.Rot:
                case LGuiTweenerType.Scale:
                case LGuiTweenerType.ScaleX:
                case LGuiTweenerType.ScaleY:
                case LGuiTweenerType.ScaleZ:
                case LGuiTweenerType.Path:
                    show = true;
                    break;
                case LGuiTweenerType.Width:
                case LGuiTweenerType.Height:
                case LGuiTweenerType.FillAmount:
                case LGuiTweenerType.FillAmountChange:
                    if (m_sprite != null)
                    {
                        show = true;
                    }
                    break;
                case LGuiTweenerType.Alpha:
                    if (m_empty != null)
                    {
                        show = true;
                        break;
                    }
                    if (m_sprite != null || m_label != null )
                    {
                        show = true;
                    }
                    break;
                case LGuiTweenerType.Color:
                    if (m_sprite != null || m_label != null )
                    {
                        show = true;
                    }
                    break;
                case LGuiTweenerType.FontSize:
                case LGuiTweenerType.SpaceY:
                    if (m_label != null)
                    {
                        show = true;
                    }
                    break;
            }

            return show;
        }

        // 保存动效
        public void Save(string jsonPath)
        {
            JsonData json = new JsonData();
            foreach (KeyValuePair<LGuiTweenerType, LGuiTweenerBase> kv in m_tweeners)
            {
                // For example, a Color tween on an object that has only an LGuiEmpty is left out,
                // as is any tween whose Condition fails, such as a zero duration.
                if (kv.Value.Condition() && CanShow(kv.Key))
                {
                    // Keys are the enum names, such as "Alpha", and each value is that tweener's
                    // own ToJson.
                    json[kv.Key.ToString()] = kv.Value.ToJson();
                }
            }
            // Replaces any existing file at jsonPath.
            File.WriteAllText(jsonPath, json.ToJson());
        }

        // 重置动效
        public void Reset()
        {
            // Kills tweens whose target is this transform, which the tweeners set through
            // SetTarget, so running tweens cannot overwrite the restored values.
            transform.DOKill();
            foreach (KeyValuePair<LGuiTweenerType, LGuiTweenerBase> kv in m_tweeners)
            {
                // Only types present in the dictionary are restored, and all other properties keep
                // their current values.
                if (kv.Key == LGuiTweenerType.Pos ||
                    kv.Key == LGuiTweenerType.PosX ||
                    kv.Key == LGuiTweenerType.PosY ||
                    kv.Key == LGuiTweenerType.PosZ)
                {
                    if(m_rectTransform != null)
                    {
                        // Position types also restore sizeDelta on a RectTransform.
                        m_rectTransform.anchoredPosition = m_init_pos2;
                        m_rectTransform.sizeDelta = m_init_size;
                    }
                    else
                    {
                        transform.localPosition = m_init_pos;
                    }
                }
                else if (kv.Key == LGuiTweenerType.Rot)
                {
                    transform.localRotation = m_init_rot;
                }
                else if (kv.Key == LGuiTweenerType.Scale ||
                    kv.Key == LGuiTweenerType.ScaleX ||
                    kv.Key == LGuiTweenerType.ScaleY ||
                    kv.Key == LGuiTweenerType.ScaleZ)
                {
                    transform.localScale = m_init_scale;
                }
                else if (kv.Key == LGuiTweenerType.FillAmount ||
                    kv.Key == LGuiTweenerType.FillAmountChange)
                {
                    if (m_sprite != null)
                    {
                        m_sprite.FillAmount = m_initFillAmount;
                    }
                }
                else if (kv.Key == LGuiTweenerType.Height
                    || kv.Key == LGuiTweenerType.Width)
                {
                    if (m_sprite != null)
                    {
                        // Width and height are both restored from their truncated int snapshots,
                        // whichever of the two types is present.
                        m_sprite.SizeDelta = new Vector2(m_init_width, m_init_height);
                    }
                }
                else if (kv.Key == LGuiTweenerType.Color)
                {
                    if (m_sprite != null)
                    {
                        m_sprite.Color = m_init_color;
                    }
                }
                else if (kv.Key == LGuiTweenerType.Alpha)
                {
                    if (m_empty != null)
                    {
                        m_empty.Alpha = m_initAlpha;
                    }
                }
                else if (kv.Key == LGuiTweenerType.FontSize)
                {
                    if (m_label != null)
                    {
                        m_label.FontSize = m_init_fontSize;
                        m_label.LineSpacing = m_init_spaceY;
                        // Line spacing and color are restored here as well, under the FontSize
                        // entry.
                        m_label.Color = m_init_color;
                    }
                }
            }
        }

        // 显示动态
        public void Show()
        {
            if(!m_isInit)
            {
                // Loads from jsonName when neither OnEnable nor a caller has run Init.
                Init(jsonName);
            }
            Reset();
            foreach (KeyValuePair<LGuiTweenerType, LGuiTweenerBase> kv in m_tweeners)
            {
                // Every stored tweener starts on this transform, including types CanShow rejects,
                // for which the shown doTweener implementations return null.
                kv.Value.DO(transform);
            }
        }
        #endregion
    }
}
