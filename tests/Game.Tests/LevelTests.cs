/*
 * Plays each level through Session from the level selection, with English prefs that open all six
 * levels unless a test passes its own scores. Start stops on the level's presentation, and Play
 * taps past it and the help into play. Money, falls and catches are checked at fixed times, which
 * relies on Session's fixed seed 1 making every run fall the same way.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Five one-star scores leave every level open; money holds each level's best, from the
    /// tutorial on.
    /// </summary>
    static Session Start(string level, string scores = "1,1,1,1,1", string money = "900,2500,3100,4500,5000")
    {
        var game = new Session(Session.Prefs(0, scores, money));
        game.Tap("btnPlay");
        game.Tap(level);
        return game;
    }

    // Through the presentation and the help, into play.
    static Session Play(string level, string scores = "1,1,1,1,1", string money = "900,2500,3100,4500,5000")
    {
        Session game = Start(level, scores, money);
        // The first tap leaves the presentation for the help, and the second starts play.
        game.Tap("btnUnPause");
        game.Tap("btnUnPause");
        return game;
    }

    // The frames of the icons in the inventory, or in the row of next sell signs below it.
    static int[] Icons(Session game, bool inventory = true)
    {
        // Inventory icons sit three levels deep in the hierarchy, hence six spaces. Those drawn
        // above y 800 are the inventory, and the rest are the row of next sell signs.
        return Regex.Matches(game.screen, @"^      FallingObjSprite \(\d+, (\d+)\) frame (\d+)", RegexOptions.Multiline)
            .Where(m => int.Parse(m.Groups[1].Value) > 800 == inventory).Select(m => int.Parse(m.Groups[2].Value)).ToArray();
    }

    // Waits until an object of that frame falls, then catches it.
    static void CatchWhenFalling(Session game, int frame)
    {
        // At most 30 half-second waits, or 15 s of play. If no such object has fallen by then,
        // Catch finds an empty list and throws, failing the test.
        for (int i = 0; i < 30 && !game.Falling().Any(f => f.frame == frame); i++) game.Do("wait 0.5");
        game.Catch(frame);
    }

    [Fact]
    public void EveryLevelStartsAndLevelsFourAndFiveStartWithTheMoneyOfTheLevelBefore()
    {
        string[] names = { "Tutorial", "Level 1", "Level 2", "Level 3", "Level 4", "Level 5" };
        // Levels 4 and 5 start with 4500 and 5000, the best money that Start's default string
        // stores for Level 3 and Level 4.
        int[] money = { 700, 1500, 2500, 3000, 4500, 5000 };
        for (int n = 0; n < 6; n++)
        {
            using Session game = Start(names[n]);
            // The tutorial uses Level1BG and has no presentation, so BGL0 must be absent.
            Assert.True(game.Shows("Level" + System.Math.Max(n, 1) + "BG"), names[n]);
            Assert.Equal(n > 0, game.Shows("BGL" + n));
            Assert.Equal(money[n], game.Money());
        }
    }

    [Fact]
    public void ThePresentationLeadsToTheHelpAndTheHelpToPlayAndTheHelpButtonPauses()
    {
        using Session game = Start("Level 3");
        Assert.True(game.Shows("BGL3"));
        Assert.StartsWith("Make as much money", game.Text("TxtInfo"));
        string time = game.Line("TimeBar");
        game.Tap("btnUnPause");
        Assert.False(game.Shows("BGL3"));
        Assert.True(game.Shows("TxtHelp"));
        Assert.True(game.Shows("BG"));
        game.Do("wait 1");
        // The help screen pauses the game, so the time bar has not moved.
        Assert.Equal(time, game.Line("TimeBar"));
        game.Tap("btnUnPause");
        game.Do("wait 1");
        Assert.NotEqual(time, game.Line("TimeBar"));
        game.Tap("btnHelp");
        time = game.Line("TimeBar");
        Assert.True(game.Shows("TxtHelp"));
        game.Do("wait 1");
        Assert.Equal(time, game.Line("TimeBar"));
    }

    [Fact]
    public void CatchingBuysBuildsAndSellsOrStunsTheHero()
    {
        using Session game = Play("Level 1");
        game.Do("touch left 1");
        game.Do("wait 7");
        // With seed 1, the left touch puts the hero under a falling input; two seconds later 300
        // has been paid for it, and it shows as icon 3.
        Assert.True(game.Shows("Sprite"));
        Assert.Equal(1500, game.Money());
        game.Do("wait 2");
        Assert.Equal(1200, game.Money());
        Assert.Equal(3, Icons(game).Single());
        Assert.Equal("-300", game.Text("Transaction(Clone)"));
        game.Do("wait 8");
        // Building takes 200 and turns the input into icon 17, which sells for 900 two seconds
        // later and empties the inventory.
        Assert.Equal(1000, game.Money());
        Assert.Equal(17, Icons(game).Single());
        string time = game.Line("TimeBar");
        game.Do("wait 2");
        Assert.Equal(1900, game.Money());
        Assert.Empty(Icons(game));
        Assert.Equal("+900", game.Text("Transaction(Clone)"));
        game.Do("wait 1");
        Assert.Contains("MoneyBarA2 (54, 942) scale 19x20", game.screen);
        Assert.NotEqual(time, game.Line("TimeBar"));
    }

    [Fact]
    public void TheMonthsTaxesArePaidWhenCaughtOrEndTheLevelWhenTheyCannotBe()
    {
        using Session game = Play("Level 1");
        game.Do("touch left 1");
        game.Do("wait 40");
        // Forty seconds in, the first month ends with 200 due, which takes the money from 1600 to
        // 1400.
        Assert.Equal("End of month: 200", game.Text("TxtTaxes"));
        Assert.Equal(1600, game.Money());
        game.Do("wait 2.5");
        Assert.Equal(1400, game.Money());

        using Session poor = Play("Level 1");
        poor.Do("wait 42");
        // Without moving, the hero is left with 100 against 500 due, and the level ends failed.
        Assert.Equal("End of month: 500", poor.Text("TxtTaxes"));
        Assert.Equal(100, poor.Money());
        poor.Do("wait 3");
        Assert.Equal("Level failed", poor.Text("TxtEndOfGame"));
    }

    [Fact]
    public void AWinSavesTheScoreAndOpensTheNextLevelAndALossOffersARetry()
    {
        using Session game = Start("Tutorial", "", "");
        game.Do("wait 10");
        foreach (int frame in new[] { 1, 3, 4, 7, 2, 3, 5, 8 }) CatchWhenFalling(game, frame);
        game.Do("wait 30");
        Assert.True(game.Shows("BGWin"));
        // Show writes a text's newlines as a backslash and n, so the expected string has them
        // escaped.
        Assert.Equal("Level completed!\\nNew high score!", game.Text("TxtEndOfGame"));
        Assert.Equal("S/. 1400", game.Text("TxtNumericScore"));
        Assert.Equal(3, Regex.Matches(game.screen, "StarOn").Count);
        Assert.False(game.Shows("btnRetry"));
        game.Tap("btnNext");
        Assert.True(game.Shows("BGL1"));
        Assert.Equal(1500, game.Money());
        game.Tap("btnUnPause");
        game.Tap("btnUnPause");
        // 130 s with no input outlasts the level, which ends lost with an empty time bar and no
        // stars.
        game.Do("wait 130");
        Assert.True(game.Shows("BGLose"));
        Assert.Equal("Level failed", game.Text("TxtEndOfGame"));
        Assert.EndsWith("scale 0x20", game.Line("TimeBar"));
        Assert.Equal(3, Regex.Matches(game.screen, "StarOff").Count);
        Assert.False(game.Shows("btnNext"));
        game.Tap("btnRetry");
        Assert.True(game.Shows("BGL1"));
        Assert.False(game.Shows("BGLose"));
        game.Tap("btnUnPause");
        game.Tap("btnUnPause");
        game.Do("wait 130");
        game.Tap("btnBack");
        // Four locks mean the tutorial's win opened Level 1 only, leaving Levels 2 to 5 locked.
        Assert.Equal("Best: 1400", game.Text("Best: 1400"));
        Assert.Equal(4, Regex.Matches(game.screen, "Lock").Count);
    }

    [Fact]
    public void ThePauseMenuStopsTheGameAndItsButtonsWork()
    {
        using Session game = Play("Level 1");
        game.Tap("btnPause");
        string time = game.Line("TimeBar");
        Assert.Equal("Pause", game.Text("TxtPausa"));
        game.Do("wait 0.5");
        Assert.Equal(time, game.Line("TimeBar"));
        // The selector keeps animating while the time bar stands still; Sprite's PlayRealTime
        // advances frames by real time for such menus.
        Assert.DoesNotContain("frame 0", game.Line("SelectSiguiente"));
        game.Tap("btnSoundON");
        Assert.Single(Regex.Matches(game.screen, "ImgOFF"));
        game.Tap("btnMusicON");
        Assert.Equal(2, Regex.Matches(game.screen, "ImgOFF").Count);
        Assert.DoesNotContain("MusicLevel", game.screen);
        game.Tap("btnLanguages");
        // The language button switches English to Spanish, and the choice holds in the level
        // selection reached by Back below.
        Assert.Equal("Pausa", game.Text("TxtPausa"));
        Assert.Equal("Continuar", game.Text("TxtContinuar"));
        Assert.True(game.Shows("ImgSPA"));
        game.Tap("btnUnPause");
        Assert.False(game.Shows("TxtPausa"));
        game.Do("wait 1");
        Assert.NotEqual(time, game.Line("TimeBar"));

        game.Do("wait 3");
        game.Tap("btnPause");
        game.Tap("btnRetry");
        Assert.True(game.Shows("BGL1"));
        Assert.Equal(1500, game.Money());
        game.Tap("btnUnPause");
        game.Tap("btnUnPause");
        game.Tap("btnPause");
        game.Tap("btnBack");
        Assert.Equal("Elige un nivel", game.Text("txtTitle"));
    }

    [Fact]
    public void TheTutorialShowsHintsLightsEachStepAndBringsBackAMissedItem()
    {
        using Session game = Start("Tutorial", "", "");
        Assert.True(game.Shows("Level_TutRopaGris"));
        game.Do("wait 10");
        Assert.Equal("Buy", game.Text("txtAccion"));
        Assert.Equal("Cloth", game.Text("txtProduct"));
        Assert.Equal("200", game.Text("txtPrice"));
        var cloth = game.Falling().Single();
        // Moves well away from the cloth, to the other side of x 384, so that it is missed.
        game.MoveTo(cloth.x < 384 ? 684 : 84);
        game.Do("wait 5");
        // The missed cloth cost nothing and is gone; CatchWhenFalling(1) below finds it falling
        // again.
        Assert.Equal(700, game.Money());
        Assert.Empty(game.Falling());
        string[] lights = { "Level_TutTelaC", "Level_TutCueroC", "Level_TutRopaC", "Level_TutCalzadoGris", "Level_TutClavosC", "Level_TutCueroC", "Level_TutCalzadoC" };
        int[] frames = { 1, 3, 4, 7, 2, 3, 5 };
        for (int i = 0; i < frames.Length; i++)
        {
            CatchWhenFalling(game, frames[i]);
            game.Do("wait 2.5");
            // Each catch lights the next step of the chart, after 2.5 s for the item to land and
            // count.
            Assert.True(game.Shows(lights[i]), lights[i]);
        }
        CatchWhenFalling(game, 8);
        game.Do("wait 1");
        Assert.False(game.Shows("Level_TutCalzadoC"));
    }

    [Fact]
    public void LevelTwoRunsTheFurnitureTutorialUntilItHasAScore()
    {
        using Session game = Play("Level 2", "1,1", "900,2500");
        Assert.True(game.Shows("Level_TutMuebleGris"));
        Assert.Contains("(Tutorial2ENG0)", game.screen);
        game.Do("wait 5");
        Assert.Equal("Nails", game.Text("txtProduct"));
        string[] lights = { "Level_TutClavosC", "Level_TutMaderaC", "Level_TutTelaC", "Level_TutMuebleC" };
        int[] frames = { 2, 0, 1, 6 };
        for (int i = 0; i < frames.Length; i++)
        {
            CatchWhenFalling(game, frames[i]);
            game.Do("wait 2.5");
            Assert.True(game.Shows(lights[i]), lights[i]);
        }
        CatchWhenFalling(game, 9);
        game.Do("wait 1");
        Assert.False(game.Shows("Level_TutInventoryBG"));

        using Session scored = Play("Level 2");
        // Start's default scores give Level 2 a star, so no tutorial shows.
        Assert.False(scored.Shows("Level_TutInventoryBG"));
    }

    [Fact]
    public void LevelFiveShowsTheNextThreeSellSignsAsTheyFall()
    {
        using Session game = Play("Level 5");
        // After 11 s a 9 has fallen and the row of signs has moved on to 7, 8, 7.
        Assert.Equal(new[] { 9, 9, 7 }, Icons(game, false));
        game.Do("wait 11");
        Assert.Contains(game.Falling(), f => f.frame == 9);
        Assert.Equal(new[] { 7, 8, 7 }, Icons(game, false));
    }
}
