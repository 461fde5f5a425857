// Plain stand-in for the Unity engine: GameObject, a named, tagged holder of components in the scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddInternal(new Transform());
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            Engine.ActiveChanged(this, was);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform child in transform.children.ToList()) child.gameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        // Adds a component without waking it (Instantiate wakes a copy once it is whole).
        internal Component AddInternal(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            AddInternal(c);
            if (activeInHierarchy) Engine.Awaken(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // Wakes the components of a copy made by Instantiate once its whole tree is built.
        internal void Activate() { if (activeInHierarchy) Engine.ActiveChanged(this, false); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (c is T t) return t;
            return null;
        }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            Collect(type, includeInactive, found);
            return found.ToArray();
        }

        void Collect(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(components.Where(c => type.IsInstanceOfType(c)));
            foreach (Transform child in transform.children) child.gameObject.Collect(type, includeInactive, found);
        }

        /// <summary>
        /// Every script on this object gets the message here, active or not, and a message with no
        /// receiver is dropped silently; Unity skips inactive objects and by default logs an error
        /// when no script receives it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToList())
                if (c is MonoBehaviour b) Engine.Call(b, methodName, value);
        }

        public static GameObject Find(string name)
        {
            // Only the whole name matches; Unity also reads a name containing '/' as a path
            // through the hierarchy.
            return Engine.objects.FirstOrDefault(g => g && g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            return Engine.objects.FirstOrDefault(g => g && g.activeInHierarchy && g.tag == tag);
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
            if (activeInHierarchy)
                foreach (Component c in components.ToList()) Engine.Disable(c);
            // Scripts get OnDisable but never OnDestroy here; Unity calls OnDestroy on each
            // destroyed script.
            foreach (Component c in components) c.destroyed = true;
            transform.AttachTo(null);
            destroyed = true;
            Engine.objects.Remove(this);
        }
    }
}
