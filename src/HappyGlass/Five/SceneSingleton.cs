/*
 * Provides two MonoBehaviour singleton bases. SceneSingleton registers its first Awake; later
 * copies log an error but stay alive, and OnDestroy clears the slot only for the registered copy.
 * Singleton resolves Instance lazily from a Resources prefab, then a scene object, then a new
 * GameObject. Each of these is kept across scene loads, and Awake destroys later duplicates.
 */
using UnityEngine;

namespace HappyGlass.Five
{
    public class SceneSingleton<T> : MonoBehaviour where T : Component
    {
        private static T instance;
        public static T Instance
        {
            get { return instance; }
        }
        protected virtual void Awake()
        {
            //超过1个实例时输出错误
            if (instance != null)
            {
                Debug.LogError("Only one scene singleton instance can exist.");
            }
            else
            {
                instance = this as T;
            }
        }
        protected virtual void OnDestroy()
        {
            // Clearing only the registered instance stops a rejected duplicate from wiping the
            // reference when it is destroyed.
            if (instance == this)
            {
                instance = null;
            }
        }
    }

    public class Singleton<T> : MonoBehaviour where T : Component
    {
        private const string ResourcesPath = "Singletons/";
        private static T instance;

        public static T Instance
        {
            get
            {
                //先在资源文件中寻找
                if (instance == null)
                {
                    // ToString gives the namespace-qualified type name, so the prefab must be
                    // named like "HappyGlass.X" under Resources/Singletons.
                    T prefab = Resources.Load<T>(ResourcesPath + typeof(T).ToString());
                    if (prefab != null)
                    {
                        instance = Instantiate<T>(prefab);
                        if (instance != null)
                        {
                            DontDestroyOnLoad(instance.gameObject);
                        }
                    }
                }

                //再在场景中寻找
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance != null)
                    {
                        DontDestroyOnLoad(instance.gameObject);
                    }
                }

                //最后创建并挂载单例
                if (instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    instance = go.AddComponent<T>();
                    DontDestroyOnLoad(go);
                }
                return instance;
            }
        }

        protected virtual void Awake()
        {
            if (instance == null)
            {
                instance = this as T;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                // The whole GameObject of a later copy is destroyed, such as a scene copy when a
                // persistent one already exists.
                Destroy(gameObject);
            }
        }
    }
}
