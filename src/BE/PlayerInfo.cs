using UnityEngine;

namespace BE
{
	/// <summary>
	/// The player's saved state (PlayerPrefs) and this battle's plain counters.
	/// </summary>
	public class PlayerInfo
	{
		static PlayerInfo instance;

		public static PlayerInfo Instance {
			get {
				if (instance == null)
					instance = new PlayerInfo ();
				return instance;
			}
		}

		// Per battle, not saved.
		public bool NewMissionPassed;
		public int NewStarsAdded;
		public int BootyCountInGame;

		/// <summary>
		/// 0 normal, 1 hard, 2 insane.
		/// </summary>
		public int Mode {
			get { return PlayerPrefs.GetInt ("Mode", 0); }
			set { PlayerPrefs.SetInt ("Mode", value); }
		}

		/// <summary>
		/// Hard currency.
		/// </summary>
		public int Hard {
			get { return PlayerPrefs.GetInt ("Hard", 0); }
			set { PlayerPrefs.SetInt ("Hard", value); }
		}

		public int Support {
			get { return PlayerPrefs.GetInt ("Support", 0); }
			set { PlayerPrefs.SetInt ("Support", value); }
		}

		public int BootyCount {
			get { return PlayerPrefs.GetInt ("BootyCount", 0); }
			set { PlayerPrefs.SetInt ("BootyCount", value); }
		}

		public int SupportHintShown {
			get { return PlayerPrefs.GetInt ("SupportHintShown", 0); }
			set { PlayerPrefs.SetInt ("SupportHintShown", value); }
		}

		/// <summary>
		/// Set by a purchase; nothing here buys, so it stays false.
		/// </summary>
		public bool CreditsDouble {
			get { return PlayerPrefs.GetInt ("CreditsDouble", 0) == 1; }
			set { PlayerPrefs.SetInt ("CreditsDouble", value ? 1 : 0); }
		}

		/// <summary>
		/// Set by a purchase; nothing here buys, so it stays false.
		/// </summary>
		public bool IapConsume {
			get { return PlayerPrefs.GetInt ("IapConsume", 0) == 1; }
			set { PlayerPrefs.SetInt ("IapConsume", value ? 1 : 0); }
		}
	}
}
