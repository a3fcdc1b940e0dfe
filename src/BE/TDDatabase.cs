using UnityEngine;
using System.Collections.Generic;

namespace BE
{
	[System.Serializable]
	public class SceneType
	{
		public int id;
		/// <summary>
		/// Scene (mission) name, also its localization term.
		/// </summary>
		public string scene;

		public string GetLocalName ()
		{
			return I2.Loc.ScriptLocalization.Get (scene);
		}
	}

	[System.Serializable]
	public class TowerUpgrade
	{
		/// <summary>
		/// Owned when PlayerPrefs "Upgrade_&lt;id&gt;" is 1.
		/// </summary>
		public int id;
		public WeaponBuff.Stat stat;
		public float value;
	}

	[System.Serializable]
	public class TowerType
	{
		public int type;
		public List<TowerUpgrade> upgrades;

		/// <summary>
		/// Sum of the values of this tower's owned upgrades of the given stat.
		/// </summary>
		public float GetSumUpgradeValue (WeaponBuff.Stat stat)
		{
			float sum = 0;
			foreach (TowerUpgrade upgrade in upgrades) {
				if (upgrade.stat == stat && PlayerPrefs.GetInt ("Upgrade_" + upgrade.id, 0) == 1)
					sum += upgrade.value;
			}
			return sum;
		}
	}

	[System.Serializable]
	public class TDDatabaseData
	{
		public List<SceneType> scenes;
		public List<TowerType> towers;
	}

	/// <summary>
	/// Scenes and tower types from Resources/TDDatabase.json, loaded on first use.
	/// </summary>
	public static class TDDatabase
	{
		static TDDatabaseData data;

		static TDDatabaseData Data {
			get {
				if (data == null)
					data = JsonUtility.FromJson<TDDatabaseData> (Resources.Load<TextAsset> ("TDDatabase").text);
				return data;
			}
		}

		public static List<SceneType> Scenes {
			get { return Data.scenes; }
		}

		public static SceneType GetScene (int id)
		{
			foreach (SceneType scene in Data.scenes) {
				if (scene.id == id)
					return scene;
			}
			return null;
		}

		public static TowerType GetTowerType (int type)
		{
			foreach (TowerType tower in Data.towers) {
				if (tower.type == type)
					return tower;
			}
			return null;
		}
	}
}
