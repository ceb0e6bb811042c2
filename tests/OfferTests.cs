/*
 * Tests the cash offers, each picked by canned SDK replies. These are the coin button's video or
 * plain ad with its two-minute cooldown, the login package at start, and the lucky-package and
 * double-cash panels on the win screen. A paid status shows another button that grants nothing and
 * leaves its panel up.
 */
using UnityEngine;
using Xunit;

public class OfferTests
{
    [Fact]
    public void CoinVideoPaysAndStartsTheCountdown()
    {
        // Reply 57=1,0 shows the video ad and hides the plain one.
        Game.Start("57=1,0");
        Game.Run("click upperStrip/Button");
        Assert.True(Game.Shown("CoinUI/VideoAD"));
        Assert.False(Game.Shown("CoinUI/AD"));

        Game.Run("click CoinUI/VideoAD");
        Assert.Equal(50, Game.Cash);
        Assert.False(Game.Shown("CoinUI"));
        // The video pays 50, closes the panel and starts a two-minute countdown, already shown as
        // 01:59.
        Assert.Equal("01:59", Game.Text("upperStrip/Button/Time"));
        // Program.Run returns its output, and its first line reports the blocked click.
        Assert.Equal("upperStrip/Button is not interactable", Program.Run("click upperStrip/Button").Split('\n')[0]);

        // After 120 s the button can be pressed again.
        Game.Run("wait 120");
        Assert.True(GameObject.Find("upperStrip/Button").GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void CoinShowsThePlainAdWhenOnlyRuleSevenOffersIt()
    {
        // With 57=0, reply 7=1,60 still offers the plain ad, which pays 50.
        Game.Start("57=0", "7=1,60");
        Game.Run("click upperStrip/Button", "click CoinUI/AD");
        Assert.Equal(50, Game.Cash);

        // 57=2 together with 7=0 hides the coin button from the start.
        Game.Start("57=2", "7=0");
        Assert.False(Game.Shown("upperStrip/Button"));
    }

    [Theory]
    [InlineData("52=1", "ad", 50)]
    [InlineData("2=1", "ad", 50)]
    [InlineData("2=2", "jifei", 0)]
    public void LoginPackagePaysThroughAnAdAndNothingWhenPaid(string reply, string button, int gain)
    {
        Game.Start(reply);
        // The price label shows only with the paid button, which pays nothing and leaves the panel
        // up.
        Assert.Equal(gain == 0, Game.Shown("LoginPanel/price"));
        Game.Run("click LoginPanel/" + button);
        Assert.Equal(gain, Game.Cash);
        Assert.Equal(gain == 0, Game.Shown("LoginPanel"));
    }

    [Fact]
    public void LoginPackageShowsOnceARunAndNotWithoutAnOffer()
    {
        Game.Start("52=1");
        // The login panel shows once a run, so coming back to the lobby doesn't show it again;
        // Game.Start resets its static flag.
        Game.Run("click Level1", "click Pause", "click pausePanel/Menu");
        Assert.False(Game.Shown("LoginPanel"));

        Game.Start("2=0");
        Assert.False(Game.Shown("LoginPanel"));
    }

    [Theory]
    [InlineData("54=1", "LuckyPackage", "ad", 50)]
    [InlineData("4=1", "LuckyPackage", "ad", 50)]
    [InlineData("4=2", "LuckyPackage", "jifei", 0)]
    [InlineData("56=1", "DoubleCash", "adVideo", 30)]
    [InlineData("6=1", "DoubleCash", "ad", 30)]
    [InlineData("6=3", "DoubleCash", "ad", 0)]
    public void AWinScreenOfferPaysThroughAnAdAndNothingWhenPaid(string reply, string panel, string button, int gain)
    {
        Game.Start(reply);
        Game.Run("click Level1", "kill 3", "wait 2.1", "click " + panel + "/" + button);
        // Winning pays 30. The lucky-package ad adds 50, and the double-cash ad adds another 30,
        // so winCash ends in 60.
        Assert.Equal(30 + gain, Game.Cash);
        Assert.Equal(gain == 0, Game.Shown("gameWin/" + panel));
        if (panel == "DoubleCash") Assert.EndsWith(gain == 0 ? "30" : "60", Game.Text("gameWin/winCash"));
    }

    [Theory]
    [InlineData("4=0", "LuckyPackage")]
    [InlineData("56=2,6=1", "DoubleCash")]
    public void AWinScreenOfferStaysHiddenByItsStatus(string replies, string panel)
    {
        // "56=2,6=1" splits into two replies, and status 2 hides DoubleCash even with 6=1, which
        // alone shows it.
        Game.Start(replies.Split(','));
        Game.Run("click Level1", "kill 3", "wait 2.1");
        Assert.True(Game.Shown("gameWin"));
        Assert.False(Game.Shown("gameWin/" + panel));
    }
}
