// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only what the game's scripts and the example's scene use. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum HideFlags { None = 0, DontSave = 52 }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        internal bool destroyed;

        internal virtual bool Alive => !destroyed;

        public static implicit operator bool(Object o) => o is not null && o.Alive;

        /// <summary>A scene object leaves at the end of the frame; anything else at once.</summary>
        public static void Destroy(Object obj)
        {
            // A destroyed component stays in its object's component list here, so a destroyed
            // script still gets Update, unlike Unity, which removes it at the end of the frame.
            if (obj is GameObject g && Engine.objects.Contains(g)) Engine.doomed.Add(g);
            else obj.destroyed = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            var t = (original as GameObject).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.localPosition = position;
            copy.transform.local = rotation;
            copy.transform.localScale = source.transform.localScale;
            // Only the object's own components are copied, by a shallow clone: the children are
            // not copied, and references to the source's own parts are not pointed at the copy,
            // unlike Unity, which clones the whole hierarchy and remaps those references.
            foreach (var c in source.components)
                if (!(c is Transform)) copy.components.Add(c.CopyTo(copy));
            Engine.Enable(copy);
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        bool self = true;

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Made in the scene; a UI object asks for typeof(RectTransform) as its transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            foreach (var type in components)
                if (type != typeof(RectTransform)) AddComponent(type);
            Engine.objects.Add(this);
        }

        /// <summary>A template kept out of the scene (a prefab): no messages, no physics.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            var g = new GameObject(name, components) { prefab = true };
            Engine.objects.Remove(g);
            return g;
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default;
        }

        /// <summary>Looks at the object itself first, then up its parents.</summary>
        public T GetComponentInParent<T>()
        {
            var c = GetComponent<T>();
            return c != null || transform.parent == null ? c : transform.parent.gameObject.GetComponentInParent<T>();
        }

        public void SetActive(bool value)
        {
            if (value == self) return;
            bool was = activeInHierarchy;
            self = value;
            if (!was) Engine.Enable(this);
            else if (!value) Engine.StopRoutines();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        internal override bool Alive => !destroyed && gameObject.Alive;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            if (c is MonoBehaviour m) m.awoken = m.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal Quaternion local = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;

        /// <summary>Setting it keeps the local values.</summary>
        public Transform parent
        {
            get => up;
            set { up?.children.Remove(this); up = value; value?.children.Add(this); }
        }

        public Quaternion rotation
        {
            get => up == null ? local : up.rotation * local;
            set => local = up == null ? value : up.rotation.Inverse() * value;
        }

        public Vector3 position
        {
            // The parent's scale is left out of this position, unlike Unity.
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : up.rotation.Inverse() * (value - up.position);
        }

        public void Rotate(Vector3 eulers) => local = local * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    public class RectTransform : Transform { }
}
