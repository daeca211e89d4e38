using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

// Plays the game through the console player, as a player would: typed commands in, the printed screen out.
public sealed class Session : IDisposable
{
    readonly Process process;
    readonly StringBuilder errors = new StringBuilder();
    public readonly string folder;
    public string screen;

    public Session(string prefs = null, int seed = 1, string folder = null)
    {
        // Each session gets its own folder, and the player runs in it. Its prefs file therefore
        // lands there and cannot clash with other sessions.
        this.folder = folder ?? Directory.CreateTempSubdirectory().FullName;
        if (prefs != null) File.WriteAllText(Path.Combine(this.folder, "PlayerPrefs.txt"), prefs);
        var info = new ProcessStartInfo("dotnet")
        {
            WorkingDirectory = this.folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        info.ArgumentList.Add(typeof(Program).Assembly.Location);
        info.ArgumentList.Add("--seed");
        info.ArgumentList.Add(seed.ToString());
        process = Process.Start(info);
        // Stderr is drained as it arrives so a full pipe cannot block the player. Dispose requires
        // it to stay empty.
        process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (errors) errors.AppendLine(e.Data); };
        process.BeginErrorReadLine();
        screen = Read();
    }

    // Settings and scores as UserPrefs keeps them: language 0 English, 1 Spanish; stars and best money per level.
    public static string Prefs(int langType, string scores = "", string money = "")
    {
        return "langType\t" + langType + "\nsound\t1\nmusic\t1\nscores\t" + scores + "\nscoresMoney\t" + money + "\n";
    }

    string Read()
    {
        var text = new StringBuilder();
        string line;
        while ((line = process.StandardOutput.ReadLine()) != null)
        {
            text.AppendLine(line);
            // Every screen ends with its audio line. Stopping there keeps Read from waiting on
            // input that has not been sent.
            if (line.StartsWith("audio:")) break;
        }
        return text.ToString();
    }

    public string Do(string command)
    {
        process.StandardInput.WriteLine(command);
        return screen = Read();
    }

    // The screen's line for the first object of that name, or for the text shown in quotes.
    public string Line(string name)
    {
        // The trailing space keeps a name such as "Sprite" from matching "SpriteIdle".
        return screen.Split('\n').FirstOrDefault(l => l.TrimStart().StartsWith(name + " ") || l.Contains("\"" + name + "\""));
    }

    public bool Shows(string name) { return Line(name) != null; }

    public string Text(string name) { return Regex.Match(Line(name), "\"(.*)\"").Groups[1].Value; }

    /// <summary>
    /// The amount is the second space-separated word of the money text.
    /// </summary>
    public int Money() { return int.Parse(Text("TxtMoney").Split(' ')[1]); }

    public (int x, int y) Where(string name)
    {
        string line = Line(name);
        Assert.True(line != null, name + " is not on the screen:\n" + screen);
        Match m = Regex.Match(line, @"\((-?\d+), (-?\d+)\)");
        return (int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
    }

    public string Tap(string name)
    {
        var p = Where(name);
        return Do("click " + p.x + " " + p.y);
    }

    // The objects falling in the lanes (the icons in the inventories stand deeper in the hierarchy).
    public (int x, int y, int frame)[] Falling()
    {
        return Regex.Matches(screen, @"^    FallingObjSprite \((-?\d+), (-?\d+)\)(?: scale \S+)? frame (\d+)", RegexOptions.Multiline)
            .Select(m => (int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value))).ToArray();
    }

    public int HeroX()
    {
        Match m = Regex.Match(screen, @"^    Sprite\w* \((-?\d+),", RegexOptions.Multiline);
        return int.Parse(m.Groups[1].Value);
    }

    // Moves the hero under x: each 0.02 s of touch carries him 20 pixels once he glides to a stop.
    public void MoveTo(int x)
    {
        int d = x - HeroX();
        // At 1000 pixels a second, a 300-pixel move is a 0.3 s touch. Gaps of 40 pixels or less
        // are left alone.
        if (Math.Abs(d) > 40) Do("touch " + (d < 0 ? "left " : "right ") + (Math.Abs(d) / 1000f).ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    // Moves under the lowest falling object of that frame and waits until it has come down.
    public void Catch(int frame)
    {
        var item = Falling().Where(f => f.frame == frame).OrderBy(f => f.y).First();
        MoveTo(item.x);
        Do("wait 2");
    }

    public string Errors() { lock (errors) return errors.ToString(); }

    public void Dispose()
    {
        // Closing stdin makes the player's ReadLine return null, so it exits. The wait lets all of
        // stderr arrive before the check.
        process.StandardInput.Close();
        process.WaitForExit();
        Assert.Equal("", Errors());
    }
}
