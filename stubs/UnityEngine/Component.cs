// Stand-in of Unity's Component and Behaviour: the link to the GameObject, GetComponent..., enabled.
using System;
using UnityHost;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }

        internal void Kill()
        {
            if (destroyed) return;
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null && mb.awoken) Engine.Call(mb, "OnDestroy");
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        /// <summary>
        /// Setting enabled only changes a flag here; Unity also calls OnEnable or OnDisable on a
        /// script of an active object.
        /// </summary>
        public bool enabled { get { return on; } set { on = value; } }
    }
}
