using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine, a fresh PlayerPrefs folder, UserData's cached values
/// reset and the output captured. Start() boots the game through the player as a player would.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter _out = new StringWriter();
    readonly TextWriter _console = Console.Out;
    protected readonly string PrefsDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", PrefsDir);
        Engine.Reset();
        ResetUserData();
        Console.SetOut(_out);
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        Engine.Reset();
        if (Directory.Exists(PrefsDir)) Directory.Delete(PrefsDir, true);
    }

    /// <summary>UserData's cached statics as at first use (a type initializer does not run twice).</summary>
    static void ResetUserData()
    {
        foreach (var f in typeof(UserData).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            if (!f.IsLiteral)
                f.SetValue(null, f.FieldType == typeof(DateTime) ? new DateTime(2000, 1, 1, 16, 32, 0, DateTimeKind.Local)
                    : f.FieldType == typeof(Action<bool>) ? new Action<bool>(_ => { }) : Activator.CreateInstance(f.FieldType));
    }

    /// <summary>Everything printed so far; Clear() forgets it.</summary>
    protected string Output { get { return _out.ToString(); } }
    protected void Clear() { _out.GetStringBuilder().Clear(); }

    /// <summary>Sets a UnityProjectSetting field (e.g. _gameType, StageNum) before the player starts.</summary>
    protected static void Setting(string field, object value) { Scenes.Set(UnityProjectSetting.Entity, field, value); }

    protected static void Start() { Player.Start(); }

    /// <summary>Runs the player's commands, one a line.</summary>
    protected static void Run(params string[] commands) { foreach (var c in commands) Player.Run(c); }

    /// <summary>A fresh start of the app on the same saved data (after quit).</summary>
    protected void Restart()
    {
        Engine.Reset();
        ResetUserData();
        Start();
    }

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
