// Plain stand-in for the Unity engine: the base of every engine object, with Unity's rules that a
// destroyed object compares equal to null, Instantiate copies and Destroy removes at the end of a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            if (!aLive || !bLive) return !aLive && !bLive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Only the short type name here; Unity's ToString gives the full one, as in "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (original is GameObject go) return CloneGameObject(go, position, rotation);
            if (original is Component c)
            {
                GameObject copy = CloneGameObject(c.gameObject, position, rotation);
                int index = c.gameObject.components.IndexOf(c);
                return copy.components[index];
            }
            // Only GameObjects and Components can be copied here; Unity's Instantiate also copies
            // other objects such as materials.
            throw new ArgumentException("Instantiate: cannot copy " + original);
        }

        // Copies the object, its components' fields and its children; references into the copied
        // hierarchy are pointed at the copies, as Unity does.
        static GameObject CloneGameObject(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            foreach (Component c in map.Values.OfType<Component>().ToList()) Remap(c, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Activate();
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            map[original] = copy;
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            copy.transform.CopyLocal(original.transform);
            map[original.transform] = copy.transform;
            if (parent != null) copy.transform.AttachTo(parent);
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component cc = c.CloneFor(copy);
                map[c] = cc;
            }
            foreach (Transform child in original.transform.children.ToList())
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>
        /// Only fields holding an Object or an array of them are pointed at the copies; Unity also
        /// remaps references inside serialized List fields.
        /// </summary>
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object m)) f.SetValue(c, m);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) na.SetValue(me, i);
                        f.SetValue(c, na);
                    }
                }
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.ScheduleDestroy(obj, t);
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Live<Component>().FirstOrDefault(type.IsInstanceOfType);
        }

        internal virtual void DestroyNow() { destroyed = true; }
    }
}
