/*
 * Checks three game rules through public calls: when a spelled attempt is judged, how diamonds buy
 * locked level slots, and when the level timer counts down.
 */
using System.Collections.Generic;
using Core;
using UnityEngine;
using Words;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void GameChecksTheAttemptOnceItIsFullAndIgnoresCase()
    {
        var game = new Game(2000, 1400, new List<string> { "cat" }, new Vector2(10, 50), new Vector2(100, 100), new Vector2(.5f, .5f));

        Assert.False(game.ChooseLetter(new Letter(0, 0, 'C')));
        // The asserted 60 equals start x 10 plus one 100-wide letter at scale .5.
        Assert.Equal(60, game.NextLetterPosition().x);
        Assert.False(game.ChooseLetter(new Letter(0, 0, 'A')));
        // Only the third letter fills "cat", so only it returns true; uppercase letters still
        // match the lowercase word.
        Assert.True(game.ChooseLetter(new Letter(0, 0, 'T')));
        Assert.True(game.CheckWordCorrectness());
        game.ResetLevel();
        // After the reset, the same letters in another order spell a wrong word.
        foreach (var c in "CTA") game.ChooseLetter(new Letter(0, 0, c));
        Assert.False(game.CheckWordCorrectness());
    }

    [Fact]
    public void LevelLockerOpensSlotZeroAndSellsSlotsForDiamonds()
    {
        var player = new PlayerData();
        var locker = new LevelLocker(player);
        var changes = 0;
        player.OnDiamondsAmountChange += (sender, args) => changes++;

        Assert.True(locker.IsUnlocked(0));
        Assert.False(locker.IsUnlocked(1));
        // With no diamonds the purchase fails and fires no change event.
        Assert.False(locker.BuyLevel(1, 5));
        Assert.False(locker.IsUnlocked(1));
        Assert.Equal(0, changes);

        for (var i = 0; i < 6; i++) player.AddBrilliant();
        Assert.True(locker.BuyLevel(1, 5));
        // A fresh PlayerData sees slot 1 open, so the purchase persists.
        Assert.True(new LevelLocker(new PlayerData()).IsUnlocked(1));
        Assert.Equal(1, player.BrilliantAmount);
        // Six additions plus one spend give seven events.
        Assert.Equal(7, changes);
    }

    [Fact]
    public void TimerCountsDownOnlyWhileRunningAndNotPaused()
    {
        Do("click Level1");
        var timer = Find<Timer>();
        // 30 minus 4.5 is 25.5, displayed as 26.
        Do("wait 4.5");
        Assert.Contains("Timer: 26", Screen);

        timer.PauseTimer();
        Do("wait 5");
        Assert.Contains("Timer: 26", Screen);
        Assert.True(timer.IsPaused);

        timer.ResumeTimer();
        Do("wait 5");
        // 25.5 minus 5 is 20.5, shown as 21.
        Assert.Contains("Timer: 21", Screen);

        timer.PauseTimer();
        timer.ResetTimer();
        Assert.False(timer.IsPaused);
        Assert.Contains("Timer: 30", Screen);

        timer.StopTimer();
        // A stopped timer stays at 30 well past its full length, and no points appear.
        Do("wait 40");
        Assert.Contains("Timer: 30", Screen);
        Assert.DoesNotContain("Points", Screen);
    }
}
