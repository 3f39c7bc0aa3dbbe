// The game's scene, built in code as the engine would load it from its scene file: objects, their
// components and the references and button targets between them. Clips and sprites are blank
// placeholders that carry only a name.
using System;
using System.Collections.Generic;
using Lean.Localization;
using SgLib;
using Store;
using UITests;
using UnityEngine;
using UnityEngine.UI;
using Words;

public static class GameScene
{
    public static readonly Dictionary<string, WordsAsset> EnglishWords = new Dictionary<string, WordsAsset>();
    public static readonly Sprite NoAdsSprite = new Sprite { name = "NoAds" };
    public static readonly Sprite NoAdsUnlockedSprite = new Sprite { name = "NoAdsUnlocked" };
    public static readonly Sprite SoundOnSprite = new Sprite { name = "SoundOn" };
    public static readonly Sprite SoundOffSprite = new Sprite { name = "SoundOff" };

    public static void Build(int sceneIndex)
    {
        var levelManager = Add("LevelManager", null).AddComponent<LevelManager>();
        var videoAds = Add("VideoAdManager", null);
        videoAds.AddComponent<VideoAd>();
        videoAds.AddComponent<VideoAdManager>();

        var music = Add("MusicManager", null);
        music.AddComponent<AudioSource>();
        var musicManager = music.AddComponent<MusicManager>();
        musicManager.MainMenuMusic = Sound("MainMenuMusic");
        musicManager.GameMusic = new List<SoundManager.Sound> { Sound("GameMusic1"), Sound("GameMusic2") };
        musicManager.Music = musicManager.MainMenuMusic;

        var sounds = Add("SoundManager", null);
        sounds.AddComponent<AudioSource>();
        var soundManager = sounds.AddComponent<SoundManager>();
        soundManager.clickButton = Sound("ClickButton");
        soundManager.CorrectWord = Sound("CorrectWord");
        soundManager.WrongWord = Sound("WrongWord");
        soundManager.LetterClick = Sound("LetterClick");
        soundManager.gameOver = Sound("GameOver");
        soundManager.WinSound = Sound("Win");

        var appInfo = Add("AppInfo", null).AddComponent<AppInfo>();
        appInfo.APPSTORE_LINK = "https://apps.apple.com/app/word-game";
        appInfo.PLAYSTORE_LINK = "https://play.google.com/store/apps/details?id=word.game";

        var canvas = Add("Canvas", null);
        var soundButton = MakeButton("Sound", canvas, null);
        soundButton.gameObject.AddComponent<Image>().sprite = SoundOnSprite;
        var utilities = soundButton.gameObject.AddComponent<Utilities>();
        utilities.on = SoundOnSprite;
        utilities.off = SoundOffSprite;
        soundButton.onClick.AddListener(utilities.ToggleMute);
        soundButton.onClick.AddListener(utilities.ButtonSprites);

        var mainMenu = Add("MainMenu", canvas);
        var menuMover = mainMenu.AddComponent<MainMenuMover>();
        menuMover.MenuPanel = (RectTransform)mainMenu.transform;
        menuMover.Y = 150;
        utilities.MainMenu = mainMenu;
        Button MenuButton(string name, Action onClick)
        {
            var button = MakeButton(name, mainMenu, utilities.PlayButtonSound);
            button.onClick.AddListener(onClick);
            return button;
        }
        for (var level = 1; level <= 10; level++)
        {
            var index = level;
            MenuButton("Level" + level, () => levelManager.SetLevelIndex(index));
        }
        MenuButton("Language", utilities.ChangeLanguage);
        var shareMover = MenuButton("Share", () => utilities.ShareText("Spell the words before the time runs out!"))
            .gameObject.AddComponent<ButtonMover>();
        shareMover.X = 300;
        shareMover.Y = 150;
        MenuButton("Rate", utilities.RateApp);
        MenuButton("MusicOff", () => MusicManager.Instance.PauseMusic());
        MenuButton("MusicOn", () => MusicManager.Instance.ResumeMusic());
        var info = MenuButton("Info", () => { }).gameObject.AddComponent<Hidenpanel>();
        info.GetComponent<Button>().onClick.AddListener(info.ShowHidePanel);
        info.Panel = MakeText("InfoPanel", mainMenu, "Tap the letters in order to spell each word before the time runs out.").gameObject;
        info.Panel.SetActive(false);
        levelManager.DiamondsAmount = MakeText("Diamonds", mainMenu);

        var unlockWindow = Add("UnlockLevelWindow", canvas, false);
        var levelBuyer = unlockWindow.AddComponent<LevelBuyer>();
        MakeText("Price", unlockWindow, levelBuyer.Price + " diamonds");
        MakeButton("Buy", unlockWindow, levelBuyer.BuyLevel);
        MakeButton("Close", unlockWindow, levelManager.HideUnlockLevel);
        levelManager.UnlockLevelWindow = unlockWindow;

        var game = Add("Game", canvas, false);
        utilities.Game = game;
        var gameManager = game.AddComponent<GameManager>();
        levelManager.GameManager = gameManager;
        gameManager.GameSettings = ScriptableObject.CreateInstance<GameSettings>();
        gameManager.GameSettings.InitialPlayerWordPosition = new Vector2(0, 100);
        var hintStore = gameManager.HintStoreManager = game.AddComponent<HintStoreManager>();
        Localized(game.AddComponent<LocalizedWordsAssetRandom>(), "Random").FallbackAsset = EnglishWords["Random"];
        Localized(game.AddComponent<LocalizedWordsAssetCities>(), "Cities").FallbackAsset = EnglishWords["Cities"];
        Localized(game.AddComponent<LocalizedWordsAssetAnimals>(), "Animals").FallbackAsset = EnglishWords["Animals"];
        Localized(game.AddComponent<LocalizedWordsAssetSpace>(), "Space").FallbackAsset = EnglishWords["Space"];
        Localized(game.AddComponent<LocalizedWordsAssetNature>(), "Nature").FallbackAsset = EnglishWords["Nature"];
        Localized(game.AddComponent<LocalizedWordsAssetFood>(), "Food").FallbackAsset = EnglishWords["Food"];
        Localized(game.AddComponent<LocalizedWordsAssetClothes>(), "Clothes").FallbackAsset = EnglishWords["Clothes"];
        Localized(game.AddComponent<LocalizedWordAssetPos>(), "Pos").FallbackAsset = EnglishWords["Pos"];
        Localized(game.AddComponent<LocalizedWordAssetPets>(), "Pets").FallbackAsset = EnglishWords["Pets"];
        Localized(game.AddComponent<LocalizedWordAssetEmotions>(), "Emotions").FallbackAsset = EnglishWords["Emotions"];

        var letters = Add("Letters", game);
        gameManager.LetterParent = letters.transform;
        for (var i = 0; i < 12; i++)
        {
            var letter = Add("Letter", letters, false);
            letter.AddComponent<Button>();
            gameManager.LettersPool.Add(letter.AddComponent<LetterView>());
            MakeText("Label", letter);
        }
        gameManager.Timer = MakeText("Timer", game).gameObject.AddComponent<Timer>();
        gameManager.TimerHintsText = MakeText("TimerHints", game);
        gameManager.LetterHintsText = MakeText("LetterHints", game);
        MakeButton("TimeHint", game, gameManager.UseTimeHint);
        MakeButton("LetterHint", game, gameManager.UseLetterHint);
        MakeButton("Undo", game, gameManager.UndoClickLetter);
        MakeButton("Menu", game, () => utilities.LoadLevel(0));
        GameObject HintStore(string name, string watch, Action onWatch, string close)
        {
            var store = Add(name, game, false);
            MakeButton(watch, store, onWatch);
            MakeButton(close, store, () => hintStore.HideStore(store));
            return store;
        }
        gameManager.TimeHintStore = HintStore("TimeHintStore", "WatchTimeAd", hintStore.WatchForTimerReward, "CloseTimeStore");
        gameManager.LetterHintStore = HintStore("LetterHintStore", "WatchLetterAd", hintStore.WatchForLetterReward, "CloseLetterStore");
        GameEndCanvas EndCanvas(string name)
        {
            var end = Add(name, game, false).AddComponent<GameEndCanvas>();
            var panel = Add("Panel", end.gameObject);
            end.PointsText = MakeText("Points", panel);
            end.TotalWordsText = MakeText("TotalWords", panel);
            var buttons = Add("Buttons", panel);
            end.NoAds = MakeButton("NoAdsButton", buttons, null);
            end.NoAds.gameObject.AddComponent<Image>();
            end.NoAds.gameObject.AddComponent<LeanLocalizedImage>().PhraseName = "NoAds";
            MakeButton("Home", buttons, () => utilities.LoadLevel(0));
            MakeButton("Restart", buttons, utilities.ReloadLevel);
            return end;
        }
        gameManager.GameOverCanvas = EndCanvas("GameOver");
        gameManager.GameWinCanvas = EndCanvas("GameWin");
        gameManager.GameWinCanvas.NewLevelUnlockText =
            MakeText("NewLevelUnlocked", gameManager.GameWinCanvas.transform.GetChild(0).gameObject, "New level unlocked!").gameObject;

        var banner = Add("Banner", null);
        banner.AddComponent<AdsBanner>();
        var letterClicker = Add("LetterClicker", null);
        letterClicker.AddComponent<LetterClicker>();

        foreach (var root in new[] { levelManager.gameObject, videoAds, music, sounds, appInfo.gameObject, canvas, banner, letterClicker })
            root.SetActive(true);
    }

    /// <summary>A new object, inactive while the scene is wired: roots are activated once it is built.</summary>
    static GameObject Add(string name, GameObject parent, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        gameObject.transform.SetParent(parent?.transform);
        if (parent != null) gameObject.SetActive(active);
        return gameObject;
    }

    static Button MakeButton(string name, GameObject parent, Action onClick)
    {
        var button = Add(name, parent).AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static Text MakeText(string name, GameObject parent, string text = null)
    {
        var label = Add(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static T Localized<T>(T behaviour, string theme) where T : LeanLocalizedBehaviour
    {
        behaviour.PhraseName = "Words" + theme;
        return behaviour;
    }

    static SoundManager.Sound Sound(string name) => new SoundManager.Sound { clip = new AudioClip { name = name } };
}
