// Plain stand-in for the Unity engine: saved preferences, resources, JSON, and the Android bridge
// as a device stand-in (its Java calls are printed; its billing answers unpaid).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Kept in a JSON file at FilePath: loaded on the first read, written by Save.</summary>
    public static class PlayerPrefs
    {
        private static string filePath = "prefs.json";
        private static Dictionary<string, string> values;

        public static string FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                values = null;
            }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(filePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(filePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        internal static void Unload()
        {
            values = null;
        }

        // Each value is stored with its type ("i:", "f:" or "s:"); another type reads as the default.
        private static string Get(string key, string type)
        {
            string value;
            return Values.TryGetValue(key, out value) && value.StartsWith(type) ? value.Substring(2) : null;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string value = Get(key, "i:");
            return value == null ? defaultValue : int.Parse(value);
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string value = Get(key, "f:");
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, "s:") ?? defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = "i:" + value;
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static void SetString(string key, string value)
        {
            Values[key] = "s:" + value;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void Save()
        {
            File.WriteAllText(filePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions
            {
                WriteIndented = true,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            }));
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    /// <summary>
    /// Sound clips are blank and named by their path (the sound files are not in the repository); a
    /// TextAsset is read from the Resources folder shipped beside the program.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (typeof(T) == typeof(AudioClip))
            {
                return (T)(Object)new AudioClip { name = path };
            }
            if (typeof(T) == typeof(TextAsset) && File.Exists(file))
            {
                return (T)(Object)new TextAsset(File.ReadAllText(file));
            }
            return null;
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    /// <summary>
    /// A Java object on the device. Calls are printed. The device remembers where setCallBack and
    /// setUnityCallBack point, and answers a "pay" on a later frame: unpaid ("1"), unless a test has
    /// called AnswerNextPay.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        private static string callbackObject = "TJSDK";
        private static string callbackMethod = "OnPayResult";
        private static AndroidJavaProxy callbackProxy;
        private static string nextPayAnswer;
        private readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        /// <summary>For tests only: the next payment is answered with this ("0|orderId" paid, "-1" cancelled).</summary>
        public static void AnswerNextPay(string answer)
        {
            nextPayAnswer = answer;
        }

        internal static void ResetDevice()
        {
            callbackObject = "TJSDK";
            callbackMethod = "OnPayResult";
            callbackProxy = null;
            nextPayAnswer = null;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("android: " + className + "." + methodName + "(" + string.Join(", ", args.Select(a => a is AndroidJavaProxy p ? p.javaInterface : a)) + ")");
            if (methodName == "setCallBack")
            {
                callbackObject = (string)args[0];
                callbackMethod = (string)args[1];
            }
            else if (methodName == "setUnityCallBack")
            {
                callbackProxy = (AndroidJavaProxy)args[0];
            }
            else if (methodName == "pay")
            {
                string answer = nextPayAnswer ?? "1";
                nextPayAnswer = null;
                EngineHost.nextFrame.Add(() => Answer(answer));
            }
        }

        private static void Answer(string answer)
        {
            if (callbackProxy != null)
            {
                Debug.Log("android: " + callbackProxy.javaInterface + ".OnCallback(" + answer + ")");
                callbackProxy.Invoke("OnCallback", answer);
                return;
            }
            Debug.Log("android: UnitySendMessage(" + callbackObject + ", " + callbackMethod + ", " + answer + ")");
            EngineHost.Roots().FirstOrDefault(g => g.name == callbackObject)?.SendMessage(callbackMethod, answer);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(fieldName);
        }
    }

    /// <summary>A C# object that the Java side calls through the named interface.</summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        internal void Invoke(string methodName, params object[] args)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public).Invoke(this, args);
        }
    }
}
