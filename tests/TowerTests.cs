/*
 * Exercises tower overdrive on Mission2_7: charging, activation, the flash that passes the buff
 * along the towers and a manual tower refusing it, then the path line, border markers, prepass
 * light globals and a rotator. Bar picks the overdrive bar aimed at a named object among all bars
 * in the scene, and Buffs counts a turret's current buffs.
 */
using System.Linq;
using BE;
using UnityEngine;
using Xunit;

public class TowerTests
{
    /// <summary>
    /// First throws if no bar aims at t; bars with no target are passed over.
    /// </summary>
    static UIOverdriveBar Bar(string t) => Object.FindObjectsOfType<UIOverdriveBar>().First(b => b.target && b.target.name == t);
    static int Buffs(string t) => Battle.Get<BETurret>(t).buffs.Count;

    [Fact]
    public void OverdriveChargesActivatesAndFlashesOnAlongTheChain()
    {
        // 152 frames fill the bar to its maximum of 5 and show its button.
        Battle.Plain("Mission2_7", null, "frames 152");
        var bar = Bar("Tower1");
        Assert.Equal((5f, 5f), (bar.Shield.value, bar.Shield.maxValue));
        Assert.True(bar.Button.gameObject.activeSelf);
        // Run with no commands only clears the log, so the checks below see just the activation.
        Battle.Run();
        bar.Button.onClick.Invoke();
        // Activation copies the overdrive's buffs onto the turret, starts the particles and hides
        // the button.
        Assert.Equal(Battle.Get<Overdrive>("Tower1").buffs, Battle.Get<BETurret>("Tower1").buffs);
        Assert.True(Battle.Shown("Tower1/Particles(Clone)"));
        Assert.Contains("Sound overdrive", Battle.Log);
        Assert.Contains("Mission2_7 briefing 1", Battle.Log);
        Assert.False(bar.Button.gameObject.activeSelf);
        // The flash reaches one more tower every 30 frames: Tower2 by frame 30 and Tower3 by 60;
        // by 91, Tower1 and Tower2 have lost the buff, Tower1's bar is empty and Tower2's bar
        // stays full.
        Battle.Run("frames 30");
        Assert.Equal((1, 1, 0), (Buffs("Tower1"), Buffs("Tower2"), Buffs("Tower3")));
        Battle.Run("frames 30");
        Assert.Equal((1, 1, 1), (Buffs("Tower1"), Buffs("Tower2"), Buffs("Tower3")));
        Battle.Run("frames 31");
        Assert.Equal((0, 0, 1), (Buffs("Tower1"), Buffs("Tower2"), Buffs("Tower3")));
        Assert.Equal(0f, bar.Shield.value);
        Assert.Equal(5f, Bar("Tower2").Shield.value);
        Assert.False(Battle.Shown("Tower1/Particles(Clone)"));
        // The flash does not reach Platform1, which has no turret.
        Assert.DoesNotContain("reached Platform1", Battle.Log);
    }

    [Fact]
    public void OverdriveOnAPlatformWithoutTurretChargesAndFlashesOn()
    {
        Battle.Plain("Mission2_7");
        // The platform gets an Overdrive with one default buff before any frame runs, so a bar is
        // made for it.
        Battle.Find("Platform1").AddComponent<Overdrive>().buffs = new[] { new WeaponBuff() };
        Battle.Run("frames 152");
        Assert.Equal(5f, Bar("Platform1").Shield.maxValue);
        Bar("Platform1").Button.onClick.Invoke();
        Battle.Run("frames 91");
        Assert.Contains("Flash reached Platform2", Battle.Log);
        Assert.Equal(0f, Bar("Platform1").Shield.value);
    }

    [Fact]
    public void BusyManualTowerRefusesOverdrive()
    {
        Battle.Plain("Mission2_7", null, "frames 1");
        var od = Battle.Get<Overdrive>("Tower3");
        // The second call is refused: the overdrive sound is logged once (2 parts after the split)
        // and Tower3 keeps one buff.
        od.Activate();
        od.Activate();
        Assert.Contains("Tower3 manual busy", Battle.Log);
        Assert.Equal(2, Battle.Log.Split("Sound overdrive").Length);
        Assert.Equal(1, Buffs("Tower3"));
    }

