using UnityEngine;
using System.Collections.Generic;

namespace BE
{
	[System.Serializable]
	public class BEWave
	{
		/// <summary>
		/// Seconds of game time the wave lasts.
		/// </summary>
		public float duration;
	}

	/// <summary>
	/// Runs the waves one after another, each started by the in-game wave button.
	/// </summary>
	public class BESpawn : MonoBehaviour
	{
		public static BESpawn instance;
		public List<BEWave> Waves = new List<BEWave> ();
		public GameObject uiInGame;

		int waveID;
		bool waveRunning;
		float waveTime;

		void Awake ()
		{
			instance = this;
		}

		/// <summary>
		/// 0 before the first wave, n during and after wave n.
		/// </summary>
		public int GetWaveID ()
		{
			return waveID;
		}

		public void OnButtonNextWave ()
		{
			if (waveRunning || waveID >= Waves.Count)
				return;
			waveID++;
			waveRunning = true;
			waveTime = 0;
			SceneGame.instance.WaveStarted (waveID);
		}

		void Update ()
		{
			if (!waveRunning)
				return;
			waveTime += Time.deltaTime;
			if (waveTime >= Waves [waveID - 1].duration) {
				waveRunning = false;
				SceneGame.instance.WaveEnded (waveID);
			}
		}
	}
}
