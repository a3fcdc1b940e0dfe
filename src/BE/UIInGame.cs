using UnityEngine;

namespace BE
{
	/// <summary>
	/// The in-game UI; health bars of the towers live under it.
	/// </summary>
	public class UIInGame : MonoBehaviour
	{
		public static UIInGame instance;

		void Awake ()
		{
			instance = this;
		}

		public UIHealthBar AddHealthBar (GameObject prefab, Transform target, Vector3 offset)
		{
			GameObject go = Instantiate (prefab, transform);
			go.SetActive (true);
			UIHealthBar bar = go.GetComponent<UIHealthBar> ();
			bar.target = target;
			bar.offset = offset;
			return bar;
		}
	}
}
