using UnityEngine;
using UnityEngine.SceneManagement;

namespace BE
{
	/// <summary>
	/// Loading screen: hidden until a scene is loaded through it.
	/// </summary>
	public class UILoading : MonoBehaviour
	{
		public static UILoading instance;

		void Awake ()
		{
			instance = this;
			this.gameObject.SetActive (false);
		}

		public void ShowAndLoadMenu ()
		{
			this.gameObject.SetActive (true);
			SceneManager.LoadScene ("MainMenu");
		}

		public void ShowAndLoad (int id)
		{
			this.gameObject.SetActive (true);
			SceneManager.LoadScene (TDDatabase.GetScene (id).scene);
		}
	}
}
