// The start: builds the three scenes, loads "garage" and plays the game from typed input, one command a
// line (see README). It does the engine's part and no more: frames, the player's touches and keys, and
// the truck's physics as far as the scripts need it.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using DG.Tweening;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main()
    {
        // Sets the invariant culture as the process default and on this thread, so numbers in
        // commands and printed values (for example "1.5" or "0.00") read and print the same on
        // every machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Commands.Start("playerprefs.txt");
        string line;
        // QuitRequested is checked before each read, so a command that asks the host to quit ends
        // the loop without waiting for another input line; end of input also ends it.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Blank and comment-only lines come back as an empty string and print nothing.
            string output = Commands.Execute(line);
            if (output.Length > 0) Console.Write(output);
        }
        return 0;
    }
}

/// <summary>The typed commands: tick, call, click, set, get, go, key, hit and show.</summary>
public static class Commands
{
    /// <summary>Steps that follow a purchase in the store, which is not part of these scripts.</summary>
    static readonly string[] Purchases = { "PlayManager.UnclockAllJobs", "PlayManager.GetMoreGold" };

    /// <summary>A fresh host with the three scenes, preferences in the file (or in memory with null), scene 0 loaded.</summary>
    public static void Start(string prefsFile)
    {
        // Order matters: the host is cleared first, then preferences are attached and the scenes
        // registered, and only then can scene 0 be loaded.
        Host.Reset();
        PlayerPrefs.Use(prefsFile);
        Scenes.Register();
        Host.LoadScene(0);
    }

    public static string Execute(string line)
    {
        // Everything from the first '#' on is a comment, so "tick 1.5 # wait" runs as "tick 1.5".
        int hash = line.IndexOf('#');
        if (hash >= 0) line = line.Substring(0, hash);
        line = line.Trim();
        if (line.Length == 0) return "";
        // The line is already trimmed, so parts[0] starts at index 0 and rest keeps the argument
        // text with its inner spacing, e.g. "click Mission 1" gives rest "Mission 1", which is
        // needed for object names with spaces.
        var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(parts[0].Length).Trim();
        // The echoed command heads the output, and everything written during the command follows
        // it.
        var output = new StringBuilder("> " + line + "\n");
        var console = Console.Out;
        var capture = new StringWriter();
        // Console output, including anything the scripts print while the command runs, goes into
        // the capture; the finally block restores the real console even when the command fails.
        Console.SetOut(capture);
        try
        {
            // Commands that read parts[1] throw when no argument is given, and that exception is
            // reported below as an error like any other.
            switch (parts[0])
            {
                case "tick": Host.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                case "call": Call(parts); break;
                case "click": Click(rest); break;
                // The value is rebuilt from the split words, so runs of spaces inside a string
                // value shrink to single spaces.
                case "set": Set(parts[1], string.Join(" ", parts.Skip(2))); break;
                case "get": Console.WriteLine(parts[1] + " = " + Describe(Field(parts[1], out var target).GetValue(target))); break;
                case "go": Truck().transform.position = Named(rest).transform.position; break;
                // One frame runs right after the key is held, so the scripts' per-frame code sees
                // the key.
                case "key": Host.HoldKey(Enum.Parse<KeyCode>(rest)); Host.Frame(); break;
                // The integer is passed to Host.Collide unchanged, with the current truck.
                case "hit": Host.Collide(Truck(), int.Parse(rest)); break;
                case "show": if (rest.Length == 0) ShowScreen(); else ShowObject(Named(rest)); break;
                default: throw new ArgumentException("unknown command: " + parts[0]);
            }
        }
        catch (Exception e) when (!(e is OutOfMemoryException))
        {
            // Methods and fields reached by reflection wrap their exceptions in
            // TargetInvocationException, so the inner exception's message is the one printed.
            Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.Append(capture.ToString()).ToString();
    }

    /// <summary>
    /// The truck the player is driving, as PlayManager.playerIns names it.
    /// </summary>
    static GameObject Truck() { return PlayManager.instance.playerIns; }

    static Type FindType(string name)
    {
        // The type is first looked up by full name in PlayManager's assembly, then by simple name
        // among the types in Host's assembly; the first match wins.
        var type = typeof(PlayManager).Assembly.GetType(name) ?? typeof(Host).Assembly.GetTypes().FirstOrDefault(t => t.Name == name);
        return type ?? throw new ArgumentException("unknown type: " + name);
    }

    static Component Active(Type type)
    {
        // FindObjectOfType is generic, and the type is known only at run time, so it is built and
        // invoked by reflection; a null result means no active component of that type exists.
        return (Component)typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null)
            ?? throw new ArgumentException("no active " + type.Name);
    }

