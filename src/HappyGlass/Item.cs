using UnityEngine;

namespace HappyGlass
{
    /// <summary>
    /// A level item; one with data of its own saves it as a string.
    /// </summary>
    public class Item : MonoBehaviour
    {
        public virtual string Serialize()
        {
            return string.Empty;
        }

        public virtual void Deserialize(string data)
        {
        }
    }
}
