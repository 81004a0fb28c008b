// Plain stand-in for the Unity engine: the UI, sound, animation, camera and 2D physics components.
// They keep their state; nothing is drawn or simulated, and sounds are printed.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute)
            {
                Debug.Log("sound: " + clip.name);
            }
        }
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        ClampForever = 8
    }

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        public float time;
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;
        public AnimationClip clip;

        public bool isPlaying { get; private set; }

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name gets a new state here; Unity returns null for a clip the
                // component does not have.
                if (!states.ContainsKey(name))
                {
                    states[name] = new AnimationState();
                }
                return states[name];
            }
        }

        public void Play()
        {
            // isPlaying stays true until Stop is called; in Unity it turns false when a clip that
            // does not loop ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Sample()
        {
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            // Any Camera found is returned; Unity returns the first enabled camera tagged
            // MainCamera.
            get { return Object.FindObjectOfType<Camera>(); }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>An orthographic camera: the screen's height spans twice orthographicSize.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // position.z and the camera's rotation are ignored and z comes from the camera's
            // position; Unity uses z as the distance in front of the camera.
            float unit = 2 * orthographicSize / Screen.height;
            return transform.position + new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, 0);
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
    }

    public class EdgeCollider2D : Collider2D
    {
    }

    /// <summary>What a collision message carries; whoever stands for the physics makes it.</summary>
    public class Collision2D
    {
        public GameObject gameObject;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }

    public class Slider : Behaviour
    {
        private float current;
        public float maxValue = 1f;

        public float value
        {
            get { return current; }
            // The lower bound is fixed at 0 and no event fires; Unity clamps to minValue and
            // raises onValueChanged.
            set { current = Math.Min(maxValue, Math.Max(0, value)); }
        }
    }
}
