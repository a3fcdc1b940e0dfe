/*
 * Drives a modal dialog that asks whether to quit. OK plays a click and quits the application;
 * Cancel, Escape or Hide close the dialog and clear SceneGame.isModalShow. Start registers
 * instance and hides the object, so the static Show works only after that.
 */
using UnityEngine;

namespace BE
{
	public class UIMessage : MonoBehaviour
	{
		private static UIMessage instance;
		public UnityEngine.UI.Image Dialog;

		void Start ()
		{
			instance = this;
			this.gameObject.SetActive (false);
		}

		void Update ()
		{
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Hide ();
			}
		}

		public void OnButtonOk ()
		{
			BEAudioManager.SoundPlay (6);
			Application.Quit ();
		}

		public void OnButtonCancel ()
		{
			BEAudioManager.SoundPlay (6);
			this.gameObject.SetActive (false);
			SceneGame.isModalShow = false;
		}

		public void Hide ()
		{
			this.gameObject.SetActive (false);
			SceneGame.isModalShow = false;
		}

		private void _Show ()
		{
			this.gameObject.transform.localPosition = Vector3.zero;

			this.gameObject.SetActive (true);

			SceneGame.isModalShow = true;

			BETween.scale (Dialog.gameObject, 0.2f, new Vector3 (0.7f, 0.7f, 0.7f), new Vector3 (1, 1, 1)).method = BETweenMethod.easeOutBack;
		}

		public static void Show ()
		{
			instance._Show ();
		}
	}
}
