using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Words;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's game afresh, with empty PlayerPrefs in a folder of its own, and
/// reads what the game says on the console.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "word-game-tests"));
        Console.SetOut(Output);
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        Program.Start();
    }

    /// <summary>Ends the program and starts it again: only PlayerPrefs' file carries over.</summary>
    protected static void RestartProgram()
    {
        EngineHost.Reset();
        Program.Start();
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Program.Execute(command);
    }

    protected static string Screen => Program.Screen();

    protected static T Find<T>(string name = null) where T : Object =>
        Object.FindObjectsOfType<T>().FirstOrDefault(o => name == null || o.name == name);

    protected static GameManager Game => Find<GameManager>();

    /// <summary>The current word's letter views in the word's order (the pool is filled in that order).</summary>
    protected static List<LetterView> Word() => Game.LettersPool.Where(l => l.gameObject.activeSelf).ToList();

    protected static string CurrentWord => string.Concat(Word().Select(l => l.Letter.Value));

    protected static void Tap(LetterView letter) => letter.GetComponent<Button>().onClick.Invoke();

    /// <summary>Taps the current word's letters, in order or reversed, and waits for the outcome.</summary>
    protected static void Spell(bool right = true)
    {
        var word = Word();
        if (!right) word.Reverse();
        word.ForEach(Tap);
        Do("wait 2");
    }

    protected static string[] WordList(string language, string theme) =>
        File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Words", "Lists", language, theme + ".txt"));
}
