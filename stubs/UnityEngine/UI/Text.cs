// Stand-in for Unity's UnityEngine.UI.Text: holds its text and font settings; sizes come from the TextGenerator's layout.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        protected bool m_DisableFontTextureRebuiltCallback;
        TextGenerator m_TextCache, m_TextCacheForLayout;

        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
        public Font font { get; set; } = new Font(); // a prefab text always has its font
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public float lineSpacing { get; set; } = 1;
        public TextAnchor alignment { get; set; }
        public float pixelsPerUnit => 1;

        public TextGenerator cachedTextGenerator => m_TextCache ??= new TextGenerator();
        TextGenerator cachedTextGeneratorForLayout => m_TextCacheForLayout ??= new TextGenerator();

        // One line of the whole text; the height wraps at the rect's current width.
        public virtual float preferredWidth => cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero));
        public virtual float preferredHeight => cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, GetGenerationSettings(new Vector2(rectTransform.rect.width, 0)));

        public TextGenerationSettings GetGenerationSettings(Vector2 extents) => new TextGenerationSettings
        {
            font = font, color = color, fontSize = fontSize, lineSpacing = lineSpacing,
            fontStyle = fontStyle, textAnchor = alignment, generationExtents = extents
        };

        // The point of the rect the alignment anchors to: (0,1) upper left to (1,0) lower right.
        public static Vector2 GetTextAnchorPivot(TextAnchor anchor) => new Vector2((int)anchor % 3 * 0.5f, 1 - (int)anchor / 3 * 0.5f);
    }
}
