// The host: the example that does the engine's part. It loads a scene that Scenes builds in code, runs the player
// loop of the engine stand-in and takes typed commands, one a line, from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // Register fills Engine.Scenes before the name check, and the usage line lists that same
        // dictionary's keys.
        if (args.Length != 1 || !Scenes.Register().ContainsKey(args[0]))
        {
            Console.WriteLine("usage: Host SCENE, with SCENE one of: " + string.Join(", ", Engine.Scenes.Keys));
            return 1;
        }
        Start(args[0]);
        // Commands are read one per line until the end of input, and the exit code is then 0.
        for (string line; (line = Console.ReadLine()) != null;) Execute(line);
        return 0;
    }

    public static void Start(string scene)
    {
        Engine.LastLevel = null;
        // One frame runs right after loading, so the first command meets the scene after that
        // frame.
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>Starts the scene (or goes on in the one running, without one), runs the commands and returns all
    /// that they printed.</summary>
    public static string Run(string scene, params string[] commands)
    {
        // Output is captured into a StringWriter, and the finally block restores the console even
        // when a command throws. In that case the exception propagates and the captured text is
        // not returned.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            // Register runs here too, so Run works without Main having filled Engine.Scenes.
            Scenes.Register();
            if (scene != null) Start(scene);
            foreach (string command in commands) Execute(command);
        }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>Runs one command and at least one frame.</summary>
    public static void Execute(string line)
    {
        // Empty entries are dropped, so extra spaces do no harm. A blank line returns without
        // running a frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Only click, call and show look up a target, and only when a second word is present. A
        // bare "show" keeps target null and prints the whole scene.
        GameObject target = words.Length > 1 && words[0] is "click" or "call" or "show" ? Find(words[1]) : null;
        // Find can return inactive objects, but only call may use one; click and show drop it,
        // which leads to the "No object" message.
        if (target != null && words[0] != "call" && !target.activeInHierarchy) target = null;
        if (words.Length > 1 && target == null && words[0] is "click" or "call" or "show")
            Console.WriteLine("No object " + words[1]);
        else if (words[0] == "load" && words.Length == 2) Application.LoadLevel(words[1]);
        else if (words[0] == "wait" && words.Length == 2)
        {
            // wait returns early, so it skips the extra Engine.Frame that every other command gets
            // at the end.
            Engine.Run(Number(words[1]));
            return;
        }
        else if (words[0] == "click" && words.Length == 2)
        {
            Collider collider = target.GetComponent<Collider>();
            // An object without a collider still gets OnClick; one whose collider is disabled
            // ignores the click.
            if (collider == null || collider.enabled) Engine.SendToObject(target, "OnClick");
        }
        else if (words[0] == "call" && words.Length >= 3) Call(target, words[2], words.Skip(3).ToArray());
        else if (words[0] == "tap" && words.Length == 3) Engine.Tap(Number(words[1]), Number(words[2]));
        else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key)) Engine.Press(key);
        else if (words[0] == "show") Console.Write(Show(target));
        else Console.WriteLine("Unknown command: " + line);
        Engine.Frame();
    }

    /// <summary>
    /// Parsing uses the invariant culture, so "0.5" reads the same in any locale. Malformed text
    /// throws a FormatException.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>The active objects in the order that show prints them, each with its name as show gives it.</summary>
    public static List<KeyValuePair<string, GameObject>> Listed(IEnumerable<GameObject> roots, bool inactive = false)
    {
        List<GameObject> all = new List<GameObject>();
        // The walk is depth-first with each parent before its children, in child order. When
        // inactive is false, an inactive object's whole subtree is skipped.
        void Walk(GameObject g)
        {
            if (!inactive && !g.activeInHierarchy) return;
            all.Add(g);
            for (int i = 0; i < g.transform.childCount; i++) Walk(g.transform.GetChild(i).gameObject);
        }
        foreach (GameObject root in roots) Walk(root);
        Dictionary<string, int> seen = new Dictionary<string, int>();
        return all.Select(g =>
        {
            // A repeated name gets a suffix in walk order, so three Tile objects become Tile#1,
            // Tile#2 and Tile#3. A name that occurs once stays bare.
            seen[g.name] = seen.GetValueOrDefault(g.name) + 1;
            string name = all.Count(o => o.name == g.name) > 1 ? g.name + "#" + seen[g.name] : g.name;
            return new KeyValuePair<string, GameObject>(name, g);
        }).ToList();
    }

    /// <summary>An active object, numbered as show prints them; else an inactive one, numbered among all objects.</summary>
    public static GameObject Find(string name)
    {
        // The active listing is searched first, then the full one, whose numbers count inactive
        // objects too. A plain name like "Tile" also matches "Tile#1", but a name already
        // containing '#' must match exactly.
        return new[] { false, true }.Select(inactive => Listed(Engine.Roots, inactive)
            .FirstOrDefault(p => p.Key == name || p.Key == name + "#1" && !name.Contains('#')).Value).FirstOrDefault(g => g != null);
    }

    static void Call(GameObject target, string methodName, string[] args)
    {
        // The search covers the GameObject itself, then each component, from the most derived type
        // up to object, including non-public methods. The first method with the same name and
        // argument count wins.
        foreach (object o in new object[] { target }.Concat(target.GetComponents<Component>()))
            for (Type t = o.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != methodName || ps.Length != args.Length) continue;
                    // Enum parameters use Enum.Parse and all others use Convert.ChangeType with
                    // the invariant culture. Text that doesn't convert throws rather than trying
                    // the next overload.
                    object[] values = ps.Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i])
                        : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                    object result = m.Invoke(o, values);
                    // Only non-void results are printed, as "name -> value".
                    if (m.ReturnType != typeof(void)) Console.WriteLine(methodName + " -> " + result);
                    return;
                }
        Console.WriteLine("No method " + methodName + " with " + args.Length + " argument(s) on " + target.name);
    }

    /// <summary>The active objects under the target (the whole scene without one), the GUI controls drawn in the last
    /// frame and the PlayerPrefs.</summary>
    public static string Show(GameObject target)
    {
        StringBuilder text = new StringBuilder();
        foreach (var pair in Listed(target == null ? Engine.Roots : new[] { target }))
        {
            GameObject g = pair.Value;
            Transform t = g.transform;
            int depth = 0;
            // Depth counts the ancestors up to the target's parent, so the target prints at depth
            // 0 and its children at 1. Each level indents by two spaces.
            for (Transform p = t.parent; p != null && (target == null || p != target.transform.parent); p = p.parent) depth++;
            text.Append(new string(' ', 2 * depth)).Append(pair.Key).Append(' ').Append(t.localPosition);
            // Rotation and scale appear only when they differ from identity and one.
            if (t.localRotation.eulerAngles != Vector3.zero) text.Append(" rot ").Append(t.localRotation.eulerAngles);
            if (t.localScale != Vector3.one) text.Append(" scale ").Append(t.localScale);
            foreach (Component c in g.GetComponents<Component>())
            {
                if (c is UILabel label) text.Append(" \"").Append(label.text).Append('"');
                if (c is UISprite sprite && sprite.spriteName != null) text.Append(" sprite=").Append(sprite.spriteName);
                if (c is UITexture texture && texture.mainTexture != null) text.Append(" tex=").Append(texture.mainTexture.name);
                if (c is Renderer r && r.sharedMaterial != null && r.sharedMaterial.mainTexture != null) text.Append(" tex=").Append(r.sharedMaterial.mainTexture.name);
                if (c is LineRenderer line && line.enabled) text.Append(" line=").Append(string.Join("-", line.positions)).Append(" width=").Append(line.startWidth);
                if (c is AudioSource audio && audio.isPlaying) text.Append(" playing=").Append(audio.clip == null ? "" : audio.clip.name);
                // Disabled behaviours are listed as off=TypeName. Tweens are excluded, because
                // they usually sit disabled until played.
                if (c is Behaviour b && !b.enabled && !(c is UITweener)) text.Append(" off=").Append(c.GetType().Name);
            }
            text.AppendLine();
        }
        if (target == null)
        {
            // GUI controls and PlayerPrefs are printed only when showing the whole scene.
            foreach (var control in Engine.Controls) text.AppendLine("GUI \"" + control.Value + "\" " + control.Key);
            foreach (var pref in Engine.Prefs) text.AppendLine("PlayerPrefs " + pref.Key + "=" + pref.Value);
        }
        return text.ToString();
    }
}
