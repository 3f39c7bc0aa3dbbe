// The host: does the engine's part for the game. It builds the scene, drives frames, turns typed
// commands into clicks and prints the screen. It holds no game logic.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Lean.Localization;
using UITests;
using UnityEngine;
using UnityEngine.UI;
using Words;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        while (!EngineHost.HasQuit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
            Console.WriteLine(Screen());
        }
    }

    /// <summary>Registers the languages' phrases, builds the scene and runs its first half second.</summary>
    public static void Start()
    {
        foreach (var language in new[] { "English", "Spanish" })
        {
            foreach (var theme in Enum.GetNames(typeof(LevelIndex)))
            {
                var words = ScriptableObject.CreateInstance<WordsAsset>();
                words.name = language + theme;
                words.Words = File.ReadAllText(
                    Path.Combine(AppContext.BaseDirectory, "Words", "Lists", language, theme + ".txt"));
                LeanLocalization.AddTranslation("Words" + theme, language, null, words);
                if (language == "English") GameScene.EnglishWords[theme] = words;
            }
            LeanLocalization.AddTranslation("NoAds", language, null, GameScene.NoAdsSprite);
            LeanLocalization.AddTranslation("NoAdsUnlocked", language, null, GameScene.NoAdsUnlockedSprite);
        }
        LeanLocalization.CurrentLanguage = "English";
        EngineHost.SceneBuilder = GameScene.Build;
        GameScene.Build(0);
        EngineHost.Run(0.5f);
    }

    public static void Execute(string command)
    {
        var words = command.Trim().Split(' ', 2);
        var argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                var button = Buttons().FirstOrDefault(b => b.name == argument);
                if (button == null) Console.WriteLine("No button to click: " + argument);
                else button.onClick.Invoke();
                break;
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                EngineHost.Run(seconds);
                return;
            case "back":
                EngineHost.PressKey(KeyCode.Escape);
                break;
            case "autoclick":
                var clicker = Object.FindObjectOfType<LetterClicker>();
                clicker.IsActive = !clicker.IsActive;
                Console.WriteLine("Auto click " + (clicker.IsActive ? "on" : "off"));
                break;
            default:
                Console.WriteLine("Commands: click NAME, wait SECONDS, back, autoclick");
                return;
        }
        EngineHost.Run(0.25f);
    }

    /// <summary>Active texts, then the buttons that can be clicked, board letters top to bottom, left to right.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        foreach (var text in Live<Text>().Where(t => !t.transform.parent?.GetComponent<LetterView>()))
            screen.AppendLine(text.name + ": " + text.text);
        var buttons = Buttons().ToList();
        screen.AppendLine("Buttons: " + string.Join(", ", buttons.Where(b => !b.GetComponent<LetterView>()).Select(b => b.name)));
        var letters = buttons.Select(b => b.GetComponent<LetterView>()).Where(l => l).ToList();
        if (letters.Any())
            screen.AppendLine("Letters: " + string.Join(", ", letters.Select(l => $"{l.name} ({l.Letter.X:0}, {l.Letter.Y:0})")));
        return screen.ToString();
    }

    static IOrderedEnumerable<Button> Buttons() => Live<Button>().Where(b => b.interactable)
        .OrderByDescending(b => b.GetComponent<LetterView>()?.Letter.Y ?? float.MaxValue)
        .ThenBy(b => b.GetComponent<LetterView>()?.Letter.X ?? 0);

    static T[] Live<T>() where T : Object => Enumerable.Reverse(Object.FindObjectsOfType<T>()).ToArray();
}
