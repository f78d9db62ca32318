/*
 * Measures the area covered by a RectTransform and all its descendants, in world space or
 * converted into another transform's local space. getRect walks the hierarchy, widening a shared
 * min and max; calculateWorldBounds turns these into a flat Bounds; calculateRelativeBounds maps
 * that box's size and centre into the chosen space.
 */
using UnityEngine;

public class LGuiMathf
{
    /// <summary>
    /// 计算content相对于context的父级RectTransform的大小
    /// </summary>
    public static Bounds calculateRelativeBounds(RectTransform content)
    {
        return calculateRelativeBounds(content.parent, content);
    }

    /// <summary>
    /// 计算content相对于context的relativeTo的RectTransform大小
    /// </summary>
    public static Bounds calculateRelativeBounds(Transform relativeTo, RectTransform content)
    {
        Bounds bounds = calculateWorldBounds(content);

        if (relativeTo != null)
        {
            // Size goes through InverseTransformVector so the scale and rotation of relativeTo
            // apply; Abs keeps it positive under mirrored or rotated parents, and z is dropped to
            // keep the box flat.
            Vector3 size = relativeTo.InverseTransformVector(bounds.size);
            size.x = Mathf.Abs(size.x);
            size.y = Mathf.Abs(size.y);
            size.z = 0;
            bounds.size = size;

            Vector3 center = relativeTo.InverseTransformPoint(bounds.center);
            center.z = 0;
            bounds.center = center;

            bounds.extents = bounds.size / 2;
            bounds.min = bounds.center - bounds.extents;
            bounds.max = bounds.center + bounds.extents;

        }

        return bounds;

    }

    /// <summary>
    /// 计算世界坐标区域大小
    /// </summary>
    public static Bounds calculateWorldBounds(RectTransform content)
    {
        Bounds bound = new Bounds();
        // Starting at the float extremes lets the first corners compared replace them; e.g.
        // corners (0,0) and (4,2) give size (4,2) and centre (2,1).
        Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
        Vector2 max = new Vector2(float.MinValue, float.MinValue);

        getRect(content, ref min, ref max);

        bound.size = max - min;
        bound.center = (max + min) / 2;
        bound.extents = bound.size / 2;
        bound.min = bound.center - bound.extents;
        bound.max = bound.center + bound.extents;

        return bound;
    }

    public static void getRect(RectTransform content, ref Vector2 min, ref Vector2 max)
    {
        var corners = new Vector3[4];
        content.GetWorldCorners(corners);// 世界坐标

        // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right; only the first and
        // third are folded into min and max.
        min.x = Mathf.Min(new float[] { min.x, corners[0].x, corners[2].x });
        min.y = Mathf.Min(new float[] { min.y, corners[0].y, corners[2].y });
        max.x = Mathf.Max(new float[] { max.x, corners[0].x, corners[2].x });
        max.y = Mathf.Max(new float[] { max.y, corners[0].y, corners[2].y });

        var childCount = content.childCount;
        for (var i = 0; i < childCount; i++)
        {
            getRect(content.GetChild(i) as RectTransform, ref min, ref max);
        }
    }
}
