using UnityEngine;

namespace BE
{
	/// <summary>
	/// Game settings and progress. Nothing is cached: every value reads or writes PlayerPrefs.
	/// </summary>
	public static class BESetting
	{
		public const int StarCost = 10;
		public const int DoublerMult = 2;
		public const int LooseWaveCost = 10;
		public const int LooseWaveHardCost = 15;
		public const int LooseWaveInsaneCost = 20;
		public const int PriceSupport = 5;
		public const int PriceSupportPack = 12;
		public const int SupportPackCount = 3;
		public const int HintCount = 3;

		/// <summary>
		/// Stars per scene id.
		/// </summary>
		public class Scores
		{
			public int this [int sceneID] {
				get { return PlayerPrefs.GetInt ("SceneScore_" + sceneID, 0); }
				set { PlayerPrefs.SetInt ("SceneScore_" + sceneID, value); }
			}
		}

		public static readonly Scores SceneScore = new Scores ();

		public static int ShowInstruction {
			get { return PlayerPrefs.GetInt ("ShowInstruction", 100); }
			set { PlayerPrefs.SetInt ("ShowInstruction", value); }
		}

		public static int ActiveSceneID {
			get { return PlayerPrefs.GetInt ("ActiveSceneID", 0); }
			set { PlayerPrefs.SetInt ("ActiveSceneID", value); }
		}

		public static int Credits {
			get { return PlayerPrefs.GetInt ("Credits", 0); }
			set { PlayerPrefs.SetInt ("Credits", value); }
		}

		/// <summary>
		/// Scenes of the database with at least one star.
		/// </summary>
		public static int SceneClearCount {
			get {
				int count = 0;
				foreach (SceneType scene in TDDatabase.Scenes) {
					if (SceneScore [scene.id] > 0)
						count++;
				}
				return count;
			}
		}

		public static void Save ()
		{
			PlayerPrefs.Save ();
		}

		public static void SetStageStar (int star)
		{
			SceneScore [ActiveSceneID] = star;
		}

		public static void SetCreditsForWin (int credits)
		{
			SetBattleCredits (credits);
		}

		public static void SetCreditsForFail (int credits)
		{
			SetBattleCredits (credits);
		}

		// What the battle of paidBattle has paid so far; a new SceneGame starts from 0.
		static SceneGame paidBattle;
		static int paid;

		/// <summary>
		/// Sets what this battle pays: a second call replaces the first amount, so the balance
		/// moves by the difference.
		/// </summary>
		static void SetBattleCredits (int credits)
		{
			if (!object.ReferenceEquals (paidBattle, SceneGame.instance)) {
				paidBattle = SceneGame.instance;
				paid = 0;
			}
			Credits += credits - paid;
			paid = credits;
			Save ();
		}
	}
}
