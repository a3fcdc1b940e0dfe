/*
 * Drives the Mission1_1 battle through the Battle helper's text commands and checks the tutorial,
 * quit and pause dialogs, the victory and defeat screens with their credit and star rewards, and
 * the support, ad and hint offers. Each test begins with Battle.Start or Battle.Plain, which clear
 * player prefs, so saved state comes only from the setup lambda that runs before the scene is
 * built. Static game state such as BESetting, Time.timeScale and the captured log is shared, so
 * the tests rely on running one at a time.
 */
using System;
using System.Linq;
using BE;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BattleFlowTests
{
    /// <summary>
    /// Two frames let the scene start, then each of three waves is called and given 160 frames; the
    /// win tests expect this to end Mission1_1 in victory.
    /// </summary>
    static readonly string[] Waves = { "frames 2", "call BE OnButtonNextWave", "frames 160", "call BE OnButtonNextWave", "frames 160", "call BE OnButtonNextWave", "frames 160" };
    /// <summary>
    /// Plays the first wave out, starts the second and removes 10 lives at once, which the defeat
    /// tests expect to end the battle with one wave's pay.
    /// </summary>
    static readonly string[] Lose = { "frames 2", "call BE OnButtonNextWave", "frames 160", "call BE OnButtonNextWave", "call SceneGame.Life ChangeDelta -10", "frames 2" };
    /// <summary>
    /// Puts head before tail, so Then(Waves, "frames 1") runs "frames 1" and then the seven Waves
    /// commands.
    /// </summary>
    static string[] Then(string[] tail, params string[] head) => head.Concat(tail).ToArray();
    /// <summary>
    /// Gives score 1 to the ids of the six scenes after the first in TDDatabase.Scenes; the
    /// defeat-offer test expects the support panel only with this set.
    /// </summary>
    static void SixCleared() { foreach (var s in TDDatabase.Scenes.Skip(1).Take(6)) BESetting.SceneScore[s.id] = 1; }
    static string Text(string path) => Battle.Get<Text>(path).text;
    static bool TutorialUp => Battle.Shown("UIInstruction") && Battle.Find("UIInstruction").transform.localPosition.y == 0;

    /// <summary>
    /// Checks the log as well as the active name, because a restart reloads the scene that is
    /// already active and its name alone would not change; Run clears the log, so the line must
    /// come from the last Run.
    /// </summary>
    static void Loaded(string scene)
    {
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        Assert.Contains("LoadScene " + scene, Battle.Log);
    }

    [Fact]
    public void TutorialDialogPagesThenHidesAndCanBeSwitchedOff()
    {
        // Start, unlike Plain, keeps the tutorial on.
        Battle.Start("Mission1_1", null, "frames 2");
        Assert.True(TutorialUp && Battle.Shown("UIInstruction/Page0"));
        // Two Next clicks go from Page0 to Page2, where Got It replaces Next and Skip.
        Battle.Run("click UIInstruction/ButtonNext", "click UIInstruction/ButtonNext");
        Assert.True(Battle.Shown("UIInstruction/Page2") && Battle.Shown("UIInstruction/ButtonGotIt"));
        Assert.False(Battle.Shown("UIInstruction/ButtonNext") || Battle.Shown("UIInstruction/ButtonSkip") || Battle.Shown("UIInstruction/Page1"));
        // Switching the show-always toggle off is expected to store ShowInstruction as 0.
        Battle.Run("click UIInstruction/ButtonGotIt", "call UIInstruction ShowAlwaysToggled false");
        Assert.False(Battle.Shown("UIInstruction"));
        Assert.True(Battle.Shown("UIInGame"));
        Assert.Equal(0, BESetting.ShowInstruction);
        // Building directly skips the prefs reset in Battle.Start, so the rebuilt scene sees the
        // stored 0 and must not raise the tutorial.
        Example.Build("Mission1_1");
        Battle.Run("frames 3");
        Assert.False(TutorialUp);
    }

    [Fact]
    public void QuitDialogClosesOnEscapeAndQuitsOnOk()
    {
        bool quit = false;
        // The handler is removed in finally so a failing assert does not leave it on the static
        // event for later tests.
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        try {
            Battle.Plain("Mission1_1", null, "frames 1", "call UIMessage Show");
            Assert.True(Battle.Shown("UIMessage"));
            // Escape must close the message without quitting; Ok on a second Show must then quit.
            Battle.Run("key Escape", "frames 1");
            Assert.False(Battle.Shown("UIMessage") || quit);
            Battle.Run("call UIMessage Show", "click UIMessage/ButtonOk");
            Assert.True(quit);
        } finally {
            Application.quitting -= onQuit;
        }
    }

    [Fact]
    public void PauseMenuFreezesSavesMusicConfirmsRestartOrMenuAndResumes()
    {
        // Options are expected to stop time, and the music toggle to save MusicEnabled as 0.
        Battle.Plain("Mission1_1", null, "frames 1", "call UIOption Show", "call UIOption MusicToggled false");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Mission 1-1\nNormal", Text("UIOption/caption"));
        Assert.False(SoundManager.Instance.MusicEnabled);
        Assert.Equal(0, PlayerPrefs.GetInt("MusicEnabled"));
        Assert.True(Battle.Shown("UIOption/musicOffImage"));
        // A confirmed restart is expected to leave 4 energy, log a RESTART event at wave 0 and
        // reload the mission.
        Battle.Run("click UIOption/buttonRestart", "click ButtonConfirm");
        Assert.Equal(4, EnergySystem.Energy);
        Assert.Contains("Analytics RESTART {Wave=0", Battle.Log);
        Loaded("Mission1_1");
        Battle.Run("click ButtonDecline", "click UIOption/buttonExit", "click ButtonConfirm");
        Loaded("MainMenu");
        // Escape is expected to close the options and set time running again.
        Battle.Run("key Escape", "frames 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Battle.Shown("UIOption"));
    }

    [Fact]
    public void VictoryFadesInThreeStarsAndSavesRecordAndHalfTheGold()
    {
        // The extra 90 frames give the result screen time to fade its stars in; three of the five
        // end fully opaque.
        Battle.Plain("Mission1_1", null, Then(Waves, "frames 1"));
        Battle.Run("frames 90");
        Assert.Equal("VICTORY", Text("UIResult/title"));
        Assert.Equal("+60", Text("UIResult/recordText"));
        Assert.True(Battle.Shown("UIResult/recordPanel"));
        Assert.Equal(new[] { 1f, 1f, 1f, 0f, 0f }, Battle.Get<UIResult>("UIResult").stars.Select(s => s.color.a));
        // 160 is the 100 a win pays in the theory below plus the 60 record for three new stars.
        Assert.Equal(160, BESetting.Credits);
        Assert.Equal(3, BESetting.SceneScore[0]);
    }

    /// <summary>
    /// Columns are mode, lives lost, stars saved before, stars expected and record credits; from
    /// 1000 credits each win ends at 1100 plus the record. The rows fit star n paying 10·n once:
    /// three from nothing give 10+20+30 = 60, from an old 1 they give 20+30 = 50, and an old 3 pays
    /// 0 and hides the record panel. Modes 1 and 2 reach four and five stars for 100 and 150, and
    /// losing 5 or 9 lives in mode 0 drops to two or one star.
    /// </summary>
    [Theory]
    [InlineData(0, 5, 0, 2, 30)]
    [InlineData(0, 9, 0, 1, 10)]
    [InlineData(1, 0, 0, 4, 100)]
    [InlineData(2, 0, 0, 5, 150)]
    [InlineData(0, 0, 1, 3, 50)]
    [InlineData(0, 0, 3, 3, 0)]
    public void WinStarsFollowModeAndLivesAndOnlyNewStarsPay(int mode, int lost, int old, int stars, int record)
    {
        Battle.Plain("Mission1_1", () => { PlayerInfo.Instance.Mode = mode; BESetting.SceneScore[0] = old; BESetting.Credits = 1000; },
            Then(Waves, "call SceneGame.Life ChangeDelta -" + lost));
        Assert.Equal(stars, BESetting.SceneScore[0]);
        Assert.Equal(1100 + record, BESetting.Credits);
        Assert.Equal(record > 0, Battle.Shown("UIResult/recordPanel"));
        // NewStarsAdded counts only the stars above the saved score.
        if (record > 0) Assert.Equal(("+" + record, stars - old), (Text("UIResult/recordText"), PlayerInfo.Instance.NewStarsAdded));
    }

    /// <summary>
    /// One cleared wave pays 10 + 5 × mode, giving 10, 15 and 20; with prefs cleared, the credits
    /// end equal to the earned text.
    /// </summary>
    [Theory]
    [InlineData(0, 10)]
    [InlineData(1, 15)]
    [InlineData(2, 20)]
    public void DefeatInWaveTwoPaysOneWaveAtTheModeRate(int mode, int credits)
    {
        Battle.Plain("Mission1_1", () => PlayerInfo.Instance.Mode = mode, Lose);
        Assert.Equal("DEFEAT", Text("UIResult/title"));
        Assert.Equal(credits.ToString(), Text("UIResult/earnedText"));
        Assert.Equal(credits, BESetting.Credits);
    }

    [Fact]
    public void ResultRetryReloadsMenuLeavesAndAfterAWinMenuActsAsNext()
    {
        Battle.Plain("Mission1_1", null, Lose);
        Battle.Run("click UIResult/ButtonRetry");
        Assert.Equal(4, EnergySystem.Energy);
        Loaded("Mission1_1");
        // Cleared so the Null check below shows that Menu after a defeat requests no window.
        MainMenuWindowsManager.NeedWindowOpen = null;
        Battle.Run("click UIResult/ButtonMenu");
        Loaded("MainMenu");
        Assert.Null(MainMenuWindowsManager.NeedWindowOpen);
        // After a win, the same Menu button is expected to ask the main menu for the levels
        // window.
        Battle.Plain("Mission1_1", null, Waves);
        Battle.Run("click UIResult/ButtonMenu");
        Assert.Equal("levels", MainMenuWindowsManager.NeedWindowOpen);
        Loaded("MainMenu");
    }

    /// <summary>
    /// Rows: a single support for 5 hard currency (20 to 15), a pack of 3 for 12 (20 to 8), and
    /// with only 3 nothing is bought, the offer panel stays and the shop opens.
    /// </summary>
    [Theory]
    [InlineData("BuySupport", 20, 1, 15)]
    [InlineData("BuySupportPack", 20, 3, 8)]
    [InlineData("BuySupport", 3, 0, 3)]
    public void BuyingSupportTakesThePriceOrOpensTheShop(string buy, int hard, int added, int left)
    {
        bool pack = buy == "BuySupportPack";
        // The chances force the wanted offer panel; for the pack, the single offer is set to 0 so
        // the pack panel shows.
        Battle.Plain("Mission1_1", () => { SixCleared(); PlayerInfo.Instance.Hard = hard; },
            Then(Lose, "set UIResult supportChance " + (pack ? 0 : 100), "set UIResult supportPackChance 100"));
        int support = PlayerInfo.Instance.Support;
        Battle.Run("click " + buy);
        Assert.Equal(support + added, PlayerInfo.Instance.Support);
        Assert.Equal(left, PlayerInfo.Instance.Hard);
        Assert.Equal(added == 0, Battle.Shown(pack ? "supportPackPanel" : "supportPanel"));
        Assert.Equal(added == 0, Battle.Shown("shopPanel"));
    }

    [Fact]
    public void FinishedAdPaysTheBasePlusTwiceTheBaseOnce()
    {
        Battle.Plain("Mission1_1", SixCleared,
            Then(Lose, "set UIResult supportChance 0", "set UIResult supportPackChance 0", "set UIResult doublerChance 100"));
        // The button offers 20, twice the one-wave base of 10; the stub ad service reports
        // Finished at once, so credits reach 10 + 20 = 30 and the panel closes.
        Assert.Equal("+20", Text("doublerButtonCount"));
        Battle.Run("call UIResult ShowRewardedAd");
        Assert.Equal(30, BESetting.Credits);
        Assert.Equal("30", Text("UIResult/earnedText"));
        Assert.False(Battle.Shown("doublerPanel"));
    }

    [Theory]
    [InlineData(true, "supportPanel")]
    [InlineData(false, "hintPanel")]
    public void DefeatOffersSupportFirstOrElseAHint(bool cleared, string offer)
    {
        Battle.Plain("Mission1_1", cleared ? SixCleared : null,
            Then(Lose, "set UIResult supportChance 100", "set UIResult supportPackChance 100", "set UIResult doublerChance 100"));
        foreach (var p in new[] { "supportPanel", "supportPackPanel", "doublerPanel", "hintPanel" })
            Assert.Equal(p == offer, Battle.Shown("UIResult/" + p));
        if (cleared) return;
        // Shows the defeat screen 30 more times and collects the distinct hint texts, which must
        // be exactly localized hints 1 to 3.
        var hints = Enumerable.Range(0, 30).Select(i => { UIResult.Show(false); return Text("hintText"); }).Distinct().OrderBy(h => h);
        Assert.Equal(Enumerable.Range(1, 3).Select(i => I2.Loc.ScriptLocalization.Get("Hint/HINT_" + i)).OrderBy(h => h), hints);
    }

    [Fact]
    public void BattleCreditsAreReplacedNotAddedTwice()
    {
        Battle.Plain("Mission1_1", () => BESetting.Credits = 100, "frames 1");
        // Fail credits within one battle replace each other: 100 + 10, then 100 + 30 = 130, not
        // 140.
        BESetting.SetCreditsForFail(10);
        BESetting.SetCreditsForFail(30);
        Assert.Equal(130, BESetting.Credits);
        // A rebuild starts a new battle, so its 10 is added to the 130, giving 140.
        Example.Build("Mission1_1");
        BESetting.SetCreditsForFail(10);
        Assert.Equal(140, BESetting.Credits);
    }
}
