// The host's scenes, built in code as their Unity scenes would hold them. Art, materials and sounds are blank
// placeholders named after what they stand for.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    public static Dictionary<string, Action> Register()
    {
        // BonusLevel is built inline, and the other scenes are methods of this class. Repeated
        // calls only reassign the same keys.
        Engine.Scenes["BonusLevel"] = () => new GameObject("BonusLevel").AddComponent<BonusLevel>();
        Engine.Scenes["CardGame"] = CardGame;
        Engine.Scenes["Roulette"] = Roulette;
        Engine.Scenes["Match3"] = Match3;
        Engine.Scenes["CoinDropEditor"] = CoinDropEditor;
        Engine.Scenes["Game3"] = Game3;
        Engine.Scenes["Inventory"] = Inventory;
        Engine.Scenes["Tweens"] = Tweens;
        return Engine.Scenes;
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent. With a null
    /// parent they are relative to the scene root.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// The component is added, then its empty serialized fields are filled.
    /// </summary>
    static T Add<T>(GameObject g) where T : Component { return Fill(g.AddComponent<T>()); }

    static T Asset<T>(string name) where T : UnityEngine.Object, new() { return new T { name = name }; }

    static T[] Assets<T>(string name, int count) where T : UnityEngine.Object, new()
    {
        T[] all = new T[count];
        // Names are numbered from 0, so Assets("suit", 4) yields suit0 to suit3.
        for (int i = 0; i < count; i++) all[i] = Asset<T>(name + i);
        return all;
    }

    static IEnumerable<FieldInfo> Serialized(Type type)
    {
        // The type must derive from Component; the walk stops there, so Component's own fields and
        // those of its bases are never included.
        for (Type t = type; t != typeof(Component); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly) yield return f;
    }

    /// <summary>Sets a serialized field, public or not.</summary>
    static T Set<T>(T c, string field, object value) where T : Component
    {
        // The most derived declaration is checked first. The component is returned so the call can
        // be chained.
        foreach (FieldInfo f in Serialized(c.GetType()))
            if (f.Name == field) { f.SetValue(c, value); return c; }
        throw new ArgumentException(c.GetType().Name + " has no field " + field);
    }

    static object Get(Component c, string field)
    {
        foreach (FieldInfo f in Serialized(c.GetType()))
            if (f.Name == field) return f.GetValue(c);
        throw new ArgumentException(c.GetType().Name + " has no field " + field);
    }

    /// <summary>Fills the component's still-empty serialized fields as a scene file would: objects and components get
    /// fresh child objects named after the field (their own fields filled too), assets get placeholders, arrays and
    /// lists start empty.</summary>
    static T Fill<T>(T c, int depth = 0) where T : Component
    {
        foreach (FieldInfo f in Serialized(c.GetType()))
        {
            Type type = f.FieldType;
            // Fields already set are kept. Nesting stops past depth 2: a component created at
            // depth 3 gets no fields filled, which ends chains of components holding further
            // components.
            if (f.GetValue(c) != null || depth > 2) continue;
            // GameObject and Transform fields get a bare child object named after the field.
            if (type == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.transform));
            else if (type == typeof(Transform)) f.SetValue(c, Obj(f.Name, c.transform).transform);
            else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                f.SetValue(c, Fill(Obj(f.Name, c.transform).AddComponent(type), depth + 1));
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type) && !type.IsAbstract)
            {
                // Other non-abstract engine objects, such as textures and materials, are created
                // with Activator and named after the field.
                UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
                asset.name = f.Name;
                f.SetValue(c, asset);
            }
            else if (type.IsArray) f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(type));
        }
        return c;
    }
}
