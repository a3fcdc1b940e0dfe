/*
 * Drives tutorial missions through scripted command strings and checks which tutorial message is
 * shown, where the guide arrow sits and whether the in-game UI is active. Each test starts a
 * mission with Battle.Plain and its first commands, then sends more through Battle.Run. It reads
 * state back through the static helpers below. Commands are strings for clicks, method calls,
 * frame advances and setEventDone events, so their order is the order of player actions.
 */
using BE;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// Index of the current message, read from the MessageController found under "BE"; one test
    /// expects -1 once the chain has ended.
    /// </summary>
    static int Shown => Battle.Get<MessageController>("BE").shown;
    static GameObject Arrow => Battle.Find("BattleUI/arrow");
    static bool InGameUI => BESpawn.instance.uiInGame.activeSelf;
    /// <summary>
    /// Ev is a prefix: Ev + "ShowMenu" builds a setEventDone call for that event name.
    /// </summary>
    const string Tap = "click Tap", Wave = "call BE OnButtonNextWave", Ev = "call Mission setEventDone ";

    /// <summary>
    /// Requires the arrow to be visible and exactly at the named BattleUI child's position, so any
    /// offset fails.
    /// </summary>
    static void ArrowAt(string button)
    {
        Assert.True(Arrow.activeSelf);
        Assert.Equal(Battle.Find("BattleUI/" + button).transform.position, Arrow.transform.position);
    }

    [Fact]
    public void Mission1_1MenuTurretAndWaveSteps()
    {
        Battle.Plain("Mission1_1", null, "frames 1", Tap, Tap, Tap, Ev + "ShowMenu", "frames 4");
        // Three taps and ShowMenu reach message 4, with the arrow on the first turret button and
        // the in-game UI still hidden.
        Assert.Equal(4, Shown);
        ArrowAt("TurretButton0");
        Assert.False(InGameUI);
        // Hiding the menu steps back to message 3 and hides the arrow; showing it again returns to
        // 4.
        Battle.Run(Ev + "HideMenu");
        Assert.Equal(3, Shown);
        Assert.False(Arrow.activeSelf);
        Battle.Run(Ev + "ShowMenu");
        Assert.Equal(4, Shown);
        Battle.Run(Ev + "TurretCreate");
        Assert.Equal(5, Shown);
        Assert.False(Arrow.activeSelf);
        Assert.True(InGameUI);
        // Another turret leaves the wave step waiting, and the ended step ends no later message.
        Battle.Run(Tap, Ev + "TurretCreate", Wave);
        Assert.Equal(7, Shown);
        // Message 8 appears only after the frame advance, and the second Wave call changes nothing
        // until frames pass again.
        Battle.Run("frames 151");
        Assert.Equal(8, Shown);
        Battle.Run(Wave);
        Assert.Equal(8, Shown);
        Battle.Run("frames 151");
        Assert.Equal(9, Shown);
    }

    [Fact]
    public void Mission1_1TurretBuiltEarlySkipsMessages3And4()
    {
        // Events come before the taps here, yet the taps still land on message 5 with the in-game
        // UI up.
        Battle.Plain("Mission1_1", null, "frames 1", Ev + "ShowMenu", Ev + "TurretCreate", Tap, Tap, Tap);
        Assert.Equal(5, Shown);
        Assert.True(InGameUI);
        // A wave already running ends the WaveStarted step as soon as it is asked for.
        Battle.Run(Wave, Tap);
        Assert.Equal(7, Shown);
    }

    [Fact]
    public void Mission1_2UseAbilityEndsItsStepAtOnceOrAfterADelay()
    {
        Battle.Plain("Mission1_2", null, "frames 1", Tap, Ev + "UseAbility");
        Assert.Equal(2, Shown);
        Battle.Plain("Mission1_2", null, "frames 1", Ev + "UseAbility");
        // With timeScale at 0 the step is still message 1 after 4 frames and ends after 8.
        Time.timeScale = 0;
        Battle.Run(Tap, "frames 4");
        Assert.Equal(1, Shown);
        Battle.Run("frames 4");
        Assert.Equal(2, Shown);
    }

    [Fact]
    public void Mission1_5TurretCreateEndsItsStep()
    {
        Battle.Plain("Mission1_5", null, "frames 1", Tap, Tap, Ev + "TurretCreate");
        Assert.Equal(3, Shown);
    }

    [Fact]
    public void Mission1_7PlatformBuildStepPointsAtPlatformBuild()
    {
        Battle.Plain("Mission1_7", null, "frames 1", Tap, Tap);
        Time.timeScale = 0;
        Battle.Run(Ev + "ShowMenu", "frames 4");
        ArrowAt("PlatformBuild");
        Battle.Run(Ev + "BuildPlatformOnMouseUp");
        Assert.Equal(2, Shown);
        // FinishBuilding jumps from message 2 to 5 and clears the arrow.
        Battle.Run(Ev + "FinishBuilding");
        Assert.Equal(5, Shown);
        Assert.False(Arrow.activeSelf);
    }

    [Fact]
    public void Mission1_8DamDragThenDamBuildSteps()
    {
        Battle.Plain("Mission1_8", null, "frames 1", Tap, Tap, Ev + "ShowMenu", "frames 4");
        Assert.Equal(3, Shown);
        ArrowAt("DamDrag");
        Battle.Run(Ev + "OnEndDrag", "frames 4");
        Assert.Equal(4, Shown);
        ArrowAt("DamBuild");
        Battle.Run(Ev + "FinishBuilding");
        Assert.Equal(5, Shown);
    }

    [Fact]
    public void Mission2_2HidesArrowAfterMessage2AndPaysGoldAfterWave2()
    {
        // ShowArrow is called directly so the third tap can be seen hiding it.
        Battle.Plain("Mission2_2", null, "frames 1", "call BattleUI ShowArrow (1,2,3)", Tap, Tap);
        Assert.True(Arrow.activeSelf);
        Battle.Run(Tap);
        Assert.False(Arrow.activeSelf);
        Battle.Run(Wave, "frames 151", Wave);
        // Gold is sampled between the second wave call and its frame advance, isolating the 100
        // paid after wave 2.
        var gold = SceneGame.Gold.Target();
        Battle.Run("frames 151");
        Assert.Equal(gold + 100, SceneGame.Gold.Target());
        Assert.Equal(3, Shown);
        Battle.Run(Wave, "frames 151");
        Assert.Equal(5, Shown);
    }

    [Theory]
    [InlineData("Mission2_5", 2, 4)]
    [InlineData("Mission2_6", 3, 3)]
    [InlineData("Mission2_8", 2, 6)]
    [InlineData("Mission3_1", 2, 5)]
    public void WaveMessages(string mission, int waves, int message)
    {
        // Each row gives how many waves pass with Shown at 0 and the message expected after the
        // last; Mission2_6 shows message 3 after 3 waves.
        Battle.Plain(mission, null, "frames 1");
        for (int i = 1; i <= waves; i++) {
            Assert.Equal(0, Shown);
            Battle.Run(Wave, "frames 151");
        }
        Assert.Equal(message, Shown);
    }

    [Fact]
    public void Mission2_7OverdriveEndsItsStepOnce()
    {
        Battle.Plain("Mission2_7", null, "frames 1", Tap, "call Tower1 Activate");
        Assert.Equal(2, Shown);
        // A second activation leaves Shown at 2.
        Battle.Run("call Tower1 Activate");
        Assert.Equal(2, Shown);
    }

    [Fact]
    public void TapClosesTapMessagesOnlyAndSendsTheirComplite()
    {
        Battle.Plain("Mission1_5", null, "frames 1", Tap, Tap, Tap);
        Assert.Equal(2, Shown);
        // Three taps stop at message 2, logging Message1_complite but not Message2_complite.
        Assert.Contains("Event = Message1_complite", Battle.Log);
        Assert.DoesNotContain("Message2_complite", Battle.Log);
    }

    [Fact]
    public void OnDemandIsSkippedByTheChainAndNothingFollowsIt()
    {
        // Message4 becomes tap type before the first frame; after message 3 is shown on demand and
        // tapped, Shown is -1 and the panel is hidden.
        Battle.Plain("Mission2_2", null, "set Message4 type tap", "frames 1", Tap, Tap, Tap);
        Assert.Equal(4, Shown);
        Battle.Run("call BE ShowMessage 3", Tap);
        Assert.Equal(-1, Shown);
        Assert.False(Battle.Shown("MessagePanel"));
    }

    [Fact]
    public void EndingTheShownAndLaterMessagesSkipsThemAll()
    {
        // FinishBuilding arrives while message 3 is shown and moves straight to 6.
        Battle.Plain("Mission1_8", null, "frames 1", Tap, Tap, Ev + "ShowMenu", "frames 4", Ev + "FinishBuilding");
        Assert.Equal(6, Shown);
        Assert.False(Arrow.activeSelf);
    }
}
