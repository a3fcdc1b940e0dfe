using UnityEngine;

namespace BE
{
	/// <summary>
	/// Opens the hard-currency shop in battle.
	/// </summary>
	public class UIBattleHard : MonoBehaviour
	{
		public static UIBattleHard Instance;
		public GameObject shopPanel;

		void Awake ()
		{
			Instance = this;
		}

		public void OpenShop ()
		{
			shopPanel.SetActive (true);
		}
	}
}
