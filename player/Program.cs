/*
 * Runs the game from the console: it registers the scenes, loads "CG", advances one step, then
 * reads one command per line until the input ends or "quit" is typed. Main splits each line into a
 * command word and the rest of the line, and Run sends them to Engine. Engine reports errors as
 * exceptions, and Main prints them prefixed with "! " and keeps reading. Show prints the loaded
 * scene and the time, then the texts, buttons, toggles, sliders and living units on the active
 * scene objects.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part. Loads the opening and turns typed commands into frames and taps.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("CG");
        Engine.Step();
        Console.WriteLine("commands: wait S | click NAME | press NAME | move DX DY | release | show | quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A count of 2 keeps everything after the first word as one argument, so "move 3 4"
            // gives "move" and "3 4".
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            // Any failure, such as "wait abc" or a missing name, becomes one "! message" line, and
            // the loop goes on.
            try
            {
                // The argument can still start with spaces when words are separated by several, so
                // it is trimmed again.
                Run(words[0], words.Length > 1 ? words[1].Trim() : "");
            }
            catch (Exception e)
            {
                Console.WriteLine("! " + e.Message);
            }
        }
    }

    static void Run(string command, string argument)
    {
        switch (command)
        {
            case "wait":
                // Invariant culture makes "0.5" parse with a dot on any system locale.
                Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "click":
                Engine.Click(Target(argument));
                break;
            case "press":
                Engine.Press(Target(argument));
                break;
            case "move":
                var d = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // "move 3" has no second value, so it throws and Main reports the error.
                Engine.Move(float.Parse(d[0], CultureInfo.InvariantCulture), float.Parse(d[1], CultureInfo.InvariantCulture));
                break;
            case "release":
                Engine.Release();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("! unknown command: " + command);
                // An unknown command returns early and so prints no "ok".
                return;
        }
        Console.WriteLine("ok");
    }

    static GameObject Target(string name)
    {
        var go = Engine.Find(name);
        if (go == null)
        {
            // Throwing here stops a null object from reaching Engine.Click or Engine.Press.
            throw new ArgumentException("no active object named " + name);
        }
        return go;
    }

    static string PathOf(Transform t)
    {
        // Builds the path by recursing up to the root, e.g. Canvas > Panel > Title gives
        // "Canvas/Panel/Title".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.LoadedScene + ", time " + Time.time.ToString("0.0", CultureInfo.InvariantCulture));
        // The null test drops destroyed objects, and activeInHierarchy drops objects hidden
        // through a parent.
        var active = Engine.SceneObjects.Where(go => go != null && go.activeInHierarchy).ToList();
        foreach (var text in active.SelectMany(go => go.GetComponents<Text>()).Where(t => !string.IsNullOrEmpty(t.text)))
        {
            // Newlines become spaces so each text stays on one output line.
            Console.WriteLine("text   " + PathOf(text.transform) + ": " + text.text.Replace("\n", " "));
        }
        var buttons = active.SelectMany(go => go.GetComponents<Button>()).Where(b => b.enabled && b.interactable);
        Console.WriteLine("buttons " + string.Join(", ", buttons.Select(b => b.name)));
        var toggles = active.SelectMany(go => go.GetComponents<Toggle>()).Where(t => t.enabled && t.interactable);
        Console.WriteLine("toggles " + string.Join(", ", toggles.Select(t => t.name + (t.isOn ? " (on)" : " (off)"))));
        foreach (var slider in active.SelectMany(go => go.GetComponents<Slider>()))
        {
            Console.WriteLine("slider " + PathOf(slider.transform) + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        }
        foreach (var unit in active.SelectMany(go => go.GetComponents<Unit>()).Where(u => u.UnitState != UnitState.Death))
        {
            var p = unit.transform.position;
            // Prints x and z, the ground-plane coordinates, and leaves out height.
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "unit   {0} {1} HP {2} {3} at ({4:0.0}, {5:0.0})",
                unit.name, unit.GetType().Name, unit.HP, unit.UnitState, p.x, p.z));
        }
    }
}
