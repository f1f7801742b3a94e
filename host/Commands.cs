// The start program's commands (README): each drives the engine stand-in as the phone and its player would.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Each command reaches its target by type or object name through reflection or messages, and a
/// command that acts on a component is followed by one engine frame so that show can see the
/// result.
/// </summary>
static class Commands
{
    internal static void Boot()
    {
        // Registration has to come first, because Frame builds a scene by looking its name up in
        // EngineLoop.scenes.
        Scenes.Register();
        Application.LoadLevel("main");
        EngineLoop.Frame();
    }

    /// <summary>Runs one command line; false once the program is to end.</summary>
    internal static bool Run(string line, TextWriter output)
    {
        // Runs of spaces give no empty words, so a blank or all-space line gives an empty array,
        // FirstOrDefault yields null and the first case ignores the line.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The optional third word, or null when the line has only two; click and native pass it
        // on.
        string argument = words.ElementAtOrDefault(2);
        bool done;
        switch (words.FirstOrDefault())
        {
            case null:
                return true;
            // "frames 3" runs three frames and does nothing else. A word that is not a whole
            // number fails the guard and is reported as unknown, and zero or a negative count runs
            // no frame.
            case "frames" when words.Length == 2 && int.TryParse(words[1], out int frames):
                for (int i = 0; i < frames; i++)
                {
                    EngineLoop.Frame();
                }
                return true;
            case "click" when words.Length is 2 or 3:
                done = Click(words[1], argument);
                break;
            // The invariant culture makes "0.5" parse the same on any machine; a value that does
            // not parse makes the line unknown.
            case "slide" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value):
                Setting setting = Object.FindObjectOfType<Setting>();
                done = setting != null;
                if (done)
                {
                    // The handler is called by hand after the value is set, so it runs with the
                    // new slider value in place.
                    setting.slider.value = value;
                    setting.onSensitivityChange();
                }
                break;
            case "native" when words.Length is 2 or 3:
                // The target is the object whose name reached the activity through
                // Call("register", ...); before any such call the name is null and nothing
                // answers.
                string name = AndroidJavaObject.currentActivity.registeredName;
                GameObject target = name == null ? null : GameObject.Find(name);
                // Type.GetMethod with only a name finds public methods, so a component whose
                // method of that name is private does not count here, although EngineLoop.Send
                // could reach it.
                done = target != null && target.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethod(words[1]) != null);
                if (done)
                {
                    target.SendMessage(words[1], argument);
                }
                break;
            case "gui" when words.Length > 1:
                // Cutting the first four characters of the trimmed line keeps the rest whole, so a
                // label may hold spaces: "gui  Play again" gives "Play again".
                string label = line.Trim().Substring(4).Trim();
                // The label waits in GUI.pressed through one frame's OnGUI calls. If it is still
                // there afterwards, nothing drawn that frame took it, and it is removed so it
                // cannot fire in a later frame.
                GUI.pressed.Add(label);
                EngineLoop.Frame();
                if (GUI.pressed.Remove(label))
                {
                    output.WriteLine("no button " + label + " on screen");
                }
                return true;
            case "pause":
            case "resume":
                EngineLoop.Broadcast("OnApplicationPause", words[0] == "pause");
                return true;
            case "show":
                Show(output);
                return true;
            case "quit":
                EngineLoop.Broadcast("OnApplicationQuit");
                return false;
            default:
                output.WriteLine("unknown command: " + line);
                return true;
        }
        // A command that found no receiver runs no frame, so the scene is left as it was.
        if (!done)
        {
            output.WriteLine("nothing here answers: " + line);
            return true;
        }
        // One frame lets the change reach Update, coroutines and physics before the next command
        // is read.
        EngineLoop.Frame();
        return true;
    }

    /// <summary>Calls Type.method, with a whole number where one is given, on the scene's active component of
    /// that type.</summary>
    static bool Click(string button, string number)
    {
        // The button word needs exactly one dot. The type is looked up by full name in the
        // scripts' assembly, so a type in a namespace needs that prefix.
        string[] parts = button.Split('.');
        Type type = parts.Length == 2 ? typeof(MainUI).Assembly.GetType(parts[0]) : null;
        // "click Type.method 3" gives one int argument and matches only a public instance method
        // that takes one int; with no number, the method must take no parameters.
        object[] args = int.TryParse(number, out int n) ? new object[] { n } : new object[0];
        MethodInfo method = type?.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m =>
            m.Name == parts[1] && m.GetParameters().Length == args.Length && m.GetParameters().All(p => p.ParameterType == typeof(int)));
        // A number that does not parse leaves args empty while number is set. That case is refused
        // rather than falling back to the parameterless method, for example "click Type.method
        // abc".
        Object target = method == null || (number != null && args.Length == 0) ? null : Object.FindObjectOfType(type);
        if (target == null)
        {
            return false;
        }
        try
        {
            // An exception thrown inside the method is logged, and the click still counts as
            // answered, so the frame after it still runs.
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            Debug.Log("Exception: " + e.InnerException);
        }
        return true;
    }

    /// <summary>The scene's name, each object the camera sees, and each active UI object with its text.</summary>
    static void Show(TextWriter output)
    {
        output.WriteLine("scene " + EngineLoop.scene);
        Camera camera = Object.FindObjectOfType<Camera>();
        // With no camera, no object is reported as seen, but UI objects are still listed.
        Plane[] view = camera == null ? null : GeometryUtility.CalculateFrustumPlanes(camera);
        foreach (GameObject o in EngineLoop.objects.Where(o => o.activeInHierarchy))
        {
            Renderer sprite = o.GetComponent<Renderer>();
            // Only an object with a Renderer can be seen, and only when its bounds touch the
            // camera's frustum planes.
            if (view != null && sprite != null && GeometryUtility.TestPlanesAABB(view, sprite.bounds))
            {
                output.WriteLine(FormattableString.Invariant($"seen {o.name} ({o.transform.position.x:F2}, {o.transform.position.y:F2})"));
            }
            string path = o.name;
            // The path is built by walking up the parents. "is null" compares the reference and
            // skips the engine-style equality that treats destroyed objects as null.
            for (Transform t = o.transform.parent; !(t is null); t = t.parent)
            {
                path = t.name + "/" + path;
            }
            Text text = o.GetComponent<Text>();
            // UI objects are those whose root is named Canvas. The Canvas itself has no slash
            // after its name, so it is not listed.
            if (path.StartsWith("Canvas/"))
            {
                output.WriteLine("ui " + path + (text == null ? "" : ": " + text.text + (text.colored ? " " + text.color : "")));
            }
        }
    }
}
