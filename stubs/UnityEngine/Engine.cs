// Plain stand-in for the Unity engine: the frame loop, MonoBehaviour messages, scenes, time, input
// and the log. The start (the host) registers its scene builders and calls Frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static int building;
        internal static SceneData current = new SceneData("");
        internal static readonly SceneData kept = new SceneData("DontDestroyOnLoad");
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static int frameCount;
        internal static double time;

        public static bool QuitRequested { get; internal set; }

        public static void RegisterScene(string name, Action build)
        {
            builders[name] = build;
        }

        /// <summary>The root objects: the current scene's, then those kept across scenes.</summary>
        public static List<GameObject> Roots()
        {
            return current.roots.Concat(kept.roots).ToList();
        }

        public static void PressKey(KeyCode key)
        {
            Input.keys.Add(key);
        }

        public static void SetPointer(bool held, Vector3 position)
        {
            Input.held = held;
            Input.mousePosition = position;
        }

        public static void Focus(bool focus)
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                mb.Send("OnApplicationFocus", focus);
            }
        }

        /// <summary>Runs one frame of the given length: Start, Update, coroutines, tweens, then the end of the frame.</summary>
        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            Action[] actions = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action action in actions)
            {
                action();
            }
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour mb in all.Where(mb => mb.live && !mb.started))
            {
                mb.started = true;
                mb.Send("Start");
            }
            foreach (MonoBehaviour mb in all.Where(mb => mb.live && mb.started))
            {
                mb.Send("Update");
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                c.Tick();
            }
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Step(Time.deltaTime, seconds);
            Input.keys.Clear();
            Flush();
            if (pendingScene != null)
            {
                LoadPending();
            }
        }

        /// <summary>Destroys every object and forgets all state, as a new start of the program would.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Roots())
            {
                DestroyNow(go);
            }
            current = new SceneData("");
            kept.roots.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            nextFrame.Clear();
            pendingScene = null;
            frameCount = 0;
            time = 0;
            Time.timeScale = 1;
            QuitRequested = false;
            Input.keys.Clear();
            Input.held = false;
            Random.source = new System.Random();
            DG.Tweening.DOTween.tweens.Clear();
            PlayerPrefs.Unload();
            AndroidJavaObject.ResetDevice();
        }

        private static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            Scene old = new Scene(current);
            foreach (GameObject go in current.roots.ToArray())
            {
                DestroyNow(go);
            }
            SceneManager.sceneUnloaded?.Invoke(old);
            current = new SceneData(name);
            building++;
            Action build;
            // A scene name with no registered builder gives an empty scene in this stub, unlike
            // Unity, which logs an error and keeps the current scene when the scene is not in the
            // build.
            if (builders.TryGetValue(name, out build))
            {
                build();
            }
            building--;
            foreach (GameObject go in current.roots.ToArray())
            {
                Activate(go);
            }
            SceneManager.sceneLoaded?.Invoke(new Scene(current), LoadSceneMode.Single);
            Flush();
        }

        private static void Flush()
        {
            while (destroyQueue.Count > 0)
            {
                GameObject go = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(go);
            }
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.destroyed)
            {
                return;
            }
            if (go.activeInHierarchy)
            {
                Deactivate(go);
            }
            List<GameObject> all = new List<GameObject>();
            Collect(go.transform, all, false);
            foreach (MonoBehaviour mb in all.SelectMany(g => g.components).OfType<MonoBehaviour>().Where(mb => mb.awoken))
            {
                mb.Send("OnDestroy");
            }
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            if (go.transform.parent != null)
            {
                go.transform.parent.children.Remove(go.transform);
            }
            else
            {
                go.sceneData.roots.Remove(go);
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                mb.Send("Awake");
            }
            if (mb.enabled && !mb.live && mb.gameObject.activeInHierarchy)
            {
                mb.live = true;
                mb.Send("OnEnable");
            }
        }

        /// <summary>Awake, then OnEnable, for each script of an object that has become active, in hierarchy order.</summary>
        internal static void Activate(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (go.activeInHierarchy)
                {
                    Wake(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().Where(mb => mb.live).ToArray())
            {
                mb.live = false;
                mb.Send("OnDisable");
            }
            coroutines.ForEach(c => c.done |= ReferenceEquals(c.owner.gameObject, go));
            foreach (Transform child in go.transform.children.Where(c => c.gameObject.active).ToArray())
            {
                Deactivate(child.gameObject);
            }
        }

        internal static List<GameObject> ActiveObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in Roots())
            {
                Collect(root.transform, all, true);
            }
            return all;
        }

        private static void Collect(Transform t, List<GameObject> all, bool activeOnly)
        {
            if (activeOnly && !t.gameObject.active)
            {
                return;
            }
            all.Add(t.gameObject);
            foreach (Transform child in t.children)
            {
                Collect(child, all, activeOnly);
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return ActiveObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }
    }

    internal sealed class SceneData
    {
        internal readonly string name;
        internal readonly List<GameObject> roots = new List<GameObject>();

        internal SceneData(string name)
        {
            this.name = name;
        }
    }

    public struct Scene
    {
        private readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        public string name
        {
            get { return data.name; }
        }

        public int rootCount
        {
            get { return data.roots.Count; }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>
    /// Only these keys exist here, numbered from zero; Unity's KeyCode has many more keys with
    /// other numeric values, such as A as 97.
    /// </summary>
    public enum KeyCode
    {
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool held;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        /// <summary>
        /// Only button 0 can be held in this stub, unlike Unity, which also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }
    }

    public static class Screen
    {
        public static int width
        {
            // The screen is always 720 by 1280 in this stub; Unity gives the real screen or window
            // size.
            get { return 720; }
        }

        public static int height
        {
            get { return 1280; }
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android
    }

    /// <summary>The host stands for an Android device.</summary>
    public static class Application
    {
        public static RuntimePlatform platform
        {
            // Always Android in this stub, unlike Unity, which gives the platform the game runs
            // on.
            get { return RuntimePlatform.Android; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        /// <summary>
        /// This stub only logs and sets QuitRequested, unlike Unity, which closes the player.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("application: quit");
            EngineHost.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single exists here; Unity also has Additive.
    /// </summary>
    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        public static Action<Scene, LoadSceneMode> sceneLoaded;
        public static Action<Scene> sceneUnloaded;

        /// <summary>Loads the scene at the end of the frame, in place of the current one.</summary>
        public static void LoadScene(string sceneName)
        {
            EngineHost.pendingScene = sceneName;
        }
    }
}
