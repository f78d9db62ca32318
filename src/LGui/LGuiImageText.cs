/*
 * Lays out a small tag markup inside a fixed-width box by building one child text or image object
 * per run. Setting Text, FontSize, Color, Width, Height or LineSpace, or calling Init, runs
 * doAnalysis. It destroys the old children, then spliteString scans the string with findLR and
 * cuts the text between tags into runs on the lines of m_stringLines, wrapping by glyph advance
 * against m_width. createDetail then creates the children and places them from the top left
 * downwards. The parse lists are emptied after each layout, while the children stay in m_childs
 * keyed by run name so Get can return them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace LGui
{
    /// <summary>
    /// 实体文本控件
    /// </summary>
    public class LGuiImageText : LGuiBase
    {

        /// <summary>
        /// 文本
        /// </summary>
        [SerializeField]
        private string m_text;
        /// <summary>
        /// 颜色
        /// </summary>
        [SerializeField]
        private Color m_color = Color.white;
        /// <summary>
        /// 文本子物体
        /// </summary>
        private Dictionary<string, List<LGuiBase>> m_childs = new Dictionary<string, List<LGuiBase>>();
        /// <summary>
        /// 显示的真实高度
        /// </summary>
        private float m_realHeight;
        /// <summary>
        /// 最终所占的宽度
        /// </summary>
        private float m_realWidth;
        /// <summary>
        /// 字体大小
        /// </summary>
        [SerializeField]
        private int m_fontSize = 18;
        /// <summary>
        /// 高度
        /// </summary>
        [SerializeField]
        private float m_height = 100;
        /// <summary>
        /// Wrap limit: a run whose glyph advances would push a line past this many units is split
        /// and continued on a new line.
        /// </summary>
        [SerializeField]
        private float m_width = 100;
        /// <summary>
        /// Multiplier on each line's tallest child when stepping down to the next line; with 1.2
        /// and a 20-unit line, the next line starts 24 units lower.
        /// </summary>
        [SerializeField]
        private float m_lineSpace = 1;
        /// <summary>
        /// Every tag found during a parse, openings and closings, in text order; an opening tag
        /// applies to later runs while m_isStart is set and m_isMath is still false. Emptied at the
        /// end of doAnalysis.
        /// </summary>
        private List<TagsInfo> m_tagsInfo = new List<TagsInfo>();
        /// <summary>
        /// Lines built by the parse, top to bottom, each holding its runs left to right; emptied at
        /// the end of doAnalysis.
        /// </summary>
        private List<StringLine> m_stringLines = new List<StringLine>();
        /// <summary>
        /// Counter shared by every instance and never reset here; each InfoType constructed takes
        /// the current value for its default name and bumps it, so default run names do not repeat.
        /// </summary>
        public static int m_globalIndex = 1;

        /// <summary>
        /// Formatting flags and values carried by a tag and, once copied, by a run; m_name is the
        /// key under which the run's children are stored in m_childs.
        /// </summary>
        public class InfoType
        {
            public bool m_isImage = false;
            public bool m_isUnderline = false;
            public bool m_isDeleteline = false;
            public bool m_isEvent = false;
            public bool m_isSize = false;
            public bool m_isColor = false;
            public string m_name;

            public int m_size;
            public Color m_color;
            public InfoType()
            {
                // Runs outside an event tag keep this unique name, so each gets its own entry in
                // m_childs; event runs replace it with the event name.
                m_name = "child_" + LGuiImageText.m_globalIndex.ToString();
                LGuiImageText.m_globalIndex += 1;
            }
        }

        /// <summary>
        /// One run of text, or one image name, placed on a line together with the flags of the tags
        /// open around it.
        /// </summary>
        class StringInfo
        {
            public string m_str;
            public InfoType m_infoType = new InfoType();
            /// <summary>
            /// One-based position of the holding line in m_stringLines, taken from the list count
            /// when the run is added; createDetail places runs by the line it is iterating, not by
            /// this value.
            /// </summary>
            public int m_line = 1;
            public StringInfo(string _str)
            {
                m_str = _str;
            }
            /// <summary>
            /// Merges one open tag into the run. Each tag sets at most one flag, so nested tags add
            /// up over several calls. Tags that set no flag, here &lt;b&gt; and &lt;i&gt;, instead
            /// wrap the string in their own start and end markup, which is passed on to the created
            /// text; &lt;u&gt;, &lt;s&gt;, &lt;size&gt; and &lt;color&gt; are applied by
            /// createDetail.
            /// </summary>
            public void AddTags(TagsInfo tags)
            {
                if (tags.m_infoType.m_isImage)
                {
                    m_infoType.m_isImage = true;
                }
                else if (tags.m_infoType.m_isUnderline)
                {
                    m_infoType.m_isUnderline = true;
                }
                else if (tags.m_infoType.m_isDeleteline)
                {
                    m_infoType.m_isDeleteline = true;
                }else if (tags.m_infoType.m_isEvent)
                {
                    m_infoType.m_isEvent = true;
                    // Event runs take the event name, so every piece of one event, across wraps
                    // and images, lands in one m_childs list.
                    m_infoType.m_name = tags.m_infoType.m_name;
                }else if (tags.m_infoType.m_isSize)
                {
                    m_infoType.m_isSize = true;
                    m_infoType.m_size = tags.m_infoType.m_size;
                }else if (tags.m_infoType.m_isColor)
                {
                    m_infoType.m_isColor = true;
                    m_infoType.m_color = tags.m_infoType.m_color;
                }
                else
                {
                    // Called innermost tag first by addTextWithSplite, so "<b><i>x" yields
                    // "<i>x</i>" and then "<b><i>x</i></b>", keeping the nesting valid.
                    m_str = tags.m_startTags + m_str + tags.m_endTags;
                }
            }
            /// <summary>
            /// Readable dump of the run's string, line and every flag and value.
            /// </summary>
            public string ToStr()
            {
                return m_str + " , line: " + m_line.ToString() + " , m_isImage: " + m_infoType.m_isImage.ToString() + " , m_isUnderline: " + m_infoType.m_isUnderline.ToString() + " , m_isDeleteline: " + m_infoType.m_isDeleteline.ToString()+" , m_isEvent: "+m_infoType.m_isEvent.ToString() + " , m_isSize: "+m_infoType.m_isSize.ToString() + " , m_name: "+m_infoType.m_name.ToString()+ " , m_size: " +m_infoType.m_size.ToString()+" , m_isColor: "+m_infoType.m_isColor.ToString()+" , m_color: "+m_infoType.m_color.ToString();
            }

        }

        /// <summary>
        /// A tag found by findLR: its markup strings, the positions of its '&lt;' and '&gt;' in the
        /// source, whether it opens, and, for an opening tag, whether its closing tag has been seen
        /// (m_isMath).
        /// </summary>
        class TagsInfo
        {
            public string m_startTags;
            public string m_endTags;
            public bool m_isMath;
            public int m_startIndex;
            public int m_endIndex;
            public bool m_isStart;
            public InfoType m_infoType = new InfoType();
            public TagsInfo(string start , string end , int sIndex , int eIndex , bool isStart , InfoType infoType)
            {
                m_startTags = start;
                m_endTags = end;
                // An opening tag starts unmatched; spliteString sets this when the closing tag
                // with the same end markup is reached, which stops the tag applying to later runs.
                m_isMath = false;
                m_startIndex = sIndex;
                m_endIndex = eIndex;
                m_isStart = isStart;
                // Replaces the InfoType made by the field initializer, which has already used up
                // one value of the shared counter.
                m_infoType = infoType;
            }
        }



        /// <summary>
        /// A piece of text cut by SplitWidth with its measured advance; m_width of -1 with no
        /// string marks that not even the first character fitted after the starting width.
        /// </summary>
        class StringWidth
        {
            public float m_width;
            public string m_str;
        }

        class StringLine
        {
            /// <summary>
            /// Sum of the widths placed on this line, used to decide whether the next piece still
            /// fits.
            /// </summary>
            public float m_width;
            public List<StringInfo> m_stringInfos = new List<StringInfo>();
        }

        /// <summary>
        ///  销毁子物体
        /// </summary>
        private void DestroyChilds()
        {
            // Runs the base child cleanup and empties the lookup, so Get no longer returns lists
            // from the previous layout.
            DestroyChildren();
            m_childs.Clear();
        }

        /// <summary>
        /// Sets the raycast target.
        /// </summary>
        /// <param name="flag">If set to <c>true</c> flag.</param>
        public override void SetRaycastTarget(bool flag)
        {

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

        /// <summary>
        /// Drops all generated children; they are rebuilt by the next layout.
        /// </summary>
        public override void ToModuleInit(LGuiRootMgr rootMgr)
        {
            DestroyChilds();
        }


        /// <summary>
        /// Clearing Text through the property runs a layout of the empty string, destroying the
        /// children made for the previous text; if Text is already empty the setter returns before
        /// any layout.
        /// </summary>
        public override void ToSavePrefab()
        {
            base.ToSavePrefab();

            Text = "";
        }


        /// <summary>
        /// Sets size and text without the change checks of the properties, so a layout always runs,
        /// even when both values are unchanged.
        /// </summary>
        public void Init(int fontSize , string text)
        {
            m_fontSize = fontSize;
            m_text = text;
            doAnalysis(m_text);
        }


        #region 文本处理


        /// <summary>
        /// Finds the next recognised tag at or after startIndex. It takes the next '&gt;', then the
        /// nearest '&lt;' at least two characters before it, so "&lt;&gt;" is never tried. If that
        /// pair is not a known opening or closing tag, the search recurses from just past the
        /// '&gt;'. start and end get the positions of '&lt;' and '&gt;', and startOrEnd is true for
        /// an opening tag; start and end stay -1 when none is left. Example: in "a&lt;b&gt;c" it
        /// returns start 1, end 3, startStr "&lt;b&gt;" and endStr "&lt;/b&gt;".
        /// </summary>
        private void findLR(int startIndex , string text , out int start , out int end , out string startStr , out string endStr , out bool startOrEnd , out InfoType infoType)
        {
            start = -1;
            end = -1;
            startStr = "";
            endStr = "";
            startOrEnd = false;
            infoType = null;
            if (startIndex >= text.Length)
            {
                return;
            }
            int r_index = text.IndexOf('>' , startIndex);
            if (r_index <0)
            {
                return;
            }
            // A '>' at index 0 or 1 leaves no room for a tag before it, so the search moves past
            // it.
            if (r_index - 2<0)
            {
                findLR(r_index+1 , text , out start , out end , out startStr , out endStr , out startOrEnd , out  infoType);
                return;
            }
            int l_index = text.LastIndexOf('<' , r_index - 2);
            if (l_index < 0)
            {
                findLR(r_index+1 , text , out start , out end , out startStr , out endStr , out startOrEnd , out infoType);
                return;
            }

            // Opening tags are tested before closing ones, and isStartTags always fills infoType,
            // so a closing tag also comes back with a fresh InfoType. An unknown pair such as
            // "<x>" fails both tests and the search moves on.
            if (isStartTags(l_index , r_index , text , out startStr , out endStr , out infoType) == false)
            {
       
                if (isEndTags(l_index , r_index , text , out endStr)==false)
                {

                    findLR(r_index + 1, text, out start, out end, out startStr, out endStr, out startOrEnd, out infoType);
                    return;
                }else
                {
                    startOrEnd = false;
                }
            }
            else {
                startOrEnd = true;
            }
            start = l_index;
            end = r_index;
        }


        /// <summary>
        /// 分割宽度
        /// </summary>
        /// <returns>The width.</returns>
        /// <param name="text">Text.</param>
        private List<StringWidth> SplitWidth(string text , float initWidth = 0)
        {
            // Cuts text greedily into pieces that fit, measuring each character's advance at
            // m_fontSize. The first piece gets only the room left after initWidth; later pieces
            // get the full m_width. Example with m_width 100, every advance 10 and text "abcde":
            // initWidth 80 gives "ab" (20) and "cde" (30); initWidth 95 gives a -1 marker and then
            // "abcde" (50), because the first character already overflows.
            List<StringWidth> widths = new List<StringWidth>();
            float itemWidth = initWidth;
            Font font = LGuiGlobal.Mgr.Font;
            // Makes sure the glyphs are in the font texture at this size, so GetCharacterInfo
            // returns their metrics.
            font.RequestCharactersInTexture(text , m_fontSize);
            int lastIndex = 0;
           
            for (int i = 0; i < text.Length; i++)
            {
                CharacterInfo characterInfo;
                font.GetCharacterInfo(text[i] , out characterInfo , m_fontSize);
                if (itemWidth + characterInfo.advance > m_width)
                {
                    StringWidth width = new StringWidth();
                    if (i > 0)
                    {
                        width.m_str = text.Substring(lastIndex , i - lastIndex);
                        // Subtracting initWidth leaves just this piece's own advance; initWidth is
                        // zeroed afterwards, so it affects the first piece only.
                        width.m_width = itemWidth - initWidth;
                    }else
                    {
                        width.m_width = -1;
                    }
                    widths.Add(width);
                    lastIndex = i;
                    initWidth = 0;
                    itemWidth = 0;
                }
                itemWidth += characterInfo.advance;
            }
            // No cut at all, or only the -1 marker: the whole string is one piece. Empty text
            // lands here too and gives one empty piece of width 0.
            if (lastIndex==0)
            {
                StringWidth width = new StringWidth();
                width.m_str = text;
                width.m_width = itemWidth - initWidth;
                widths.Add(width);

            }
            else if (lastIndex< text.Length)
            {

                StringWidth width = new StringWidth();
                width.m_str = text.Substring(lastIndex , text.Length - lastIndex);
                width.m_width = itemWidth - initWidth;
                widths.Add(width);
            }
            return widths;
        }

        /// <summary>
        /// Adds untagged text on new lines: each '\n' part is wrapped from an empty line, and every
        /// wrapped piece gets a line of its own. Used for text before the first opening tag, or for
        /// the whole string when no tag is parsed.
        /// </summary>
        private void addTextWithLine(string text)
        {
            string[] strs = text.Split('\n');
            int line = strs.Length;
            for (int i = 0; i < line; i++)
            {
                List<StringWidth> widths = SplitWidth(strs[i]);
                for (int j = 0; j < widths.Count; j++)
                {
                    StringLine stringLine = new StringLine();
                    m_stringLines.Add(stringLine);
                    stringLine.m_width = widths[j].m_width;
                    StringInfo info = new StringInfo(widths[j].m_str);
                    info.m_line = m_stringLines.Count;
                    stringLine.m_stringInfos.Add(info);
                }
            }
        }

        /// <summary>
        /// True while any unmatched opening &lt;sp&gt; is in force, meaning the current segment is
        /// an image name rather than text.
        /// </summary>
        private bool isTagsImage()
        {
            for (int j = m_tagsInfo.Count - 1; j >= 0; j--)
            {
                TagsInfo tagsInfo = m_tagsInfo[j];
                if (tagsInfo.m_isStart && tagsInfo.m_isMath == false)
                {
                    if (tagsInfo.m_infoType.m_isImage)
                    {
                        return true;
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Name of the most recently opened event tag still in force, or null when there is none.
        /// </summary>
        private string tagsEvent()
        {
            for (int j = m_tagsInfo.Count - 1; j >= 0; j--)
            {
                TagsInfo tagsInfo = m_tagsInfo[j];
                if (tagsInfo.m_isStart && tagsInfo.m_isMath == false)
                {
                    if (tagsInfo.m_infoType.m_isEvent)
                    {
                        return tagsInfo.m_infoType.m_name;
                        
                    }

                }

            }
            return null;
        }

        /// <summary>
        /// Adds a segment found between or after tags, continuing the last line rather than
        /// starting one. Each '\n' part after the first opens a new line. Inside &lt;sp&gt; the
        /// whole part is one image placed by its width; otherwise it is wrapped from the current
        /// line width and every piece copies the flags of the open tags.
        /// </summary>
        private void addTextWithSplite(string text)
        {
            string[] strs = text.Split('\n');
            int line = strs.Length;
            int stringLineIndex = m_stringLines.Count;
            // The first segment may arrive with no earlier lines, for instance when the text
            // starts with a tag, so an empty line is made for it to continue.
            if (line > 0 && stringLineIndex == 0)
            {
                m_stringLines.Add(new StringLine());
            }
            for (int i = 0; i < line; i++)
            {
                if (i > 0)
                {
                    m_stringLines.Add(new StringLine());
                }
                StringLine stringLine = m_stringLines[m_stringLines.Count - 1];
                if (isTagsImage())
                {
                    string atlasName = strs[i];
                    float atlasWidth = LGuiGlobal.Mgr.ImageWidth(atlasName);
                    // An image is never split; if it does not fit on the current line, it starts a
                    // new line holding its full width.
                    if (stringLine.m_width + atlasWidth > m_width)
                    {
                        StringLine newLine = new StringLine();
                        newLine.m_width = atlasWidth;
                        m_stringLines.Add(newLine);
                    }else
                    {
                        stringLine.m_width += atlasWidth;
                    }
                    StringInfo info = new StringInfo(atlasName);
                    info.m_line = m_stringLines.Count;
                    info.m_infoType.m_isImage = true;
                    // An image inside an event tag joins that event's list in m_childs, like its
                    // text.
                    string eventName = tagsEvent();
                    if (!string.IsNullOrEmpty(eventName))
                    {
                        info.m_infoType.m_isEvent = true;
                        info.m_infoType.m_name = eventName;
                    }
                    m_stringLines[m_stringLines.Count - 1].m_stringInfos.Add(info);
                }
                else
                {
                    // Wrapping starts from the width already on the line, so the first piece fills
                    // what is left of it.
                    List<StringWidth> widths = SplitWidth(strs[i] , stringLine.m_width);
                    for (int j = 0; j < widths.Count; j++)
                    {
                        // Each later piece from SplitWidth was cut because the previous one filled
                        // the line, so it starts a new line.
                        if (j > 0)
                        {
                            m_stringLines.Add(new StringLine());
                        }
                        stringLine = m_stringLines[m_stringLines.Count - 1];
                        StringWidth stringWidth = widths[j];
                        if (stringWidth.m_width == -1 || stringLine.m_width + stringWidth.m_width > m_width)
                        {
                            StringLine newLine = new StringLine();
                            newLine.m_width = stringWidth.m_width;
                        }
                        else
                        {
                            // Example with m_width 100: a line at 80 taking the piece "ab" of
                            // width 20 reaches 100 and stays one line; "cde" then goes onto a new
                            // line and brings it to 30.
                            stringLine.m_width += stringWidth.m_width;

                        }
                        // A -1 marker carries no text; it only makes the following piece a later
                        // piece, which opens a new line.
                        if (stringWidth.m_width != -1)
                        {
                            StringInfo info = new StringInfo(stringWidth.m_str);
                            info.m_line = m_stringLines.Count;
                            m_stringLines[m_stringLines.Count - 1].m_stringInfos.Add(info);
                            // Open tags are applied innermost first; StringInfo.AddTags relies on
                            // this order to keep rich text markup nested.
                            for (int k = m_tagsInfo.Count - 1; k >= 0; k--)
                            {
                                TagsInfo tagsInfo = m_tagsInfo[k];
                                if (tagsInfo.m_isStart && tagsInfo.m_isMath == false)
                                {
                                    info.AddTags(tagsInfo);
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Parses the whole string into m_tagsInfo and m_stringLines. Text before the first opening
        /// tag is added as plain lines; each later segment is added with the tags open at that
        /// point, and each closing tag then retires the latest unmatched opening tag with the same
        /// end markup. If no tag is found, or the first one is a closing tag, the string is laid
        /// out as plain text and no tags are parsed.
        /// </summary>
        private void spliteString(string text)
        {
            m_tagsInfo.Clear();
            m_stringLines.Clear();
            int start = -1;
            int end = -1;
            string startStr = "";
            string endStr = "";
            bool startOrEnd = false;
            InfoType infoType = null;
            findLR(0, text, out start, out end, out startStr, out endStr , out startOrEnd , out infoType);
            if (start==-1 || end == -1 || startOrEnd == false)
            {
                addTextWithLine(text);
                return;
            }
            if (start > 0)
            {
                addTextWithLine(text.Substring(0 , start));

            }

            m_tagsInfo.Add(new TagsInfo(startStr , endStr , start , end , startOrEnd , infoType));
            while (true)
            {
                findLR(end+1 , text, out start , out end , out startStr , out endStr , out startOrEnd , out infoType);
                // No more tags: whatever follows the last tag's '>' is the final segment.
                if (end<0)
                {
                    int index = m_tagsInfo[m_tagsInfo.Count-1].m_endIndex;
                    if (text.Length-1>index)
                    {
                        string subText = text.Substring(index + 1, text.Length - index-1);
                        addTextWithSplite(subText);
                    }
                    break;
                }
                if (m_tagsInfo.Count>0)
                {
                    int lastIndex = m_tagsInfo[m_tagsInfo.Count - 1].m_endIndex;
                    // Only a non-empty gap between the previous tag's '>' and this tag's '<' makes
                    // a segment; adjacent tags add nothing.
                    if (start-lastIndex>1)
                    {
                        string subText = text.Substring(lastIndex + 1, start - lastIndex - 1);
                        addTextWithSplite(subText);
                    }
                }
                // The segment before this tag has already been added, so the tag affects only text
                // after it.
                m_tagsInfo.Add(new TagsInfo(startStr , endStr , start , end , startOrEnd , infoType));
                if (startOrEnd == false)
                {

                    // Searching backwards closes the latest open tag of that kind, so in
                    // "<b>a<b>b</b>c</b>" the first </b> closes the inner <b>. A closing tag with
                    // no open partner matches nothing and has no effect.
                    for (int j = m_tagsInfo.Count - 1; j >= 0; j--)
                    {
                        TagsInfo tagsInfo = m_tagsInfo[j];
                        if (tagsInfo.m_isStart == true && tagsInfo.m_isMath == false && tagsInfo.m_endTags == endStr)
                        {

                            tagsInfo.m_isMath = true;
                            break;
                        }

                    }


                }
            }
        }

        /// <summary>
        /// Recognises a closing tag by the length of what lies between '&lt;' and '&gt;': 2 for
        /// &lt;/b&gt;, &lt;/i&gt;, &lt;/u&gt; and &lt;/s&gt;, 3 for &lt;/sp&gt;, 5 for
        /// &lt;/size&gt;, 6 for &lt;/color&gt; or &lt;/event&gt;; anything else is not a closing
        /// tag.
        /// </summary>
        private bool isEndTags(int L_index, int R_index, string text, out string endTags)
        {
            endTags = "";
            switch (R_index - L_index - 1)
            {
                case 2:

                    if (text.Substring(L_index, 4) == "</b>")
                    {
                        endTags = "</b>";
                        return true;
                    }

                    if (text.Substring(L_index, 4) == "</i>")
                    {
                        endTags = "</i>";
                        return true;
                    }
                    if (text.Substring(L_index, 4) == "</u>")
                    {
                        endTags = "</u>";
                        return true;
                    }
                    if (text.Substring(L_index, 4) == "</s>")
                    {
                        endTags = "</s>";
                        return true;
                    }
                    return false;
                case 3:
                    if (text.Substring(L_index, 5) == "</sp>")
                    {
                        endTags = "</sp>";
                        return true;
                    }
                    return false;
                case 5:
                    if (text.Substring(L_index, 7) == "</size>")
                    {
                        endTags = "</size>";
                        return true;
                    }
                    return false;
                case 6:
                    string str = text.Substring(L_index, 8);
                    if (str == "</color>")
                    {
                        endTags = "</color>";
                        return true;
                    }else if (str=="</event>")
                    {
                        endTags = "</event>";
                        return true;
                    }
                    return false;
                default:
                    return false;


            }
        }

        /// <summary>
        /// Recognises an opening tag by the length between '&lt;' and '&gt;' and by its text,
        /// returning its markup, the matching end markup and an InfoType with the flag it sets.
        /// &lt;b&gt; and &lt;i&gt; set no flag. A new InfoType is made on every call, hit or miss.
        /// </summary>
        private bool isStartTags(int L_index, int R_index, string text, out string startTags, out string endTags , out InfoType infoType)
        {
            startTags = "";
            endTags = "";
            infoType = new InfoType();
            switch (R_index - L_index - 1)
            {
                case 1:
                    if (text.Substring(L_index, 3) == "<b>")
                    {
                        startTags = "<b>";
                        endTags = "</b>";
                        return true;
                    }

                    if (text.Substring(L_index, 3) == "<i>")
                    {
                        startTags = "<i>";
                        endTags = "</i>";
                        return true;
                    }
                    if (text.Substring(L_index, 3) == "<u>")
                    {
                        startTags = "<u>";
                        endTags = "</u>";
                        infoType.m_isUnderline = true;
                        return true;
                    }
                    if (text.Substring(L_index, 3) == "<s>")
                    {
                        startTags = "<s>";
                        endTags = "</s>";
                        infoType.m_isDeleteline = true;
                        return true;
                    }
                    return false;
                case 2:
                    if (text.Substring(L_index, 4) == "<sp>")
                    {
                        startTags = "<sp>";
                        endTags = "</sp>";
                        infoType.m_isImage = true;
                        return true;
                    }
                    return false;
                default:
                    if (R_index - L_index - 1 > 5)
                    {
                        if (text.Substring(L_index, "<size=".Length) == "<size=")
                        {
                            startTags = text.Substring(L_index , R_index - L_index + 1);
                            endTags = "</size>";
                            infoType.m_isSize = true;
                            // The size is the text from after "<size=" up to the '>': for
                            // "<size=20>" starting at index 0, '>' is at 8 and the digits read are
                            // "20". Text that does not parse as a number leaves the size at 0.
                            int.TryParse(text.Substring(L_index + "<size=".Length , R_index - L_index - "<size=".Length) , out infoType.m_size);
                            return true;
                        }

                        if (R_index - L_index - 1 > 6)
                        {
                            // A colour needs exactly 15 characters between the brackets, "color=#"
                            // plus eight hex digits read in pairs as red, green, blue and alpha; a
                            // pair that does not parse becomes 0. Example: "<color=#FF8000FF>"
                            // gives bytes 255, 128, 0 and 255 and a colour of (1, 0.502, 0, 1).
                            if (R_index - L_index - 1 == 15 && text.Substring(L_index, "<color=".Length) == "<color=")
                            {
                                startTags = text.Substring(L_index , R_index - L_index + 1);
                                endTags = "</color>";
                                string colorStr = text.Substring(L_index + "<color=#".Length , R_index - L_index - "<color=#".Length);
                                byte r, g, b, a;
                                byte.TryParse(colorStr.Substring(0, 2), System.Globalization.NumberStyles.HexNumber, null, out r);
                                byte.TryParse(colorStr.Substring(2, 2), System.Globalization.NumberStyles.HexNumber, null, out g);
                                byte.TryParse(colorStr.Substring(4, 2), System.Globalization.NumberStyles.HexNumber, null, out b);
                                byte.TryParse(colorStr.Substring(6, 2), System.Globalization.NumberStyles.HexNumber, null, out a);

                                infoType.m_isColor = true;
                                infoType.m_color = new Color(r / 255f, g / 255f, b / 255f, a / 255f);
                                return true;
                            }
                            if (text.Substring(L_index, 7) == "<event=")
                            {
                                startTags = text.Substring(L_index, R_index - L_index + 1);
                                endTags = "</event>";
                                infoType.m_isEvent = true;
                                // Everything after "<event=" up to the '>' is the event name:
                                // "<event=buy>" gives "buy".
                                infoType.m_name = text.Substring(L_index + "<event=".Length, R_index - L_index - "<event=".Length);
                                return true;
                            }
                        }
                        return false;
                    }
                    return false;
            }
        }

        

        /// <summary>
        /// Creates and places a child for every run, line by line from the top left. x advances by
        /// each child's width, and after each line y drops by m_lineSpace times the tallest child
        /// on it. m_realWidth and m_realHeight come out as the space used.
        /// </summary>
        private void createDetail()
        {
            m_realWidth = 0;
            m_realHeight = 0;
            int lineCount = m_stringLines.Count;
            float lastLineHeight = 0;
            // With more than one line, the reported width starts at the full Width; a single line
            // reports just its own width. Any line wider than the current value raises it.
            if (lineCount > 1) {
                m_realWidth = Width;
            }
            for (int i = 0; i < lineCount; i++)
            {
                StringLine stringLine = m_stringLines[i];
                if (stringLine.m_width > m_realWidth)
                {
                    m_realWidth = stringLine.m_width;
                }
                int wordCount = stringLine.m_stringInfos.Count;
                float maxHeight = 0;
                float currentWidth = 0;
                for (int j = 0; j < wordCount; j++)
                {
                    StringInfo str = stringLine.m_stringInfos[j];
                    InfoType infoType = str.m_infoType;

                    if (infoType.m_isImage)
                    {
                        // For an image run the string is the name taken from between <sp> and
                        // </sp>; a null result adds no width and no child entry.
                        LGuiImage image = LGuiGlobal.Mgr.CreateImage(this , infoType.m_name , str.m_str , false);
                        if (image!=null)
                        {
                            // Pivot and anchors at the top left make AnchoredPos the offset of the
                            // child's top-left corner from this control's top-left corner, with y
                            // going negative downwards.
                            image.Pivot = new Vector2(0 , 1);
                            image.CachedRectTransform.anchorMin = new Vector2(0 , 1);
                            image.CachedRectTransform.anchorMax = new Vector2(0 , 1);
                            if (image.SizeDelta.y > maxHeight)
                            {
                                maxHeight = image.SizeDelta.y;
                            }
                            image.AnchoredPos = new Vector2(currentWidth , lastLineHeight);
                            currentWidth += image.SizeDelta.x;
                            List<LGuiBase> chlids;
                            // Children are grouped by run name; event runs share one name, so Get
                            // returns all of an event's pieces together.
                            if (m_childs.TryGetValue(infoType.m_name , out chlids) == false)
                            {
                                chlids = new List<LGuiBase>();
                                m_childs.Add(infoType.m_name , chlids);
                            }
                            chlids.Add(image);

                        }
                        continue;
                    }


                    // A run under a size tag is made at the tag's size, so it is measured at that size.
                    LGuiText text = LGuiGlobal.Mgr.CreateText(this , infoType.m_name , str.m_str , infoType.m_isSize ? infoType.m_size : m_fontSize);
                    // Colour tags are applied after measuring, so at this point only untagged runs
                    // take the control's colour.
                    if (infoType.m_isColor == false)
                    {
                        text.Color = this.m_color;
                    }
                    text.Alignment = TextAnchor.UpperLeft;
                    text.Pivot = new Vector2(0 , 1);
                    text.CachedRectTransform.anchorMin = new Vector2(0 , 1);
                    text.CachedRectTransform.anchorMax = new Vector2(0 , 1);
                    text.AnchoredPos = new Vector2(currentWidth , lastLineHeight);
                    List<LGuiBase> childs;
                    if (m_childs.TryGetValue(infoType.m_name , out childs) == false)
                    {
                        childs = new List<LGuiBase>();
                        m_childs.Add(infoType.m_name , childs);
                    }
                    childs.Add(text);
                    // Filling the cached generator with the run's string and the text's own
                    // settings produces the line metrics used for this run's height.
                    TextGenerationSettings settings = text.GetGenerationSettings(text.SizeDelta);
                    text.CachedTextGenerator.Populate(str.m_str , settings);
                    TextGenerator textGenerator = text.CachedTextGenerator;

                    // Height is taken from the first generated line.
                    int height = textGenerator.GetLinesArray()[0].height;

                    // Each text run advances x by its preferred width plus one unit of spacing;
                    // images advance by their width alone.
                    currentWidth += (text.PreferredWidth + 1);
                    if (height > maxHeight)
                    {
                        maxHeight = height;
                    }

                    if (infoType.m_isEvent)
                    {
                        text.SetEventHeight(height);
                    }

                    if (infoType.m_isColor)
                    {
                        text.Color = infoType.m_color;
                    }

                    if (infoType.m_isSize)
                    {
                        text.FontSize = infoType.m_size;
                    }

                    //下划线或删除线
                    if (infoType.m_isUnderline || infoType.m_isDeleteline)
                    {
                        // The run is sized to its content before the line is made. The line is a
                        // child of the text, tinted with its colour, at y 0 for a strike line or
                        // half the text's height lower for an underline.
                        text.SetSizeFitter(true , true);
                        int wordLength = text.Text.Length;
                        if (textGenerator.characterCount > 0 && wordLength > 0)
                        {
                            UICharInfo[] charInfos = textGenerator.GetCharactersArray();
                            float lineY = 0;
                            if (infoType.m_isUnderline)
                            {
                                lineY = text.SizeDelta.y / -2;
                               
                            }
                            LGuiImage lineImage = LGuiGlobal.Mgr.CreateImage(text , "line" , "icon_empty" , false);
                            lineImage.Color = text.Color;
                            lineImage.AnchoredPos = new Vector2(0 , lineY);
                            // The line spans from the first character's cursor to the right edge
                            // of the last character, and its thickness is a tenth of the line
                            // height: a 20-unit line gives a 2-unit stroke.
                            lineImage.SizeDelta = new Vector2(Mathf.Abs(charInfos[0].cursorPos.x - charInfos[wordLength - 1].cursorPos.x - charInfos[wordLength - 1].charWidth) , height / 10f);
                        }
                    }

                    

                }
                lastLineHeight -= m_lineSpace * maxHeight;
            }
            m_realHeight = Mathf.Abs(lastLineHeight);
        }


        private void doAnalysis(string text)
        {
            SizeDelta = new Vector2(Width , Height);
            DestroyChilds();
            spliteString(text);
            createDetail();

            if (m_realHeight<Height)
            {
                SizeDelta = new Vector2(SizeDelta.x , m_realHeight);
            }
            if (m_realWidth < Width)
            {
                SizeDelta = new Vector2(m_realWidth , SizeDelta.y);
            }
            //清除解析记录
            m_tagsInfo.Clear();
            // Only the children survive a layout; the parse lists are rebuilt from m_text the next
            // time.
            m_stringLines.Clear();
        }

        #endregion


        #region 外部接口

        /// <summary>
        /// Assigning the same string does nothing; any other value triggers a full re-layout, as
        /// the other setters in this region do.
        /// </summary>
        public string Text {
            get {
                return m_text;
            }
            set
            {
                if (m_text==value)
                {
                    return;
                }
                m_text = value;
                doAnalysis(m_text);
            }
        }

        /// <summary>
        /// Measuring uses this size, so a change re-wraps the text.
        /// </summary>
        public int FontSize
        {
            get {
                return m_fontSize;
            }
            set
            {
                if (m_fontSize == value)
                {
                    return;
                }
                m_fontSize = value;
                doAnalysis(m_text);
            }
        }

        /// <summary>
        /// Re-lays out when LGuiSetPropertyUtility.SetColor reports a change, so untagged runs are
        /// recreated in the new colour.
        /// </summary>
        public Color Color
        {
            get
            {
                return m_color;
            }
            set
            {
                if (LGuiSetPropertyUtility.SetColor(ref m_color, value))
                {
                    doAnalysis(m_text);
                }
            }
        }

        /// <summary>
        /// Wrap limit; a change re-wraps every line.
        /// </summary>
        public float Width
        {
            get {
                return m_width;
            }
            set
            {
                if (m_width == value)
                {
                    return;
                }
                m_width = value;
                doAnalysis(m_text);
            }
        }

        /// <summary>
        /// Caps the box height only in doAnalysis; createDetail still lays out every line, even
        /// below it.
        /// </summary>
        public float Height
        {
            get
            {
                return m_height;
            }
            set
            {
                if (m_height == value)
                {
                    return;
                }
                m_height = value;
                doAnalysis(m_text);
            }
        }
        /// <summary>
        /// Width and height used by the last layout, as computed by createDetail.
        /// </summary>
        public float RealWidth
        {
            get {
                return m_realWidth;
            }
        }

        public float RealHeight
        {
            get
            {
                return m_realHeight;
            }
        }

        /// <summary>
        /// Line step multiplier; a change re-lays out the text.
        /// </summary>
        public float LineSpace
        {
            get {
                return m_lineSpace;
            }
            set {
                if (m_lineSpace == value)
                {
                    return;
                }
                m_lineSpace = value;
                doAnalysis(m_text);
            }
        }


        /// <summary>
        /// 根据名称获取控件
        /// </summary>
        public List<LGuiBase> Get(string name)
        {
            // Returns the children built under a run name: an event name from an <event=...> tag,
            // or a generated child_ name. Returns null when there is no such entry.
            List<LGuiBase> rect = null;
            m_childs.TryGetValue(name , out rect);
            return rect;
        }
        #endregion
    }
}
