// Sets the serialized references of a scene's components as Unity's scene file would: a field that names
// a manager gets the scene's one component of that type; a label, image, button, panel, holder or sound gets
// an object of its own under the component's object; the host names the rest (arrays, prefabs, shared
// objects) by "Class.field".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class SceneWiring
{
    const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    // Components that each field gets its own of, with what each needs beside it.
    static readonly Dictionary<Type, Type[]> own = new Dictionary<Type, Type[]>
    {
        { typeof(AudioItem), new[] { typeof(AudioSource) } },
        { typeof(ParticleEnabler), new[] { typeof(ParticleSystem) } },
        { typeof(ParticleSystemEnabler), new[] { typeof(ParticleSystem) } },
        { typeof(AnimationPlayer), new[] { typeof(Animation) } },
    };

    readonly List<Component> shared = new List<Component>();
    readonly Queue<Component> toWire = new Queue<Component>();
    readonly Dictionary<string, Func<Component, object>> named = new Dictionary<string, Func<Component, object>>();
    readonly Dictionary<string, Func<Component, Transform>> parents = new Dictionary<string, Func<Component, Transform>>();
    readonly HashSet<string> hidden = new HashSet<string>();
    Transform prefabs;

    // A root or child object with the given components; game components become the scene's shared ones.
    public GameObject Place(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return Add(go, components);
    }

    public GameObject Add(GameObject go, params Type[] components)
    {
        foreach (var type in components)
        {
            var c = go.AddComponent(type);
            if (c is MonoBehaviour && type.Assembly == typeof(GameLoop).Assembly) shared.Add(c);
            toWire.Enqueue(c);
        }
        return go;
    }

    public T Get<T>() where T : Component => (T)shared.Find(c => c is T);

    // The value for one field, by "Class.field".
    public void Name(string field, Func<Component, object> value) => named[field] = value;

    public void Name(string field, object value) => named[field] = c => value;

    // Where the object made for "Class.field" sits, when not under the component's own object.
    public void Under(string field, Func<Component, Transform> parent) => parents[field] = parent;

    // Objects made for these fields start inactive.
    public void Hide(params string[] fields) => hidden.UnionWith(fields);

    // A prefab: a template object parked under an inactive root, so that only its copies live.
    public GameObject Prefab(string name, params Type[] components)
    {
        if (prefabs == null)
        {
            var root = new GameObject("Prefabs");
            root.SetActive(false);
            prefabs = root.transform;
        }
        var go = new GameObject(name);
        go.transform.SetParent(prefabs, false);
        foreach (var type in components) toWire.Enqueue(go.AddComponent(type));
        return go;
    }

    public static Sprite[] Sprites(string prefix, int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = prefix + i };
        return sprites;
    }

    public static List<Sprite> Sprites(string prefix, IEnumerable<string> keywords)
    {
        var sprites = new List<Sprite>();
        foreach (string k in keywords) sprites.Add(new Sprite { name = prefix + k });
        return sprites;
    }

    public static void Set(object target, string field, object value) => Field(target, field).SetValue(target, value);

    public static object Get(object target, string field) => Field(target, field).GetValue(target);

    // The field of that name, declared by the target's class or one it derives from.
    static FieldInfo Field(object target, string field)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, Fields);
            if (f != null) return f;
        }
        throw new MissingFieldException(target.GetType().Name, field);
    }

    // Sets every serialized reference of every component placed so far, and of what that makes.
    public void Wire()
    {
        while (toWire.Count > 0)
        {
            Component c = toWire.Dequeue();
            for (Type t = c.GetType(); t != null && t.Assembly == typeof(GameLoop).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    object current = f.GetValue(c);
                    if (named.TryGetValue(t.Name + "." + f.Name, out var value)) f.SetValue(c, value(c));
                    else if (IsUnset(current)) f.SetValue(c, Make(f.FieldType, f.Name, c, t.Name + "." + f.Name, current));
                }
            }
        }
    }

    static bool IsUnset(object value) => value == null || (value is Object o && !o) || (value is ICollection list && list.Count == 0);

    // As Unity's serializer: arrays and lists are never null.
    object Make(Type type, string name, Component owner, string field, object current)
    {
        if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
        if (!typeof(Object).IsAssignableFrom(type)) return current ?? (type.IsGenericType ? Activator.CreateInstance(type) : null);
        if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Texture) || type == typeof(Shader))
        {
            var asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            return asset;
        }

        Component one = shared.Find(type.IsInstanceOfType);
        if (one != null && !own.ContainsKey(type)) return one;

        var go = new GameObject(name);
        go.transform.SetParent(parents.TryGetValue(field, out var parent) ? parent(owner) : owner.transform, false);
        if (hidden.Contains(field)) go.SetActive(false);
        if (type == typeof(GameObject))
        {
            go.AddComponent<Animator>();
            if (name.EndsWith("Button")) go.AddComponent<Button>();
            return go;
        }
        if (type == typeof(Transform) || type == typeof(RectTransform)) return go.transform;

        if (own.TryGetValue(type, out Type[] beside)) foreach (var b in beside) go.AddComponent(b);
        var made = go.AddComponent(type);
        if (type.Assembly == typeof(GameLoop).Assembly)
        {
            if (!own.ContainsKey(type)) shared.Add(made);
            toWire.Enqueue(made);
        }
        return made;
    }
}
