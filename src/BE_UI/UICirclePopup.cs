using UnityEngine;

namespace BE_UI
{
	/// <summary>
	/// The build menu around a platform; the tutorial points at its buttons.
	/// </summary>
	public class UICirclePopup : MonoBehaviour
	{
		public static UICirclePopup instance;

		public enum ButtonType
		{
			platformBuild,
			damDrag,
			damBuild
		}

		public GameObject[] turretButtons;
		/// <summary>
		/// Indexed by (int)ButtonType.
		/// </summary>
		public GameObject[] buttons;

		void Awake ()
		{
			instance = this;
		}

		/// <summary>
		/// Null when there is no popup or no turret button i.
		/// </summary>
		public static GameObject GetButtonTurret (int i)
		{
			if (instance == null || i < 0 || i >= instance.turretButtons.Length)
				return null;
			return instance.turretButtons [i];
		}

		public static GameObject GetButton (ButtonType type)
		{
			return instance.buttons [(int)type];
		}
	}
}
