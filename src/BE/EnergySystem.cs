using UnityEngine;

namespace BE
{
	/// <summary>
	/// Energy spent per level try, saved in PlayerPrefs; starts full.
	/// </summary>
	public static class EnergySystem
	{
		public const int MaxEnergy = 5;

		public static int Energy {
			get { return PlayerPrefs.GetInt ("Energy", MaxEnergy); }
			set { PlayerPrefs.SetInt ("Energy", value); }
		}
	}
}
