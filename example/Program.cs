// The start: a console host doing Unity's part. It registers the MainMenu and GamePlay scenes, loads
// MainMenu, then reads commands from standard input until it ends, turning each into button presses,
// frames, key presses or trigger contacts, and prints what each command switched on or off and the
// Texts it changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Console host state lives in static fields, so the run keeps one baseline of object states,
/// shared by Main, Execute and Report.
/// </summary>
public static class Program
{
    /// <summary>
    /// Step for every frame the host runs: the first frame, each wait, each key press, and the Play
    /// tests' first frame.
    /// </summary>
    public const float FrameSeconds = 0.02f;

    /// <summary>
    /// activeSelf of each object at the last snapshot; Report compares against it.
    /// </summary>
    static readonly Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
    /// <summary>
    /// Text contents at the last snapshot, keyed by component.
    /// </summary>
    static readonly Dictionary<Text, string> texts = new Dictionary<Text, string>();

    public static void Main()
    {
        Scenes.Register();
        // A scene load takes a fresh baseline. The next report then lists only what changed after
        // the load, not every object the new scene starts with.
        EngineHost.SceneLoaded += name =>
        {
            Console.WriteLine("scene: " + name);
            Snapshot();
        };
        // LoadScene only queues the scene; the Frame call below runs the frame that loads it.
        SceneManager.LoadScene("MainMenu");
        EngineHost.Frame(FrameSeconds);
        Report();
        string line;
        // ReadLine returns null at the end of input, which ends the host.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped without an echo or a report.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            // A failing command is printed and the loop goes on, and Report still shows what the
            // command changed before it threw.
            try
            {
                Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
            }
            Report();
        }
    }

    /// <summary>Runs one command: "Type.Member [arg]", "wait S", "key NAME" or "enter NAME [TAG]".</summary>
    public static void Execute(string line)
    {
        // Count 2 keeps everything after the first word as one argument: "enter Pickup Bike" gives
        // words "enter" and "Pickup Bike".
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : null;
        KeyCode key;
        // "wait" with no argument has no dot, so it falls through to the unknown-command message.
        if (words[0] == "wait" && arg != null)
        {
            EngineHost.Run(float.Parse(arg, CultureInfo.InvariantCulture), FrameSeconds);
        }
        else if (words[0] == "key" && Enum.TryParse(arg, out key))
        {
            EngineHost.Press(key, FrameSeconds);
        }
        else if (words[0] == "enter" && arg != null)
        {
            string[] parts = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // The tag defaults to "Bike", the tag PointTrigger checks.
            Enter(parts[0], parts.Length > 1 ? parts[1] : "Bike");
        }
        else if (words[0].Contains('.'))
        {
            // The split is at the first dot: "A.B.C" gives type "A" and member "B.C".
            Press(words[0].Substring(0, words[0].IndexOf('.')), words[0].Substring(words[0].IndexOf('.') + 1), arg);
        }
        else
        {
            Console.WriteLine("unknown command: " + line);
        }
    }

    /// <summary>A collider tagged tag (the active object with that tag, else a new one) enters the trigger on the named object.</summary>
    static void Enter(string name, string tag)
    {
        GameObject trigger = GameObject.Find(name);
        if (trigger == null)
        {
            Console.WriteLine("no active object named " + name);
            return;
        }
        Collider own = trigger.GetComponent<Collider>();
        // A trigger whose own collider is disabled receives nothing.
        if (own != null && !own.enabled)
        {
            Console.WriteLine(name + "'s collider is off: nothing enters");
            return;
        }
        // Reuses the object already carrying the tag, else makes one, and gives it a BoxCollider
        // if it has no collider.
        GameObject other = GameObject.FindGameObjectWithTag(tag) ?? new GameObject(tag + "Collider") { tag = tag };
        Collider collider = other.GetComponent<Collider>() ?? other.AddComponent<BoxCollider>();
        trigger.SendMessage("OnTriggerEnter", collider);
    }

    /// <summary>Presses the button wired to the member on the first active component of the type; a number, bool or string field is set to arg, as the Inspector or an input would.</summary>
    static void Press(string typeName, string memberName, string arg)
    {
        Type type = FindType(typeName);
        // The type is known only at run time, so FindObjectOfType<T> is called through reflection;
        // an unknown type name gives null here.
        object target = type == null ? null : typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null);
        if (target == null)
        {
            Console.WriteLine("no active " + typeName);
            return;
        }
        MethodInfo method = type.GetMethod(memberName, BindingFlags.Instance | BindingFlags.Public);
        object host = target;
        FieldInfo field = type.GetField(memberName, BindingFlags.Instance | BindingFlags.Public);
        // A method of that name wins over a field. A number, bool or string field takes arg
        // through Convert: "2.5" sets a float field to 2.5f.
        if (method == null && field != null && (field.FieldType.IsPrimitive || field.FieldType == typeof(string)))
        {
            field.SetValue(target, Parse(arg, field.FieldType));
            return;
        }
        // Any other field that holds a value, such as an Action or UnityEvent, is fired through
        // its Invoke, as a wired button would be.
        if (method == null && field != null && field.GetValue(target) != null)
        {
            host = field.GetValue(target);
            method = host.GetType().GetMethod("Invoke");
        }
        if (method == null || method.GetParameters().Length > 1)
        {
            Console.WriteLine("no public member " + typeName + "." + memberName);
            return;
        }
        ParameterInfo[] parameters = method.GetParameters();
        // A parameterless member gets no arguments; one parameter gets arg converted to its type,
        // or for a GameObject the active object of that name.
        object[] values = parameters.Length == 0 ? null : new[] { Parse(arg, parameters[0].ParameterType) };
        try
        {
            method.Invoke(host, values);
        }
        catch (TargetInvocationException e)
        {
            // Rethrows the script's own exception so Main prints its type and message, not the
            // reflection wrapper.
            throw e.InnerException;
        }
    }

    /// <summary>
    /// Matches the simple name only, ignoring namespaces, among Component types in the assembly
    /// that holds GameManagerController; the first match wins.
    /// </summary>
    static Type FindType(string name)
    {
        foreach (Type type in typeof(GameManagerController).Assembly.GetTypes())
        {
            if (type.Name == name && typeof(Component).IsAssignableFrom(type))
            {
                return type;
            }
        }
        return null;
    }

    static object Parse(string arg, Type type)
    {
        if (type == typeof(GameObject))
        {
            return GameObject.Find(arg);
        }
        return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    static string PathOf(Transform transform)
    {
        // Builds the path from the root down, e.g. "Canvas/Pause/Title".
        return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
    }

    static void Snapshot()
    {
        shown.Clear();
        texts.Clear();
        foreach (GameObject go in EngineHost.Objects)
        {
            shown[go] = go.activeSelf;
            Text text = go.GetComponent<Text>();
            if (text != null)
            {
                texts[text] = text.text;
            }
        }
    }

    /// <summary>Prints the objects switched on or off and the Texts changed since the last report.</summary>
    public static void Report()
    {
        List<string> on = new List<string>(), off = new List<string>(), changed = new List<string>();
        foreach (GameObject go in EngineHost.Objects)
        {
            bool was;
            // An object missing from the snapshot is listed as on only if it is active. A known
            // object is listed when its activeSelf flipped, so a child hidden by its parent is not
            // listed.
            if (!shown.TryGetValue(go, out was) ? go.activeSelf : was != go.activeSelf)
            {
                (go.activeSelf ? on : off).Add(PathOf(go.transform));
            }
            Text text = go.GetComponent<Text>();
            string old;
            // A Text is reported when it is new since the snapshot or its string differs.
            if (text != null && (!texts.TryGetValue(text, out old) || old != text.text))
            {
                changed.Add("text: " + PathOf(go.transform) + " = \"" + text.text + "\"");
            }
        }
        if (on.Count > 0)
        {
            Console.WriteLine("on: " + string.Join(", ", on));
        }
        if (off.Count > 0)
        {
            Console.WriteLine("off: " + string.Join(", ", off));
        }
        changed.ForEach(Console.WriteLine);
        // The new baseline makes the next report show only later changes.
        Snapshot();
    }
}
