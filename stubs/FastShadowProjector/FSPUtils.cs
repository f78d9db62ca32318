// Stand-in for the FastShadowProjector asset's FSPUtils: plane geometry helpers.
using UnityEngine;

namespace FastShadowProjector
{
    public static class FSPUtils
    {
        // The point shared by three planes (each: Dot(normal, p) + distance = 0).
        public static Vector3 Get3PlaneConcurrencePoint(Plane a, Plane b, Plane c)
        {
            Vector3 bc = Vector3.Cross(b.normal, c.normal), ca = Vector3.Cross(c.normal, a.normal), ab = Vector3.Cross(a.normal, b.normal);
            return (bc * a.distance + ca * b.distance + ab * c.distance) / -Vector3.Dot(a.normal, bc);
        }
    }
}
