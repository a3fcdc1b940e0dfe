using UnityEngine;
using System.Collections;

namespace BE
{
	/// <summary>
	/// Base of the mission scripts: receives game events and keeps the event the tutorial waits
	/// for. Missions set instance themselves (in their own Awake, or Start).
	/// </summary>
	public class MissionEvents : MonoBehaviour
	{
		public static MissionEvents instance;
		public string WaitingFor;
		public TutorialAutoArrow autoArrow;
		public GameObject TargetGO;

		public virtual void Start ()
		{
		}

		public virtual void setWaitEvent (string str)
		{
			WaitingFor = str;
		}

		public virtual void setEventDone (string Event)
		{
		}

		/// <summary>
		/// Waits in real time, so it ends while the game is paused, then points the arrow at
		/// TargetGO.
		/// </summary>
		public IEnumerator WaitAndShow (float delay)
		{
			yield return new WaitForSecondsRealtime (delay);
			if (TargetGO != null)
				autoArrow.ShowArrow (TargetGO.transform.position);
		}
	}
}
