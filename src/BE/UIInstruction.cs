/*
 * Runs a modal three-page instruction dialog. _Show hides the in-game UI and the overlay, sets
 * SceneGame.isModalShow, opens on page 0 and pops the dialog in with a scale tween. Next moves
 * through the pages, and Skip or Got It call Hide, which undoes those changes and also shows the
 * info panel again. The static Show goes through instance, so Start must have run first. The
 * show-always toggle writes BESetting.ShowInstruction and saves it at once.
 */
using UnityEngine;

namespace BE
{
	public class UIInstruction : MonoBehaviour
	{
		private static UIInstruction instance;
		private int Stage;
		public GameObject[] images;
		public GameObject ButtonSkip;
		public GameObject ButtonNext;
		public GameObject ButtonGotIt;
		public UnityEngine.UI.Toggle uiShowAlwaysToggle;

		public GameObject UIInGame;
		public GameObject UIOverlay;
		public UnityEngine.UI.Image Dialog;
		public UnityEngine.UI.Image abilityHint;

		/// <summary>
		/// Stored inverted in PlayerPrefs: true writes 0 and false writes 1, and a missing key
		/// reads as true.
		/// </summary>
		private bool NeedShowHintAbility {
			set {
				PlayerPrefs.SetInt ("abilityHint", value ? 0 : 1);
			}
			get {
				return PlayerPrefs.GetInt ("abilityHint", 0) == 0;
			}
		}

		void Start ()
		{
			instance = this;
		}

		/// <summary>
		/// Shows exactly one of the first three images, so images needs at least three entries;
		/// only the last page swaps Skip and Next for Got It.
		/// </summary>
		private void SetStage (int stage)
		{
			Stage = stage;
			for (int i = 0; i < 3; i++) {
				images [i].SetActive (Stage == i);
			}
			if (Stage == 0) {
				ButtonSkip.SetActive (true);
				ButtonNext.SetActive (true);
				ButtonGotIt.SetActive (false);
			} else if (Stage == 1) {
				ButtonSkip.SetActive (true);
				ButtonNext.SetActive (true);
				ButtonGotIt.SetActive (false);
			} else if (Stage == 2) {
				ButtonSkip.SetActive (false);
				ButtonNext.SetActive (false);
				ButtonGotIt.SetActive (true);
			}

		}

		public void OnButtonSkip ()
		{
			BEAudioManager.SoundPlay (6);
			Hide ();
		}

		public void OnButtonNext ()
		{
			BEAudioManager.SoundPlay (6);
			SetStage (Stage + 1);
		}

		public void OnButtonGotIt ()
		{
			BEAudioManager.SoundPlay (6);
			Hide ();
		}

		public void ShowAlwaysToggled (bool value)
		{
			BEAudioManager.SoundPlay (6);
			BESetting.ShowInstruction = value ? 100 : 0;
			BESetting.Save ();
		}

		public void Hide ()
		{
			this.gameObject.SetActive (false);
			SceneGame.isModalShow = false;

			UIInGame.SetActive (true);
			UIOverlay.SetActive (true);
			SceneGame.instance.goUIInfo.SetActive (true);

		}

		private void ShowAbilityHint ()
		{
			NeedShowHintAbility = false;
			Show ();
			Dialog.gameObject.SetActive (false);
			NeedShowHintAbility = false;
			abilityHint.gameObject.SetActive (true);
		}

		private void _Show ()
		{
			UIInGame.SetActive (false);
			UIOverlay.SetActive (false);

			this.gameObject.transform.localPosition = Vector3.zero;

			this.gameObject.SetActive (true);

			SceneGame.isModalShow = true;

			SetStage (0);

			BETween.scale (Dialog.gameObject, 0.2f, new Vector3 (0.7f, 0.7f, 0.7f), new Vector3 (1, 1, 1)).method = BETweenMethod.easeOutBack;
		}

		public static void Show ()
		{
			instance._Show ();
		}
	}
}
