/*
 * Sizes the orthographic camera on the same object so that a viewSize rectangle in world units
 * stays fully visible at any screen aspect. Apply reruns on enable, on inspector edits and on
 * every gizmo draw, so it also runs in the editor.
 */
using UnityEngine;

namespace HappyGlass.Albeza
{
    [ExecuteInEditMode]
    public class CameraEx : Five.SceneSingleton<CameraEx>
    {
        private Camera targetCamera;

        public Camera Camera
        {
            get { return targetCamera; }
        }

        public Vector2 viewSize = new Vector2(10, 10);

        /// <summary>
        /// ExecuteInEditMode makes Awake run in the editor too, so the singleton is registered only
        /// in play mode.
        /// </summary>
        protected override void Awake()
        {
            if (Application.isPlaying)
            {
                base.Awake();
            }
        }

        void OnEnable()
        {
            Apply();
        }

        void OnValidate()
        {
            Apply();
        }

        /// <summary>
        /// Reapplying here keeps the camera size in step with editor window resizes, and the green
        /// box marks the rectangle that must stay visible.
        /// </summary>
        void OnDrawGizmos()
        {
            Apply();
            Gizmos.color = Color.green;
            Gizmos.DrawWireCube(transform.position, new Vector3(viewSize.x, viewSize.y, 0.1f));
        }

        public void Apply()
        {
            if (gameObject.scene.rootCount == 0)
            {
                return;
            }
            if (targetCamera == null)
            {
                targetCamera = GetComponent<Camera>();
            }
            if (targetCamera == null)
            {
                return;
            }
            float aspect = targetCamera.aspect;
            float targetAspect = viewSize.x / viewSize.y;
            // A narrower screen fits the width; otherwise the height fits. For viewSize 10x10 and
            // aspect 0.5, the size is 10*1*2*0.5=10 (height 20, width 10). At aspect 2, it is 5
            // (height 10, width 20).
            if (aspect < targetAspect)
            {
                targetCamera.orthographicSize = viewSize.y * targetAspect * (1f / targetCamera.aspect) * 0.5f;
            }
            else
            {
                targetCamera.orthographicSize = viewSize.y * aspect * (1f / targetCamera.aspect) * 0.5f;
            }
        }
    }
}
