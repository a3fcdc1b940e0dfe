/*
 * Both flags live in PlayerPrefs. The music flag mutes the music source in Awake and again in its
 * setter, while the sound flag is read on each PlaySound call.
 */
using UnityEngine;

namespace BE
{
	/// <summary>
	/// Music and sound switches, saved in PlayerPrefs (both on by default).
	/// </summary>
	public class SoundManager : MonoBehaviour
	{
		public static SoundManager Instance;
		public AudioSource music;
		public AudioSource sound;

		public bool MusicEnabled {
			get { return PlayerPrefs.GetInt ("MusicEnabled", 1) == 1; }
			set {
				PlayerPrefs.SetInt ("MusicEnabled", value ? 1 : 0);
				music.mute = !value;
			}
		}

		public bool SoundEnabled {
			get { return PlayerPrefs.GetInt ("SoundEnabled", 1) == 1; }
			set { PlayerPrefs.SetInt ("SoundEnabled", value ? 1 : 0); }
		}

		void Awake ()
		{
			Instance = this;
			music.mute = !MusicEnabled;
		}

		/// <summary>
		/// A one-shot already playing keeps going when SoundEnabled turns false; only later calls
		/// are skipped.
		/// </summary>
		public void PlaySound (AudioClip clip, float volume)
		{
			if (SoundEnabled)
				sound.PlayOneShot (clip, volume);
		}
	}
}
