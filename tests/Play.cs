using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps its singletons in statics, and so does the engine's stand-in: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A game started through the example host, on a prefs file of its own, its output kept.</summary>
public abstract class Play : IDisposable
{
    protected readonly string prefs = Path.GetTempFileName();
    protected readonly StringWriter output = new StringWriter();

    protected void Boot(RuntimePlatform platform = RuntimePlatform.Android)
    {
        Engine.Out = output;
        Host.Boot(platform, prefs);
    }

    /// <summary>Quits, saving PlayerPrefs, and starts the game again on the same file.</summary>
    protected void Restart(RuntimePlatform platform = RuntimePlatform.Android)
    {
        Engine.Quit();
        Boot(platform);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    protected static GameObject Find(string name) => Engine.SceneObjects().FirstOrDefault(o => o.name == name);
    protected static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();
    protected static string TextOf(string name) => Get<UnityEngine.UI.Text>(name).text;
    protected string Saved => File.ReadAllText(prefs);

    /// <summary>Lines the game printed since the last call.</summary>
    protected string Said()
    {
        string said = output.ToString();
        output.GetStringBuilder().Clear();
        return said;
    }

    public void Dispose()
    {
        Engine.Out = Console.Out;
        File.Delete(prefs);
        Assert.Equal(0, Engine.Errors);
    }
}
