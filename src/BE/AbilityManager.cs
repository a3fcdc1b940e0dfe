/*
 * Holds the battle's ability buttons: Awake publishes the latest instance as Instance, and HideAll
 * deactivates every button in the array.
 */
using UnityEngine;

namespace BE
{
	/// <summary>
	/// The battle's ability buttons.
	/// </summary>
	public class AbilityManager : MonoBehaviour
	{
		public static AbilityManager Instance;
		public GameObject[] abilityButtons;

		void Awake ()
		{
			Instance = this;
		}

		public void HideAll ()
		{
			foreach (GameObject button in abilityButtons)
				button.SetActive (false);
		}
	}
}
