/*
 * Runs the in-game options dialog. Opening it freezes the TimeMachine and marks it modal, and
 * closing it (Continue, Escape, or Show while it is open) sets the TimeMachine back to normal.
 * Menu and Restart don't act at once: they record a pending ExitRequire and swap their buttons for
 * a confirm panel, and OnConfirm then carries out the choice through UILoading or UIResult. The
 * music and sound toggles write straight to SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BE
{
	public class UIOption : MonoBehaviour
	{
		private static UIOption instance;
		public UnityEngine.UI.Toggle uiMusicToggle;
		public UnityEngine.UI.Toggle uiSoundToggle;
		public UnityEngine.UI.Image musicOffImage;
		public UnityEngine.UI.Image soundOffImage;
		public UnityEngine.UI.Image Dialog;
		public Text caption;
		[Space]
		public Transform buttonExit;
		public Transform buttonRestart;
		public Transform confirm;

		/// <summary>
		/// Which action the confirm panel will run; the Menu and Restart buttons set it.
		/// </summary>
		enum ExitRequire
		{
			no,
			restart,
			exit
		}
		;

		ExitRequire exitRequire;

		void Awake ()
		{
			instance = this;
			this.gameObject.SetActive (false);
		}

		void Update ()
		{
			if (Input.GetKeyDown (KeyCode.Escape)) {
				OnButtonContinue ();
			}
		}

		/// <summary>
		/// Refreshed each time the dialog opens. For example, Mode 0 shows the localized
		/// DIFFICULTY1 under the scene name. The toggles mirror SoundManager, and OnDecline clears
		/// any pending confirmation.
		/// </summary>
		void OnEnable ()
		{
			caption.text = TDDatabase.GetScene (BESetting.ActiveSceneID).GetLocalName () + "\n" + I2.Loc.ScriptLocalization.Get ("DIFFICULTY" + (PlayerInfo.Instance.Mode + 1).ToString ());
			uiMusicToggle.isOn = SoundManager.Instance.MusicEnabled;
			musicOffImage.gameObject.SetActive (!SoundManager.Instance.MusicEnabled);
			uiSoundToggle.isOn = SoundManager.Instance.SoundEnabled;
			soundOffImage.gameObject.SetActive (!SoundManager.Instance.SoundEnabled);
			OnDecline ();
		}

		public void MusicToggled (bool value)
		{
			BEAudioManager.SoundPlay (6);
			SoundManager.Instance.MusicEnabled = value;
			musicOffImage.gameObject.SetActive (!SoundManager.Instance.MusicEnabled);
		}

		public void SoundToggled (bool value)
		{
			BEAudioManager.SoundPlay (6);
			SoundManager.Instance.SoundEnabled = value;
			soundOffImage.gameObject.SetActive (!SoundManager.Instance.SoundEnabled);
		}

		public void OnButtonMenu ()
		{
			exitRequire = ExitRequire.exit;

			buttonExit.gameObject.SwitchActive (false);
			buttonRestart.gameObject.SwitchActive (false);

			confirm.gameObject.SwitchActive (true);
		}

		public void OnButtonRestart ()
		{
			exitRequire = ExitRequire.restart;

			buttonExit.gameObject.SwitchActive (false);
			buttonRestart.gameObject.SwitchActive (false);

			confirm.gameObject.SwitchActive (true);
		}

		/// <summary>
		/// With ExitRequire.no nothing happens. Restart reuses UIResult's retry path, so
		/// UIResult.instance must exist.
		/// </summary>
		public void OnConfirm ()
		{
			if (exitRequire == ExitRequire.restart) {
				BEAudioManager.SoundPlay (6);
				UIResult.instance.OnButtonRetry ();
			} else if (exitRequire == ExitRequire.exit) {
				BEAudioManager.SoundPlay (6);
				UILoading.instance.ShowAndLoadMenu ();
			}
		}

		/// <summary>
		/// Default state: no pending action, Exit and Restart visible, confirm hidden.
		/// </summary>
		public void OnDecline ()
		{
			exitRequire = ExitRequire.no;

			buttonExit.gameObject.SwitchActive (true);
			buttonRestart.gameObject.SwitchActive (true);

			confirm.gameObject.SwitchActive (false);
		}

		public void OnButtonContinue ()
		{
			BEAudioManager.SoundPlay (6);
			TimeMachine.Instance.SetEvent (TimeMachine.EventState.normal);
			this.gameObject.SetActive (false);
			SceneGame.isModalShow = false;
		}

		/// <summary>
		/// Works as a toggle: calling Show while the dialog is visible closes it the same way
		/// Continue does.
		/// </summary>
		private void _Show ()
		{
			
			if (this.gameObject.activeSelf) {
				OnButtonContinue ();
			} else {
				this.gameObject.transform.localPosition = Vector3.zero;
               
				this.gameObject.SetActive (true);
                
				SceneGame.isModalShow = true;
               
				BETween.scale (Dialog.gameObject, 0.2f, new Vector3 (0.7f, 0.7f, 0.7f), new Vector3 (1, 1, 1)).method = BETweenMethod.easeOutBack;
               
				TimeMachine.Instance.SetEvent (TimeMachine.EventState.freeze);
			}
		}

		public static void Show ()
		{
			instance._Show ();
		}
	}
}