    [Fact]
    public void OverdriveSpeedUpgradeShortensChargeAndBarMax()
    {
        // With the upgrade, 122 frames fill a maximum of 4, against 152 frames for 5: 30 frames
        // fewer per unit.
        Battle.Plain("Mission2_7", () => PlayerPrefs.SetInt("Upgrade_1", 1), "frames 122");
        var bar = Bar("Tower1");
        Assert.Equal((4f, 4f), (bar.Shield.value, bar.Shield.maxValue));
        Assert.True(bar.Button.gameObject.activeSelf);
    }

    [Fact]
    public void PathLineGoesAroundObstacleHiddenUntilWaveAndRedWhenBlocked()
    {
        Battle.Plain("Mission2_7", null, "frames 1");
        var line = Battle.Get<LineRenderer>("Path");
        Assert.Equal((false, Color.blue), (line.enabled, line.material.color));
        // A point beyond z 6 shows the line bends around the obstacle.
        Assert.Contains(Enumerable.Range(0, line.positionCount), i => line.GetPosition(i).z > 6);
        Battle.Run("call BE OnButtonNextWave", "frames 151");
        Assert.True(line.enabled);
        // Emptying the line and then recalculating shows the redraw waits a frame: 0 points right
        // after the call, 13 after one frame.
        line.positionCount = 0;
        Battle.Run("call Path Recalculate");
        Assert.Equal(0, line.positionCount);
        Battle.Run("frames 1");
        Assert.Equal(13, line.positionCount);
        // A 1 × 2 × 14 box at (13, 0, 7) spans z 0 to 14; after a rescan the path is expected to
        // be blocked, so the line stays shown and turns red.
        var wall = new GameObject("Wall");
        wall.transform.position = new Vector3(13, 0, 7);
        wall.AddComponent<BoxCollider>().size = new Vector3(1, 2, 14);
        Battle.Run("call AstarPath.active Scan");
        Assert.Equal((true, Color.red), (line.enabled, line.material.color));
    }

    [Fact]
    public void BorderLaysMarkersHidesCoveredOneAndGatePropsDoNotDouble()
    {
        Battle.Plain("Mission2_7");
        var border = Battle.Get<MepBorderSide>("Border");
        // Four markers spaced 5.375 apart, which is 21.5 / 4.
        Assert.Equal(new[] { 5.375, 10.75, 16.125, 21.5 }, border.sections.Select(s => System.Math.Round(s.transform.position.x, 3)));
        // The first pass sees the gate the scene already built; the second adds the same gate
        // again and still finds one active prop, the enter gate clone at x 10.75, while every
        // marker section stays inactive.
        for (int i = 0; i < 2; i++) {
            if (i > 0) Battle.Run("call Border AddGate (5,0,1.5) (16,0,1.5) 3 EnterGate ExitGate");
            var props = border.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
            Assert.Equal(10.75f, Assert.Single(props).position.x, 3);
            Assert.Equal("EnterGate(Clone)", props[0].name);
        }
        Assert.All(border.sections, s => Assert.False(s.activeSelf));
    }

    [Fact]
    public void PrePassLightsSetShaderGlobals()
    {
        Battle.Plain("Mission2_7", null, "call Lights SetActive true", "frames 1");
        Assert.Contains("prePassLightsCount = 2", Battle.Log);
        // The expected positions pass through the Vector3 to Vector4 conversion, so their w is 0.
        Assert.Equal(new Vector4[] { new Vector3(0, 5, 0), new Vector3(10, 4, 5) }, Shader.GetGlobalVectorArray("prePassLights"));
        Assert.Equal(new[] { new Vector4(1, 1, 1, 1), new Vector4(1, 0, 0, 2) }, Shader.GetGlobalVectorArray("prePassLightsColor"));
    }

    [Fact]
    public void RotatorTurnsNinetyDegreesInOneSecond()
    {
        Battle.Plain("Mission2_7", null, "frames 30");
        // After 30 frames the world yaw must be 90 to one decimal place.
        Assert.Equal(90, Battle.Find("Rotator").transform.rotation.eulerAngles.y, 1);
    }
}
