/*
 * Exercises the bridge between the game and the native SDK through a simulated game. Each test
 * starts a fresh Game, drives it with scripted commands or engine steps, supplies SDK replies and
 * checks cash, timers, callbacks and pause state. UnityCallSDK is reached through its static
 * helpers and its Instance, and one test swaps its private plugin field by reflection.
 */
using System.Reflection;
using com.unity3d.player;
using UnityEngine;
using Xunit;

public class SdkTests
{
    [Fact]
    public void TheDevicesRewardReplyPaysByTheCodesStatus()
    {
        Game.Start("4=3");
        Game.Run("click Level1", "kill 3", "wait 2");
        // The reply arrives as a message to the UnityCallSDK object's SDKCallU3D handler, and the
        // short wait after it lets the reward land before cash is checked.
        UnityPlayer.UnitySendMessage("UnityCallSDK", "SDKCallU3D", "4");
        Game.Run("wait 0.1");
        Assert.Equal(530, Game.Cash);
        Assert.False(Game.Shown("gameWin/LuckyPackage"));
    }

    [Fact]
    public void U3dCallSdkForwardsOneOrTwoArgumentsAndStrNullOtherwise()
    {
        Game.Start();
        // With one extra argument the second slot is filled with strNull; with three extra
        // arguments both slots are.
        Assert.Contains("shows 9 (a, strNull)", Game.Log(() => UnityCallSDK.U3dCallSDK("9", "a")));
        Assert.Contains("shows 9 (a, b)", Game.Log(() => UnityCallSDK.U3dCallSDK("9", "a", "b")));
        Assert.Contains("shows 9 (strNull, strNull)", Game.Log(() => UnityCallSDK.U3dCallSDK("9", "a", "b", "c")));
    }

    [Fact]
    public void ReturnStringIsEmptyWhenThePluginLacksTheCall()
    {
        FieldInfo plugin = typeof(UnityCallSDK).GetField("U3dPlugin", BindingFlags.NonPublic | BindingFlags.Static);
        // Pointing the plugin at the UnityPlayer class, which has no such call, makes the return
        // string empty; the finally clears the field so later tests start without a plugin.
        plugin.SetValue(null, new AndroidJavaClass("com.unity3d.player.UnityPlayer"));
        try { Assert.Equal("", UnityCallSDK.U3dCallSDKReturnString("57", "57")); }
        finally { plugin.SetValue(null, null); }
    }

    [Fact]
    public void CallU3d2SdkClosesAfterTenSecondsOrAtTheReply()
    {
        Game.Start();
        int closed = 0;
        UnityCallSDK.Instance.CallU3d2Sdk(() => closed++, "6");
        // 9.9 seconds is just under the ten-second limit, so nothing has closed yet.
        Game.Run("wait 9.9");
        Assert.Equal(0, closed);
        Game.Run("wait 0.1");
        Assert.Equal(1, closed);

        // This call closes within 0.1 seconds, and the later ten-second wait shows that it is not
        // closed a second time.
        UnityCallSDK.Instance.CallU3d2Sdk(() => closed++, "113");
        Game.Run("wait 0.1");
        Assert.Equal(2, closed);
        Game.Run("wait 10");
        Assert.Equal(2, closed);
    }

    [Fact]
    public void AnAndroidMethodsCallbackFiresOnce()
    {
        Game.Start();
        int ok = 0, cancelled = 0;
        UnityCallSDK.Instance.UnityCallAndroidMethod("share", () => ok++, () => cancelled++);
        Assert.Equal(0, ok);
        UnityCallSDK.Instance.UnityCallAndroidMethodCallback("1#7");
        // The repeated reply is ignored, so a registered method fires at most one callback.
        UnityCallSDK.Instance.UnityCallAndroidMethodCallback("1#7");
        Assert.Equal((1, 0), (ok, cancelled));

        UnityCallSDK.Instance.UnityCallAndroidMethod("share", () => ok++, () => cancelled++);
        // A reply starting with 0 runs the cancel callback instead.
        UnityCallSDK.Instance.UnityCallAndroidMethodCallback("0#8");
        Assert.Equal((1, 1), (ok, cancelled));
    }

    [Fact]
    public void ReceiveMsgReadsTextureInfoAndKeepsExistingIds()
    {
        // Each @-separated field holds one value per id, so b takes the second of each: position
        // (20, 40), and color channels 0, 128 and 255 with alpha 51/255 = 0.2.
        Game.Start("GetInfo=a#b@10#20@30#40@x#y@12#14@255#51@255#0@0#128@0#255");
        UnityCallSDK.Instance.ReceiveMsg("");
        TextureInfo b = UnityCallSDK.Instance.TextureInfo["b"];
        Assert.Equal(new Vector2(20, 40), b.Pos);
        Assert.Equal(new Color(0, 128 / 255f, 1, 0.2f), b.Color);

        // This reply repeats id a, and the stored entry is kept, so its text stays x rather than
        // becoming z.
        com.obritra.sdk.U3dPlugin.Replies["GetInfo"] = "a@1@1@z@1@1@1@1@1";
        UnityCallSDK.Instance.ReceiveMsg("");
        Assert.Equal("x", UnityCallSDK.Instance.TextureInfo["a"].Text);
    }

    [Fact]
    public void TheAdBreakPausesPlayEveryIntervalUntilTheSdkReplies()
    {
        Game.Start("106=1,5");
        int frames = 0;
        // Each step is 0.1 seconds, so 49 to 51 steps before play pauses is about five seconds.
        while (Time.timeScale != 0 && frames < 100) { Engine.Step(0.1f); frames++; }
        Assert.InRange(frames, 49, 51);
        // One more step is enough for the SDK's reply to resume play.
        Engine.Step(0.1f);
        Assert.Equal(1, Time.timeScale);
    }
}
