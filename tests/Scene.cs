using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Reads the running scene: objects by the names that show prints, labels, components and fields.</summary>
static class Scene
{
    public static GameObject Find(string name) { return Program.Find(name); }

    public static bool Active(string name) { return Find(name).activeInHierarchy; }

    public static string Label(string name) { return Find(name).GetComponent<UILabel>().text; }

    public static string NameOf(Component c) { return Program.Listed(Engine.Roots).First(p => p.Value == c.gameObject).Key; }

    public static List<T> All<T>() where T : Component { return Engine.Roots.SelectMany(r => r.GetComponentsInChildren<T>()).ToList(); }

    public static T Field<T>(object o, string name)
    {
        for (System.Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) return (T)f.GetValue(o);
        }
        throw new KeyNotFoundException(name);
    }

    public static int Coins { get { return PlayerPrefs.GetInt("Coins"); } }
}
