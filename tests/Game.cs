using System;
using System.IO;
using System.Linq;
using Xunit;

// The stand-in engine is one world, so the tests take turns in it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does, with a fixed seed, and PlayerPrefs in a folder of the
/// tests' own.
/// </summary>
public static class Game {
    public static readonly string Data = Directory.CreateTempSubdirectory().FullName;

    static Game() {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Data);
    }

    /// <summary>
    /// Loads the menu, then runs the typed lines.
    /// </summary>
    public static void Play(params string[] lines) {
        UnityEngine.Random.InitState(1);
        Program.Load();
        Do(lines);
    }

    public static void Do(params string[] lines) {
        foreach (string line in lines) {
            Program.Do(line);
        }
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public static Penguin[] Penguins => UnityEngine.Object.FindObjectsOfType<Penguin>();

    public static Penguin Human => Penguins.Single(p => p.IsHuman);

    public static Penguin[] Enemies => Penguins.Where(p => !p.IsHuman).ToArray();
}
