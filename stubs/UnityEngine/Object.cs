// Stand-in of Unity's UnityEngine.Object: names, Unity-null, Instantiate (clones a hierarchy), Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityHost;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }
        /// <summary>
        /// This stub returns only the name, while Unity's ToString adds the type in parentheses, as
        /// in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }
        /// <summary>
        /// This stub uses plain reference equality, unlike Unity, whose Equals also treats a
        /// destroyed object as equal to null, as == does.
        /// </summary>
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object x, Object y) { bool xn = IsNull(x), yn = IsNull(y); return xn || yn ? xn && yn : ReferenceEquals(x, y); }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        // Destroyed at the end of the frame (Engine.Step, last phase).
        public static void Destroy(Object obj) { if ((object)obj != null) Engine.destroyQueue.Add(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go != null) go.keep = true;
        }

        // GameObject or Component: the whole hierarchy is cloned as a root object named "X(Clone)"; Awake runs on the clone.
        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp != null) go = comp.gameObject;
            if (go == null)
            {
                Object o = (Object)original.MemberwiseClone();
                o.destroyed = false;
                o.name = original.name + "(Clone)";
                return o;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject root;
            Engine.noAwake++;
            try
            {
                root = CloneTree(go, null, map);
                foreach (KeyValuePair<object, object> kv in map)
                {
                    Component src = kv.Key as Component;
                    if (src == null || src is Transform) continue;
                    CopyFields(src, kv.Value, map, 0);
                    if (src is Behaviour) ((Behaviour)kv.Value).on = ((Behaviour)src).on;
                }
            }
            finally { Engine.noAwake--; }
            root.name = go.name + "(Clone)";
            root.transform.localPosition = go.transform.position;
            root.transform.localRotation = go.transform.rotation;
            Engine.Activate(root);
            return comp != null ? (Object)map[comp] : root;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject c = new GameObject(src.name);
            map[src] = c;
            map[src.transform] = c.transform;
            c.active = src.active;
            if (parent != null) c.transform.SetParentRaw(parent);
            c.transform.localPosition = src.transform.localPosition;
            c.transform.localRotation = src.transform.localRotation;
            c.transform.localScale = src.transform.localScale;
            foreach (Component sc in src.comps)
            {
                if (sc is Transform) continue;
                Component n = (Component)Activator.CreateInstance(sc.GetType(), true);
                c.Attach(n);
                map[sc] = n;
            }
            foreach (Transform ch in src.transform.kids.ToArray()) CloneTree(ch.gameObject, c.transform, map);
            return c;
        }

        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // The fields Unity serializes: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type;
        // for the engine's own types every field (their state). Up to MonoBehaviour/Component.
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(All))
                {
                    if (!engine && (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || !Serializable(f.FieldType))) continue;
                    f.SetValue(dst, Map(f.GetValue(src), map, depth));
                }
            }
        }

        static bool Serializable(Type t)
        {
            // Any value type passes here, e.g. DateTime or a struct without [Serializable], while
            // Unity copies only primitives, enums, its own structs and [Serializable] structs.
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
        }

        static object Map(object v, Dictionary<object, object> map, int depth)
        {
            object m;
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object) return map.TryGetValue(v, out m) ? m : v;
            Array a = v as Array;
            if (a != null)
            {
                Array n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Map(a.GetValue(i), map, depth), i);
                return n;
            }
            if (v.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in (IList)v) n.Add(Map(e, map, depth));
                return n;
            }
            if (depth > 7) return v;
            object c = memberwise.Invoke(v, null);
            CopyFields(v, c, map, depth + 1);
            return c;
        }
    }
}
