/*
 * Plays whole rounds through Game and checks the level scene. It covers equipping the saved
 * weapon, and the HUD's ammo, health and enemy counts with their colors. It also covers the
 * delayed game-over and win screens, pause, restart, menu and quit, and the relive paths picked by
 * canned SDK replies.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelEquipsTheSelectedWeaponAndTheHudFollowsShotsHitsAndKills()
    {
        Game.Start();
        // Weapon 1 shows the rifle, with 30 in the clip and 90 in reserve.
        PlayerPrefs.SetInt("SelectedWeapon", 1);
        Game.Run("click Level1");
        Assert.Equal("30 \\ 90", Game.Text("HUD/Ammo"));
        Assert.True(Game.Shown("Player/Rifle"));
        Assert.Equal(0.3f, MusicController.Music.GetComponent<AudioSource>().volume);
        Assert.False(Game.Shown("Player/Pistol"));

        // 31 shots empty the 30-round clip, reload 30 from the 90 in reserve and spend one more,
        // giving 29 \ 60. 85 damage leaves 15, shown in red.
        Game.Run("shoot 31", "hurt 85", "kill 1");

        Assert.Equal("29 \\ 60", Game.Text("HUD/Ammo"));
        Assert.Equal("15", Game.Text("HUD/Health"));
        Assert.Equal(Color.red, Game.Label("HUD/Health").color);
        Assert.Equal("1 \\ 3", Game.Text("HUD/Enemies"));
    }

    [Fact]
    public void AmmoTurnsYellowAtTwentyAndRedAtTen()
    {
        Game.Start();
        PlayerPrefs.SetInt("SelectedWeapon", 2);
        // Weapon 2's ammo turns yellow by 24 shots. 8 more leave 8 in the clip and 8 in reserve,
        // shown in red.
        Game.Run("click Level1", "shoot 24");
        Assert.Equal(Color.yellow, Game.Label("HUD/Ammo").color);
        Game.Run("shoot 8");
        Assert.Equal("8 \\ 8", Game.Text("HUD/Ammo"));
        Assert.Equal(Color.red, Game.Label("HUD/Ammo").color);
    }

    [Fact]
    public void DeathShowsGameOverTwoSecondsLater()
    {
        Game.Start();
        // The game-over screen comes two seconds after death, so at 1.8 s it is still hidden.
        Game.Run("click Level1", "hurt 100", "wait 1.8");
        Assert.False(Game.Shown("gameOver"));
        Game.Run("wait 0.2");
        Assert.Equal("您已死亡", Game.Text("gameOver/gameOverText"));
        // The HUD is hidden once the game-over screen is up.
        Assert.False(Game.Shown("HUD"));
    }

    [Fact]
    public void AnEmptyClipAndReserveEndTheRound()
    {
        Game.Start();
        // 132 shots spend the default weapon's clip and reserve, and the round ends with a
        // game-over text other than the death one.
        Game.Run("click Level1", "shoot 132", "wait 2");
        Assert.Equal("弹药耗尽", Game.Text("gameOver/gameOverText"));
    }

    [Fact]
    public void WinningUnlocksTheNextLevelPaysTheRewardAndNextPlaysIt()
    {
        // Replies 54=1 and 56=1 turn on the lucky-package and double-cash offers on the win
        // screen.
        Game.Start("54=1", "56=1");
        Game.Run("click Level1", "kill 3", "wait 2");

        Assert.True(Game.Shown("gameWin"));
        // Winning Level1 sets complete2, the key that unlocks Level2, and pays 30 cash.
        Assert.Equal(1, PlayerPrefs.GetInt("complete2"));
        Assert.Equal(30, Game.Cash);
        Assert.Equal("30", Game.Text("gameWin/totalCash"));
        Assert.True(Game.Shown("gameWin/LuckyPackage"));
        Assert.True(Game.Shown("gameWin/DoubleCash"));

        Game.Run("click Next");
        Assert.Equal("Level2", Engine.SceneName);
        Assert.Equal("0 \\ 4", Game.Text("HUD/Enemies"));
    }

    [Fact]
    public void PauseStopsTimeUntilResume()
    {
        Game.Start();
        // Pause sets the time scale to 0, so three seconds of waiting never run out the two-second
        // game-over delay.
        Game.Run("click Level1", "hurt 100", "click Pause", "wait 3");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Game.Shown("gameOver"));
        Assert.Equal("click", SoundController.Sound.GetComponent<AudioSource>().playedClip.name);

        Game.Run("click Resume", "wait 2");
        Assert.True(Game.Shown("gameOver"));
    }

    [Fact]
    public void RestartReloadsAfterASecondOrAfterTheSdkInterstitial()
    {
        Game.Start();
        Game.Run("click Level1", "kill 1", "click Pause");
        GameController round = GameController.Instance;
        // With no SDK reply the restart waits one second behind a loading screen. At 0.8 s the
        // round's GameController is still the same instance.
        Game.Run("click pausePanel/Restart", "wait 0.8");
        Assert.True(Game.Shown("loading"));
        Assert.Same(round, GameController.Instance);
        Game.Run("wait 0.2");
        Assert.Equal("0 \\ 3", Game.Text("HUD/Enemies"));

        // Reply 113=1 makes the restart happen with no wait.
        Game.Start("113=1");
        Game.Run("click Level1", "kill 1", "click Pause", "click pausePanel/Restart");
        Assert.Equal("0 \\ 3", Game.Text("HUD/Enemies"));

        Game.Start("51=1");
        // A restart from the game-over screen after a relive still resets the kill count.
        Game.Run("click Level1", "kill 1", "hurt 100", "wait 2", "click ShowRelive", "click Relive/adVideo", "wait 1");
        Game.Run("hurt 100", "wait 2", "click gameOver/Restart", "wait 1");
        Assert.Equal("0 \\ 3", Game.Text("HUD/Enemies"));
    }

    [Fact]
    public void MenuGoesToTheLobbyAndQuitStops()
    {
        Game.Start();
        Game.Run("click Level1", "click Pause", "click pausePanel/Menu");
        // Going to the menu puts the time scale back from 0 to 1.
        Assert.Equal("Lobby", Engine.SceneName);
        Assert.Equal(1, Time.timeScale);

        Game.Run("click Level1", "click Pause", "click Quit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ReliveAfterTheVideoReloadsWithoutTheKilledEnemies()
    {
        Game.Start("51=1");
        // Reply 51=1 offers the video relive, and the game stays in Level1 with the game-over
        // screen up.
        Game.Run("click Level1", "kill 1", "hurt 100", "wait 2", "click ShowRelive", "wait 2");
        Assert.True(Game.Shown("Relive/adVideo"));
        Assert.Equal("Level1", Engine.SceneName);
        Assert.True(Game.Shown("gameOver"));

        Game.Run("click Relive/adVideo", "wait 1");

        // The reload keeps the killed enemy dead: two of the three remain, so two more kills win.
        Assert.Equal("0 \\ 2", Game.Text("HUD/Enemies"));
        Assert.Equal(2, Object.FindObjectsOfType<AI>().Length);
        Game.Run("kill 2", "wait 2");
        Assert.True(Game.Shown("gameWin"));
    }

    [Fact]
    public void WithNoReliveOfferThePlayerRelivesAtOnce()
    {
        Game.Start("51=0", "1=0");
        Game.Run("click Level1", "kill 2", "hurt 100", "wait 2", "click ShowRelive", "wait 1");
        // With both offers off, the relive is immediate and the two kills carry over, leaving 0 \
        // 1.
        Assert.Equal(2, UnityCallSDK.enemiesnum);
        Assert.Equal("0 \\ 1", Game.Text("HUD/Enemies"));
    }

    [Theory]
    [InlineData("1", "ad", 1)]
    [InlineData("2", "jifeiHei", 0)]
    public void ThePaidReliveCodePicksTheButtonAndOnlyItsAdRelives(string status, string button, int relives)
    {
        // Status 1 shows only the ad button, which relives. Status 2 shows only jifeiHei, which
        // does not.
        Game.Start("51=0", "1=" + status);
        Game.Run("click Level1", "kill 1", "hurt 100", "wait 2", "click ShowRelive");
        Assert.Equal(new[] { button }, System.Array.FindAll(new[] { "jifeiBai", "jifeiHei", "ad", "adVideo" }, b => Game.Shown("Relive/" + b)));

        Game.Run("click Relive/" + button, "wait 1");
        Assert.Equal(relives, UnityCallSDK.enemiesnum);
    }
}
