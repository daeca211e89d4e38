/*
 * Runs the home screen and its menus through Session, which starts the console player in its own
 * process and reads back each printed screen. Without a prefs file the texts come up in Spanish.
 * One test restarts the player on the same folder to check what the saved prefs carry over.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class HomeTests
{
    [Fact]
    public void HomePlaysItsMusicAndLabelsItsButtonsWithAnimatedSelectors()
    {
        using var game = new Session();
        // The audio line prints each playing source as its object name followed by its clip in
        // parentheses.
        Assert.Contains("MusicHome(Clone) (MusicHome)", game.screen);
        Assert.Equal("Jugar", game.Text("TxtPlay"));
        Assert.Equal("Instrucciones", game.Text("TxtInstructions"));
        Assert.Equal("Opciones", game.Text("TxtOptions"));
        Assert.Equal("Créditos", game.Text("TxtCredits"));
        // A Sprite's frame is printed once it has shown one; half a second of frames later, the
        // selector has moved on from frame 0.
        Assert.Contains("frame 0", game.Line("SelectCredits"));
        game.Do("wait 0.5");
        Assert.DoesNotContain("frame 0", game.Line("SelectCredits"));
    }

    [Fact]
    public void InstructionsOpenInTheCurrentLanguageAndBackClosesThem()
    {
        // Prefs(0) selects English, so the English background and text must be the ones that open.
        using var game = new Session(Session.Prefs(0));
        game.Tap("btnInstructions");
        Assert.True(game.Shows("BG_ENG"));
        Assert.False(game.Shows("BG_SPA"));
        Assert.Contains("\"Touch the left or right half of the screen to move.", game.screen);
        game.Tap("btnBack");
        Assert.False(game.Shows("BG_ENG"));
        Assert.DoesNotContain("Touch the left", game.screen);
    }

    [Fact]
    public void CreditsOpenWithTheBackgroundOfTheCurrentLanguageAndBackClosesThem()
    {
        using var game = new Session();
        game.Tap("btnCredits");
        Assert.True(game.Shows("BG_SPA"));
        Assert.False(game.Shows("BG_ENG"));
        Assert.Equal("Volver", game.Text("TxtContinuar"));
        game.Tap("btnBack");
        Assert.False(game.Shows("BG_SPA"));
        Assert.False(game.Shows("btnBack"));
    }

    [Fact]
    public void OptionsSwitchSoundMusicAndLanguageResetScoresAndKeepThemAcrossARestart()
    {
        var game = new Session(Session.Prefs(1, "3,2", "1400,3000"));
        game.Tap("btnOptions");
        Assert.Equal("Opciones", game.Text("TxtPausa"));
        Assert.True(game.Shows("ImgSPA"));

        game.Tap("btnSoundON");
        // Sound off shows one ImgOFF. The music button is then tapped three times, ending with
        // music off, so the restart finds both off.
        Assert.Single(Regex.Matches(game.screen, "ImgOFF"));
        game.Tap("btnMusicON");
        Assert.DoesNotContain("MusicHome", game.screen);
        game.Tap("btnMusicON");
        Assert.Contains("MusicHome(Clone) (MusicHome)", game.screen);
        game.Tap("btnMusicON");

        game.Tap("btnLanguages");
        Assert.True(game.Shows("ImgENG"));
        Assert.Equal("Options", game.Text("TxtPausa"));
        Assert.Equal("Sound", game.Text("txtSound"));
        // The home labels behind the options menu keep the old language until Back returns to
        // them.
        Assert.Equal("Jugar", game.Text("TxtPlay"));
        game.Tap("btnResetData");
        game.Tap("btnBack");
        Assert.Equal("Play", game.Text("TxtPlay"));
        Assert.False(game.Shows("TxtPausa"));
        // Dispose closes the player's input, so its read loop ends and the process exits before
        // the restart below reads the same folder.
        game.Dispose();

        using var again = new Session(folder: game.folder);
        Assert.Equal("Play", again.Text("TxtPlay"));
        Assert.Equal("audio: none", again.screen.Trim().Split('\n')[^1]);
        again.Tap("btnOptions");
        Assert.Equal(2, again.screen.Split("ImgOFF").Length - 1);
        again.Tap("btnBack");
        again.Tap("btnPlay");
        // Reset cleared the scores, so five of the six levels show a lock.
        Assert.Equal(5, again.screen.Split("Lock").Length - 1);
        Assert.Contains("scores\t\n", File.ReadAllText(Path.Combine(game.folder, "PlayerPrefs.txt")));
    }

    [Fact]
    public void LevelSelectionShowsScoresAndLocksAndOpensOnlyOpenLevels()
    {
        using var game = new Session(Session.Prefs(0, "3,1", "1400,2300"));
        game.Tap("btnPlay");
        Assert.Equal("Select a level", game.Text("txtTitle"));
        Assert.Equal("Back", game.Text("txtBack"));
        Assert.Contains("MusicSelection", game.screen);
        foreach (string level in new[] { "Tutorial", "Level 1", "Level 2", "Level 3", "Level 4", "Level 5" })
            Assert.True(game.Shows(level), level);
        // Scores "3,1" give the tutorial three stars and Level 1 one star, four lit in all; the
        // other four levels say No score.
        Assert.Equal(4, Regex.Matches(game.screen, "Star._On").Count);
        Assert.Contains("\"Best: 1400\"", game.screen);
        Assert.Contains("\"Best: 2300\"", game.screen);
        Assert.Equal(4, game.screen.Split("\"No score\"").Length - 1);
        // The level after the last scored one, Level 2, is open, which leaves Levels 3 to 5
        // locked.
        Assert.Equal(3, game.screen.Split("Lock").Length - 1);

        string before = game.screen;
        game.Tap("Level 3");
        // Tapping a locked level must change nothing; the first line is skipped because it carries
        // the time.
        Assert.Equal(before.Substring(before.IndexOf('\n')), game.screen.Substring(game.screen.IndexOf('\n')));

        game.Tap("btnBackToTittle");
        Assert.True(game.Shows("btnPlay"));
        game.Tap("btnPlay");
        game.Tap("Level 2");
        Assert.True(game.Shows("Level2BG"));
        Assert.True(game.Shows("BGL2"));
    }
}
