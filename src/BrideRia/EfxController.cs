/*
 * Keeps an AudioSource in step with the global effects setting: it is enabled only while effects
 * are on and is stopped when they turn off. Sources marked autoPlay or playOnAwake instead start
 * after interval seconds, and only if effects are on at that moment.
 */
using UnityEngine;

namespace BrideRia
{
    public class EfxController : MonoBehaviour
    {
        public AudioSource audioSource;
        public bool autoPlay;
        [Range(0, 15)]
        public float interval;

        public override void OnAwake()
        {
            if (audioSource == null)
            {
                audioSource = GetComponent<AudioSource>();
            }
			audioSource.enabled = Game.audioManager.efxEnabled;
            if (autoPlay || audioSource.playOnAwake)
            {
                audioSource.playOnAwake = false;

                // Invoke looks up Play by name, so renaming Play would break the delayed start.
                Invoke("Play", interval);
            }
        }

        public override void OnStart()
        {
			Game.audioManager.OnEfxEnabledChanged += OnEfxEnabledChanged;
        }

        void OnDestroy()
        {
			Game.audioManager.OnEfxEnabledChanged -= OnEfxEnabledChanged;
        }

        public void Play()
        {
			if (Game. audioManager.efxEnabled)
            {
                audioSource.Play();
            }
        }

        void OnEfxEnabledChanged()
        {
			if ( audioSource.isPlaying &&  !Game.audioManager.efxEnabled)
            {
                audioSource.Stop();
            }
			audioSource.enabled = Game.audioManager.efxEnabled;
        }
    }
}
