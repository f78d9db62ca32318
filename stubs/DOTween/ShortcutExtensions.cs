// Stand-in for DOTween's shortcut extensions (DOLocalMove, DOScale, DOLocalRotate, DOAnchorPos, DOPath, DOKill, ...): each makes a tween targeting the transform.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static TweenerCore<Vector3, Vector3, VectorOptions> Move(Transform t, bool local, Vector3 end, float duration, AxisConstraint axis, bool snapping) =>
            (local ? DOTween.To(() => t.localPosition, v => t.localPosition = v, end, duration) : DOTween.To(() => t.position, v => t.position = v, end, duration))
                .SetOptions(axis, snapping).SetTarget(t);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => Move(target, false, endValue, duration, AxisConstraint.None, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => Move(target, true, endValue, duration, AxisConstraint.None, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) => Move(target, true, new Vector3(endValue, 0, 0), duration, AxisConstraint.X, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) => Move(target, true, new Vector3(0, endValue, 0), duration, AxisConstraint.Y, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) => Move(target, true, new Vector3(0, 0, endValue), duration, AxisConstraint.Z, snapping);

        static TweenerCore<Vector3, Vector3, VectorOptions> Scale(Transform t, Vector3 end, float duration, AxisConstraint axis) =>
            DOTween.To(() => t.localScale, v => t.localScale = v, end, duration).SetOptions(axis).SetTarget(t);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration) => Scale(target, endValue, duration, AxisConstraint.None);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration) => Scale(target, new Vector3(endValue, endValue, endValue), duration, AxisConstraint.None);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration) => Scale(target, new Vector3(endValue, 0, 0), duration, AxisConstraint.X);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration) => Scale(target, new Vector3(0, endValue, 0), duration, AxisConstraint.Y);

        // Fast mode: turns the shortest way from the current rotation to the one of the given Euler angles.
        static Tweener Rotate(Transform t, bool local, Vector3 end, float duration) =>
            (local ? DOTween.Make<Quaternion, VectorOptions>(() => t.localRotation, q => t.localRotation = q, Quaternion.Euler(end), duration, Slerp)
                   : DOTween.Make<Quaternion, VectorOptions>(() => t.rotation, q => t.rotation = q, Quaternion.Euler(end), duration, Slerp)).SetTarget(t);

        static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, k0 = 1 - t, k1 = t;
            if (d < 0) { d = -d; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
            if (d < 0.9995f) { float th = MathF.Acos(d), s = MathF.Sin(th); k0 = MathF.Sin((1 - t) * th) / s; k1 = MathF.Sin(t * th) / s; }
            var q = new Quaternion(a.x * k0 + b.x * k1, a.y * k0 + b.y * k1, a.z * k0 + b.z * k1, a.w * k0 + b.w * k1);
            float m = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(target, false, endValue, duration);
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(target, true, endValue, duration);

        static TweenerCore<Vector2, Vector2, VectorOptions> Anchor(RectTransform t, Vector2 end, float duration, AxisConstraint axis, bool snapping)
        {
            var tw = DOTween.To(() => t.anchoredPosition, v => t.anchoredPosition = v, end, duration).SetTarget(t);
            tw.axis = axis; tw.snapping = snapping;
            return tw;
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) => Anchor(target, endValue, duration, AxisConstraint.None, snapping);
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) => Anchor(target, new Vector2(endValue, 0), duration, AxisConstraint.X, snapping);
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false) => Anchor(target, new Vector2(0, endValue), duration, AxisConstraint.Y, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.To(() => target.anchoredPosition3D, v => target.anchoredPosition3D = v, endValue, duration).SetOptions(AxisConstraint.None, snapping).SetTarget(target);

        // Moves the position along straight lines from where it is through each waypoint, at an even speed.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            // This stub ignores pathType, pathMode and resolution and always joins the waypoints
            // with straight segments. That matches how DOTween draws PathType.Linear, the only
            // path type this stub offers, so the shape of the path is the same.
            var tw = DOTween.To(() => target.position, v => target.position = v, path[path.Length - 1], duration).SetTarget(target);
            tw.lerp = (start, end, t) =>
            {
                float want = 0; var prev = start;
                foreach (var p in path) { want += (p - prev).magnitude; prev = p; }
                want *= t; prev = start;
                foreach (var p in path)
                {
                    float len = (p - prev).magnitude;
                    if (want <= len && len > 0) return prev + (p - prev) * (want / len);
                    want -= len; prev = p;
                }
                return prev;
            };
            return tw;
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DORestart(this Component target, bool includeDelay = true) => DOTween.Restart(target, includeDelay);
    }
}
