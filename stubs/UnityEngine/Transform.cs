// Stand-in for Unity's Transform and RectTransform: parent-child tree with sibling order, local and world position / rotation / scale, UI rects.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform par;
        internal List<Transform> kids = new List<Transform>();
        internal Vector3 lpos;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public virtual Vector3 localPosition { get => lpos; set => lpos = value; }
        public Transform parent { get => par; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.par != null) t = t.par; return t; } }
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Quaternion rotation
        {
            get => par == null ? localRotation : par.rotation * localRotation;
            set => localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value;
        }
        public Vector3 lossyScale => par == null ? localScale : Vector3.Scale(par.lossyScale, localScale);
        public Vector3 position
        {
            get => par == null ? localPosition : par.TransformPoint(localPosition);
            set => localPosition = par == null ? value : par.InverseTransformPoint(value);
        }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        /// <summary>
        /// Applies each parent's lossyScale component by component rather than a full matrix, so
        /// under a rotated parent with unequal scale a point can land elsewhere than in Unity,
        /// which multiplies through each parent's matrix.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, q = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x != 0 ? q.x / s.x : 0, s.y != 0 ? q.y / s.y : 0, s.z != 0 ? q.z / s.z : 0);
        }
        public Vector3 InverseTransformVector(Vector3 v)
        {
            Vector3 s = lossyScale, q = Quaternion.Inverse(rotation) * v;
            return new Vector3(s.x != 0 ? q.x / s.x : 0, s.y != 0 ? q.y / s.y : 0, s.z != 0 ? q.z / s.z : 0);
        }
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            var q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRotation = localRotation * q; else rotation = q * rotation;
        }
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 p)
        {
            Vector3 f = (p - position).normalized;
            if (f == Vector3.zero) return;
            float yaw = System.MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, pitch = -System.MathF.Asin(Mathf.Clamp(f.y, -1, 1)) * Mathf.Rad2Deg;
            rotation = Quaternion.Euler(pitch, yaw, 0);
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == par) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            Detach();
            par = p;
            if (p != null) { p.kids.Add(this); Host.RemoveRoot(go); }
            else Host.AddRoot(go);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(ps.x != 0 ? ws.x / ps.x : 0, ps.y != 0 ? ws.y / ps.y : 0, ps.z != 0 ? ws.z / ps.z : 0);
            }
            go.Activate();
        }
        internal void Detach() { if (par != null) { par.kids.Remove(this); par = null; } }

        /// <summary>
        /// A root gives 0 in this stub, unlike Unity, which gives its place among the scene's root
        /// objects.
        /// </summary>
        public int GetSiblingIndex() => par == null ? 0 : par.kids.IndexOf(this);
        public void SetSiblingIndex(int index)
        {
            // A root keeps its place in this stub, unlike Unity, which moves it among the scene's
            // root objects.
            if (par == null) return;
            par.kids.Remove(this);
            par.kids.Insert(Mathf.Clamp(index, 0, par.kids.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        // Finds a child (including inactive ones) by name or by a path "a/b/c" below this transform.
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform hit = null;
                foreach (var k in t.kids) if (k.name == part) { hit = k; break; }
                if (hit == null) return null;
                t = hit;
            }
            return t;
        }

        // This transform and all below it, depth first.
        internal IEnumerable<Transform> Walk()
        {
            yield return this;
            foreach (var k in kids.ToArray()) foreach (var t in k.Walk()) yield return t;
        }
        internal virtual void CopyFrom(Transform s) { lpos = s.lpos; localRotation = s.localRotation; localScale = s.localScale; }
        internal RectTransform BecomeRect()
        {
            var r = new RectTransform { go = go, par = par, kids = kids };
            r.CopyFrom(this);
            if (par != null) par.kids[par.kids.IndexOf(this)] = r;
            foreach (var k in kids) k.par = r;
            go.ReplaceTransform(this, r);
            destroyed = true;
            return r;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition;

        Rect ParentRect => par is RectTransform p ? p.rect : new Rect(0, 0, 0, 0);
        Vector2 AnchorRef
        {
            get
            {
                Rect r = ParentRect;
                return new Vector2(r.x + r.width * Mathf.LerpUnclamped(anchorMin.x, anchorMax.x, pivot.x),
                                   r.y + r.height * Mathf.LerpUnclamped(anchorMin.y, anchorMax.y, pivot.y));
            }
        }
        public override Vector3 localPosition
        {
            get { var a = AnchorRef + anchoredPosition; return new Vector3(a.x, a.y, lpos.z); }
            set { anchoredPosition = (Vector2)value - AnchorRef; lpos.z = value.z; }
        }
        public Vector3 anchoredPosition3D
        {
            get => new Vector3(anchoredPosition.x, anchoredPosition.y, lpos.z);
            set { anchoredPosition = value; lpos.z = value.z; }
        }
        public Rect rect
        {
            get
            {
                Rect p = ParentRect;
                float w = p.width * (anchorMax.x - anchorMin.x) + sizeDelta.x, h = p.height * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Rect p = ParentRect;
            var s = sizeDelta;
            if (axis == Axis.Horizontal) s.x = size - p.width * (anchorMax.x - anchorMin.x); else s.y = size - p.height * (anchorMax.y - anchorMin.y);
            sizeDelta = s;
        }
        public enum Axis { Horizontal, Vertical }
        public void GetWorldCorners(Vector3[] c)
        {
            Rect r = rect;
            c[0] = new Vector3(r.xMin, r.yMin); c[1] = new Vector3(r.xMin, r.yMax); c[2] = new Vector3(r.xMax, r.yMax); c[3] = new Vector3(r.xMax, r.yMin);
            for (int i = 0; i < 4; i++) c[i] = TransformPoint(c[i]);
        }
        internal override void CopyFrom(Transform s)
        {
            base.CopyFrom(s);
            if (s is RectTransform r) { anchorMin = r.anchorMin; anchorMax = r.anchorMax; pivot = r.pivot; sizeDelta = r.sizeDelta; anchoredPosition = r.anchoredPosition; }
            else anchoredPosition = s.lpos;
        }
    }

    public enum Space { World, Self }
}
