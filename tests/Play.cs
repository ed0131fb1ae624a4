// Test helper: a fresh game with its own save file, driven through the example's interpreter, with
// what the game printed captured.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    public readonly string SaveFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    public Interpreter Game { get; private set; }

    public Play(int scene = 0)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", SaveFile);
        Console.SetOut(output);
        UnityEngine.Random.InitState(7);
        Game = new Interpreter(scene);
    }

    /// <summary>Runs the commands, one per line, and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string c in commands) Game.Execute(c);
        return output.ToString().Substring(start);
    }

    /// <summary>A new program start on the same save file.</summary>
    public void Restart(int scene = 0) => Game = new Interpreter(scene);

    public string Output => output.ToString();
    /// <summary>The scene object named name, active or not.</summary>
    public static GameObject Obj(string name) => System.Linq.Enumerable.First(Engine.SceneObjects(), g => g.name == name);
    public static PlayerManagerInc Player => Obj("PlayerManager").GetComponent<PlayerManagerInc>();

    /// <summary>A component of the object named objectName, preferring an active one.</summary>
    public static T Get<T>(string objectName)
        => (Interpreter.Find(objectName) ?? Obj(objectName)).GetComponent<T>();

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(SaveFile);
    }
}
