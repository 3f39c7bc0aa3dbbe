/*
 * Plays the game's numbered jobs, and a few extra rules, through the scene that GameTest starts
 * fresh for each test. Each test drives the game only through Do commands, letter taps and Spell,
 * then checks the rendered Screen text, the console Output, PlayerPrefs keys or live scene
 * objects. Waits move game time forward, so a "wait" longer than the 30-second round timer ends
 * the round as a loss. Some tests write PlayerPrefs directly to set up unlocks, diamonds or hint
 * counts before acting, and RestartProgram shows which of those values last across a restart.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Lean.Localization;
using SgLib;
using Store;
using UnityEngine;
using UnityEngine.UI;
using Words;
using Xunit;

/// <summary>The numbered jobs of the design, each played through the example's scene.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Reads the AudioSource of whichever MusicManager is current at each call, so the music checks
    /// still work after a scene reload.
    /// </summary>
    static AudioSource Music => MusicManager.Instance.AudioSource;

    /// <summary>
    /// A fresh start shows zero diamonds, lists levels up to Level10, plays the menu music and
    /// shows the banner ad.
    /// </summary>
    [Fact]
    public void Job01_StartShowsTheMenuDiamondsMusicAndBanner()
    {
        Assert.Contains("Diamonds: 0", Screen);
        Assert.Contains("Level10", Screen);
        Assert.True(Music.isPlaying);
        Assert.Equal("MainMenuMusic", Music.clip.name);
        Assert.Contains("banner shown", Output.ToString());
    }

    [Fact]
    public void Job02_PickingALevelStartsItsThemeOrOffersToUnlockIt()
    {
        Do("click Level1");
        Assert.Contains(CurrentWord, WordList("English", "Random"));
        Assert.StartsWith("GameMusic", Music.clip.name);
        Assert.Contains("Timer: 30", Screen);
        Assert.Contains("TimerHints: 10", Screen);
        Assert.Contains("LetterHints: 10", Screen);

        // Level3 is still locked on a fresh start, so picking it opens the buy window instead of a
        // round, and LevelBuyer keeps index 3 for the purchase.
        Do("click Menu", "click Level3");
        Assert.Contains("Buy", Screen);
        Assert.DoesNotContain("Timer", Screen);
        Assert.Equal(3, Find<LevelBuyer>().CurrentIndex);
    }

    [Fact]
    public void Job03_SpellingEveryWordWinsAndUnlocksTheNextLevel()
    {
        Do("click Level1");
        // Each Spell taps one whole word and waits 2 seconds. Four words clear the level, and the
        // 4 points then show up on the menu as 4 diamonds.
        for (var i = 0; i < 4; i++) Spell();

        Assert.Contains("Points: 4", Screen);
        Assert.Contains("TotalWords: 4", Screen);
        Assert.Contains("NewLevelUnlocked", Screen);
        Assert.Contains("plays CorrectWord", Output.ToString());
        Do("click Home");
        Assert.Contains("Diamonds: 4", Screen);
        Do("click Level2");
        Assert.Contains(CurrentWord, WordList("English", "Cities"));
    }

    [Fact]
    public void Job04_UndoReturnsTheLastTappedLetter()
    {
        Do("click Level1");
        var word = Word();
        Tap(word[0]);
        Tap(word[1]);
        // Undo returns only the most recent tap. word[0] stays placed, and word[1] can be tapped
        // again.
        Do("click Undo");

        Assert.False(word[0].GetComponent<Button>().interactable);
        Assert.True(word[1].GetComponent<Button>().interactable);
        // Tapping the rest of the letters still completes the word, which earns exactly 1 diamond.
        word.Skip(1).ToList().ForEach(Tap);
        Do("wait 2");
        Assert.Equal(1, LevelManager.Instance.PlayerData.BrilliantAmount);
    }

    [Fact]
    public void Job05_RunningOutOfTimeEndsTheGame()
    {
        Do("click Level1");
        Spell();
        // 31 seconds is past the 30-second timer. The round ends with 1 of 4 words spelled.
        Do("wait 31");

        Assert.Contains("Points: 1", Screen);
        Assert.Contains("TotalWords: 4", Screen);
        Assert.Contains("plays GameOver", Output.ToString());
    }

    [Fact]
    public void Job06_TimeHintPausesTheTimerForTheWord()
    {
        // After 5 seconds the timer still reads 30, because the hint paused it. The hint count
        // drops from 10 to 9 on screen and in PlayerPrefs at the same time.
        Do("click Level1", "click TimeHint", "wait 5");
        Assert.Contains("TimerHints: 9", Screen);
        Assert.Contains("Timer: 30", Screen);
        Assert.Equal(9, PlayerPrefs.GetInt("TimerHintsCount"));

        Do("click Menu");
        // With PlayerPrefs set to zero, the next round starts with no time hints. The button then
        // opens the ad offer and leaves the count at 0 instead of going negative.
        PlayerPrefs.SetInt("TimerHintsCount", 0);
        Do("click Level1", "click TimeHint");
        Assert.Contains("WatchTimeAd", Screen);
        Assert.Equal(0, PlayerPrefs.GetInt("TimerHintsCount"));
    }

    [Fact]
    public void Job07_LetterHintPlacesTheNextRightLetter()
    {
        Do("click Level1", "click LetterHint");
        Assert.Contains("LetterHints: 9", Screen);
        Assert.Equal(9, PlayerPrefs.GetInt("LetterHintsCount"));
        Assert.False(Word()[0].GetComponent<Button>().interactable);

        PlayerPrefs.SetInt("LetterHintsCount", 0);
        Do("click LetterHint");
        Assert.Contains("WatchLetterAd", Screen);
        Assert.True(Word()[1].GetComponent<Button>().interactable);
        Assert.Equal(0, PlayerPrefs.GetInt("LetterHintsCount"));
    }

    [Fact]
    public void Job08_HintStoreRewardsAVideoWithFiveHints()
    {
        PlayerPrefs.SetInt("TimerHintsCount", 0);
        PlayerPrefs.SetInt("LetterHintsCount", 0);
        // Watching the ad from a count of 0 gives 5 hints. It also closes the store and lets the
        // timer run again.
        Do("click Level1", "click TimeHint", "click WatchTimeAd");
        Assert.Contains("TimerHints: 5", Screen);
        Assert.DoesNotContain("WatchTimeAd", Screen);
        Assert.False(Find<Timer>().IsPaused);

        // Closing the letter store without watching gives no hints. The timer still resumes.
        Do("click LetterHint", "click CloseLetterStore");
        Assert.DoesNotContain("WatchLetterAd", Screen);
        Assert.False(Find<Timer>().IsPaused);
        Assert.Equal(0, PlayerPrefs.GetInt("LetterHintsCount"));
    }

    [Fact]
    public void Job09_UnlockWindowSellsTheLevelForDiamonds()
    {
        // With 0 diamonds the purchase does nothing: the window stays open and the balance stays
        // at 0.
        Do("click Level2", "click Buy");
        Assert.Contains("Buy", Screen);
        Assert.Contains("Diamonds: 0", Screen);
        Do("click Close");
        Assert.DoesNotContain("Buy", Screen);

        // With 6 diamonds, buying Level2 leaves 1. The window closes, and Level2 then opens the
        // Cities word list.
        PlayerPrefs.SetInt("BrilliantAmount", 6);
        Do("click Level2", "click Buy");
        Assert.DoesNotContain("Buy", Screen);
        Assert.Contains("Diamonds: 1", Screen);
        Do("click Level2");
        Assert.Contains(CurrentWord, WordList("English", "Cities"));
    }

    [Fact]
    public void Job10_MenuAndHomeGoBackAndRestartReloadsTheScene()
    {
        Do("click Level1", "click Menu");
        Assert.Contains("Level1", Screen);
        Assert.DoesNotContain("Timer", Screen);
        Assert.Equal("MainMenuMusic", Music.clip.name);

        // A lost round followed by Home goes back to the level list.
        Do("click Level1", "wait 31", "click Home");
        Assert.Contains("Level1", Screen);

        // Key LevelUnlocked1 unlocks Level2, as in the other tests that write it.
        PlayerPrefs.SetInt("LevelUnlocked1", 1);
        Do("click Level2");
        var game = Game;
        Do("wait 31", "click Restart");
        // Unity's == treats a destroyed object as null, so this checks that Restart destroyed the
        // old GameManager along with its scene.
        Assert.True(game == null);
        // The reload must not leave a duplicate of either manager object behind.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<LevelManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<VideoAdManager>());
        Assert.DoesNotContain("Points", Screen);
        Do("click Level1");
        Assert.Contains(CurrentWord, WordList("English", "Random"));
    }

    [Fact]
    public void Job11_LanguageSwapsTheWordLists()
    {
        // One Language click switches from English to Spanish, and a second click switches back.
        // The level's word then comes from that language's folder.
        Do("click Language", "click Level1");
        Assert.Equal("Spanish", LeanLocalization.CurrentLanguage);
        Assert.Contains(CurrentWord, WordList("Spanish", "Random"));

        Do("click Menu", "click Language", "click Level1");
        Assert.Contains(CurrentWord, WordList("English", "Random"));
    }

    [Fact]
    public void Job12_SoundMutesAndMusicTurnsOffAndOn()
    {
        Do("click Sound");
        Assert.True(SoundManager.Instance.IsMusicOff());
        Assert.True(Music.mute);
        Assert.Equal("SoundOff", Find<Image>("Sound").sprite.name);
        // The output is cleared first so that only the Info click's output is checked: with sound
        // off, no click sound is played.
        Output.GetStringBuilder().Clear();
        Do("click Info");
        Assert.DoesNotContain("ClickButton", Output.ToString());

        Do("click Sound");
        Assert.False(Music.mute);
        Assert.Equal("SoundOn", Find<Image>("Sound").sprite.name);
        // The music buttons stop and restart playback on their own, apart from the Sound mute.
        // Restarting brings back the menu track.
        Do("click MusicOff");
        Assert.False(Music.isPlaying);
        Do("click MusicOn");
        Assert.True(Music.isPlaying);
        Assert.Equal("MainMenuMusic", Music.clip.name);
    }

    [Fact]
    public void Job13_ShareTextAndRateTheApp()
    {
        Do("click Share", "click Rate");
        Assert.Contains("Share sheet: Spell the words", Output.ToString());
        Assert.Contains("Opening " + AppInfo.Instance.PLAYSTORE_LINK, Output.ToString());
    }

    [Fact]
    public void Job14_InfoPanelShowsAndHides()
    {
        Do("click Info");
        Assert.Contains("InfoPanel: ", Screen);
        Do("click Info");
        Assert.DoesNotContain("InfoPanel", Screen);
    }

    [Fact]
    public void Job15_RemovedAdsStayRemoved()
    {
        // Waiting 32 seconds loses the round. Restart then reloads the scene before the ads are
        // removed.
        Do("click Level1", "wait 32", "click Restart");
        VideoAdManager.Instance.RemoveAds();
        Assert.Contains("banner hidden", Output.ToString());
        // After ads are removed, the menu panel's bottom offset of 150 and the Share button's x
        // position of 300 are the layout values checked for the no-banner screen.
        Assert.Equal(150, Find<MainMenuMover>().MenuPanel.offsetMin.y);
        Assert.Equal(300, ((RectTransform)Find<ButtonMover>("Share").transform).anchoredPosition.x);

        Do("click Level1", "wait 32");
        var noAds = Find<Button>("NoAdsButton");
        Assert.False(noAds.interactable);
        Assert.Equal("NoAdsUnlocked", noAds.GetComponent<Image>().sprite.name);
        Assert.Equal(1, VideoAdManager.Instance.CurrentGame);

        Output.GetStringBuilder().Clear();
        // After a real restart, no banner line is printed at all, and the menu keeps the no-ads
        // layout.
        RestartProgram();
        Assert.DoesNotContain("banner", Output.ToString());
        Assert.Equal(150, Find<MainMenuMover>().MenuPanel.offsetMin.y);
        VideoAdManager.Instance.RemoveAds();
    }

    [Fact]
    public void Job16_DoubleEscapeQuitsAndSavesHints()
    {
        // A single back press, followed by a one-second wait, does not quit.
        Do("click Level1", "back", "wait 1");
        Assert.False(EngineHost.HasQuit);

        // PlayerPrefs is cleared before the double press. The 10s read afterwards therefore prove
        // that quitting wrote the in-memory hint counts back.
        PlayerPrefs.DeleteAll();
        Do("back", "back");
        Assert.True(EngineHost.HasQuit);
        Assert.Equal(10, PlayerPrefs.GetInt("TimerHintsCount"));
        Assert.Equal(10, PlayerPrefs.GetInt("LetterHintsCount"));
    }

    [Fact]
    public void Job17_LetterClickerUsesALetterHintEveryQuarterSecond()
    {
        // Starting from 10 hints, the allowed range of 6 to 7 means three or four letter hints
        // were used during the half second. At least the third letter has been placed.
        Do("click Level1", "autoclick", "wait 0.5");
        Assert.InRange(Game.LetterHintsCount, 6, 7);
        Assert.False(Word()[2].GetComponent<Button>().interactable);

        // A second autoclick turns the clicker off, so the count stays the same over the next
        // second.
        Do("autoclick");
        var left = Game.LetterHintsCount;
        Do("wait 1");
        Assert.Equal(left, Game.LetterHintsCount);
    }

    [Fact]
    public void Job18_ProgressSurvivesARestart()
    {
        PlayerPrefs.SetInt("BrilliantAmount", 5);
        RestartProgram();
        // Buying Level2 uses all 5 diamonds, and one spelled word earns 1 back. Together with one
        // time hint used, this leaves 1 diamond, 9 time hints, ads removed and Level2 unlocked,
        // all of which are expected to survive the restart.
        Do("click Level2", "click Buy", "click Level1", "click TimeHint");
        Spell();
        VideoAdManager.Instance.RemoveAds();

        RestartProgram();
        Assert.Contains("Diamonds: 1", Screen);
        Assert.True(VideoAdManager.Instance.IsNoAds);
        Do("click Level2");
        Assert.Contains(CurrentWord, WordList("English", "Cities"));
        Assert.Contains("TimerHints: 9", Screen);
    }

    [Fact]
    public void WrongWordReshufflesTheLettersOntoTheBoard()
    {
        Do("click Level1");
        var word = CurrentWord;
        var spots = Word().Select(l => (l.Letter.X, l.Letter.Y)).ToList();
        // Tapping the letters in reverse order gives a wrong word. The letters stay the same but
        // move to new spots, they all become tappable again, and no diamond is earned.
        Spell(right: false);

        Assert.Contains("plays WrongWord", Output.ToString());
        Assert.Equal(word, CurrentWord);
        Assert.NotEqual(spots, Word().Select(l => (l.Letter.X, l.Letter.Y)).ToList());
        Assert.All(Word(), l => Assert.True(l.GetComponent<Button>().interactable));
        Assert.Equal(0, LevelManager.Instance.PlayerData.BrilliantAmount);
    }

    [Fact]
    public void LettersLieApartAndLongWordsShrink()
    {
        PlayerPrefs.SetInt("LevelUnlocked1", 1);
        Do("click Level2");
        for (var i = 0; i < 4; i++)
        {
            var word = Word();
            var size = word[0].GetComponent<RectTransform>().sizeDelta.x;
            // The expected tile size is 200 minus 5 for each letter beyond 9. For example, 12
            // letters give 200 - 15 = 185, and 9 or fewer letters give 200.
            Assert.Equal(200 - 5 * Math.Max(0, word.Count - 9), size);
            foreach (var a in word)
                foreach (var b in word.Where(b => b != a))
                    Assert.True(Math.Abs(a.Letter.X - b.Letter.X) >= size || Math.Abs(a.Letter.Y - b.Letter.Y) >= size);
            Spell();
        }
        Assert.Contains("Points: 4", Screen);
    }

    [Fact]
    public void EveryThirdLossShowsAnInterstitialAndCountsAgain()
    {
        // Each pass loses one round. The interstitial shows on the third loss, and the counter
        // then starts again, so the fourth loss leaves it at 1.
        for (var loss = 1; loss <= 4; loss++) Do("click Level1", "wait 32", "click Home");

        Assert.Single(Regex.Matches(Output.ToString(), "interstitial ad shown"));
        Assert.Equal(1, VideoAdManager.Instance.CurrentGame);
    }
}
