/*
 * Plays named clips as one-shots, loaded from "Sound/" plus the name, through one AudioSource that
 * is added on the first call and reused after.
 */
using HappyGlass.Five;
using UnityEngine;

namespace HappyGlass
{
    public class SoundManger : Singleton<SoundManger>
    {
        private AudioSource audioSource;

        public void PlaySound(string name)
        {
            if (audioSource == null)
            {
                audioSource = gameObject.AddComponent<AudioSource>();
            }
            audioSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name));
        }
    }
}
