// Stand-in for Unity's UnityEngine.UI layout components: they hold their settings; a forced rebuild runs the layout groups' passes and fits text to its preferred size.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
        public TextAnchor childAlignment { get; set; }
        /// <summary>
        /// Unity gathers the children's sizes in these passes; they do nothing in this stub.
        /// </summary>
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        // Children are not placed: nothing is drawn.
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
    }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;
    }

    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : UIBehaviour
    {
        public float preferredWidth { get; set; } = -1;
        public float preferredHeight { get; set; } = -1;
    }

    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }

        // Sets a fitted axis to the preferred size of the object's LayoutElement or Text.
        public virtual void SetLayoutHorizontal() => Fit(0, horizontalFit);
        public virtual void SetLayoutVertical() => Fit(1, verticalFit);

        /// <summary>
        /// MinSize is fitted like PreferredSize in this stub, unlike Unity, which fits that axis to
        /// the minimum size.
        /// </summary>
        void Fit(int axis, FitMode mode)
        {
            if (mode == FitMode.Unconstrained) return;
            var rt = (RectTransform)transform;
            var le = GetComponent<LayoutElement>();
            var text = GetComponent<Text>();
            float size = axis == 0 ? rt.rect.width : rt.rect.height;
            float pref = le == null ? -1 : axis == 0 ? le.preferredWidth : le.preferredHeight;
            if (pref >= 0) size = pref;
            else if (text != null) size = axis == 0 ? text.preferredWidth : text.preferredHeight;
            rt.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, size);
        }
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Each group runs both axes in turn and the fitters run only after every group, whereas
        /// Unity runs all horizontal passes of groups and fitters before any vertical one.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            foreach (var g in layoutRoot.GetComponentsInChildren<LayoutGroup>())
            {
                g.CalculateLayoutInputHorizontal(); g.SetLayoutHorizontal();
                g.CalculateLayoutInputVertical(); g.SetLayoutVertical();
            }
            foreach (var f in layoutRoot.GetComponentsInChildren<ContentSizeFitter>()) { f.SetLayoutHorizontal(); f.SetLayoutVertical(); }
        }
    }
}
