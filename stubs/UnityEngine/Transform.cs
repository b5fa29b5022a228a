// Stand-in of Unity's Transform: parent/children, local and world position, rotation, scale, point transforms.
using System.Collections;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform par;
        internal readonly List<Transform> kids = new List<Transform>();
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;

        internal Transform() { }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }

        public Vector3 position
        {
            get { return par == null ? lp : par.TransformPoint(lp); }
            set { lp = par == null ? value : par.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return par == null ? lr : par.rotation * lr; }
            set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
        }

        // Setting it keeps the world position, rotation and scale.
        public Transform parent
        {
            get { return par; }
            set
            {
                if (ReferenceEquals(value, par)) return;
                for (Transform t = value; t != null; t = t.par) if (t == this) return;
                Vector3 pos = position, sc = WorldScale();
                Quaternion rot = rotation;
                bool was = go.activeInHierarchy;
                SetParentRaw(value);
                position = pos;
                rotation = rot;
                Vector3 ps = par == null ? Vector3.one : par.WorldScale();
                ls = new Vector3(Div(sc.x, ps.x), Div(sc.y, ps.y), Div(sc.z, ps.z));
                if (was != go.activeInHierarchy) Engine.ActiveChanged(go);
            }
        }

        internal void SetParentRaw(Transform p)
        {
            if (par != null) par.kids.Remove(this); else Engine.roots.Remove(go);
            par = p;
            if (p != null) p.kids.Add(this); else if (!go.asset && !go.destroyed) Engine.roots.Add(go);
        }

        public int childCount { get { return kids.Count; } }
        public Transform GetChild(int index) { return kids[index]; }
        public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }

        // Direct child by name.
        public Transform FindChild(string name)
        {
            // Unlike Unity's Find and FindChild, which follow a path such as "a/b", this stub
            // compares only the names of direct children.
            foreach (Transform k in kids) if (k.name == name) return k;
            return null;
        }

        public void Rotate(Vector3 axis, float angle) { lr = lr * Quaternion.AngleAxis(angle, axis); }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, position);
            return par == null ? v : par.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            if (par != null) position = par.InverseTransformPoint(position);
            Vector3 v = Quaternion.Inverse(lr) * (position - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }

        Vector3 WorldScale()
        {
            Vector3 s = ls;
            for (Transform t = par; t != null; t = t.par) s = Vector3.Scale(s, t.ls);
            return s;
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
    }
}
