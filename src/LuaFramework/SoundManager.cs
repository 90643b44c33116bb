using UnityEngine;

namespace LuaFramework {
    /// <summary>
    /// Plays the sound clips kept under Resources (Resources.Load), one shot each.
    /// </summary>
    public class SoundManager : Manager {
        private AudioSource audioSource;

        void Awake() {
            audioSource = gameObject.AddComponent<AudioSource>();
        }

        /// <summary>
        /// Plays the clip Resources/name; 10000 is full volume, so 5000 plays it at half.
        /// </summary>
        public void PlayAudio(string name, int type, float volume) {
            AudioClip clip = Resources.Load<AudioClip>(name);
            if (clip == null) {
                Debug.LogWarning("Sound not found: " + name);
                return;
            }
            audioSource.PlayOneShot(clip, volume / 10000f);
        }
    }
}
