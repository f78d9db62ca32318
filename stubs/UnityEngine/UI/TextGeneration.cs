// Stand-in for Unity's text layout types (UnityEngine namespace): TextGenerator lays glyphs out from the font's advances, wrapping and truncating to the extents.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
    }

    public struct UICharInfo
    {
        public Vector2 cursorPos;
        public float charWidth;
    }

    public struct UILineInfo
    {
        public int startCharIdx;
        public int height;
        public float topY;
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public FontStyle fontStyle;
        public TextAnchor textAnchor;
        // Width wraps lines and height truncates them; 0 leaves that side unbounded.
        public Vector2 generationExtents;
    }

    public sealed class TextGenerator
    {
        static readonly Font defaultFont = new Font();
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<UICharInfo> m_Chars = new List<UICharInfo>();
        readonly List<UILineInfo> m_Lines = new List<UILineInfo>();
        float m_Width;

        public IList<UIVertex> verts => m_Verts;
        // The characters laid out, plus the end-of-text one, as in Unity.
        public int characterCount => m_Chars.Count;
        public int lineCount => m_Lines.Count;
        public IList<UILineInfo> lines => m_Lines;
        public UICharInfo[] GetCharactersArray() => m_Chars.ToArray();
        public UILineInfo[] GetLinesArray() => m_Lines.ToArray();

        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            settings.generationExtents = Vector2.zero;
            Populate(str, settings);
            return m_Width;
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            settings.generationExtents.y = 0;
            Populate(str, settings);
            return m_Lines.Count * LineHeight(settings);
        }

        static float LineHeight(TextGenerationSettings s) => (s.fontSize > 0 ? s.fontSize : 14) * (s.lineSpacing > 0 ? s.lineSpacing : 1);

        // Lays str out from the top-left: one quad of four vertices per character ('\n' and the end included, with no width).
        public bool Populate(string str, TextGenerationSettings settings)
        {
            m_Verts.Clear(); m_Chars.Clear(); m_Lines.Clear(); m_Width = 0;
            str ??= "";
            Font font = settings.font ?? defaultFont;
            float lineH = LineHeight(settings), maxW = settings.generationExtents.x, maxH = settings.generationExtents.y;
            float x = 0;
            bool NewLine()
            {
                if (maxH > 0 && (m_Lines.Count + 1) * lineH > maxH) return false;
                m_Lines.Add(new UILineInfo { startCharIdx = m_Chars.Count, height = (int)lineH, topY = -m_Lines.Count * lineH });
                x = 0;
                return true;
            }
            if (!NewLine()) return true;
            for (int i = 0; i <= str.Length; i++)
            {
                char c = i < str.Length ? str[i] : '\n';
                float adv = 0;
                if (c != '\n') { font.GetCharacterInfo(c, out var info, settings.fontSize, settings.fontStyle); adv = info.advance; }
                // Breaks before whichever character would pass the width, unlike Unity, which
                // breaks between words where it can.
                if (maxW > 0 && x > 0 && x + adv > maxW && !NewLine()) break;
                float top = (m_Lines.Count - 1) * -lineH;
                m_Chars.Add(new UICharInfo { cursorPos = new Vector2(x, top), charWidth = adv });
                Color32 col = settings.color;
                // Each quad spans the full advance and line height with UVs from 0 to 1, unlike
                // Unity, whose quads follow the glyph's own bounds and its UVs in the font
                // texture.
                m_Verts.Add(new UIVertex { position = new Vector3(x, top), color = col, uv0 = new Vector2(0, 1) });
                m_Verts.Add(new UIVertex { position = new Vector3(x + adv, top), color = col, uv0 = new Vector2(1, 1) });
                m_Verts.Add(new UIVertex { position = new Vector3(x + adv, top - lineH), color = col, uv0 = new Vector2(1, 0) });
                m_Verts.Add(new UIVertex { position = new Vector3(x, top - lineH), color = col, uv0 = new Vector2(0, 0) });
                x += adv;
                if (x > m_Width) m_Width = x;
                if (c == '\n' && i < str.Length && !NewLine()) break;
            }
            return true;
        }
    }
}
