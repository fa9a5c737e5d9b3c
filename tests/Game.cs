using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes as the start does and runs frames.</summary>
static class Game
{
    public static void Load(int level)
    {
        Host.Reset();
        Scenes.Register();
        Host.Load(level);
        Host.Frame();
    }

    public static void Frames(int n)
    {
        for (; n > 0; n--)
            Host.Frame();
    }

    /// <summary>The two frames of a click, and one more that shows what it did.</summary>
    public static void Click(float x, float y)
    {
        Host.Click(x, y);
        Frames(3);
    }

    public static void Key(KeyCode key)
    {
        Host.Press(key);
        Host.Frame();
    }

    public static void Move(string name, float x, float y, float z) =>
        GameObject.Find(name).transform.position = new Vector3(x, y, z);

    public static bool Shows(string name) => Host.Drawn.Any(d => d.StartsWith(name + " ("));

    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
}
