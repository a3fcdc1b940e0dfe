using UnityEngine;

namespace BE
{
	/// <summary>
	/// A tower the player runs by hand for manualTime seconds of game time.
	/// </summary>
	public class BETurretManual : MonoBehaviour
	{
		public float manualTime = 3;
		float timeLeft;

		/// <summary>
		/// Refuses (false) while a manual run is going, else starts one.
		/// </summary>
		public bool Activate ()
		{
			if (timeLeft > 0) {
				Debug.Log (name + " manual busy");
				return false;
			}
			timeLeft = manualTime;
			Debug.Log (name + " manual on");
			return true;
		}

		void Update ()
		{
			if (timeLeft > 0)
				timeLeft -= Time.deltaTime;
		}
	}
}
