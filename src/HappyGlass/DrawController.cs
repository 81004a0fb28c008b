using HappyGlass.Five;
using UnityEngine;

namespace HappyGlass
{
    /// <summary>
    /// Measures the player's drawing: while the pointer is held down, the distance it moves in the
    /// world is ink used.
    /// </summary>
    public class DrawController : SceneSingleton<DrawController>
    {
        private bool isDrawing;
        private Vector3 lastPoint;

        public float InkUsed { get; private set; }

        private void Update()
        {
            if (!Input.GetMouseButton(0))
            {
                isDrawing = false;
                return;
            }
            Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (isDrawing)
            {
                InkUsed += Vector3.Distance(lastPoint, point);
            }
            lastPoint = point;
            isDrawing = true;
        }
    }
}
