using UnityEngine;

namespace LuaFramework {
    /// <summary>
    /// Plays the sound clips kept under Resources (Resources.Load), one shot each.
    /// </summary>
    public class SoundManager : Manager {
        private AudioSource audioSource;

        void Awake() {
            // On a child object, so the scene object "GameManager" holds only the managers.
            GameObject go = new GameObject("Audio");
            go.transform.SetParent(transform, false);
            audioSource = go.AddComponent<AudioSource>();
        }

        /// <summary>
        /// Plays the clip Resources/name; 10000 is full volume, so 5000 plays it at half. The type is
        /// 0 for UI sounds, the only kind there is.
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
