using UnityEngine;

namespace BrideRia
{
	public class AudioManager : MonoBehaviour
	{
		/// <summary>
		/// Prefs keys; changing them loses the saved switches for existing players.
		/// </summary>
		private const string KeyMusicEnabled = "CPKeyMusicEnabled";
		private const string KeyEfxEnabled = "CPKeyEfxEnabled";

		public event System.Action OnMusicEnabledChanged;
		public event System.Action OnEfxEnabledChanged;

		public AudioSource musicSource;
		public AudioSource efxSource;

		public bool musicEnabled;
		public bool efxEnabled;

		#region mono methods
		/// <summary>
		/// Loads the saved switches in OnStart, so listeners added in Awake get the startup events.
		/// </summary>
		public override void OnStart ()
		{
			InitAudioStatus();
		}

		#endregion

		void InitAudioStatus()
		{
			// Both switches default to on when nothing has been saved yet.
			musicEnabled = ObscuredPrefs.GetBool(KeyMusicEnabled, true);
			efxEnabled = ObscuredPrefs.GetBool(KeyEfxEnabled, true);

			if (OnEfxEnabledChanged != null)
			{
				OnEfxEnabledChanged();
			}

			if (OnMusicEnabledChanged != null)
			{
				OnMusicEnabledChanged();
			}
		}

		/// <summary>
		/// Play audio effect.
		/// </summary>
		public void PlayEfx(AudioClip audioClip)
		{
			if (!efxEnabled)
			{
				return;
			}

            // One shared source, so a new effect cuts off the effect already playing.
            efxSource.clip = audioClip;
			efxSource.Play();
		}

		/// <summary>
		/// Play music.
		/// </summary>
		public void PlayMusic()
		{
			// Does not restart music that is already playing.
			if (musicSource.isPlaying || !musicEnabled)
			{
				return;
			}
			musicSource.Play();
		}

		/// <summary>
		/// Stop the music.
		/// </summary>
		public void StopMusic()
		{
			musicSource.Stop();
		}

		/// <summary>
		/// Sets the efx enabled.and save to local
		/// </summary>
		/// <param name="enabled">If set to <c>true</c> enabled.</param>
		public void SetEfxEnabled(bool enabled)
		{
			efxEnabled = enabled;
			if (OnEfxEnabledChanged != null)
			{
				OnEfxEnabledChanged();
			}
			ObscuredPrefs.SetBool(KeyEfxEnabled, efxEnabled);
		}

		/// <summary>
		/// Sets the music enabled. save to local
		/// </summary>
		/// <param name="enabled">If set to <c>true</c> enabled.</param>
		public void SetMusicEnabled(bool enabled)
		{
			musicEnabled = enabled;

			if (OnMusicEnabledChanged != null)
			{
				OnMusicEnabledChanged();
			}
			// Listeners are told before playback changes and before the value is saved.
			if (musicEnabled)
			{
				PlayMusic();
			}
			else
			{
				StopMusic();
			}

			ObscuredPrefs.SetBool(KeyMusicEnabled, musicEnabled);
		}
	}
}
