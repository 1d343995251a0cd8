// Stand-in for Unity's UnityEngine.Object, GameObject and Component: names, the "destroyed is null"
// comparison, the component list of a GameObject, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        static bool IsNull(Object o) => (object)o == null || o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !IsNull(o);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);

        /// <summary>
        /// allowDestroyingAssets is ignored here, so a prefab asset is destroyed like any scene
        /// object; Unity refuses to destroy an asset unless that argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!IsNull(obj)) Engine.DestroyNow(obj);
        }

        public static Object Instantiate(Object original) => Clone(original, null, Quaternion.identity);

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, Quaternion.identity);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, position, rotation);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

        static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component c ? c.gameObject : original as GameObject;
            // An original that is neither a GameObject nor a Component comes back as the same
            // instance in this stub, whereas Unity's Instantiate returns a new copy of it.
            if (source == null) return original;

            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, map, null);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            Engine.Instantiated(copy);
            return map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map, Transform parent)
        {
            var copy = new GameObject(source.name, source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyLocal(source.transform);
            if (parent != null) copy.transform.AttachTo(parent);
            foreach (var component in source.components)
            {
                if (component is Transform) continue;
                map[component] = copy.AddComponentSilently(component.GetType());
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                CopyHierarchy(source.transform.GetChild(i).gameObject, map, copy.transform);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = !field.IsNotSerialized && (field.IsPublic || field.IsDefined(typeof(SerializeField), true));
                    if (engineType || serialized) field.SetValue(to, Remap(field.GetValue(from), map));
                }
            }
            if (from is Behaviour behaviour) ((Behaviour)to).enabledFlag = behaviour.enabledFlag;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Any other value, including an instance of a plain serializable class held in a
            // field, array or list, is shared by reference between the original and the copy;
            // Unity's Instantiate gives the copy its own instance of such a nested class.
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool isAsset;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool active)
        {
            this.name = name;
            activeFlag = active;
            // Every GameObject gets a RectTransform here, unlike Unity, which gives objects
            // outside UI a plain Transform.
            var t = new RectTransform();
            t.owner = this;
            components.Add(t);
            Engine.Register(this);
        }

        public Transform transform => (Transform)components[0];

        public GameObject gameObject => this;

        public bool activeSelf => activeFlag;

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeFlag) return false;
                Transform parent = transform.parent;
                return parent == null ? !isAsset : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (value == activeFlag) return;
            bool before = activeInHierarchy;
            activeFlag = value;
            Engine.ActiveChanged(this, before);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = AddComponentSilently(type);
            Engine.Added(component);
            return component;
        }

        internal Component AddComponentSilently(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.owner = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) Engine.Track(behaviour);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T found) return found;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));

        public Component GetComponentInChildren(Type type)
        {
            var found = GetComponent(type);
            if (found != null) return found;
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject;
                if (!child.activeSelf) continue;
                found = child.GetComponentInChildren(type);
                if (found != null) return found;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(list);
            return list.ToArray();
        }

        void Collect<T>(List<T> list)
        {
            foreach (var c in components) if (c is T found) list.Add(found);
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject;
                if (child.activeSelf) child.Collect(list);
            }
        }

        public static GameObject Find(string name) => Engine.FindActive(name);

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            var primitive = new GameObject(type.ToString());
            // The primitive carries only a Renderer here; Unity's cube also gets a MeshFilter, a
            // MeshRenderer and a BoxCollider.
            primitive.AddComponent<Renderer>();
            return primitive;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;

        public Transform transform => owner.transform;

        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();

        public Component GetComponentInChildren(Type type) => owner.GetComponentInChildren(type);

        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (value == enabledFlag) return;
                enabledFlag = value;
                if (value && this is MonoBehaviour behaviour) Engine.Enabled(behaviour);
            }
        }
    }

    public enum PrimitiveType
    {
        Cube = 3
    }
}
