// Stand-in of Unity's GameObject: components, activation (Awake on first activation), SendMessage, CreatePrimitive.
using System;
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool active = true, keep, asset;
        readonly Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.assetMode > 0;
            tr = new Transform();
            tr.go = this;
            comps.Add(tr);
            if (!asset) Engine.roots.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return tr; } }
        public bool activeSelf { get { return active; } }
        // Prefabs (objects made by Resources builders) are never active in the scene.
        public bool activeInHierarchy { get { return active && !asset && (tr.par == null || tr.par.go.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            // Unity also sends OnEnable or OnDisable at this point; this stub only runs Awake or
            // stops coroutines.
            if (was != activeInHierarchy) Engine.ActiveChanged(this);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            // Every shape gets a BoxCollider and no mesh or renderer; Unity adds a mesh, a
            // renderer and a collider matching the shape.
            GameObject go = new GameObject(type.ToString());
            go.AddComponent<BoxCollider>();
            return go;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            // Only Awake runs here; Unity also calls OnEnable right after it for an enabled
            // script.
            if (activeInHierarchy) Engine.Awake(c as MonoBehaviour);
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            comps.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !asset) { mb.addedFrame = Engine.frame; Engine.behaviours.Add(mb); }
        }

        // T may be any base type or interface of the component.
        public T GetComponent<T>()
        {
            foreach (Component c in comps) if (c is T) return (T)(object)c;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        void Collect<T>(List<T> list, bool all)
        {
            if (!all && !activeInHierarchy) return;
            foreach (Component c in comps) if (c is T) list.Add((T)(object)c);
            foreach (Transform ch in tr.kids) ch.go.Collect(list, all);
        }

        // To every MonoBehaviour of an active object, private methods included; value is passed when the method takes one argument.
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            // A message that no script handles is dropped silently here; Unity's SendMessage by
            // default logs an error when there is no receiver.
            foreach (Component c in comps.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Engine.Call((MonoBehaviour)c, methodName, value);
        }

        internal void Kill()
        {
            foreach (Transform ch in tr.kids.ToArray()) ch.go.Kill();
            foreach (Component c in comps.ToArray()) c.Kill();
            destroyed = true;
        }
    }
}
