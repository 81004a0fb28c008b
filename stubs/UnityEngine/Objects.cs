// Plain stand-in for the Unity engine: objects, the transform tree and components, written from the
// game's calls. Nothing is drawn; EngineHost runs the messages and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(Alive(a), Alive(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o) != null;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        private static Object Alive(Object o)
        {
            return o is null || o.destroyed ? null : o;
        }

        public static void Destroy(Object obj)
        {
            // Destroying a component destroys its whole GameObject in this stub, unlike Unity,
            // which removes only that component.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null)
            {
                EngineHost.destroyQueue.Add(go);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            if (go.sceneData != null && go.sceneData != EngineHost.kept)
            {
                go.sceneData.roots.Remove(go);
                go.sceneData = EngineHost.kept;
                EngineHost.kept.roots.Add(go);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineHost.ActiveObjects())
            {
                T found = go.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Copies a GameObject (or a component's GameObject) with its children and components; references
        /// inside the copy point at the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent = null) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            EngineHost.building++;
            GameObject copy = Clone(source, parent, source.name + "(Clone)", map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                Remap(c, map);
            }
            EngineHost.building--;
            EngineHost.Activate(copy);
            return (T)map[original];
        }

        private static GameObject Clone(GameObject source, Transform parent, string name, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(name);
            go.active = source.active;
            go.layer = source.layer;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone copies every field, private and non-serialized ones too, unlike
                // Unity, which copies only serialized fields. Lists are not remapped, only single
                // references and arrays.
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                (copy as MonoBehaviour)?.ResetState();
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                Clone(child.gameObject, go.transform, child.gameObject.name, map);
            }
            return go;
        }

        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Object value = f.GetValue(c) as Object;
                    if (value is object && map.ContainsKey(value))
                    {
                        f.SetValue(c, map[value]);
                    }
                    else if (f.GetValue(c) is Object[] array && array.Any(o => o is object && map.ContainsKey(o)))
                    {
                        Array copy = Array.CreateInstance(f.FieldType.GetElementType(), array.Length);
                        for (int i = 0; i < array.Length; i++)
                        {
                            copy.SetValue(array[i] is object && map.ContainsKey(array[i]) ? map[array[i]] : array[i], i);
                        }
                        f.SetValue(c, copy);
                    }
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal SceneData sceneData;
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            // Every new object gets a RectTransform here, unlike Unity, where a plain GameObject
            // has a Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            sceneData = EngineHost.current;
            sceneData.roots.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Scene scene
        {
            get
            {
                Transform root = transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                return new Scene(root.gameObject.sceneData);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (EngineHost.building == 0 && c is MonoBehaviour mb && activeInHierarchy)
            {
                EngineHost.Wake(mb);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (EngineHost.building > 0 || destroyed)
            {
                return;
            }
            if (!was && activeInHierarchy)
            {
                EngineHost.Activate(this);
            }
            else if (was && !value)
            {
                EngineHost.Deactivate(this);
            }
        }

        /// <summary>Calls the method on every script of this object, as the device or the physics would.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A missing receiver is silently skipped in this stub, unlike Unity, whose default
            // SendMessage logs an error when no script has the method.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
            {
                mb.Send(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public enum Space
    {
        Self
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Vector3 position
        {
            // Only positions are summed here; Unity also applies each parent's rotation and scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                bool was = gameObject.activeInHierarchy;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                else
                {
                    gameObject.sceneData.roots.Remove(gameObject);
                }
                // The local position is kept, so the world position changes; Unity's parent setter
                // keeps the world position instead.
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                else
                {
                    gameObject.sceneData = EngineHost.current;
                    EngineHost.current.roots.Add(gameObject);
                }
                if (EngineHost.building == 0 && was != gameObject.activeInHierarchy)
                {
                    if (was)
                    {
                        EngineHost.Deactivate(gameObject);
                    }
                    else
                    {
                        EngineHost.Activate(gameObject);
                    }
                }
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Finds a descendant by a path of names ("a/b/c"), inactive ones too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            // The move is added as it stands, ignoring the Space argument and the rotation, unlike
            // Unity, where Space.Self moves along the object's own rotated axes.
            localPosition += translation;
        }
    }

    /// <summary>Every transform is a RectTransform, so UI lookups work on any object.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // The anchored position is just the local x and y here, unlike Unity, where it is
            // measured from the anchors.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled != value)
                {
                    isEnabled = value;
                    EnabledChanged();
                }
            }
        }

        internal virtual void EnabledChanged()
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal bool awoken;
        internal bool started;
        internal bool live;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Begin(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Begin((IEnumerator)Method(methodName, 0).Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in EngineHost.coroutines.Where(c => ReferenceEquals(c.owner, this) && c.name == methodName))
            {
                c.done = true;
            }
        }

        private Coroutine Begin(IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine, name = methodName };
            EngineHost.coroutines.Add(c);
            c.Step();
            return c;
        }

        internal void ResetState()
        {
            awoken = started = live = false;
        }

        internal override void EnabledChanged()
        {
            if (EngineHost.building > 0 || !awoken || !gameObject.activeInHierarchy)
            {
                return;
            }
            if (enabled && !live)
            {
                live = true;
                Send("OnEnable");
            }
            else if (!enabled && live)
            {
                live = false;
                Send("OnDisable");
            }
        }

        /// <summary>Runs a message such as Awake or Update if the script has it; an exception is logged.</summary>
        internal void Send(string method, params object[] args)
        {
            MethodInfo m = Method(method, args.Length);
            try
            {
                m?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        private MethodInfo Method(string name, int count)
        {
            string key = GetType().FullName + ":" + name + ":" + count;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = GetType(); found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
                }
                methods[key] = found;
            }
            return found;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool done;
        private double resumeAt;
        private int frame;

        internal void Step()
        {
            try
            {
                if (!routine.MoveNext())
                {
                    done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogError(e);
                return;
            }
            // Any yield other than WaitForSeconds resumes on the next frame in this stub, unlike
            // Unity, where yielding a Coroutine waits until that coroutine ends.
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt = EngineHost.time + (wait != null ? wait.seconds : 0);
            frame = EngineHost.frameCount;
        }

        // A coroutine stops with its object; it resumes on a later frame once its wait has passed.
        internal void Tick()
        {
            if (done || !owner || !owner.gameObject.activeInHierarchy)
            {
                done = true;
            }
            else if (EngineHost.frameCount > frame && EngineHost.time >= resumeAt - 1e-6)
            {
                Step();
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
