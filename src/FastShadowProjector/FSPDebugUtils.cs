/*
 * Editor debug helper that outlines a camera's view frustum with Gizmos lines. It computes the six
 * frustum planes, finds each of the eight corners where three planes meet, and draws the twelve
 * edges: the near rectangle, the far rectangle and the four lines joining them.
 */
using UnityEngine;

using FastShadowProjector;

namespace FastShadowProjector
{
    public static class FSPDebugUtils
    {
        /// <summary>
        /// 绘制相机视锥体
        /// </summary>
        public static void DrawCameraFrustumPlanes(Camera camera)
        {
            // Unity returns the planes in the order left, right, bottom, top, near, far. Index 4
            // is therefore the near plane and index 5 the far plane, and each corner pairs one of
            // these with a side plane and the top or bottom plane.
            Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
            Vector3 p1 = FSPUtils.Get3PlaneConcurrencePoint(planes[4], planes[0], planes[3]);
            Vector3 p2 = FSPUtils.Get3PlaneConcurrencePoint(planes[4], planes[1], planes[3]);
            Vector3 p3 = FSPUtils.Get3PlaneConcurrencePoint(planes[4], planes[1], planes[2]);
            Vector3 p4 = FSPUtils.Get3PlaneConcurrencePoint(planes[4], planes[0], planes[2]);

            // Gizmos draw only inside gizmo callbacks such as OnDrawGizmos, so this method has a
            // visible effect only when called from there.
            Gizmos.DrawLine(p1, p2);
            Gizmos.DrawLine(p2, p3);
            Gizmos.DrawLine(p3, p4);
            Gizmos.DrawLine(p4, p1);

            Vector3 p5 = FSPUtils.Get3PlaneConcurrencePoint(planes[5], planes[0], planes[3]);
            Vector3 p6 = FSPUtils.Get3PlaneConcurrencePoint(planes[5], planes[1], planes[3]);
            Vector3 p7 = FSPUtils.Get3PlaneConcurrencePoint(planes[5], planes[1], planes[2]);
            Vector3 p8 = FSPUtils.Get3PlaneConcurrencePoint(planes[5], planes[0], planes[2]);

            Gizmos.DrawLine(p5, p6);
            Gizmos.DrawLine(p6, p7);
            Gizmos.DrawLine(p7, p8);
            Gizmos.DrawLine(p8, p5);

            // Each near corner joins the far corner built from the same side and top or bottom
            // planes, for example p1 to p5.
            Gizmos.DrawLine(p1, p5);
            Gizmos.DrawLine(p2, p6);
            Gizmos.DrawLine(p3, p7);
            Gizmos.DrawLine(p4, p8);
        }
    }
}
