// Stand-in for Unity's UnityEngine.UI masking (Mask, MaskUtilities, StencilMaterial) and GraphicRaycaster: stencil depth is counted from the hierarchy; no stencil is drawn.
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour { }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : UIBehaviour { }

    public static class MaskUtilities
    {
        // The nearest enabled canvas above start that overrides sorting, else the outermost one.
        public static Transform FindRootSortOverrideCanvas(Transform start)
        {
            Transform found = null;
            for (var t = start; t != null; t = t.parent)
            {
                var c = t.GetComponent<Canvas>();
                if (c == null || !c.isActiveAndEnabled) continue;
                found = t;
                if (c.overrideSorting) break;
            }
            return found;
        }

        // The number of enabled Masks above transform, up to and including stopAfter.
        public static int GetStencilDepth(Transform transform, Transform stopAfter)
        {
            int depth = 0;
            if (transform == stopAfter) return depth;
            for (var t = transform.parent; t != null; t = t.parent)
            {
                var m = t.GetComponent<Mask>();
                if (m != null && m.IsActive()) depth++;
                if (t == stopAfter) break;
            }
            return depth;
        }
    }

    public static class StencilMaterial
    {
        // No stencil is drawn, so the base material serves as it is.
        public static Material Add(Material baseMat, int stencilID, StencilOp operation, CompareFunction compareFunction, ColorWriteMask colorWriteMask, int readMask, int writeMask) => baseMat;
        public static void Remove(Material customMat) { }
    }
}

// The stencil settings StencilMaterial takes (Unity's UnityEngine.Rendering enums).
namespace UnityEngine.Rendering
{
    public enum StencilOp { Keep, Zero, Replace, IncrementSaturate, DecrementSaturate, Invert, IncrementWrap, DecrementWrap }
    public enum CompareFunction { Disabled, Never, Less, Equal, LessEqual, Greater, NotEqual, GreaterEqual, Always }
    [System.Flags] public enum ColorWriteMask { Alpha = 1, Blue = 2, Green = 4, Red = 8, All = 15 }
}
