using UnityEngine;
using System.Collections;

namespace BE
{
	/// <summary>
	/// The battle: lives and gold, wave events forwarded to the mission, defeat at 0 lives and
	/// victory after the last wave.
	/// </summary>
	public class SceneGame : MonoBehaviour
	{
		public static SceneGame instance;
		public static bool isModalShow;
		public static BENumber Life;
		public static BENumber Gold;

		public int LifeStart = 10;
		public int GoldStart = 200;
		public GameObject goUIInfo;

		public event System.Action<int> OnWaveStart;
		public event System.Action<int> OnWaveEnd;

		bool isOver;

		void Awake ()
		{
			instance = this;
			isModalShow = false;
			Life = new BENumber (BENumber.IncType.VALUE, 0, LifeStart, LifeStart);
			Gold = new BENumber (BENumber.IncType.VALUE, 0, 1000000, GoldStart);
		}

		void Start ()
		{
			StartCoroutine (ShowInstruction ());
		}

		// One frame later, so UIInstruction has registered itself in its own Start.
		IEnumerator ShowInstruction ()
		{
			yield return null;
			if (BESetting.ShowInstruction == 100)
				UIInstruction.Show ();
		}

		void Update ()
		{
			Life.Update ();
			Gold.Update ();
			if (!isOver && Life.Target () <= 0) {
				isOver = true;
				UIResult.Show (false);
			}
		}

		public void WaveStarted (int wave)
		{
			if (OnWaveStart != null)
				OnWaveStart (wave);
			if (MissionEvents.instance)
				MissionEvents.instance.setEventDone ("WaveStart_" + wave);
		}

		public void WaveEnded (int wave)
		{
			if (OnWaveEnd != null)
				OnWaveEnd (wave);
			if (MissionEvents.instance)
				MissionEvents.instance.setEventDone ("WaveEnd_" + wave);

			// The last wave ended with lives left: the screenshot is taken first, then the result.
			if (wave == BESpawn.instance.Waves.Count && Life.Target () > 0 && !isOver) {
				isOver = true;
				ShareScreenshoot.Instance.CaptureScreen ();
				StartCoroutine (ShowVictory ());
			}
		}

		IEnumerator ShowVictory ()
		{
			while (ShareScreenshoot.Instance.ScreenShoot == null)
				yield return null;
			UIResult.Show (true);
		}
	}
}
