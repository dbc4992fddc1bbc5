/*
 * Drives the game without a window by reading typed commands one per line and acting them out.
 * Main starts the boat scene through Launch and passes each line to Run. Run splits a line into a
 * verb and the rest, then steps frames, sets input, moves the player or camera, sends messages, or
 * prints state through Show. Button, type and press each run frames, so their input is seen by the
 * game's scripts. Object lookups go through BoatScene.Find, and the parse and lookup errors that
 * Run catches are printed without ending the session.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays the engine's part: starts the boat scene, steps the frame loop and takes the player's input as
/// typed commands, one a line, from standard input or from the file named as the argument.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Always returns 0. An exception that Run does not catch ends the program instead.
    /// </summary>
    public static int Main(string[] args)
    {
        Launch();
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        string line;
        // Reads until end of input; blank and # lines are passed on too, and Run ignores them.
        while ((line = input.ReadLine()) != null)
        {
            // Non-blank lines that are not # comments are echoed with a "> " prefix before they
            // run, so the output reads as a transcript.
            if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#"))
                Console.WriteLine("> " + line.Trim());
            Run(line);
        }
        return 0;
    }

    /// <summary>A fresh start on level 1, the boat scene, with its first frame run.</summary>
    public static void Launch()
    {
        // The journal is kept in the documents folder, which .NET on Linux finds only where ~/Documents exists, as on a desktop.
        Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Documents"));
        // The level table is filled before Engine.Start is asked for level 1.
        BoatScene.Register();
        Engine.Start(1);
        Engine.Step();
    }

    public static void Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
            return;
        // Splits at the first space. For "axis Mouse X 0.5" the verb is "axis", the rest is "Mouse
        // X 0.5" and the words are Mouse, X and 0.5.
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (verb)
            {
                case "frames":
                    // A bare "frames" steps once.
                    Frames(rest.Length == 0 ? 1 : int.Parse(rest));
                    break;
                case "fps":
                    Application.targetFrameRate = int.Parse(rest);
                    break;
                case "sleep":
                    // Waits in real time without stepping a frame, for the parts of the game that
                    // read the clock.
                    Thread.Sleep(TimeSpan.FromSeconds(Number(rest)));
                    break;
                case "down":
                case "up":
                    Button(rest, verb == "down");
                    break;
                case "press":
                    // Down then up, each with its own frame, so a press takes two frames.
                    Button(rest, true);
                    Button(rest, false);
                    break;
                case "type":
                    Input.Type(rest);
                    Frames(1);
                    break;
                case "axis":
                    // The axis name is everything before the last space, so it may hold spaces:
                    // "Mouse X 0.5" sets "Mouse X" to 0.5.
                    Input.SetAxis(rest.Substring(0, rest.LastIndexOf(' ')), Number(words[words.Length - 1]));
                    break;
                case "look":
                    Transform eye = BoatScene.Find("FirstPersonCharacter").transform;
                    // Turns the camera in world space to face the point; the roll is taken from
                    // world up.
                    eye.rotation = Quaternion.LookRotation(Point(rest, words) - eye.position);
                    break;
                case "goto":
                    // Moves the player's pivot, which sits 1 above the floor it stands on.
                    BoatScene.Find("Player").transform.position = Point(rest, words);
                    break;
                case "send":
                    // Only the first two words are used, so this command cannot reach an object
                    // whose name has a space.
                    Named(words[0]).SendMessage(words[1]);
                    break;
                case "show":
                    Console.Write(Show(rest));
                    break;
                default:
                    Console.WriteLine("Unknown command: " + verb + " (frames, fps, sleep, down, up, press, type, axis, look, goto, send, show)");
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is KeyNotFoundException)
        {
            Console.WriteLine("Can't read '" + line + "': " + e.Message);
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Step();
    }

    static float Number(string text)
    {
        // Invariant culture, so "0.5" reads as one half whatever the machine's locale is.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>A key (KeyCode name) or the virtual button Use goes down or up, then one frame.</summary>
    static void Button(string name, bool down)
    {
        KeyCode key;
        // The KeyCode match is case-sensitive; "Use" is let through as a button name.
        if (name != "Use" && !Enum.TryParse(name, false, out key))
            throw new ArgumentException("no key or button named " + name);
        Input.SetButton(name, down);
        Frames(1);
    }

    static GameObject Named(string name)
    {
        GameObject found = BoatScene.Find(name);
        if (found == null)
            throw new KeyNotFoundException("no object named " + name);
        return found;
    }

    /// <summary>Three numbers are a world point; else the centre of the named object's collider, mesh or pivot.</summary>
    static Vector3 Point(string rest, string[] words)
    {
        float x, y, z;
        // Three numbers are read as a point. Any other input, including three words that are not
        // all numbers, is looked up as an object name.
        if (words.Length == 3 && float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
            && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
            return new Vector3(x, y, z);
        GameObject target = Named(rest);
        Collider collider = target.GetComponent<Collider>();
        if (collider != null)
            return collider.bounds.center;
        MeshRenderer mesh = target.GetComponent<MeshRenderer>();
        if (mesh != null)
            return target.transform.position + target.transform.rotation * mesh.localBounds.center;
        return target.transform.position;
    }

    /// <summary>The named object with each of its components' fields, or the values of the engine's settings.</summary>
    public static string Show(string name)
    {
        StringWriter text = new StringWriter();
        // The settings types are looked up in the assembly named Stubs.
        Type settings = Type.GetType("UnityEngine." + name + ", Stubs");
        // In C#, a static class is both abstract and sealed, so only settings classes pass this
        // test.
        if (settings != null && settings.IsAbstract && settings.IsSealed)
        {
            foreach (PropertyInfo p in settings.GetProperties(BindingFlags.Public | BindingFlags.Static))
                text.WriteLine(name + "." + p.Name + " = " + Format(p.GetValue(null)));
            foreach (FieldInfo f in settings.GetFields(BindingFlags.Public | BindingFlags.Static))
                text.WriteLine(name + "." + f.Name + " = " + Format(f.GetValue(null)));
            if (settings == typeof(QualitySettings))
                text.WriteLine("QualitySettings.GetQualityLevel() = " + QualitySettings.GetQualityLevel() + " (" + QualitySettings.names[QualitySettings.GetQualityLevel()] + ")");
            return text.ToString();
        }
        GameObject o = Named(name);
        Transform t = o.transform;
        text.WriteLine(o.name + ": active " + o.activeSelf + ", in hierarchy " + o.activeInHierarchy + ", tag " + o.tag + ", layer " + o.layer
            + ", parent " + (t.parent == null ? "none" : t.parent.name));
        text.WriteLine("  position " + t.position + ", localPosition " + t.localPosition + ", eulerAngles " + t.eulerAngles + ", localEulerAngles " + t.localEulerAngles);
        foreach (Component c in o.GetComponents<Component>())
        {
            if (c is Transform)
                continue;
            text.WriteLine("  " + c.GetType().FullName + (c is Behaviour ? (((Behaviour)c).enabled ? " (enabled)" : " (disabled)") : ""));
            // Walks up from the component's own type and stops at the Unity base classes, so only
            // fields declared by the game's types are listed.
            for (Type type = c.GetType(); type != typeof(Behaviour) && type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Names containing '<', such as auto-property backing fields, are skipped.
                    if (!f.Name.Contains("<"))
                        text.WriteLine("    " + f.Name + " = " + Format(f.GetValue(c)));
                }
            }
        }
        return text.ToString();
    }

    static string Format(object value)
    {
        // Checked before the null test: a destroyed Unity object is a live reference that still
        // compares equal to null.
        if (value is UnityEngine.Object o)
            return o == null ? "null (destroyed)" : o.ToString();
        if (value == null)
            return "null";
        // Checked before IEnumerable, since a string would otherwise be listed as its characters.
        if (value is string s)
            return "\"" + s + "\"";
        List<string> items = new List<string>();
        // Checked before IEnumerable, since a dictionary is also enumerable.
        if (value is IDictionary dictionary)
        {
            foreach (DictionaryEntry entry in dictionary)
                items.Add(Format(entry.Key) + ": " + Format(entry.Value));
            return "{" + string.Join(", ", items) + "}";
        }
        if (value is IEnumerable list)
        {
            foreach (object item in list)
                items.Add(Format(item));
            return "[" + string.Join(", ", items) + "]";
        }
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
