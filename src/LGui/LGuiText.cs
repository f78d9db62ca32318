/*
 * Wraps a Unity Text on the same GameObject, cached through CachedText, and passes through its
 * text, font, size, color, alignment and layout values. When raycasting is turned on, or on
 * request, a ContentSizeFitter is found or added so the rect, and with it the click area, follows
 * the text's preferred size. Reading SizeDelta forces a layout rebuild first whenever a fitter
 * exists. With m_isCanSub set, each Text or FontSize assignment cuts the string to m_subWidth
 * using advances from the manager's font. A color list lets callers switch between stored colors.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace LGui


{
    public class LGuiText : LGuiBase
    {
        /// <summary>
        /// Width limit that TextSub passes to GetSubText, in the same units as character advances.
        /// </summary>
        [SerializeField]
        private float m_subWidth = 90;

        [SerializeField]
        private Text m_Text;

        [SerializeField]
        List<Color> m_SwitchColors;

        [NonSerialized]
        private ContentSizeFitter m_Fitter;

        [SerializeField]
        private bool m_isCanSub = false;

        /// <summary>
        /// When set, ToSavePrefab empties the text.
        /// </summary>
        [SerializeField]
        private bool m_isDynamic = false;

        internal Text CachedText
        {
            get
            {
                if (m_Text == null)
                {
                    m_Text = GetComponent<Text>();
                }
                return m_Text;
            }
        }
        public override void SetRaycastTarget(bool flag)     //是否接受点击事件
        {
            // Returns early when nothing changes, so the fitter is added only on a real change to
            // true; switching back to false leaves any fitter in place.
            if (CachedText.raycastTarget == flag)
                return;
            CachedText.raycastTarget = flag;
            if (flag == true)
            {
                //自动添加一个ContentSizeFitter
                //这样设置了text属性之后，ui的点击检测范围会自动减小到和text的宽高一致
                AddFitter();
            }
        }

        public void AddFitter()
        {
            // Does nothing once m_Fitter is cached, so a fitter set up by SetEventHeight or
            // SetSizeFitter keeps its modes instead of being reset to preferred size on both axes.
            if (m_Fitter == null)
            {
                //自动添加一个ContentSizeFitter
                //这样设置了text属性之后，ui的点击检测范围会自动减小到和text的宽高一致
                m_Fitter = gameObject.GetComponent<ContentSizeFitter>();
                if (m_Fitter == null)
                    m_Fitter = gameObject.AddComponent<ContentSizeFitter>();
                m_Fitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
                m_Fitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
                // Rebuilds at once so the rect takes its preferred size now rather than on the
                // next layout pass.
                LayoutRebuilder.ForceRebuildLayoutImmediate(CachedRectTransform);
            }
        }

        public void SetEventHeight(float height)
        {
            if (m_Fitter == null)
            {
                //自动添加一个ContentSizeFitter
                //这样设置了text属性之后，ui的点击检测范围会自动减小到和text的宽高一致
                m_Fitter = gameObject.GetComponent<ContentSizeFitter>();
                if (m_Fitter == null)
                    m_Fitter = gameObject.AddComponent<ContentSizeFitter>();
            }
            m_Fitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            // Only the width follows the text; the height is left unconstrained so the fitter does
            // not overwrite the value written below.
            m_Fitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            // The rebuild comes before the height is set, so the width is updated first and the
            // manual height is the last write.
            LayoutRebuilder.ForceRebuildLayoutImmediate(CachedRectTransform);

            CachedRectTransform.sizeDelta = new Vector2(CachedRectTransform.sizeDelta.x, height);
        }

        public void SetSizeFitter(bool isHorizontalFit = true, bool isVerticalFit = true)
        {
            if (m_Fitter == null)
            {
                //自动添加一个ContentSizeFitter
                //这样设置了text属性之后，ui的点击检测范围会自动减小到和text的宽高一致
                m_Fitter = gameObject.GetComponent<ContentSizeFitter>();
                if (m_Fitter == null)
                    m_Fitter = gameObject.AddComponent<ContentSizeFitter>();
            }
            if (isHorizontalFit)
                m_Fitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            else
                m_Fitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
            if (isVerticalFit)
                m_Fitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            else
                m_Fitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
            LayoutRebuilder.ForceRebuildLayoutImmediate(CachedRectTransform);
        }

        public override Vector2 SizeDelta
        {
            get
            {
                // This only looks up an existing fitter and never adds one; without a fitter there
                // is no rebuild and the stored size is returned.
                if (m_Fitter == null)
                {
                    m_Fitter = gameObject.GetComponent<ContentSizeFitter>();
                }
                // 解决Text尺寸更新不及时的问题
                // 解决策略：
                // 获取 SizeDelta 之前，调用 LayoutRebuilder.ForceRebuildLayoutImmediate(),强制刷新布局

                if (m_Fitter != null)
                {
                    LayoutRebuilder.ForceRebuildLayoutImmediate(CachedRectTransform);
                }

                return base.SizeDelta;
            }
        }

        public override void ToSavePrefab()
        {
            base.ToSavePrefab();
            // Forgets the cached fitter, so later calls look it up or add it again.
            m_Fitter = null;
            if (m_isDynamic)
            {
                CachedText.text = "";
            }
            // Turns raycasting off; SetRaycastTarget only ever adds a fitter, so an existing one
            // stays.
            SetRaycastTarget(false);
        }

        public override void ToModuleInit(LGuiRootMgr rootMgr)
        {
            // Uses the manager's shared font only when no font is assigned.
            if (Font == null)
                Font = LGuiGlobal.Mgr.Font;
        }

        public string Text
        {
            get
            {
                return CachedText.text;
            }
            set
            {
                CachedText.text = value;
                // TextSub runs after every assignment, so with m_isCanSub on, the stored text may
                // be shorter than the value given.
                TextSub();
            }
        }

        public int FontSize
        {
            get
            {
                return CachedText.fontSize;
            }
            set
            {
                CachedText.fontSize = value;
                // Cuts the current text again at the new size; it works on the stored string, so
                // characters already removed are not restored.
                TextSub();
            }
        }

        public List<UnityEngine.Color> SwitchColors
        {
            get { return m_SwitchColors; }
        }

        public void AddSwitchColor(Color color)
        {
            if (m_SwitchColors == null)
            {
                m_SwitchColors = new List<UnityEngine.Color>();
            }
            // On the first addition the current color goes in at index 0. Example: white text and
            // an empty list, then AddSwitchColor(red) gives [white, red], so SwitchColor(0)
            // restores white and SwitchColor(1) shows red.
            if (m_SwitchColors.Count == 0)
            {
                m_SwitchColors.Add(Color);
            }
            m_SwitchColors.Add(color);
        }

        public void SwitchColor(int index = 0)
        {
            if (m_SwitchColors != null)
            {
                // A null list or an index at or past the count leaves the color unchanged.
                if (m_SwitchColors.Count > index)
                {
                    Color = m_SwitchColors[index];
                }
            }
        }

        public Font Font
        {
            get
            {
                return CachedText.font;
            }
            set
            {
                CachedText.font = value;
            }
        }

        public float LineSpacing
        {
            get
            {
                return CachedText.lineSpacing;
            }
            set
            {
                CachedText.lineSpacing = value;
            }
        }

        public FontStyle FontStyle
        {
            get
            {
                return CachedText.fontStyle;
            }
            set
            {
                CachedText.fontStyle = value;
            }
        }

        public TextGenerator CachedTextGenerator
        {
            get
            {
                return CachedText.cachedTextGenerator;
            }
        }


        public void TextSub()
        {
            if (!m_isCanSub)
                return;
            // Writes CachedText.text directly, not the Text property, whose setter would call
            // TextSub again.
            CachedText.text = GetSubText(FontSize, Text, m_subWidth);
        }

        public float TextWidth()
        {
            return GetTextWidth(FontSize, m_Text.text);
        }

        //获取截取后的字符
        public static string GetSubText(int fontSize, string text, float maxWidth)
        {
            // Measures with the manager's global font and Normal style, not this component's own
            // font or style.
            Font font = LGuiGlobal.Mgr.Font;
            // Glyphs must be requested into the font texture before GetCharacterInfo can report
            // their advances.
            font.RequestCharactersInTexture(text, fontSize, FontStyle.Normal);
            CharacterInfo ch;
            //文字的累计宽度
            float points = 0f;
            //截取后的文本
            string res = "";

            for (int i = 0; i < text.Length; i++)
            {
                //获取每个字符的信息
                font.GetCharacterInfo(text[i], out ch, fontSize);
                // Example: advances of 20 each and maxWidth 90. Four characters reach 80 and a
                // fifth would make 100, so the result is those four plus "...". The ellipsis is
                // not measured, text that fits is returned without one, and empty text gives an
                // empty string.
                if (points + ch.advance > maxWidth)
                {
                    res += "...";
                    break;
                }
                points += ch.advance;
                res += text[i].ToString();
            }
            //返回截取后的文本
            return res;
        }

        //获取文字的宽度
        public static float GetTextWidth(int fontSize, string text)
        {
            Font font = LGuiGlobal.Mgr.Font;
            font.RequestCharactersInTexture(text, fontSize, FontStyle.Normal);
            CharacterInfo ch;
            //文字的总宽度变量
            float w = 0;
            for (int index = 0; index < text.Length; ++index)
            {
                //获取每个字符的信息
                font.GetCharacterInfo(text[index], out ch, fontSize);

                // Adds only horizontal advances; empty text gives 0.
                w += ch.advance;
            }
            return w;
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 vec)
        {
            return CachedText.GetGenerationSettings(vec);
        }

        public override Tweener DOAlpha(float endValue, float duration)
        {
            // Keeps the current RGB and tweens the whole color toward the target alpha.
            Color color = new Color(CachedText.color.r, CachedText.color.g, CachedText.color.b, endValue);
            Tweener tweener = DOTween.To(() => CachedText.color, x => CachedText.color = x, color, duration);
            tweener.SetTarget(CachedRectTransform);
            return tweener;
        }

        public Tweener DOIntText(int endValue, float duration)
        {
            // The getter parses Text each time it reads, so Text must hold an integer string. The
            // setter goes through Text, so TextSub also applies.
            Tweener tweener = DOTween.To(
               () => int.Parse(Text),
               x => Text = x.ToString(), endValue, duration);
            tweener.SetTarget(CachedRectTransform);
            tweener.SetEase(Ease.Linear);
            return tweener;
        }

        public Color Color
        {
            get
            {
                return CachedText.color;
            }
            set
            {
                CachedText.color = value;
            }
        }

        public float PreferredHeight
        {
            get
            {
                return CachedText.preferredHeight;
            }
        }

        public float PreferredWidth
        {
            get
            {
                return CachedText.preferredWidth;
            }
        }

        public TextAnchor Alignment
        {
            get
            {
                return CachedText.alignment;
            }
            set
            {
                CachedText.alignment = value;
            }
        }
    }
}
