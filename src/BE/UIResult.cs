/*
 * Builds the end-of-level result dialog and pays its rewards. Show freezes the TimeMachine and
 * resets the stars and offer panels, then branches on the outcome. A win scores stars, animates
 * the newly earned ones, pays for new stars plus half the gold, and starts two counters that
 * Update runs after dollarDelay. A defeat pays per finished wave. At most one extra panel follows:
 * support, support pack, ad doubler, share or hint. The buttons reload the scene or return to the
 * menu, and AddEvent tags the analytics events it sends with mission, difficulty and version.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

using System.Collections;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;


namespace BE
{
	public class UIResult : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake; the options dialog also calls OnButtonRetry through it.
		/// </summary>
		public static UIResult instance = null;
		public static bool bSuccess;
		public Text title;
		public Image[] stars;
		public GameObject ButtonMenu;
		public GameObject ButtonRetry;
		public GameObject ButtonNext;
		public Image Dialog;
		public Text buttonExitText;

		[Header("Record")]
		public GameObject recordPanel;
		public Text recordText;
		
		[Header("Reward")]
		public GameObject stdRewardPanel;
		public Text earnedText;
		public Image creditsIcon;

		public GameObject dollarRewardPanel;
		public Text dollarRewardText;
		public Text dollarText;
		BENumber dollar;
		BENumber dollarReward;
		/// <summary>
		/// Seconds of unscaled time before the gold counters start; each newly animated star adds
		/// 0.5.
		/// </summary>
		float dollarDelay = 2;

		[Header("Sound")]
		public AudioClip LooseSound;
		public AudioClip WinSound;
		public AudioClip battle_star;

		[Header("Sharing")]
		public UnityEngine.UI.Button shareButton;
		public Image shareImage;

		[Header("Multiplier")]
		public GameObject doublerPanel;
		public Text doublerButtonCount;

		[Header("Support")]
		public GameObject supportPanel;
		public Text supportButtonCount;

		[Header("Support pack")]
		public GameObject supportPackPanel;
		public Text  supportPackButtonCount;
		public Text  supportPackText;

		[Header("Hint")]
		public GameObject hintPanel;
		public Text  hintText;

		/// <summary>
		/// Set when this win raised the scene's star score; it makes OnButtonNext request an ad.
		/// </summary>
		bool newStars;

        public string videoTag = "rewardedVideo";
        public int doublerChance = 25;
        public int doublerFromLevel = 5;
        public int additionMult = 2;

		/// <summary>
		/// Offer chances are percentages compared with Random.Range(0, 100), which yields 0 to 99,
		/// so 33 means 33 in 100.
		/// </summary>
		public int supportChance = 33;
		public int supportFromLevel = 5;

        public int supportPackChance = 33;
        public int supportPackFromLevel = 5;

		ObscuredInt credits = 0;

        void Awake ()
		{
			instance = this;
			this.gameObject.SetActive (false);


		}

		/// <summary>
		/// After a win this acts as Next; after a defeat it returns to the menu and sets the window
		/// rotator flag.
		/// </summary>
		public void OnButtonMenu ()
		{
			if (bSuccess) {
				OnButtonNext ();
			} else {
				BEAudioManager.SoundPlay (6);
				WindowRotator.needShow = true; 
				UILoading.instance.ShowAndLoadMenu ();
			}

		}

        public static bool needShow = false;

        /// <summary>
        /// Costs one energy and reloads the active scene. An ad is requested only past the first
        /// wave and only when WindowRotator agrees.
        /// </summary>
        public void OnButtonRetry ()
		{
			BEAudioManager.SoundPlay (6);
            int activeScene = BESetting.ActiveSceneID;
			EnergySystem.Energy--;
            if (BESpawn.instance.GetWaveID() > 1 &&   WindowRotator.Instance && WindowRotator.Instance.ItIsTimeToShowADS())
                WindowRotator.needShowADS = true;
            
            AddEvent("RESTART", new Dictionary<string, object>() { { "Wave", BESpawn.instance.GetWaveID() } });

            LoadLevel(activeScene);
		}

		public void ShowShareImage()
		{
			instance.gameObject.SetActive(false);
			SharingUI.Instance.Show();
		}

		public void OnButtonNext ()
		{
			BEAudioManager.SoundPlay (6);
			int activeScene = BESetting.ActiveSceneID + 1;

			MainMenuWindowsManager.NeedWindowOpen = "levels";
			WindowRotator.needShow = true;

			if (newStars)
				WindowRotator.needShowADS = true;
			
			UILoading.instance.ShowAndLoadMenu ();
		}

		/// <summary>
		/// If TDDatabase has no scene for id, nothing is saved or loaded; otherwise the id is
		/// persisted before loading.
		/// </summary>
		void LoadLevel (int id)
		{
			SceneType scene = TDDatabase.GetScene (id);
			if (scene != null) {
				BESetting.ActiveSceneID = id;
                BESetting.Save();
				UILoading.instance.ShowAndLoad (id);
			}
		}

		/// <summary>
		/// Adds keys to the caller's dictionary, so it must not already hold Mission, the bucket
		/// key, Difficulty or Version, because Dictionary.Add throws on duplicates. Buckets: scene
		/// id 25 adds Mission3, and id 5 adds none.
		/// </summary>
		public void AddEvent (string eventName, IDictionary<string, object> paramsDictionary)
		{
			SceneType scene = TDDatabase.GetScene(BESetting.ActiveSceneID);
			paramsDictionary.Add("Mission", scene.scene);
			if (scene.id >= 30)
				paramsDictionary.Add("Mission4", scene.scene);
			else if (scene.id >= 20)
				paramsDictionary.Add("Mission3", scene.scene);
			else if (scene.id >= 10)
				paramsDictionary.Add("Mission2", scene.scene);
			paramsDictionary.Add("Difficulty", PlayerInfo.Instance.Mode.ToString());
			paramsDictionary.Add("Version", UnityEngine.Application.version);
			Analytics.CustomEvent(eventName, paramsDictionary);
			Debug.Log("Level " + eventName + ": " + scene.scene + " Difficulty " + PlayerInfo.Instance.Mode.ToString() + " Version " + UnityEngine.Application.version);
		}
		
		void _Show (bool success)
		{
			TimeMachine.Instance.SetEvent (TimeMachine.EventState.freeze);

			// Stale offer panels and the share button are hidden here, because one of them may be
			// chosen again below.
			if (doublerPanel) doublerPanel.SwitchActive (false);
			if (supportPanel) supportPanel.SwitchActive (false);
			if (supportPackPanel) supportPackPanel.SwitchActive (false);
			if (hintPanel) hintPanel.SwitchActive (false);

            shareButton.gameObject.SwitchActive (false);

            for (int i = 0; i < stars.Length; i++) {
				stars [i].color = new Color (1f, 1f, 1f, 0f);
			}

			bSuccess = success;
			this.gameObject.transform.localPosition = Vector3.zero;
			this.gameObject.SetActive (true);
			SceneGame.isModalShow = true;
			BETween.scale (Dialog.gameObject, 0.2f, new Vector3 (0.7f, 0.7f, 0.7f), new Vector3 (1, 1, 1)).method = BETweenMethod.easeOutBack;

			recordPanel.SwitchActive (false);
			// Stays 0 on a defeat, so the star < 3 checks in the support offers always pass there.
			int star = 0;

			if (bSuccess) {
				if (SoundManager.Instance) {
					SoundManager.Instance.PlaySound (WinSound, 1f);
				}

				title.text = I2.Loc.ScriptLocalization.Get("VICTORY").ToUpper();

				AddEvent("VICTORY", new Dictionary<string, object>());
				
				// Mode 1 and Mode 2 wins give a fixed 4 or 5 stars. Otherwise remaining life
				// decides: full life gives 3, less than 2 gives 1, anything else gives 2.
				if (PlayerInfo.Instance.Mode == 1)
                {
					star = 4;
				}
				else if(PlayerInfo.Instance.Mode == 2)
                {
					star = 5;
                }
				else {
					int hp = (int)SceneGame.Life.Target ();
					if (hp == SceneGame.instance.LifeStart)
						star = 3;
					else if (hp < 2)
						star = 1;
					else
						star = 2;
				}

				for (int i = 0; i < stars.Length; i++) {
					if (i >= (star))
						continue;

					// Earned stars shift right by 120 units when there are three or fewer, by 50
					// when there are four, and not at all when there are five.
					if(star<4) stars [i].transform.localPosition += new Vector3(120, 0, 0);
					if (star == 4) stars [i].transform.localPosition += new Vector3 (50, 0, 0);

				}
				
				bool recordShow = false;
				float delay = 0.8f;
				
				// Stars held from earlier runs show at 0.7 alpha with no animation, and each new
				// star scales and fades in with its own delay. Example: old score 1, new score 3.
				// Star 0 is dimmed, stars 1 and 2 start at 0.8 s and 1.3 s, and dollarDelay grows
				// by 1.
				for (int i = 0; i < stars.Length; i++) {
					if (i >= (star))
						continue;

					if (BESetting.SceneScore [BESetting.ActiveSceneID] > i) {
						
						stars [i].color = new Color (1f, 1f, 1f, 0.7f);
					} else {
						//Sound
						StartCoroutine (WaitAndPlayStarSound (delay));

						//Animation
						BETween tw = BETween.scale (stars [i].gameObject, 0.2f, new Vector3 (0.7f, 0.7f, 0.7f), new Vector3 (1, 1, 1));
						tw.method = BETweenMethod.easeOut;
						tw.delay = delay;
						
						BETween tw2 = BETween.alpha (stars [i].gameObject, 0.01f, 1f);
						tw2.delay = delay;
						
						if (!recordShow) {
							recordPanel.SwitchActive (true);
							recordShow = true;
							recordPanel.transform.localScale = Vector3.zero;
							BETween.scale (recordPanel, 0.4f, Vector3.zero, new Vector3 (1, 1, 1)).delay = delay;
							
						}
						
						delay = delay + 0.5f;
						
						dollarDelay += 0.5f;
					}
				}

				int credit = 0;
				// Credits are paid only for stars beyond the stored score. StarCost/2 * (n(n+1) -
				// o(o+1)) equals the sum of k*StarCost over each new star k. With StarCost 10, old
				// score 1 and new score 3, it gives 5*(12-2) = 50, that is 20 + 30. StarCost/2
				// uses integer division.
				if (star > BESetting.SceneScore [BESetting.ActiveSceneID]) {

                    if (BESetting.SceneScore[BESetting.ActiveSceneID] == 0)
                        PlayerInfo.Instance.NewMissionPassed = true;
					// Holds the stars this run added: new minus old.
					PlayerInfo.Instance.NewStarsAdded = star - BESetting.SceneScore[BESetting.ActiveSceneID] ; 
					newStars = true;
					credit = BESetting.StarCost /2 * (star * (star + 1) - 
						BESetting.SceneScore [BESetting.ActiveSceneID] * (BESetting.SceneScore [BESetting.ActiveSceneID] + 1));
					recordText.text = "+" + credit;
					BESetting.SetStageStar (star);
				} else {
					recordPanel.SwitchActive (false);
				}

				credits = credit;
				// The gold, cast to int, is halved with integer division, so 75 gold adds 37.
				credits = credits + (int)SceneGame.Gold.Current()/2;
				
				if(PlayerInfo.Instance.CreditsDouble)
				{
                    credits = credits * BESetting.DoublerMult;
				}

                earnedText.text = credits.ToString();

				stdRewardPanel.SwitchActive (false);
				dollarRewardPanel.SwitchActive (true);

				// The gold counter runs down from the level's gold to 0 while the reward counter
				// runs up to half of it; both wait in Update until dollarDelay has passed.
				dollar = new BENumber(BENumber.IncType.VALUE, 0, 1000, SceneGame.Gold.Current());
                dollar.Speed = 1;
				dollar.AddUIText(dollarText);
				dollar.ChangeTo(0);

				dollarReward = new BENumber(BENumber.IncType.VALUE, 0, 1000, 0);
                dollarReward.Speed = 1;
                dollarReward.AddUIText(dollarRewardText);

				// Computed as a double, so an odd gold amount keeps its half; with the doubler the
				// result is truncated after multiplying.
				double dr = SceneGame.Gold.Current()/2d;
				if(PlayerInfo.Instance.CreditsDouble) 
				{
                    dr = (int) (dr * BESetting.DoublerMult);
                }
				dollarReward.ChangeTo(dr);



                if (credits > 0) {
					creditsIcon.gameObject.SetActive (true);
					earnedText.gameObject.SetActive (true);
                    BESetting.SetCreditsForWin(credits);
				} else {
					recordPanel.SwitchActive (false);
					creditsIcon.gameObject.SetActive (false);
					earnedText.gameObject.SetActive (false);
				}
				
				// In-game booty is banked only on a win, but the counter is reset after both
				// outcomes further down.
				PlayerInfo.Instance.BootyCount += PlayerInfo.Instance.BootyCountInGame;


				ButtonRetry.gameObject.SetActive(false);


			} else {
				if (SoundManager.Instance) {
					SoundManager.Instance.PlaySound (LooseSound, 1f);
				}
				title.text = I2.Loc.ScriptLocalization.Get("DEFEAT").ToUpper();

				ButtonMenu.transform.localPosition= new Vector3(-75, -110, 0);
				ButtonRetry.transform.localPosition = new Vector3(75, -110, 0);
				
				AddEvent("DEFEAT", new Dictionary<string, object>() { { "Wave", BESpawn.instance.GetWaveID() } });
				

				// Pays for finished waves. Dying on wave 5 in mode 0 gives 4 * LooseWaveCost, and
				// a mode outside 0 to 2 leaves the plain wave count.
				credits = BESpawn.instance.GetWaveID()-1 ;
				switch(PlayerInfo.Instance.Mode)
				{
					case 0: 
						credits = credits * BESetting.LooseWaveCost;
					break;
					case 1: 
						credits = credits * BESetting.LooseWaveHardCost;
					break;
					case 2: 
						credits = credits * BESetting.LooseWaveInsaneCost;
					break;
				}

				if(PlayerInfo.Instance.CreditsDouble)
				{
                    credits = credits * BESetting.DoublerMult;
				}

                earnedText.text = credits.ToString();

				creditsIcon.gameObject.SetActive (true);
				earnedText.gameObject.SetActive (true);

				stdRewardPanel.SwitchActive (true);
				dollarRewardPanel.SwitchActive (false);

				BESetting.SetCreditsForFail(credits);
				
				// A free support charge is granted after a defeat past wave 0, while
				// SupportHintShown is 0 and more than one scene has been cleared.
				if(BESpawn.instance.GetWaveID() >0 && PlayerInfo.Instance.SupportHintShown==0 
					&& BESetting.SceneClearCount > 1)
					PlayerInfo.Instance.Support++;

			}
			// The else-if chain picks at most one extra, in this order: support, support pack, ad
			// doubler, sharing, hint. If a condition passes but its panel is unassigned, the chain
			// ends with nothing shown.
			if (BESetting.SceneClearCount > supportFromLevel && BESpawn.instance.GetWaveID() > 0 && star < 3 && Random.Range(0, 100) < supportChance) {
				if (supportPanel)
                {
					supportPanel.SwitchActive (true);
					supportButtonCount.text = BESetting.PriceSupport.ToString ();
					AddEvent ("CallSupport", new Dictionary<string, object> () {{ "Action", "Offered"}});
				}
			}
			else if (BESetting.SceneClearCount > supportPackFromLevel && BESpawn.instance.GetWaveID() > 0 && star < 3 && Random.Range(0, 100) < supportPackChance) {
				if (supportPackPanel)
                {
                    supportPackPanel.SwitchActive (true);
					supportPackButtonCount.text = BESetting.PriceSupportPack.ToString ();
					supportPackText.text = string.Format (I2.Loc.ScriptLocalization.Get ("HELP_PACK_DESC"), BESetting.SupportPackCount);
					AddEvent ("CallSupportPack", new Dictionary<string, object> () {{ "Action", "Offered"}});
				}
			} 
			else if(!bSuccess && !PlayerInfo.Instance.CreditsDouble && BESetting.SceneClearCount > doublerFromLevel 
                && !PlayerInfo.Instance.IapConsume 
				&& BESpawn.instance.GetWaveID() > 0  && BESpawn.instance.GetWaveID() > BESpawn.instance.Waves.Count/2f 
				&& Random.Range(0, 100) < doublerChance
				&& Advertisement.IsReady(videoTag))
			{
                // The doubler is offered only on a defeat past half the waves with an ad ready;
                // the button shows the extra amount, credits * additionMult.
                if (doublerPanel) {
                    doublerPanel.SwitchActive(true);
                    doublerButtonCount.text = "+" + (credits * additionMult).ToString();
                    AddEvent("DoubleRewardADS", new Dictionary<string, object>() { { "Action", "Offered" } });
                }
            }
			else if(success && star > 2 && ShareScreenshoot.Instance.ScreenShoot != null){

				// Offered for wins of three or more stars when a screenshot exists; the sprite's
				// pivot is near the bottom centre, at 100 pixels per unit.
				shareButton.gameObject.SetActive(true);
				shareImage.sprite = Sprite.Create (ShareScreenshoot.Instance.ScreenShoot , 
					new Rect (0, 0, ShareScreenshoot.Instance.ScreenShoot.width, ShareScreenshoot.Instance.ScreenShoot.height), 
					new Vector2(0.5f, 0.05f), 100f );
			
			}else if (hintPanel) {
				hintPanel.SwitchActive(true);
				// Random.Range with ints excludes the upper bound, so HintCount + 1 lets hints run
				// from 1 to HintCount.
				hintText.text = I2.Loc.ScriptLocalization.Get("Hint/HINT_" + Random.Range(1, BESetting.HintCount + 1));
			}

			buttonExitText.text =  I2.Loc.ScriptLocalization.Get (bSuccess ? "CONTINUE" : "LEAVE");
			buttonExitText.text = buttonExitText.text.ToUpper ();

			PlayerInfo.Instance.BootyCountInGame = 0;

			AbilityManager.Instance.HideAll ();
		}

		void Update ()
		{
			// Unscaled time, so the counters advance whatever Time.timeScale is; they start only
			// once dollarDelay seconds have passed.
			time += Time.unscaledDeltaTime;
			if (time > dollarDelay) {
				if (dollar != null)
					dollar.Update ();
				if (dollarReward != null)
					dollarReward.Update ();
			}
		}

		//Doubler
		public void ShowRewardedAd ()
		{            
            if (Advertisement.IsReady(videoTag))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show(videoTag, options); 
            }
        }

		private void HandleShowResult(ShowResult result)
		{
            switch (result)
            {
                // Only a finished ad pays. It passes credits + credits * additionMult to
                // SetCreditsForFail, so 10 credits with multiplier 2 become 30. Skipped or failed
                // ads only log.
                case ShowResult.Finished:
                    Debug.Log("The ad was successfully shown.");                   
					BESetting.SetCreditsForFail(credits + credits * additionMult);
					earnedText.text = (credits + credits * additionMult).ToString();
					doublerPanel.SwitchActive(false);
					WindowRotator.Instance.RewardedADSShown();
                    AddEvent("DoubleRewardADS", new Dictionary<string, object>() { { "Action", "Used" } });

                    break;
                case ShowResult.Skipped:
                    Debug.Log("The ad was skipped before reaching the end.");
                    break;
                case ShowResult.Failed:
                    Debug.LogError("The ad failed to be shown.");
                    break;
            }
        }

		public static void Show (bool success)
		{
			instance._Show (success);
		}

		float time;

		/// <summary>
		/// Waits in real seconds, independent of Time.timeScale, then plays the star sound if a
		/// SoundManager exists.
		/// </summary>
		IEnumerator WaitAndPlayStarSound (float waitTime)
		{
			yield return StartCoroutine (CoroutineUtilities.WaitForRealTime (waitTime));
			if (SoundManager.Instance) {
				SoundManager.Instance.PlaySound (battle_star, 1f);
			}
		}

		public void BuySupport ()
		{
			// With too little hard currency this opens the shop and changes nothing. Otherwise it
			// takes the price, adds one support and refreshes the counter.
			if (PlayerInfo.Instance.Hard < BESetting.PriceSupport) {
				UIBattleHard.Instance.OpenShop ();
				return;
			}
			
			PlayerInfo.Instance.Hard -= BESetting.PriceSupport;
			PlayerInfo.Instance.Support++;
			supportPanel.SwitchActive (false);
			SupportManager.Instance.UpdateCounter ();
			AddEvent ("CallSupport", new Dictionary<string, object> () {{ "Action", "Buy"}});
		}

		public void BuySupportPack ()
		{
			// Same flow as BuySupport, but the pack price buys BESetting.SupportPackCount charges.
			if (PlayerInfo.Instance.Hard < BESetting.PriceSupportPack) {
				UIBattleHard.Instance.OpenShop ();
				return;
			}
			
			PlayerInfo.Instance.Hard -= BESetting.PriceSupportPack;
			PlayerInfo.Instance.Support += BESetting.SupportPackCount;
			supportPackPanel.SwitchActive (false);
			SupportManager.Instance.UpdateCounter ();
			AddEvent ("CallSupportPack", new Dictionary<string, object> () {{ "Action", "Buy"}});
		}

		
	}
}
