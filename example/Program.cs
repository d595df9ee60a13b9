using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host: plays Unity's part. It registers the prefabs and scenes, loads "Sence_Menu", and reads
/// typed commands from standard input until `quit` or end of input: click METHOD [PATH], key KEY,
/// touch X, wait SECONDS, show, quit.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string data = "./data";
        int seed = 1;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--seed") seed = int.Parse(args[++i]);
        }
        Start(data, seed);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Command(line)) break;
        }
        return 0;
    }

    /// <summary>Fresh engine with the host's prefabs and scenes, then the first scene.</summary>
    public static void Start(string data, int seed)
    {
        Engine.Reset(data, seed);
        Prefabs.Register();
        Scenes.Register();
        Engine.LoadLevel("Sence_Menu");
    }

    /// <summary>Runs one typed command; false for `quit`.</summary>
    public static bool Command(string line)
    {
        line = line.Trim();
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        try
        {
            return Run(verb, rest);
        }
        catch (FormatException)
        {
            Console.WriteLine("error: not a number: " + rest);
            return true;
        }
    }

    static bool Run(string verb, string rest)
    {
        switch (verb)
        {
            case "": case "#": break;
            case "quit": return false;
            case "show": ScreenText.Print(Console.Out); break;
            case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "touch": Engine.SetTouch(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "key":
                KeyCode key;
                if (!Enum.TryParse(rest, true, out key)) { Console.WriteLine("error: no key " + rest); break; }
                Engine.PressKey(key);
                Engine.Frame();
                break;
            case "click": Click(rest); break;
            default:
                if (!verb.StartsWith("#")) Console.WriteLine("error: unknown command " + verb);
                break;
        }
        return true;
    }

    /// <summary>click METHOD [PATH]: presses the button bound to METHOD, then runs one frame.</summary>
    static void Click(string rest)
    {
        int space = rest.IndexOf(' ');
        string method = space < 0 ? rest : rest.Substring(0, space);
        string path = space < 0 ? "" : rest.Substring(space + 1).Trim().Trim('"');
        GameObject arg = null;
        if (path.Length > 0)
        {
            arg = GameObject.Find(path);
            if (arg == null) { Console.WriteLine("error: no object " + path); return; }
        }
        // PATH may be the button itself (a level's entry, a stage toggle), else any button of METHOD.
        Button own = arg == null ? null : arg.GetComponent<Button>();
        Button button = own != null && own.method == method ? (own.Pressable ? own : null)
            : Scenes.Buttons().FirstOrDefault(b => b.method == method && b.Pressable);
        if (button == null)
        {
            Console.WriteLine("error: no button " + method + (path.Length > 0 ? " " + path : "") + " can be pressed");
            return;
        }
        button.Press(arg);
        Engine.Frame();
    }
}
