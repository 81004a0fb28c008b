/*
 * Drives the game without a device. Boot resets the engine, points PlayerPrefs at a file,
 * registers the scene builders by name and loads the main scene. Run then turns each command line
 * into EngineHost calls, followed by fixed frames. Find resolves slash paths from the scene roots
 * and serves the click, type and show commands alike. The native hookup happens once per process,
 * guarded by a static flag, while the rest of Boot runs on every call.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using BelviNia.TJIOS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine host's part: registers the scenes built in code, runs frames of 0.02 s and turns commands
/// into taps, typing, keys, drags and waits. The tests drive the game through it too.
/// </summary>
public static class Host
{
    /// <summary>
    /// Every frame advances by this time, so waiting 1 s runs 50 frames and waiting 0.5 s runs 25.
    /// </summary>
    private const float FrameTime = 0.02f;

    private delegate void LogLine(string line);

    /// <summary>
    /// The delegate is held in a static field so the garbage collector cannot reclaim it while
    /// native code still holds the callback.
    /// </summary>
    private static readonly LogLine nativeLog = line => Console.WriteLine(line);
    /// <summary>
    /// SetDllImportResolver can be set only once per assembly, so any Boot call after the first
    /// skips the native setup.
    /// </summary>
    private static bool nativeReady;

    [DllImport("iosnative")]
    private static extern void setLog(LogLine log);

    public static void Boot(string prefsPath)
    {
        EngineHost.Reset();
        // The preferences file is set before any scene loads, because scene scripts such as
        // GameFacade read PlayerPrefs while they wake.
        PlayerPrefs.FilePath = prefsPath;
        EngineHost.RegisterScene("HelloStarMain", MainScene.Build);
        // The main menu's loading screen goes on to the main menu.
        EngineHost.RegisterScene("LoadingHelloStar", () => SceneManager.LoadScene("HelloStarMain"));
        EngineHost.RegisterScene("Game", GameScene.Build);
        if (!nativeReady)
        {
            // The iOS scripts' "__Internal" functions are the native stand-in's.
            nativeReady = true;
            string lib = Path.Combine(AppContext.BaseDirectory, "libiosnative.so");
            // Only the name "__Internal" requested from ApplePay's assembly is redirected to
            // libiosnative.so beside the program; returning IntPtr.Zero leaves every other name to
            // the default lookup.
            NativeLibrary.SetDllImportResolver(typeof(ApplePay).Assembly, (name, assembly, path) => name == "__Internal" ? NativeLibrary.Load(lib) : IntPtr.Zero);
            setLog(nativeLog);
        }
        SceneManager.LoadScene("HelloStarMain");
        EngineHost.Frame(FrameTime);
        EngineHost.Frame(FrameTime);
    }

    /// <summary>The app goes to the background and ends: focus is lost and the preferences are saved.</summary>
    public static void Quit()
    {
        EngineHost.Focus(false);
        PlayerPrefs.Save();
    }

    private static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
        {
            EngineHost.Frame(FrameTime);
        }
    }

    /// <summary>The object at a path of names from a root object, such as "Canvas/MainPanel/PlayBtn".</summary>
    public static GameObject Find(string path)
    {
        // Splits at the first slash only: "Canvas/MainPanel/PlayBtn" gives the root "Canvas" and
        // the rest "MainPanel/PlayBtn", which Transform.Find walks as a path. If several roots
        // share a name, only the first is searched.
        string[] parts = path.Split(new[] { '/' }, 2);
        GameObject root = EngineHost.Roots().FirstOrDefault(g => g.name == parts[0]);
        if (root == null || parts.Length == 1)
        {
            return root;
        }
        Transform t = root.transform.Find(parts[1]);
        return t == null ? null : t.gameObject;
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
        // A failure in any command, such as a missing object or an unparsable number, is printed
        // with its line and does not end the command loop.
        try
        {
            switch (words[0])
            {
                case "click":
                    Click(arg);
                    break;
                case "type":
                    // The first word is the field path and the rest, spaces included, becomes its
                    // text; with no text the field is emptied.
                    string[] field = arg.Split(new[] { ' ' }, 2);
                    Find(field[0]).GetComponent<InputField>().text = field.Length > 1 ? field[1] : string.Empty;
                    EngineHost.Frame(FrameTime);
                    break;
                case "key":
                    // The argument is a KeyCode name, parsed case-sensitively; an unknown name
                    // throws and lands in the catch below.
                    EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                    EngineHost.Frame(FrameTime);
                    break;
                case "wait":
                    Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                    break;
                case "drag":
                    // drag takes x1 y1 x2 y2 separated by single spaces; fewer than four numbers
                    // or a doubled space throws, and any numbers past the fourth are ignored.
                    float[] p = arg.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                    Drag(new Vector3(p[0], p[1], 0), new Vector3(p[2], p[3], 0));
                    break;
                case "show":
                    Show(arg);
                    break;
                case "":
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("cannot do: " + line + " (" + e.Message + ")");
        }
    }

    // A tap reaches the button only if it is shown and enabled.
    private static void Click(string path)
    {
        Button button = Find(path)?.GetComponent<Button>();
        if (button == null)
        {
            Console.WriteLine("no button at " + path);
        }
        else if (button.gameObject.activeInHierarchy && button.enabled)
        {
            // An exception from a handler is logged here instead of being passed up, so the frame
            // after the tap still runs.
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
        EngineHost.Frame(FrameTime);
    }

    private static void Drag(Vector3 from, Vector3 to)
    {
        // The pointer is held down at six evenly spaced points, both ends included, then released:
        // from (0,0) to (100,0) it visits x = 0, 20, 40, 60, 80 and 100, seven frames in all.
        const int steps = 5;
        for (int i = 0; i <= steps; i++)
        {
            EngineHost.SetPointer(true, from + (to - from) * ((float)i / steps));
            EngineHost.Frame(FrameTime);
        }
        EngineHost.SetPointer(false, to);
        EngineHost.Frame(FrameTime);
    }

    private static void Show(string path)
    {
        if (path == string.Empty)
        {
            EngineHost.Roots().ForEach(root => Show(root.transform, root.name));
            return;
        }
        GameObject go = Find(path);
        if (go == null)
        {
            Console.WriteLine("nothing at " + path);
        }
        else
        {
            Show(go.transform, path);
        }
    }

    private static void Show(Transform t, string path)
    {
        // An inactive object is skipped along with its whole subtree, so show lists only what is
        // active in the hierarchy.
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        // A Text takes precedence over an InputField; a Slider value prints with up to three
        // decimals, so 0.33333 shows as 0.333 and 1 as 1; an object with none of these prints only
        // its path.
        string text = t.GetComponent<Text>()?.text ?? t.GetComponent<InputField>()?.text;
        Slider slider = t.GetComponent<Slider>();
        Console.WriteLine(path + (text != null ? ": " + text : slider != null ? ": " + slider.value.ToString("0.###", CultureInfo.InvariantCulture) : string.Empty));
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), path + "/" + t.GetChild(i).gameObject.name);
        }
    }
}
