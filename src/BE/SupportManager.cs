using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	/// <summary>
	/// Shows the player's support count in battle.
	/// </summary>
	public class SupportManager : MonoBehaviour
	{
		public static SupportManager Instance;
		public Text counter;

		void Awake ()
		{
			Instance = this;
		}

		public void UpdateCounter ()
		{
			counter.text = PlayerInfo.Instance.Support.ToString ();
		}
	}
}
