/*
 * Runs the level as a text game. Load registers Level.Build as the scene, loads it and runs a
 * zero-length frame. Main then reads one command per line, hands it to Command, and prints Screen
 * after each. A hold command fills the static Input tables, steps the engine in fixed frames and
 * empties the tables again; a click calls a GameManager method while its menu is active. Click and
 * Screen read Level's static fields, which every scene load reassigns, so they follow the level
 * built last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part of loading the level and running its frames, takes keys and
/// menu clicks from standard input and prints what the screen shows.
/// </summary>
public static class Game
{
    /// <summary>
    /// Each held second becomes 32 frames of this length.
    /// </summary>
    public const float FrameTime = 1f / 32f;
    private const string Usage = "Commands: click Start|Controls|Back|Restart|Exit, or hold SECONDS [W] [A] [S] [D] [C] [Space]";
    private static readonly string[] Keys = { "W", "A", "S", "D", "C", "Space" };

    public static void Main()
    {
        Load();
        Console.WriteLine(Screen());
        string line;
        // Ends at the end of input or once a script has called Application.Quit.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Command(line))
            {
                Console.WriteLine(Usage);
            }
            Console.WriteLine(Screen());
        }
    }

    public static void Load()
    {
        // The flag is static, so it is cleared here; if it were still set from an earlier run,
        // Main's loop would stop before reading anything.
        Application.quitRequested = false;
        AudioSource.played = source => Console.WriteLine("Sound: " + source.gameObject.name);
        SceneManager.AddScene("Level", Level.Build);
        SceneManager.LoadScene("Level");
        // A frame of zero seconds gives every script its Start and first Update without moving
        // time.
        Engine.Frame(0f);
    }

    /// <summary>Carries out one typed command; false when it is not one.</summary>
    public static bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            return Click(words[1]);
        }
        // Accepts only hold with seconds of zero or more, written with a dot whatever the locale,
        // followed only by the key words above; "hold 1 W Q" gives false.
        if (words.Length < 2 || words[0] != "hold" || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)
            || seconds < 0f || !words.Skip(2).All(Keys.Contains))
        {
            return false;
        }
        // Opposite keys cancel: "hold 1 W S" leaves Vertical at 0.
        Input.axes["Vertical"] = (words.Contains("W") ? 1f : 0f) - (words.Contains("S") ? 1f : 0f);
        Input.axes["Horizontal"] = (words.Contains("D") ? 1f : 0f) - (words.Contains("A") ? 1f : 0f);
        if (words.Contains("C"))
        {
            Input.keys.Add(KeyCode.C);
        }
        if (words.Contains("Space"))
        {
            // Jump counts for the first frame only, since the set is cleared after each frame.
            Input.buttonsDown.Add("Jump");
        }
        // The frame count is rounded: 0.1 s gives 3.2, so 3 frames; 0.01 s gives 0 frames, so
        // nothing runs.
        for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
        {
            Engine.Frame(FrameTime);
            Input.buttonsDown.Clear();
        }
        Input.axes.Clear();
        Input.keys.Clear();
        return true;
    }

    /// <summary>Presses a button, which calls what the scene's button would, while its menu shows.</summary>
    private static bool Click(string button)
    {
        GameManager gm = Level.manager;
        // Restart and Exit show on either end screen.
        bool ended = gm.gameOverScreen.activeSelf || gm.missionCompleteScreen.activeSelf;
        var buttons = new Dictionary<string, (bool shown, Action press)>
        {
            ["Start"] = (gm.startMenu.activeSelf, gm.StartButton),
            ["Controls"] = (gm.startMenu.activeSelf, gm.Controls),
            ["Back"] = (gm.controlsMenu.activeSelf, gm.Back),
            ["Restart"] = (ended, gm.Restart),
            ["Exit"] = (ended, gm.ExitGame),
        };
        if (!buttons.TryGetValue(button, out var pressed))
        {
            return false;
        }
        if (!pressed.shown)
        {
            Console.WriteLine($"The {button} button is not on the screen.");
            // A known button that is hidden is still a valid command, so Usage is not printed.
            return true;
        }
        pressed.press();
        // A frame that takes no time lets a reloaded level's scripts start.
        Engine.Frame(0f);
        return true;
    }

    /// <summary>The screen that is up, the HUD, the music, and where everyone is with their animator flags.</summary>
    public static string Screen()
    {
        GameManager gm = Level.manager;
        // The first active screen in this order wins; with none active, the game is playing.
        string shown = gm.startMenu.activeSelf ? "Start menu" : gm.controlsMenu.activeSelf ? "Controls"
            : gm.gameOverScreen.activeSelf ? "Game over" : gm.missionCompleteScreen.activeSelf ? "Mission complete" : "Playing";
        var music = new[] { gm.gameMenu, gm.gameMusic, gm.gameOverAudio, gm.victoryMusic }.Where(m => m.isPlaying).Select(m => m.gameObject.name);
        var lines = new List<string>
        {
            $"[{shown}] {Level.timer.text} | hearts: {string.Join(" ", Level.hearts.Select(h => h.color == Color.red ? "red" : "black"))} | music: {string.Join(", ", music)}",
        };
        lines.AddRange(Level.guards.Prepend(Level.player).Append(Level.boss).Select(Describe));
        lines.Add((Level.door.activeSelf ? "Shown: " : "Hidden: ") + Describe(Level.door));
        return string.Join(Environment.NewLine, lines);
    }

    private static string Describe(GameObject obj)
    {
        // The bool conversion is false once the object is removed, and the name can still be read
        // from the kept reference, so a removed object shows as its name followed by gone.
        if (!obj)
        {
            return obj.name + ": gone";
        }
        Vector3 p = obj.transform.position;
        Animator anim = obj.GetComponent<Animator>();
        string flags = string.Concat(anim.bools.Where(f => f.Value).Select(f => " " + f.Key));
        // Every object that Screen passes here gets an Animator in Level.Build. The speed is shown
        // only when it is not 1.
        return FormattableString.Invariant($"{obj.name} ({p.x:0.0}, {p.y:0.0}, {p.z:0.0}){flags}{(anim.speed != 1f ? $" speed {anim.speed}" : "")}");
    }
}
