/*
 * Checks screenshot capture with its watermark, sharing a win through Android intents, the share
 * plugin's callbacks and link pages, and scheduled notifications, all on Mission2_7. started and
 * Pusher.scheduled are static lists that keep what earlier tests added, so the tests that read
 * them clear them first. Sent unwraps the intent carried inside the last started one.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using android.content;
using BE;
using UnityEngine;
using Xunit;

public class SharingTests
{
    static readonly List<Intent> started = com.unity3d.player.UnityPlayer.currentActivity.started;
    static Intent Sent => (Intent)started.Last().extras[Intent.EXTRA_INTENT];

    [Fact]
    public void CaptureHidesCanvasAndStampsWatermarkTopLeft()
    {
        Battle.Plain("Mission2_7", null, "frames 1");
        var canvas = Battle.Get<Canvas>("Canvas");
        var seen = new List<bool>();
        // Samples canvas.enabled after every end of frame for as long as the coroutine lives.
        IEnumerator Watch() { while (true) { yield return new WaitForEndOfFrame(); seen.Add(canvas.enabled); } }
        ShareScreenshoot.Instance.StartCoroutine(Watch());
        // The two samples expect the canvas hidden in the capture frame and shown again in the
        // next.
        Battle.Run("call BE CaptureScreen", "frames 2");
        Assert.Equal(new[] { false, true }, seen);
        var shot = ShareScreenshoot.Instance.ScreenShoot;
        Assert.Equal((1280, 720), (shot.width, shot.height));
        var bg = new Color(0.2f, 0.4f, 0.6f);
        // With rows counted from the bottom, (1200, 700) near the top-right keeps the background
        // colour and (25, 700) near the top-left carries the watermark, compared to three places.
        Assert.Equal(bg, shot.GetPixel(1200, 700));
        var p = shot.GetPixel(25, 700);
        Assert.Equal(new[] { .88, .91, .94 }, new[] { p.r, p.g, p.b }.Select(v => System.Math.Round(v, 3)));
    }

    [Fact]
    public void ThreeStarWinSharesPngThroughChooserAndAnswersOnce()
    {
        started.Clear();
        // Three waves end in a three-star win before the result screen's share button is clicked.
        Battle.Plain("Mission2_7", null, "frames 2", "call BE OnButtonNextWave", "frames 160", "call BE OnButtonNextWave", "frames 160", "call BE OnButtonNextWave", "frames 160", "click UIResult/shareButton");
        Assert.False(Battle.Shown("UIResult"));
        Assert.Same(ShareScreenshoot.Instance.ScreenShoot, Battle.Get<SharingUI>("SharingUI").shareImage.sprite.texture);
        // The 60 frames give time for the PNG to be written and the chooser to start.
        Battle.Run("click SharingUI/shareButton", "frames 60");
        var png = Application.persistentDataPath + "_photonstrike.png";
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, File.ReadAllBytes(png).Take(8));
        Assert.Equal(Intent.ACTION_CHOOSER, Assert.Single(started).action);
        Assert.Equal((Intent.ACTION_SEND, "image/*", "file:///" + png), (Sent.action, Sent.type, Sent.extras[Intent.EXTRA_STREAM].ToString()));
        Assert.Equal(("I cleared a mission with three stars!", "My victory"), (Sent.extras[Intent.EXTRA_TEXT], Sent.extras[Intent.EXTRA_SUBJECT]));
        // No answer has come yet, so nothing is reported as shared.
        Assert.DoesNotContain("Shared:", Battle.Log);
        Assert.True(Battle.Shown("SharingUI") && !Battle.Shown("UIResult"));
        Battle.Run("click SharingUI/closeButton");
        Assert.True(Battle.Shown("UIResult") && !Battle.Shown("SharingUI"));
        Battle.Run("click UIResult/shareButton");
        Time.timeScale = 1;
        // The success event answers the pending share: splitting on "Shared:" gives 2 parts, so
        // there is exactly one answer.
        Battle.Run("call MainCamera ShareSucseesEvent x", "frames 60");
        Assert.Equal(2, Battle.Log.Split("Shared:").Length);
        Assert.Contains("Shared: True", Battle.Log);
        Assert.True(Battle.Shown("UIResult") && !Battle.Shown("SharingUI"));
    }

    [Fact]
    public void SharePluginCancelsOnceAfterDelayAndOpensPages()
    {
        started.Clear();
        Battle.Plain("Mission2_7", null, "frames 1");
        var answers = new List<bool>();
        SharePlugin.Instance.ShareToTwitter("hi", "sub", answers.Add);
        Assert.Equal("text/plain", Sent.type);
        // Nothing is answered after 44 frames, a single false after 46, and the later success
        // event adds no second answer.
        Battle.Run("frames 44");
        Assert.Empty(answers);
        Battle.Run("frames 2", "call MainCamera ShareSucseesEvent x", "call MainCamera RateTheGame com.td ios", "call MainCamera FaceBookLikePage");
        Assert.Equal(new[] { false }, answers);
        // Skip(1) drops the share; the rate and like calls must each start a view intent, first
        // the market page for the given id and then the web page.
        Assert.Equal(new[] { "market://details?id=com.td", "https://facebook.example/towers" }, started.Skip(1).Select(i => i.action == Intent.ACTION_VIEW ? i.data.ToString() : ""));
    }

    [Fact]
    public void NotificationsScheduleAndClear()
    {
        var list = com.mobshootnotifier.Pusher.scheduled;
        list.Clear();
        Battle.Plain("Mission2_7", null, "frames 1", "call PushNotifier Show 60 daily title label");
        var n = Assert.Single(list);
        // The command's words become delay, name, title and label; due is the current realtime
        // clock plus 60.
        Assert.Equal(("daily", "title", "label", Time.realtimeSinceStartup + 60), (n.name, n.title, n.label, n.due));
        Battle.Run("call PushNotifier Clear");
        Assert.Empty(list);
    }
}
