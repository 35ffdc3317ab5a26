using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example's game with its own PlayerPrefs file and drives it with typed lines.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly string Prefs = Path.GetTempFileName();

    protected GameTest()
    {
        PlayerPrefs.path = Prefs;
    }

    public void Dispose() => File.Delete(Prefs);

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Program.Run(line);
    }

    /// <summary>Starts the game and plays the given level from the main menu.</summary>
    protected static void Play(string level = "level1_1")
    {
        Program.Start();
        Resolve<LevelManager>().LoadLevel(level);
        Do("wait 20");
    }

    protected static T Find<T>() where T : Object => Object.FindFirstObjectByType<T>();

    protected static T Resolve<T>() => (T)Find<AppScope>().Container.Resolve(typeof(T));

    protected static Rigidbody2D Body => Find<Player>().GetComponent<Rigidbody2D>();

    /// <summary>Puts the player on the ground at x and lets physics settle.</summary>
    protected static void Stand(float x)
    {
        Body.position = new Vector2(x, 0);
        Do("wait 2");
    }

    protected static float Volume(string parameter)
    {
        Program.Mixer.GetFloat(parameter, out var value);
        return value;
    }

    protected static object Field(object target, string name)
    {
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null) return field.GetValue(target);
        }
        throw new MissingFieldException(name);
    }
}
