// Stands in for the Unity player: registers the game's scenes, loads the first one, runs the
// engine's frames and feeds it the keys and button clicks read from standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        // The first argument names the starting scene; with no argument, "Story" loads.
        Engine.Start(args.Length > 0 ? args[0] : "Story");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var error = Execute(line);
            if (error != null)
                Console.WriteLine(error);
        }
        // Once standard input ends, the final view is printed and the saved prefs are written out.
        Console.Write(Engine.Render());
        PlayerPrefs.Save();
        return 0;
    }

    /// <summary>
    /// Runs one input line; returns what is wrong with it, or null.
    /// </summary>
    public static string Execute(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank or all-space line splits into no words, becomes "" and is ignored.
        switch (words.Length > 0 ? words[0] : "")
        {
            case "wait" when words.Length == 2 && Seconds(words[1], out var seconds):
                Engine.Run(seconds);
                return null;
            // The key is down for exactly one frame, so GetKey and GetKeyDown see it only in that
            // frame.
            case "press" when words.Length == 2 && Key(words[1], out var key):
                Input.SetKey(key, true);
                Engine.Frame();
                Input.SetKey(key, false);
                return null;
            // The key stays held through every frame of the run, but GetKeyDown fires only in the
            // first.
            case "hold" when words.Length == 3 && Key(words[1], out var key) && Seconds(words[2], out var seconds):
                Input.SetKey(key, true);
                Engine.Run(seconds);
                Input.SetKey(key, false);
                return null;
            case "click" when words.Length == 2:
                // A missing object and an object without a Button both produce the error below.
                var button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null)
                    return "no active button named " + words[1];
                button.onClick.Invoke();
                Engine.Frame();
                return null;
            case "show" when words.Length == 1:
                Console.Write(Engine.Render());
                return null;
            case "":
                return null;
        }
        // Unknown commands and bad argument counts or values land here, e.g. "wait -1".
        return "skipped: " + line;
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same in every locale.
    /// </summary>
    static bool Seconds(string word, out float seconds) =>
        float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0;

    /// <summary>
    /// The round trip rejects "3", which Enum.TryParse maps to UpArrow.
    /// </summary>
    static bool Key(string word, out KeyCode key) =>
        Enum.TryParse(word, out key) && key.ToString() == word;
}
