/*
 * Sets Time.timeScale to 0 for freeze and 1 for normal, so resuming gives 1 whatever scale ran
 * before.
 */
using UnityEngine;

namespace BE
{
	/// <summary>
	/// Freezes and resumes game time.
	/// </summary>
	public class TimeMachine : MonoBehaviour
	{
		public static TimeMachine Instance;

		public enum EventState
		{
			normal,
			freeze
		}

		void Awake ()
		{
			Instance = this;
		}

		public void SetEvent (EventState state)
		{
			Time.timeScale = state == EventState.freeze ? 0f : 1f;
		}
	}
}
