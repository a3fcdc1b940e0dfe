using UnityEngine;

namespace BE
{
	/// <summary>
	/// Plays the scene's numbered sound clips through the SoundManager.
	/// </summary>
	public class BEAudioManager : MonoBehaviour
	{
		public static BEAudioManager instance;
		public AudioClip[] clips;

		void Awake ()
		{
			instance = this;
		}

		public static void SoundPlay (int id)
		{
			if (instance)
				SoundPlay (instance.clips [id]);
		}

		public static void SoundPlay (AudioClip clip)
		{
			if (SoundManager.Instance)
				SoundManager.Instance.PlaySound (clip, 1);
		}
	}
}
