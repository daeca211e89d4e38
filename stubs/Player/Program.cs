// Stand-in for the Unity player: loads the scene "Home", runs the frames, turns typed commands into taps and
// touches, and prints what the screen would show after each command.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        int seed = Environment.TickCount;
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        UnityEngine.Random.seed = seed;
        // Prefs go to PlayerPrefs.txt, a path relative to the working folder. Unity's PlayerPrefs
        // has no file setting and keeps prefs in platform storage.
        PlayerPrefs.file = "PlayerPrefs.txt";
        Scenes.Register();
        Engine.LoadLevel("Home");
        Engine.Frame();
        Console.Write(Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") return;
            try { Run(words); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("commands: click X Y | touch left|right SECONDS | wait SECONDS | show | quit");
                continue;
            }
            Console.Write(Show());
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                Engine.Tap(new Vector3(Number(words[1]), Number(words[2]), 0));
                break;
            case "touch":
                float x = words[1] == "left" ? Screen.width * 0.25f : words[1] == "right" ? Screen.width * 0.75f : float.NaN;
                if (float.IsNaN(x)) throw new FormatException();
                Input.touches = new[] { new Touch { position = new Vector2(x, Screen.height * 0.5f) } };
                Wait(Number(words[2]));
                Input.touches = new Touch[0];
                break;
            case "wait":
                Wait(Number(words[1]));
                break;
            case "show":
                break;
            default:
                throw new FormatException();
        }
    }

    static void Wait(float seconds)
    {
        // Frames run only on a command, here seconds divided by Engine.step and rounded, unlike a
        // Unity player, which runs frames continuously.
        for (int i = 0; i < Math.Round(seconds / Engine.step); i++) Engine.Frame();
    }

    // Each active object with an enabled renderer, in hierarchy order, then the sounds playing.
    static string Show()
    {
        var screen = new StringBuilder(string.Format(CultureInfo.InvariantCulture, "--- screen at {0:0.00} s ---\n", Time.realtimeSinceStartup));
        foreach (GameObject go in Engine.objects)
            if (go.transform.parent == null) Show(go, 0, screen);
        var audio = new StringBuilder();
        foreach (GameObject go in Engine.objects)
        {
            AudioSource source = go.GetComponent<AudioSource>();
            if (source != null && go.activeInHierarchy && source.isPlaying) audio.Append(" " + go.name + " (" + source.clip.name + ")");
        }
        screen.Append("audio:" + (audio.Length > 0 ? audio.ToString() : " none") + "\n");
        return screen.ToString();
    }

    static void Show(GameObject go, int depth, StringBuilder screen)
    {
        if (!go.activeInHierarchy) return;
        Renderer renderer = go.GetComponent<Renderer>();
        if (renderer != null && renderer.enabled)
        {
            Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position), s = go.transform.localScale;
            screen.Append(new string(' ', depth * 2) + go.name + string.Format(CultureInfo.InvariantCulture, " ({0:0}, {1:0})", p.x, p.y));
            if (s.x != 1 || s.y != 1) screen.Append(string.Format(CultureInfo.InvariantCulture, " scale {0:0.##}x{1:0.##}", s.x, s.y));
            TextMesh text = go.GetComponent<TextMesh>();
            if (text != null) screen.Append(" \"" + text.text.Replace("\n", "\\n") + "\"");
            Sprite sprite = go.GetComponent<Sprite>();
            if (sprite != null && sprite.frame >= 0) screen.Append(" frame " + sprite.frame);
            Collider collider = go.GetComponent<Collider>();
            if (collider != null && collider.enabled) screen.Append(" [tap]");
            screen.Append("\n");
        }
        foreach (Transform child in go.transform.children) Show(child.gameObject, depth + 1, screen);
    }
}
