using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

namespace BE
{
	/// <summary>
	/// The share panel: shows the victory capture and shares it through SharePlugin.
	/// </summary>
	public class SharingUI : MonoBehaviour
	{
		public static SharingUI Instance;
		public Image shareImage;
		public Button shareButton;
		public Button closeButton;

		void Awake ()
		{
			Instance = this;
			shareButton.onClick.AddListener (OnButtonShare);
			closeButton.onClick.AddListener (OnButtonClose);
			gameObject.SetActive (false);
		}

		public void Show ()
		{
			gameObject.SetActive (true);
			Texture2D capture = ShareScreenshoot.Instance.ScreenShoot;
			if (capture != null)
				shareImage.sprite = Sprite.Create (capture, new Rect (0, 0, capture.width, capture.height), new Vector2 (0.5f, 0.5f), 100f);
		}

		public void OnButtonShare ()
		{
			SharePlugin.Instance.PreMakeScreenShoot ();
			SharePlugin.Instance.ShareToTwitter (ScriptLocalization.Get ("SHARE_TEXT"), ScriptLocalization.Get ("SHARE_SUBJECT"), OnShared, true, true);
		}

		/// <summary>
		/// Closes the panel back to the result screen; a cancelled share gets no answer while time is frozen.
		/// </summary>
		public void OnButtonClose ()
		{
			BEAudioManager.SoundPlay (6);
			gameObject.SetActive (false);
			UIResult.instance.gameObject.SetActive (true);
		}

		/// <summary>
		/// The plugin's answer: closes the panel back to the result screen.
		/// </summary>
		void OnShared (bool ok)
		{
			Debug.Log ("Shared: " + ok);
			OnButtonClose ();
		}
	}
}
