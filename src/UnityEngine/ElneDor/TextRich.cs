/*
 * Draws a red underline under each newline-separated line of a UI Text by adding quads to its
 * mesh. ModifyMesh generates a single underscore glyph with the Text's own settings. It reads the
 * existing mesh four vertices per character to find each line's left and right x, finds the
 * displayed row for the vertical offset, and stretches the underscore quad across that span.
 * AddUnderlineQuad instead tiles a span with several quads copied from a given vertex set.
 */
using System;
using System.Collections.Generic;

using UnityEngine.UI;

namespace UnityEngine.ElneDor
{
    /// <summary>
    /// 富文本类
    /// </summary>
    [AddComponentMenu("UI/Effects/TextRich")]
    public class TextRich : BaseMeshEffect
    {
        private readonly UIVertex[] m_TempVerts = new UIVertex[4];

        protected TextRich() { }

        void AddUnderlineQuad(VertexHelper _VToFill, IList<UIVertex> _VTUT, float startX, float endX, Color color, int lineIdx)
        {
            //下划线的实际长度/自身长度
            float boxLen = endX - startX;
            // charLen is the width of the first source quad, and charNum is how many fit in the
            // span, at least one. Example: a span of 100 and charLen 30 give charNum 3 and addX
            // about 33.3.
            float charLen = _VTUT[1].position.x - _VTUT[0].position.x;
            int charNum = (int)(boxLen / charLen);
            if (charNum == 0)
                charNum = 1;
            float addX = boxLen / charNum;
            for (int i = 0; i < charNum; ++i)
            {
                for (int j = 0; j < 4; ++j)
                {
                    int tempVertsIndex = j & 3;
                    // Reads the four vertices of quad lineIdx*2 from _VTUT, since each step of
                    // lineIdx skips eight vertices.
                    m_TempVerts[tempVertsIndex] = _VTUT[tempVertsIndex + lineIdx * 8];
                    m_TempVerts[tempVertsIndex].color = color;

                    //UGUI的坐标好像是是反的 需要加一个偏移 左加右减
                    if (tempVertsIndex == 0 || tempVertsIndex == 3)
                        m_TempVerts[tempVertsIndex].position.x = startX - 2.5f;
                    else
                        m_TempVerts[tempVertsIndex].position.x = startX + addX + 2.5f;
                    if (tempVertsIndex == 3)
                    {
                        //只渲染非空字符
                        if (m_TempVerts[1].position.x - m_TempVerts[0].position.x != 5f)
                            _VToFill.AddUIVertexQuad(m_TempVerts);
                    }
                }
                startX += addX;
            }
        }

        public override void ModifyMesh(VertexHelper vertexList)
        {
            if (!IsActive())
            {
                return;
            }

            var text = GetComponent<Text>();
            if (text == null)
            {
                Debug.LogError("TextRich Missing Text component");
                return;
            }
            int curCount = vertexList.currentVertCount;
            // Fewer than four vertices means there is no character quad to measure.
            if (curCount < 4)
                return;
            string[] strArr = text.text.Split('\n');
            Vector2 extents = text.rectTransform.rect.size;
            TextGenerationSettings settings = text.GetGenerationSettings(extents);
            TextGenerator generator = new TextGenerator();
            float seVertexListicWitdth = generator.GetPreferredWidth("_", settings);//单个下划线宽度
            int numberOfLineOneRow = Mathf.RoundToInt(text.preferredWidth / seVertexListicWitdth);

            string oneRowString = "_";

            //把原来的一行给修改成整行下划线
            generator.Populate(oneRowString, settings);
            IList<UIVertex> verts = generator.verts;

            for (int i = 0; i < 4; ++i)
            {
                Debug.Log("uv0 " + i + " " + verts[i].uv0);
            }
            int curVertListIndex = 0;
            IList<UILineInfo> lineInfos = text.cachedTextGenerator.lines;
            // Top of the generated underscore line. It is subtracted from each displayed row's
            // topY to move the quad onto that row.
            float baseTopY = generator.lines[0].topY;

            for (int lV = 0; lV < strArr.Length; ++lV)
            {
                string strLV = strArr[lV];
                float startX = 0f;
                float endX = 0f;
                int lineStartChar = curVertListIndex;
                for (int i = 0; i < strLV.Length; ++i)
                {
                    int index = curVertListIndex * 4 + 3;
                    // Returns from the whole method once the character count outruns the mesh's
                    // quads, so later lines get no underline.
                    if (index > curCount - 1)
                        return;
                    int index2 = curVertListIndex * 4 + 2;
                    vertexList.PopulateUIVertex(ref m_TempVerts[2], index2);
                    vertexList.PopulateUIVertex(ref m_TempVerts[3], index);
                    // startX comes from the first character whose vertex 3 x is nonzero, and endX
                    // from vertex 2 of the last character.
                    if (startX == 0)
                        startX = m_TempVerts[3].position.x;
                    endX = m_TempVerts[2].position.x;
                    curVertListIndex++;
                }

                float lineOffsetY = 0f;
                int row = 0;
                // Picks the last displayed row starting at or before this line. For example, rows
                // starting at 0, 12 and 25 with lineStartChar 14 give row 1.
                while (row + 1 < lineInfos.Count && lineInfos[row + 1].startCharIdx <= lineStartChar)
                    row++;
                if (row < lineInfos.Count)
                    lineOffsetY = lineInfos[row].topY - baseTopY;

                for (int j = 0; j < 4; ++j)
                {
                    int tempVertsIndex = j & 3;
                    m_TempVerts[j] = verts[j];
                    m_TempVerts[j].color = Color.red;
                    m_TempVerts[j].position.y = verts[j].position.y + lineOffsetY;

                    //修正uv 取下划线的最右下方像素位置
                    m_TempVerts[j].uv0 = verts[j].uv0 - new Vector2(0.01f, 0.01f);

                    if (j == 0)
                        m_TempVerts[j].position.x = startX;
                    else if (j == 1 || j == 2)
                        m_TempVerts[j].position.x = endX;
                    else if (tempVertsIndex == 3)
                    {
                        m_TempVerts[j].position.x = startX;
                        // Vertex 3 is set last, so the quad from startX to endX is added only once
                        // all four vertices are complete.
                        vertexList.AddUIVertexQuad(m_TempVerts);
                    }
                }
                // Advances past the index of the '\n' removed by Split, so the next line's
                // characters line up with their quads.
                curVertListIndex++;
            }
        }

    }
}
