/*
 * Holds an ink amount and an array of hint strokes in a serializable struct, and converts it to
 * and from JSON with JsonUtility through the Item overrides.
 */
using UnityEngine;

namespace HappyGlass.Water
{
    public class Metadata : Item
    {
        public Data data;

        public override void Deserialize(string data)
        {
            // Replaces the whole struct. Fields absent from the JSON keep their defaults, such as
            // 0 for ink.
            this.data = JsonUtility.FromJson<Data>(data);
        }

        public override string Serialize()
        {
            return JsonUtility.ToJson(data);
        }

        [System.Serializable]
        public struct Data
        {
            public float ink;
            public Hint[] hints;
        }

        [System.Serializable]
        public struct Hint
        {
            public Vector3 position;
            public float rotation;
            /// <summary>
            /// Each hint pairs a position and rotation with a list of 2D points.
            /// </summary>
            public Vector2[] points;
        }
    }
}
