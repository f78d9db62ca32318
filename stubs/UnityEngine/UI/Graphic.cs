// Stand-in for Unity's UnityEngine.UI Graphic, MaskableGraphic and mesh effects: they hold their values; nothing is drawn, so no mesh is built.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public interface IMaskable { void RecalculateMasking(); }

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
        public virtual Material defaultMaterial => null;
        public virtual Material material { get => m_Material != null ? m_Material : defaultMaterial; set => m_Material = value; }
        public virtual Texture mainTexture => null;
        public RectTransform rectTransform => transform as RectTransform;

        public virtual void SetNativeSize() { }
        public Vector2 PixelAdjustPoint(Vector2 point) => point;
        // Unity fills the mesh here when it draws; nothing is drawn in the stand-in.
        protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
    }

    public abstract class MaskableGraphic : Graphic, IMaskable
    {
        public virtual void RecalculateMasking() { }
    }

    public class VertexHelper
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();

        public int currentVertCount => m_Verts.Count;
        public void Clear() { m_Verts.Clear(); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_Verts[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { m_Verts[i] = vertex; }
        public void AddUIVertexQuad(UIVertex[] verts) { for (int i = 0; i < 4; i++) m_Verts.Add(verts[i]); }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        // Nothing is drawn, so there is no mesh to add the shadow to.
        public override void ModifyMesh(VertexHelper vh) { }
    }

    public class Outline : Shadow { }
}
