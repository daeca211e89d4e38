/*
 * Checks that the shared UserPrefs unlocks levels in order, overwrites a level's saved entry, and
 * that a fresh instance reads back saved values until CleanScores wipes them.
 */
using UnityEngine;
using Xunit;

[Collection("in-process")]
public class UserPrefsTests
{
    [Fact]
    public void LevelsUnlockInOrderAndScoresAreReplacedForgottenAndReloaded()
    {
        UserPrefs prefs = UserPrefs.instance;
        // Wipes stored scores first, so earlier runs cannot leave levels already unlocked.
        prefs.CleanScores();
        Assert.True(prefs.CanPlayLevel(0));
        Assert.False(prefs.CanPlayLevel(1));

        prefs.SaveScore(0, 1, 900);
        prefs.SaveScore(1, 2, 3000);
        // A second save for level 0 replaces its first entry, giving scores [3, 2] and start money
        // 1500.
        prefs.SaveScore(0, 3, 1500);
        Assert.True(prefs.CanPlayLevel(2));
        Assert.False(prefs.CanPlayLevel(3));
        Assert.Equal(new[] { 3, 2 }, prefs.scores);
        Assert.Equal(1500, prefs.getStartMoney(0));

        prefs.langType = 0;
        prefs.music = false;
        // Built fresh, so the asserts show what persisted rather than the singleton's fields.
        UserPrefs reloaded = new UserPrefs();
        Assert.Equal(new[] { 1500, 3000 }, reloaded.scoresMoney);
        Assert.Equal(0, reloaded.langType);
        Assert.False(reloaded.music);
        Assert.True(reloaded.sound);

        prefs.CleanScores();
        Assert.Empty(new UserPrefs().scores);
        Assert.False(prefs.CanPlayLevel(1));
    }
}
