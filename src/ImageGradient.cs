/*
 * Recolours a UI graphic's mesh with a vertical gradient: each vertex gets a colour blended from
 * the bottom colour to the top colour according to how high it sits between the mesh's lowest and
 * highest y. As a mesh effect it rewrites the colours each time the graphic rebuilds its mesh.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageGradient : BaseMeshEffect
{
    [SerializeField]
    public Color32 m_TopColor = Color.white;
    [SerializeField]
    public Color32 m_BottomColor = Color.white;

    protected ImageGradient()
    { }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
        {
            return;
        }

        var count = vh.currentVertCount;
        if (count == 0)
        {
            return;
        }

        //渐变色处理起来很容易（只需要对y坐标进行插值就可以了）
        System.Collections.Generic.List<UIVertex> vertices = new System.Collections.Generic.List<UIVertex>();
        //这一块我们要拿到最顶端的y值和最底端的y值。
        for (int i = 0; i < count; i++)
        {
            UIVertex vertex = new UIVertex();
            vh.PopulateUIVertex(ref vertex, i);
            vertices.Add(vertex);
        }
        // Vertex 0 seeds both extremes, so the else branch is enough; no value can be above the
        // current top and below the current bottom at once.
        float topY = vertices[0].position.y;
        float bottomY = vertices[0].position.y;
        for (int i = 1; i < count; i++)
        {
            float y = vertices[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }
        float uiElementHeight = topY - bottomY;

        for (int i = 0; i < count; i++)
        {
            // With bottom 0 and top 100, a vertex at y 25 gets the colour a quarter of the way
            // from bottom colour to top colour.
            UIVertex uiVertex = vertices[i];
            //梯度颜色
            Color32 gColor = Color32.Lerp(m_BottomColor, m_TopColor, (uiVertex.position.y - bottomY) / uiElementHeight);
            uiVertex.color = gColor;
            vh.SetUIVertex(uiVertex, i);
        }

    }
}
