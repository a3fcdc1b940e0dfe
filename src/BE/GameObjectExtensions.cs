using UnityEngine;

namespace BE
{
	public static class GameObjectExtensions
	{
		/// <summary>
		/// Calls SetActive only when the state differs, so OnEnable/OnDisable don't run again.
		/// </summary>
		public static void SwitchActive (this GameObject go, bool active)
		{
			if (go.activeSelf != active)
				go.SetActive (active);
		}
	}
}
