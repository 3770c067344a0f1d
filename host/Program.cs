// Stand-in for the Unity player (not to be had here): loads scene 0, steps frames of 1/60 s and
// passes on the commands typed on standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        // Any argument equal to "--android" switches the platform; otherwise it keeps the enum's
        // first value, LinuxPlayer.
        if (args.Contains("--android"))
            Application.platform = RuntimePlatform.Android;
        int prefs = Array.IndexOf(args, "--prefs");
        // The argument after "--prefs" names the prefs file; without it the prefs are read from
        // and saved to prefs.txt in the working directory.
        PlayerPrefs.Use(prefs >= 0 ? args[prefs + 1] : "prefs.txt");
        // Scenes must be registered before any Load, because Load builds a scene by indexing
        // Engine.scenes; index 0 is mainMenu.
        Scenes.Register();
        Engine.Load(0);
        string line;
        // Reading stops at the end of standard input, or once a command or a script (through
        // Application.Quit) sets Engine.quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Run(line.Trim());
    }

    static void Run(string line)
    {
        // Splitting at the first space only keeps the rest whole: "click 640 360" gives the
        // command "click" and the argument "640 360".
        string[] words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        // Each space-separated word of the argument becomes a float in the invariant culture, and
        // a word that does not parse becomes 0: "click 10 x" gives [10, 0], and an empty argument
        // gives [0].
        float[] n = arg.Split(' ').Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
        switch (words[0])
        {
            // A number is taken as a scene index, anything else as a scene name, so "load 2" and
            // "load gamePlay" load the same scene.
            case "load": Engine.Load(int.TryParse(arg, out int i) ? i : Engine.SceneIndex(arg)); break;
            // One frame is run because Engine.Frame clears the click after OnGUI, so only a button
            // drawn in that frame can take it.
            case "click": Engine.click = new Vector2(n[0], n[1]); Frames(1); break;
            // No frame runs here; the text waits until the next GUI.TextField call takes it.
            case "type": Engine.typed = arg; break;
            case "hold": Input.held.Add(Key(arg)); break;
            // Release both drops the held key and reports it as let go during the next frame;
            // press below only reports the key-up, so GetKey never sees that key.
            case "release": Input.held.Remove(Key(arg)); Input.up.Add(Key(arg)); break;
            case "press": Input.up.Add(Key(arg)); Frames(1); break;
            case "touch": Input.touchCount = (int)n[0]; break;
            // Only the x component is set; y and z stay 0.
            case "tilt": Input.acceleration = new Vector3(n[0], 0, 0); break;
            // Seconds are turned into frames of 1/60 s: "wait 0.5" runs 30 frames, and "wait 0.01"
            // rounds 0.6 up to 1 frame.
            case "wait": Frames((int)Math.Round(n[0] * 60)); break;
            case "show": Show(); break;
            case "inspect": Inspect(arg); break;
            case "prefs": foreach (var v in PlayerPrefs.values) Console.WriteLine($"{v.Key} = {v.Value}"); break;
            case "quit": Engine.quit = true; break;
            case "": break;
            default: Console.WriteLine("unknown command: " + words[0]); break;
        }
    }

    /// <summary>
    /// The name must match a KeyCode member exactly, such as "Escape"; Enum.Parse throws for any
    /// other name.
    /// </summary>
    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name);

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.quit; i++)
            Engine.Frame();
    }

    static void Show()
    {
        // Engine.drawn holds only the GUI calls of the last frame, because Frame clears it just
        // before sending OnGUI.
        Engine.drawn.ForEach(Console.WriteLine);
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            if (o.GetComponent<GUIText>() is GUIText t)
                Console.WriteLine($"GUIText {o.name}: {t.text}");
            if (o.GetComponent<GUITexture>() is GUITexture x)
                Console.WriteLine($"GUITexture {o.name}: {x.pixelInset}");
        }
    }

    static void Inspect(string name)
    {
        // Unlike Show, this also finds inactive and prefab objects, since every GameObject is
        // added to Engine.objects when it is constructed.
        GameObject g = Engine.objects.FirstOrDefault(o => o.name == name);
        if (g == null)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        Console.WriteLine($"{g.name}: position {g.transform.position}, rotation {g.transform.eulerAngles}, active {g.activeInHierarchy}");
        foreach (Component c in g.GetComponents<Component>())
        {
            Console.WriteLine("  " + c.GetType().Name);
            // Only public fields are listed, static ones included, so for GM the shared dead,
            // pause and mute flags appear; properties are not listed.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
                Console.WriteLine($"    {f.Name} = {Text(f.GetValue(c))}");
        }
    }

    /// <summary>
    /// Any enumerable other than a string is printed as a bracketed list, with its items formatted
    /// the same way in turn; null prints as "null".
    /// </summary>
    static string Text(object v) =>
        v is System.Collections.IEnumerable list && !(v is string) ? "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]" : v?.ToString() ?? "null";
}
