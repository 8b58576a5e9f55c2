using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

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

    /// <summary>Calls the game's FacebookReward at that lobby level and checks the bonus that it counts up to and
    /// leaves as the winnings.</summary>
    public static void ShareReward(string game, int level, float won)
    {
        LobbyManager.level = level;
        try { Program.Execute("call " + game + " FacebookReward"); }
        finally { LobbyManager.level = 0; }
        Program.Execute("wait 1.2");
        Assert.Equal("$ " + won * (level + 1), Label("labelBonusWinningAmout"));
        Assert.Equal(won * (level + 1), Field<float>(Find(game).GetComponent<MiniGame>(), "winningAmout"));
    }

    /// <summary>From the start of End: the game's panel (if any) hides and the winning panel opens after 2 s; 2 s later the
    /// balance has grown by the winnings and Game3 is asked for.</summary>
    public static void EndPays(string panel, int coins, float won)
    {
        Program.Execute("wait 2");
        if (panel != null) Assert.False(Active(panel));
        Assert.True(Active("winningPanel"));
        Program.Execute("wait 2");
        Assert.Equal("Game3", Engine.LastLevel);
        Assert.Equal(coins + (int)won, Coins);
    }
}
