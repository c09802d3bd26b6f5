using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's state is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays through the example's host: typed lines, as a player gives them, from the main menu.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    protected Host host;

    protected Play()
    {
        PlayerPrefs.path = prefsFile;
        host = new Host();
    }

    public void Dispose()
    {
        File.Delete(prefsFile);
    }

    protected string Run(params string[] lines)
    {
        string view = null;
        foreach (string line in lines)
        {
            view = host.Run(line);
        }
        return view;
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static string[] ShownOf(params string[] names)
    {
        return names.Where(Shown).ToArray();
    }

    protected static PlayerMovement Player
    {
        get { return Find<PlayerMovement>("Player"); }
    }

    protected static float X
    {
        get { return Player.transform.position.x; }
    }

    protected static bool CanvasBool(string name)
    {
        return Find<Animator>("Canvas").GetBool(name);
    }

    /// <summary>
    /// Holds the keys one frame at a time until done, for at most a minute of play.
    /// </summary>
    protected void Until(Func<bool> done, string keys = "-")
    {
        for (int frame = 0; frame < 3600 && !done(); frame++)
        {
            host.Run(keys + " 1");
        }
        Assert.True(done());
    }

    /// <summary>
    /// Puts a loose stone, a body that is not the player, on the ground at x.
    /// </summary>
    protected static void DropStone(float x)
    {
        GameObject stone = new GameObject("Stone");
        stone.transform.position = new Vector3(x, -3.5f, 0);
        stone.AddComponent<Rigidbody2D>();
        stone.AddComponent<BoxCollider2D>();
    }

    protected void WalkTo(float x)
    {
        Until(() => X >= x, "D");
    }
}