    static GameObject Named(string name)
    {
        // Only active objects count. An exact name is tried before the "(Clone)" name of an
        // instantiated copy, and among duplicates the first one in Host.Objects wins.
        return Host.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name)
            ?? Host.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name + "(Clone)")
            ?? throw new ArgumentException("no active object named " + name);
    }

    static void Call(string[] parts)
    {
        if (Purchases.Contains(parts[1])) throw new InvalidOperationException(parts[1] + " follows a purchase in the store; no purchase is made here");
        var names = parts[1].Split('.');
        var type = FindType(names[0]);
        // The method is chosen by name and argument count only, taking the first public instance
        // method that fits; the argument types come from that method.
        var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Length == parts.Length - 2)
            ?? throw new ArgumentException("no public method " + parts[1] + " with " + (parts.Length - 2) + " arguments");
        // Each argument text is converted to its parameter's type by Parse, so a method with a
        // parameter type Parse does not handle cannot be called.
        var args = method.GetParameters().Select((p, i) => Parse(parts[i + 2], p.ParameterType)).ToArray();
        var target = Active(type);
        var result = method.Invoke(target, args);
        // Calling a coroutine method only creates its iterator, so the result is started on the
        // same component to run over the following frames.
        if (result is System.Collections.IEnumerator routine) ((MonoBehaviour)target).StartCoroutine(routine);
    }

    /// <summary>Presses the Button on the active object of that name, as a touch does.</summary>
    static void Click(string name)
    {
        var button = Named(name).GetComponent<Button>() ?? throw new ArgumentException(name + " has no Button");
        // A button that would ignore a touch is reported and left alone, with no exception.
        if (!button.interactable || !button.enabled) { Console.WriteLine(name + " is not interactable"); return; }
        button.onClick.Invoke();
    }

    static FieldInfo Field(string path, out object target)
    {
        // The path is "Type.field". Public and private fields, instance or static, are all
        // reachable.
        var names = path.Split('.');
        var type = FindType(names[0]);
        var field = type.GetField(names[1], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
            ?? throw new ArgumentException("no field " + path);
        // Static fields are read and written with no instance; instance fields use the active
        // component of that type.
        target = field.IsStatic ? null : Active(type);
        return field;
    }

    static void Set(string path, string value)
    {
        var field = Field(path, out var target);
        field.SetValue(target, Parse(value, field.FieldType));
    }

    static object Parse(string text, Type type)
    {
        // Only string, bool, int, float and enum values can be given as text; numbers use the
        // invariant culture and enums are read by member name.
        if (type == typeof(string)) return text;
        if (type == typeof(bool)) return bool.Parse(text);
        if (type == typeof(int)) return int.Parse(text, CultureInfo.InvariantCulture);
        if (type == typeof(float)) return float.Parse(text, CultureInfo.InvariantCulture);
        if (type.IsEnum) return Enum.Parse(type, text);
        throw new ArgumentException("cannot set a " + type.Name + " from text");
    }

    static string Describe(object value)
    {
        // Unity objects are tested with their bool conversion rather than with == null; a
        // GameObject also shows whether it is active in the hierarchy.
        if (value is GameObject go) return go ? go.name + (go.activeInHierarchy ? " (on)" : " (off)") : "null";
        if (value is UnityEngine.Object o) return o ? o.name : "null";
        // Arrays and lists are described element by element, e.g. "[Truck0 (on), Truck1 (off)]".
        if (value is System.Collections.IList a) return "[" + string.Join(", ", a.Cast<object>().Select(Describe)) + "]";
        if (value is float f) return f.ToString(CultureInfo.InvariantCulture);
        return value == null ? "null" : value.ToString();
    }

    /// <summary>Prints each active UI object under the canvas with its text, value, image or tween.</summary>
    static void ShowScreen()
    {
        Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", time " + Time.time.ToString("0.00"));
        // Only the children of the first object named "Canvas" are printed; with no canvas, just
        // the header line appears.
        var canvas = Host.Objects.FirstOrDefault(g => g.name == "Canvas");
        if (canvas != null) foreach (Transform child in canvas.transform) ShowTree(child, 1);
    }

    static void ShowTree(Transform t, int depth)
    {
        // An inactive object hides its whole subtree from the listing.
        if (!t.gameObject.activeInHierarchy) return;
        var details = new StringBuilder();
        var text = t.GetComponent<Text>();
        // Line breaks in a text are shown as " / " so that each object stays on one output line.
        if (text != null && text.text.Length > 0) details.Append(" \"" + text.text.Replace("\n", " / ") + "\"");
        var slider = t.GetComponent<Slider>();
        // "0.##" drops trailing zeros, so the fuel slider prints "50/100" and a volume slider
        // "1/1".
        if (slider != null) details.Append(" " + slider.value.ToString("0.##") + "/" + slider.maxValue.ToString("0.##"));
        var image = t.GetComponent<Image>();
        // A disabled image is reported in place of its sprite name.
        if (image != null && !image.enabled) details.Append(" (image off)");
        else if (image != null && image.sprite != null) details.Append(" [" + image.sprite.name + "]");
        var button = t.GetComponent<Button>();
        if (button != null && !button.interactable) details.Append(" (not interactable)");
        var tween = t.GetComponent<DOTweenAnimation>();
        if (tween != null) details.Append(" (tween " + tween.played + ")");
        // Each level of depth indents by two spaces.
        Console.WriteLine(new string(' ', depth * 2) + t.name + details);
        foreach (Transform child in t) ShowTree(child, depth + 1);
    }

    /// <summary>Prints one object's state and place, and its components' public fields.</summary>
    static void ShowObject(GameObject go)
    {
        Console.WriteLine(go.name + " tag " + go.tag + (go.activeInHierarchy ? " on" : " off") + " at " + go.transform.position);
        foreach (var c in go.GetComponents(typeof(Component)))
        {
            // DeclaredOnly limits the listing to the fields declared on the component's own class,
            // not the ones it inherits.
            var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : "")
                + string.Concat(fields.Select(f => " " + f.Name + "=" + Describe(f.GetValue(c)))));
        }
    }
}
