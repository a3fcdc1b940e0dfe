using UnityEngine;

namespace BE
{
	/// <summary>
	/// Menu window rotation flags and the rewarded-ad interval.
	/// </summary>
	public class WindowRotator : MonoBehaviour
	{
		public static WindowRotator Instance;
		public static bool needShow;
		public static bool needShowADS;

		/// <summary>
		/// Seconds of real time between rewarded ads.
		/// </summary>
		public float adsInterval = 180;

		// Time.realtimeSinceStartup of the last rewarded ad; below 0 while none was shown.
		static float lastADSTime = -1;

		void Awake ()
		{
			Instance = this;
		}

		public bool ItIsTimeToShowADS ()
		{
			return lastADSTime < 0 || Time.realtimeSinceStartup - lastADSTime >= adsInterval;
		}

		public void RewardedADSShown ()
		{
			lastADSTime = Time.realtimeSinceStartup;
		}
	}
}
