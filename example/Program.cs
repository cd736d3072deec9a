/*
 * Runs the game from the console: Main sets the invariant culture and, if given, the save folder.
 * It calls Start to rebuild scene 0 through Engine and Scenes, then passes each standard-input
 * line to Execute until input ends or quit returns false. Execute splits a line on spaces and
 * turns its first word into engine calls: fixed frames, real-time waits, keys, taps, axis values,
 * pause and focus messages, reflective button calls through Click and Parse, and a text dump of
 * the screen through Show. Show reads Scenes.Watched, which the scene builders refill each time a
 * scene is built.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads scene 0, runs the player loop and takes one command a line from
/// standard input, as a player's touches would reach the scripts. An optional argument names the
/// folder that keeps the saves.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every frame a command advances is this long, 60 frames per second; wait uses the same rate
    /// to turn seconds into frames.
    /// </summary>
    const float FrameTime = 1 / 60f;

    public static void Main(string[] args)
    {
        // Sets the culture for new threads and for this one, so floats are read and printed with a
        // dot, e.g. 0.5 and never 0,5.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        // The first argument replaces the save folder before Start wakes any script.
        if (args.Length > 0) Application.persistentDataPath = args[0];
        Start();
        string line;
        // Ends when ReadLine returns null at end of input, or when Execute returns false for quit.
        while ((line = Console.ReadLine()) != null && Execute(line)) { }
    }

    /// <summary>A new start: the old objects go, and scene 0 is built and woken.</summary>
    public static void Start()
    {
        // The engine is cleared before the builders are registered again and scene 0 is loaded.
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(0);
    }

    /// <summary>Runs one command; false at quit.</summary>
    public static bool Execute(string line)
    {
        // RemoveEmptyEntries lets repeated spaces pass, so "tap  1  2" gives three words; a blank
        // line gives none and is skipped.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "frames":
                // Runs the frames back to back without sleeping; a count of zero or less runs
                // none.
                for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame(FrameTime);
                break;
            case "wait":
                // Runs seconds times 60 frames, e.g. "wait 1.5" gives 90, and after each frame
                // sleeps until real time catches up: after frame 30 the target is 500 ms, so at
                // 420 ms elapsed it sleeps 80 ms, and when it is already behind it does not sleep.
                var clock = Stopwatch.StartNew();
                for (int i = 1; i <= float.Parse(words[1], CultureInfo.InvariantCulture) * 60; i++)
                {
                    Engine.Frame(FrameTime);
                    int ahead = (int)(i * FrameTime * 1000 - clock.ElapsedMilliseconds);
                    if (ahead > 0) Thread.Sleep(ahead);
                }
                break;
            case "click":
                Click(words.Skip(1).ToArray());
                break;
            case "key":
                // The word must match a KeyCode member name exactly, e.g. "key Space".
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                break;
            case "tap":
                // The two numbers become x and y of the tap position, with z left at 0.
                Engine.Tap(new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0));
                break;
            case "axis":
                Engine.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                break;
            case "pause":
                // Pause sends focus loss before pause, and resume sends them in the reverse order,
                // both to every object through Engine.SendToAll.
                Engine.SendToAll("OnApplicationFocus", false);
                Engine.SendToAll("OnApplicationPause", true);
                break;
            case "resume":
                Engine.SendToAll("OnApplicationPause", false);
                Engine.SendToAll("OnApplicationFocus", true);
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            default:
                // An unknown command is reported and reading goes on.
                Console.WriteLine("Unknown command: " + line);
                break;
        }
        return true;
    }

    /// <summary>click [OBJECT] Type.Method [ARG]: a button's call on that script, active ones first.</summary>
    static void Click(string[] words)
    {
        // A first word with no dot is an object name, so both "click Type.Method" and "click Name
        // Type.Method 3" parse; a name moves the call to the second word.
        string objectName = words[0].Contains('.') ? null : words[0];
        string[] call = words[objectName == null ? 0 : 1].Split('.');
        // An argument exists only when a word follows the call, and it is the last word.
        string argument = words.Length > (objectName == null ? 1 : 2) ? words.Last() : null;
        // The type is looked up by full name in every loaded assembly, and the first match wins.
        Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(call[0])).FirstOrDefault(t => t != null);
        // Inactive components are included, but sorting by activeInHierarchy puts the active ones
        // first.
        Component target = type == null ? null : UnityEngine.Object.FindObjectsOfType(type, true).Cast<Component>()
            .Where(c => objectName == null || c.name == objectName)
            .OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1).FirstOrDefault();
        if (target == null)
        {
            Console.WriteLine("Nothing to click: " + string.Join(" ", words));
            return;
        }
        // Takes the first public method of that name whose parameter count fits; with no argument,
        // any count fits.
        MethodInfo method = type.GetMethods().First(m => m.Name == call[1] && m.GetParameters().Length >= (argument == null ? 0 : 1));
        // Only the first parameter takes the argument; the others get their default value, zero
        // for a value type, or null.
        object[] values = method.GetParameters().Select((p, i) => i == 0 && argument != null ? Parse(argument, p.ParameterType)
            : p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
        try
        {
            method.Invoke(target, values);
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown inside the called method is printed, and reading goes on.
            Console.WriteLine(e.InnerException);
        }
    }

    /// <summary>
    /// Enums are parsed by member name and everything else through Convert with the invariant
    /// culture, e.g. "2.5" into a float.
    /// </summary>
    static object Parse(string text, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, text);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The screen: each active text, then the popups and markers that are showing.</summary>
    static void Show()
    {
        // Only active Text objects that are enabled and not empty are printed, as name: text.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType(typeof(Text), false))
            if (text.enabled && text.text.Length > 0) Console.WriteLine(text.name + ": " + text.text);
        // Destroyed watched objects compare equal to null in Unity and are skipped.
        Console.WriteLine("shown: " + string.Join(", ", Scenes.Watched.Where(go => go != null && go.activeInHierarchy).Select(go => go.name)));
        // Camera, claw and item lines appear only once a ClawHandler exists, that is, in the game
        // scene.
        if (ClawHandler.Instance == null) return;
        Vector3 camera = Camera.main.transform.position;
        Console.WriteLine("camera at " + camera + ", claw at " + ClawHandler.Instance.ClawBase.position);
        // An item counts as in view when its x lies within 8 units of the camera's x.
        Console.WriteLine("items in view: " + string.Join(" ", UnityEngine.Object.FindObjectsOfType(typeof(Item), false)
            .Select(item => ((Item)item).transform.position).Where(p => Math.Abs(p.x - camera.x) < 8)));
    }
}
