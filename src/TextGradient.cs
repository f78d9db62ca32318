/*
 * Gives UI text a two-colour vertical gradient on each glyph rather than across the whole text
 * block.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/TextGradient")]
public class TextGradient : BaseMeshEffect
{
    [SerializeField]
    public Color32 m_TopColor = Color.white;
    [SerializeField]
    public Color32 m_BottomColor = Color.white;

    private UIVertex m_UIVertex;
    private float bottomY;
    private float topY;
    private float centerY;

    private int tmp;
    private int count;
    protected TextGradient() { }

    public override void ModifyMesh(VertexHelper vertexList)
    {
        if (!IsActive())
        {
            return;
        }

        count = vertexList.currentVertCount;

        if (count > 3)
        {
            for (int i = 0; i < count; i++)
            {
                vertexList.PopulateUIVertex(ref m_UIVertex, i);
                // Vertices come in groups of four per quad; i & 3 is the position in the group, 0
                // and 1 take the top colour, 2 and 3 the bottom. Meshes with under four vertices
                // stay unchanged.
                tmp = i & 3;

                //上面两个顶点
                if (tmp == 0 || tmp == 1)
                {
                    m_UIVertex.color = m_TopColor;
                }
                //下面两个顶点
                else
                {
                    m_UIVertex.color = m_BottomColor;
                }
                vertexList.SetUIVertex(m_UIVertex, i);
            }
        }
    }
}
